/*
 * Groups one epoch's observations under its time, in three holders of separate types, and saves or
 * restores them field by field through SerialFields.
 */
namespace GPSData
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class EpochObserv : ISerializable
    {
        public GPStime EpochTime;
        public Observ Gps;
        public GloOneObserv Glo;
        public CmpOneObserv Cmp;

        public EpochObserv()
        {
        }

        public EpochObserv(SerializationInfo info, StreamingContext ctxt)
        {
            SerialFields.Load(this, info);
        }

        /// <summary>
        /// Writes every field through SerialFields; the constructor above reads them back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Save(this, info);
        }
    }
}
