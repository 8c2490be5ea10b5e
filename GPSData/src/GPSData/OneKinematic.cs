/*
 * Holds a marker's name and number, three delta values, X/Y/Z coordinates and a start and end
 * time. It is saved and restored through SerialFields and is ordered by start time, so a list of
 * these sorts chronologically.
 */
namespace GPSData
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class OneKinematic : ISerializable, IComparable
    {
        public string markername;
        public string markerNumber;
        public double deltaH;
        public double deltaN;
        public double deltaE;
        public double X;
        public double Y;
        public double Z;
        public GPStime starttime;
        public GPStime endtime;

        public OneKinematic()
        {
        }

        public OneKinematic(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Save(this, info);
        }

        /// <summary>
        /// obj must be a OneKinematic, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            // by start time
            return starttime.CompareTo(((OneKinematic)obj).starttime);
        }
    }
}
