namespace Position
{
    using GPSData;
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Cartesian x, y, z position, convertible to geodetic or plane form.
    /// </summary>
    [Serializable]
    public class SpatialPosition : ISerializable
    {
        public double x;
        public double y;
        public double z;

        public SpatialPosition(double X, double Y, double Z)
        {
        }

        public SpatialPosition()
        {
        }

        /// <summary>
        /// Copy constructor; Clone below also returns a separate instance.
        /// </summary>
        public SpatialPosition(SpatialPosition pos)
        {
        }

        public GeoPosition ConvertToGeoPosition()
        {
            return null;
        }

        /// <summary>
        /// carPosition0 is the reference point that the plane coordinates are taken relative to.
        /// </summary>
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        {
            return null;
        }

        /// <summary>
        /// Static, so neither point is treated as the receiver of the call.
        /// </summary>
        public static double Distance(SpatialPosition a, SpatialPosition b)
        {
            return 0;
        }

        public SpatialPosition Clone()
        {
            return null;
        }

        public SpatialPosition(SerializationInfo info, StreamingContext context)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
