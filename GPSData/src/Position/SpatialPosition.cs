/*
 * Holds an earth-centred x, y, z point, which is used for both stations and satellites.
 * Conversions go through PositionTransform: ConvertToGeoPosition gives geodetic coordinates, and
 * ConvertToZxdp gives the north, east and up offset from a reference point. Distance gives the
 * straight-line range.
 */
namespace Position
{
    using GPSData;
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class SpatialPosition : ISerializable
    {
        public double x;
        public double y;
        public double z;

        public SpatialPosition(double X, double Y, double Z)
        {
            x = X;
            y = Y;
            z = Z;
        }

        public SpatialPosition()
        {
        }

        /// <summary>
        /// Copies the three coordinates into a new, independent instance.
        /// </summary>
        public SpatialPosition(SpatialPosition pos) : this(pos.x, pos.y, pos.z)
        {
        }

        public GeoPosition ConvertToGeoPosition()
        {
            return PositionTransform.Spatial2Geo(this);
        }

        /// <summary>
        /// Offset of this point from carPosition0, rotated into the north, east and up axes at
        /// carPosition0's latitude and longitude.
        /// </summary>
        public PlanePosition ConvertToZxdp(SpatialPosition carPosition0)
        {
            return PositionTransform.Spatial2Zxdp(this, carPosition0);
        }

        /// <summary>
        /// Euclidean range in the same units as the coordinates, metres for the positions in this
        /// program.
        /// </summary>
        public static double Distance(SpatialPosition a, SpatialPosition b)
        {
            return Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public SpatialPosition Clone()
        {
            return new SpatialPosition(this);
        }

        public SpatialPosition(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Save(this, info);
        }
    }
}
