namespace AntennaAndReceiver
{
    using GPSData;
    using Position;
    using Position.Orientations;
    using Position.XYZToBLHConvert;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Receiver type, version and comment, plus the rule that turns a measured antenna height into
    /// the height at the reference point.
    /// </summary>
    [Serializable]
    public class Receiver : ISerializable
    {
        public string ReceiverType;
        public string Version;
        public string Comment;

        public Receiver()
        {
        }

        public Receiver(string iReceiverType, string Version, string Comment)
        {
            ReceiverType = iReceiverType;
            this.Version = Version;
            this.Comment = Comment;
        }

        /// <summary>
        /// iType selects how dAntHighReaded is measured; the result goes to dTrueHigh and the bool
        /// reports success. Only kind 0 (measured vertically to the antenna reference point) can be
        /// resolved: the other kinds need antenna dimensions this receiver does not hold.
        /// </summary>
        public bool GetTruePRPHeight(int iType, double dAntHighReaded, out double dTrueHigh)
        {
            dTrueHigh = iType == 0 ? dAntHighReaded : 0;
            return iType == 0;
        }

        public Receiver(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Save(this, info);
        }
    }
}
