namespace Position
{
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using Algorithm = CSharpAlgorithm.Algorithm;

    /// <summary>
    /// Static conversions between Cartesian, geodetic and local plane forms; carPosition0 is the
    /// reference origin.
    /// </summary>
    public class PositionTransform
    {
        public static SpatialPosition Geo2Spatial(GeoPosition wgsPosition)
        {
            return XYZToBLH.BLH2XYZ(wgsPosition);
        }

        public static GeoPosition Spatial2Geo(SpatialPosition carPosition)
        {
            return XYZToBLH.XYZ2BLH(carPosition);
        }

        /// <summary>
        /// Each matrix is evaluated at gpos, so it depends on the point passed in.
        /// Rows are d(B, L, H) by columns d(X, Y, Z), angles in radians.
        /// </summary>
        public static Algorithm.Matrix GetXYZToBLHDiffMatrix(GeoPosition gpos)
        {
            double[,] r = Orientation.NEURotation(gpos.b, gpos.l);
            double m, n;
            Radii(gpos, out m, out n);
            for (int j = 0; j < 3; j++)
            {
                r[0, j] /= m;
                r[1, j] /= n * Math.Cos(gpos.b);
            }
            return new Algorithm.Matrix(r);
        }

        /// <summary>
        /// Rows d(X, Y, Z) by columns d(B, L, H).
        /// </summary>
        public static Algorithm.Matrix GetBLHToXYZDiffMatrix(GeoPosition gpos)
        {
            double[,] r = Orientation.NEURotation(gpos.b, gpos.l), t = new double[3, 3];
            double m, n;
            Radii(gpos, out m, out n);
            for (int i = 0; i < 3; i++)
            {
                t[i, 0] = r[0, i] * m;
                t[i, 1] = r[1, i] * n * Math.Cos(gpos.b);
                t[i, 2] = r[2, i];
            }
            return new Algorithm.Matrix(t);
        }

        /// <summary>
        /// Rotation from d(X, Y, Z) to local d(north x, east y, up H).
        /// </summary>
        public static Algorithm.Matrix GetXYZToxyHDiffMatrix(GeoPosition gpos)
        {
            return new Algorithm.Matrix(Orientation.NEURotation(gpos.b, gpos.l));
        }

        /// <summary>
        /// Transpose of GetXYZToxyHDiffMatrix.
        /// </summary>
        public static Algorithm.Matrix GetxyHToXYZDiffMatrix(GeoPosition gpos)
        {
            double[,] r = Orientation.NEURotation(gpos.b, gpos.l), t = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++) t[i, j] = r[j, i];
            return new Algorithm.Matrix(t);
        }

        /// <summary>
        /// Meridian radius plus height (m) and prime-vertical radius plus height (n) on WGS84.
        /// </summary>
        static void Radii(GeoPosition g, out double m, out double n)
        {
            double f = 1 / XYZToBLH.F, e2 = f * (2 - f), w = Math.Sqrt(1 - e2 * Math.Sin(g.b) * Math.Sin(g.b));
            m = XYZToBLH.A * (1 - e2) / (w * w * w) + g.h;
            n = XYZToBLH.A / w + g.h;
        }

        /// <summary>
        /// Plane results are taken relative to carPosition0, so the same origin must be used
        /// throughout a job.
        /// </summary>
        public static PlanePosition Geo2Zxdp(GeoPosition wgsPosition, SpatialPosition carPosition0)
        {
            return Spatial2Zxdp(Geo2Spatial(wgsPosition), carPosition0);
        }

        public static PlanePosition Spatial2Zxdp(SpatialPosition carPosition, SpatialPosition carPosition0)
        {
            return Orientation.XYZ2NEU(carPosition0.ConvertToGeoPosition(), carPosition.x - carPosition0.x,
                carPosition.y - carPosition0.y, carPosition.z - carPosition0.z);
        }
    }
}
