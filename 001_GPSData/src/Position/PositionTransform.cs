namespace Position
{
    using Position.Orientations;
    using Position.XYZToBLHConvert;

    /// <summary>
    /// Static conversions between Cartesian, geodetic and local plane forms; carPosition0 is the
    /// reference origin.
    /// </summary>
    public class PositionTransform
    {
        public static SpatialPosition Geo2Spatial(GeoPosition wgsPosition)
        {
            return null;
        }

        public static GeoPosition Spatial2Geo(SpatialPosition carPosition)
        {
            return null;
        }

        /// <summary>
        /// Each matrix is evaluated at gpos, so it depends on the point passed in.
        /// </summary>
        public static Algorithm.Matrix GetXYZToBLHDiffMatrix(GeoPosition gpos)
        {
            return null;
        }

        public static Algorithm.Matrix GetBLHToXYZDiffMatrix(GeoPosition gpos)
        {
            return null;
        }

        public static Algorithm.Matrix GetXYZToxyHDiffMatrix(GeoPosition gpos)
        {
            return null;
        }

        public static Algorithm.Matrix GetxyHToXYZDiffMatrix(GeoPosition gpos)
        {
            return null;
        }

        /// <summary>
        /// Plane results are taken relative to carPosition0, so the same origin must be used
        /// throughout a job.
        /// </summary>
        public static PlanePosition Geo2Zxdp(GeoPosition wgsPosition, SpatialPosition carPosition0)
        {
            return null;
        }

        public static PlanePosition Spatial2Zxdp(SpatialPosition carPosition, SpatialPosition carPosition0)
        {
            return null;
        }
    }
}
