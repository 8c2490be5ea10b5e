using System;
using System.IO;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;

namespace CoordLibExample
{
    /// <summary>
    /// Reads the sample ellipsoid and datum files, converts one BLH to xyh and back.
    /// </summary>
    class Program
    {
        static void Main()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            QUADATIATempPar temp = new QUADATIATempPar();
            temp.pEllipser = DatumReader.ReadEllipses(Path.Combine(dir, "Ellipsoid.txt"));
            bool ok;
            QUADATIADatumPar datum = DatumReader.ReadDatumPar(Path.Combine(dir, "unamed.dam"), out ok, dir);
            Console.WriteLine("datum read: " + ok);

            double B = 31.5 * Math.PI / 180, L = 117.3 * Math.PI / 180, H = 50.0;
            double x = 0, y = 0, h = 0;
            Coord.BLHtoxyh(datum, temp, B, L, H, ref x, ref y, ref h);
            Console.WriteLine("BLH  {0:F9} {1:F9} {2:F4} -> xyh {3:F4} {4:F4} {5:F4}", B * 180 / Math.PI, L * 180 / Math.PI, H, x, y, h);

            double B2 = 0, L2 = 0, H2 = 0;
            Coord.xyhtoBLH(datum, temp, x, y, h, ref B2, ref L2, ref H2);
            Console.WriteLine("xyh  {0:F4} {1:F4} {2:F4} -> BLH {3:F9} {4:F9} {5:F4}", x, y, h, B2 * 180 / Math.PI, L2 * 180 / Math.PI, H2);
        }
    }
}
