namespace Position
{
    using GPSData;
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Local north, east and up components relative to a reference point.
    /// </summary>
    [Serializable]
    public class PlanePosition : ISerializable
    {
        public double n;
        public double e;
        public double u;

        public PlanePosition(double N, double E, double U)
        {
        }

        public PlanePosition()
        {
        }

        /// <summary>
        /// Copy constructor; changes to the copy do not reach pos.
        /// </summary>
        public PlanePosition(PlanePosition pos)
        {
        }

        public PlanePosition Clone()
        {
            return null;
        }

        /// <summary>
        /// Static, so neither point is treated as the receiver of the call.
        /// </summary>
        public static double Distance(PlanePosition pos1, PlanePosition pos2)
        {
            return 0;
        }

        public PlanePosition(SerializationInfo info, StreamingContext context)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
