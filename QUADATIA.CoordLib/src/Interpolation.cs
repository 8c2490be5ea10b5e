using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// B 样条内插 GRD 格网（ZHDBINHead 类型 4）：six doubles (min/max longitude, min/max
    /// latitude, longitude step, latitude step), then float nodes row by row from the southern
    /// row, each row west to east. Interpolation_1D reads one value a node.
    /// </summary>
    public class Interpolation_1D
    {
        /// <summary>
        /// 内存中的格网文件，设置后代替文件读取
        /// </summary>
        public BinaryReader memfs;
        private double dbLat;
        private double dbLon;
        private string szFile;
        /// <summary>
        /// 每个节点的分量数
        /// </summary>
        protected int nDim = 1;
        protected double[] dbShift = new double[2];

        /// <param name="lat">纬度（度）</param>
        /// <param name="lon">经度（度）</param>
        public Interpolation_1D(double lat, double lon, string file)
        {
            dbLat = lat;
            dbLon = lon;
            szFile = file;
        }

        /// <summary>
        /// 0 on success; -1 when the grid cannot be read or the point lies outside it.
        /// </summary>
        public int doInterpolation()
        {
            BinaryReader br = memfs;
            try
            {
                if (br == null)
                {
                    br = new BinaryReader(new MemoryStream(File.ReadAllBytes(szFile)));
                }
                br.BaseStream.Seek(0, SeekOrigin.Begin);
                double minLon = br.ReadDouble(), maxLon = br.ReadDouble(), minLat = br.ReadDouble(), maxLat = br.ReadDouble();
                double lonStep = br.ReadDouble(), latStep = br.ReadDouble();
                int cols = (int)Math.Round((maxLon - minLon) / lonStep) + 1, rows = (int)Math.Round((maxLat - minLat) / latStep) + 1;
                if (dbLat < minLat || dbLat > maxLat || dbLon < minLon || dbLon > maxLon)
                {
                    return -1;
                }
                double fx = (dbLon - minLon) / lonStep, fy = (dbLat - minLat) / latStep;
                int c1 = Math.Min((int)fx, cols - 2), r1 = Math.Min((int)fy, rows - 2);
                double[] ff = new double[17];
                // Weights x^i·y^j for coefficient 4j+i+1, as doBSInterpolation orders them.
                for (int j = 0; j < 4; j++)
                    for (int i = 0; i < 4; i++)
                        ff[4 * j + i + 1] = Math.Pow(fx - c1, i) * Math.Pow(fy - r1, j);
                for (int k = 0; k < nDim; k++)
                {
                    // 4×4 nodes around the cell; beyond the border a node is extrapolated
                    // linearly from the two nearest inside it.
                    Func<int, int, double> node = null;
                    node = (r, c) =>
                    {
                        if (r < 0) return 2 * node(0, c) - node(1, c);
                        if (r >= rows) return 2 * node(rows - 1, c) - node(rows - 2, c);
                        if (c < 0) return 2 * node(r, 0) - node(r, 1);
                        if (c >= cols) return 2 * node(r, cols - 1) - node(r, cols - 2);
                        br.BaseStream.Seek(48 + ((r * cols + c) * nDim + k) * 4, SeekOrigin.Begin);
                        return br.ReadSingle();
                    };
                    double[] az = new double[17];
                    for (int j = 0; j < 4; j++)
                        for (int i = 0; i < 4; i++)
                            az[4 * j + i + 1] = node(r1 - 1 + j, c1 - 1 + i);
                    BSplineInterpolation bs = new BSplineInterpolation();
                    bs.doBSInterpolation(ff, az);
                    dbShift[k] = bs.getShift_value();
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                if (br != null && br != memfs)
                {
                    br.Close();
                }
            }
        }

        public double getShift_value1()
        {
            return dbShift[0];
        }
    }

    /// <summary>
    /// 平面格网改正：the grid's latitude axis is north x, its longitude axis east y, and each
    /// node holds two floats, the north then the east shift.
    /// </summary>
    public class Interpolation_2D : Interpolation_1D
    {
        public Interpolation_2D(double y, double x, string file)
            : base(x, y, file)
        {
            nDim = 2;
        }

        public double getShift_value_N()
        {
            return dbShift[0];
        }

        public double getShift_value_E()
        {
            return dbShift[1];
        }
    }
}
