namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 自定义类对象的属性表（参数类构造时创建）
    /// </summary>
    public class PropertyList
    {
    }

    /// <summary>
    /// 三维点
    /// </summary>
    public struct Point3D
    {
        public double X;
        public double Y;
        public double Z;
    }

    /// <summary>
    /// Seeded pseudo-random draws for the parameter classes' Encrypt/Decrypt: the same seed r
    /// gives the same sequence, so Decrypt undoes Encrypt.
    /// </summary>
    public class rand
    {
        public static double r;

        /// <summary>
        /// Next draw in 1 .. n-1 (never 0, so it can divide); n must be 2 or more.
        /// </summary>
        public static int NextInt(int n)
        {
            r = (r * 16807.0 + 12345.0) % 2147483647.0;
            return 1 + (int)(System.Math.Abs(r) % (n - 1));
        }
    }
}

namespace CSharpAlgorithmLib.eAlgorithm
{
    /// <summary>
    /// 格网文件格式（ZHDBINHead.Model，与 ReadHGridFileHead 的类型一致）
    /// </summary>
    public static class GridFormatEnum
    {
        public const int QUADATIA = 1;
        public const int GENE = 2;
        public const int AnYu = 3;
        public const int CHORD = 4;
    }
}
