namespace Position.XYZToBLHConvert
{
    using QUADATIA.CoordLib;

    /// <summary>
    /// XYZ and BLH (radians) on WGS84, through CoordLib's Coord.XyzToBlh/BlhToXyz.
    /// </summary>
    public static class XYZToBLH
    {
        /// <summary>WGS84 semi-major axis and inverse flattening.</summary>
        public const double A = 6378137.0, F = 298.257223563;

        public static GeoPosition XYZ2BLH(SpatialPosition p)
        {
            double b = 0, l = 0, h = 0;
            Coord.XyzToBlh(A, F, p.x, p.y, p.z, ref b, ref l, ref h);
            return new GeoPosition(b, l, h);
        }

        public static SpatialPosition BLH2XYZ(GeoPosition g)
        {
            double x = 0, y = 0, z = 0;
            Coord.BlhToXyz(A, F, g.b, g.l, g.h, ref x, ref y, ref z);
            return new SpatialPosition(x, y, z);
        }
    }
}
