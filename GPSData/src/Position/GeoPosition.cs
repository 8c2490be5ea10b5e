using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace Position
{
    #region 用于生成序列化的大地坐标类
    /// <summary>
    /// Geodetic latitude b, longitude l (radians, WGS84 in the conversions) and height h.
    /// </summary>
    [Serializable]
    public class GeoPosition : ISerializable
    {
        /// <summary>
        /// 纬度
        /// </summary>
        public double b;
        /// <summary>
        /// 经度
        /// </summary>
        public double l;
        /// <summary>
        /// 高度
        /// </summary>
        public double h;

        /// <summary>
        /// 大地坐标类的构造方法
        /// </summary>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <param name="H">大地高</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeoPosition(double B, double L, double H)
        { b = B; l = L; h = H; }
        /// <summary>
        /// 大地坐标类的缺省构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeoPosition()
        { }
        /// <summary>
        /// 大地坐标类的构造方法
        /// </summary>
        /// <param name="pos">包含BLH属性的大地坐标类</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeoPosition(GeoPosition pos)
        { b = pos.b; l = pos.l; h = pos.h; }
        /// <summary>
        /// GeoPosition的拷贝方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeoPosition Clone()
        { return new GeoPosition(this); }
        /// <summary>
        /// 创建为SpatialPosition的实例，即大地坐标BLH=》空间直角坐标XYZ
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SpatialPosition ConvertToSpatialPosition()
        { return PositionTransform.Geo2Spatial(this); }
        /// <summary>
        /// 将大地坐标类转换为平面坐标类
        /// </summary>
        /// <param name="carPosition0">原点坐标</param>
        /// <returns>平面坐标结构</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        { return PositionTransform.Geo2Zxdp(this, carPosition0); }

        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeoPosition(SerializationInfo info, StreamingContext context)
        { GPSData.SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { GPSData.SerialFields.Save(this, info); }
    }
    #endregion
}
