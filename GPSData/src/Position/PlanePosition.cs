/*
 * Holds a local north, east and up offset, the type that PositionTransform.Spatial2Zxdp returns.
 * Instances are copied with Clone and saved through SerialFields.
 */
namespace Position
{
    using GPSData;
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class PlanePosition : ISerializable
    {
        public double n;
        public double e;
        public double u;

        public PlanePosition(double N, double E, double U)
        {
            n = N;
            e = E;
            u = U;
        }

        public PlanePosition()
        {
        }

        public PlanePosition(PlanePosition pos) : this(pos.n, pos.e, pos.u)
        {
        }

        /// <summary>
        /// Returns a new instance, so later changes to either copy leave the other unchanged.
        /// </summary>
        public PlanePosition Clone()
        {
            return new PlanePosition(this);
        }

        /// <summary>
        /// Straight-line distance that counts all three components, up included.
        /// </summary>
        public static double Distance(PlanePosition pos1, PlanePosition pos2)
        {
            double dn = pos1.n - pos2.n, de = pos1.e - pos2.e, du = pos1.u - pos2.u;
            return Math.Sqrt(dn * dn + de * de + du * du);
        }

        public PlanePosition(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Save(this, info);
        }
    }
}
