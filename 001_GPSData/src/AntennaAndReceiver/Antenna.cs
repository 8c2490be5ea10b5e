namespace AntennaAndReceiver
{
    using Position;
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    [Serializable]
    public class BiasAndNOAZI : ISerializable
    {
        public double biasN;
        public double biasE;
        public double biasU;
        /// <summary>
        /// One value per azimuth step; the BiasAndNOAZI(int) constructor takes the count.
        /// </summary>
        public double[] NOAZI;

        public BiasAndNOAZI(int n)
        {
        }

        public BiasAndNOAZI()
        {
        }

        public BiasAndNOAZI(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Save(this, info);
        }
    }

    [Serializable]
    public class Antenna : ISerializable
    {
        public string TYPE;
        public string SERIAL_No;
        public double DAZI;
        public double ZEN1;
        public double ZEN2;
        public double DZEN;
        public int NUMBER_OF_FREQUENCIES;
        public string SINEX_CODE;
        /// <summary>
        /// Public open stream; while it is set, this object holds the file handle.
        /// </summary>
        public FileStream fileStream;
        private StreamReader reader;
        public bool isHaveAntaData;
        /// <summary>
        /// The array of per-entry bias and pattern records.
        /// </summary>
        public BiasAndNOAZI[] B_N;
        private byte[] rawData;

        /// <summary>
        /// Builds from an in-memory byte array; the other constructor takes a file name and an
        /// antenna type.
        /// </summary>
        public Antenna(byte[] data)
        {
        }

        public Antenna(string antFileName, string type)
        {
        }

        public Antenna()
        {
        }

        /// <summary>
        /// Deserialization constructor, paired with GetObjectData below.
        /// </summary>
        public Antenna(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GPSData.SerialFields.Save(this, info);
        }
    }
}
