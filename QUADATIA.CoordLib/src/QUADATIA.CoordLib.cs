/*
 * Declares shared coordinate types: an interface exposing a PropertyList through a get/set
 * property, two structs that hold only private double, string and int fields, and an enum of
 * transformation kinds whose unknown case is -1 and whose others run 0 to 2.
 */
using System.Windows.Forms;

using CSharpAlgorithmLib;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 自定义类对象接口
    /// </summary>
    public interface ICustomClass
    {
        /// <summary>
        /// Implementers must support both reading and replacing the whole PropertyList.
        /// </summary>
        PropertyList PublicProperties { get; set; }
    }

    /// <summary>
    /// ITRF转换参数结构
    /// </summary>
    public struct ItrfParameters
    {
        /// <summary>
        /// Kept as a string, so this struct does no date parsing.
        /// </summary>
        private string mDateTime;
        private double tx;
        private double ty;
        private double tz;
        private double ex;
        private double ey;
        private double ez;
        private double sf;
        private double dtx;
        private double dty;
        private double dtz;
        private double dex;
        private double dey;
        private double dez;
        private double dsf;
        /// <summary>
        /// The only integer field; the other numeric parameters are doubles.
        /// </summary>
        private int t0;
    }

    /// <summary>
    /// x，y坐标结构
    /// </summary>
    public struct PointXY
    {
        private double x;
        private double y;
        private double x0;
        private double y0;
        private double y_north;
        private double y_east;
        private double y_south;
        private double y_west;
    }

    /// <summary>
    /// 仿射变换类型的枚举
    /// </summary>
    public enum ExpandMethod
    {
        //未知方式
        unknow = -1,
        //仿射变换
        expand = 0,
        //平移变换
        translation = 1,
        //非等比仿射变形
        morph = 2,
    }
}
