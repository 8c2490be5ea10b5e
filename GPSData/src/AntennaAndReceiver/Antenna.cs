/*
 * Parses one antenna block out of ANTEX text, taken from a file or a byte array, into an Antenna
 * that holds its type, serial number, zenith grid and one BiasAndNOAZI per frequency. Both data
 * constructors set up a StreamReader and call Read. Read scans lines by the label in columns 61
 * onwards, fills the fields as the labels come and closes the reader when it returns, so each
 * reader is read only once. Both classes save and restore their public fields through
 * GPSData.SerialFields.
 */
namespace AntennaAndReceiver
{
    using Position;
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// Offset and zenith-dependent pattern values for one frequency of an antenna, filled by
    /// Antenna.Read.
    /// </summary>
    [Serializable]
    public class BiasAndNOAZI : ISerializable
    {
        public double biasN;
        public double biasE;
        public double biasU;
        /// <summary>
        /// One value per zenith step from ZEN1 to ZEN2, so its length comes from the zenith grid
        /// and not from the NOAZI line.
        /// </summary>
        public double[] NOAZI;

        public BiasAndNOAZI(int n)
        {
            // Sized in advance because Read fills NOAZI by index up to this length.
            NOAZI = new double[n];
        }

        public BiasAndNOAZI()
        {
        }

        /// <summary>
        /// Deserialization constructor, the counterpart of GetObjectData.
        /// </summary>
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
        /// Read closes the stream, and the file constructor then sets this field to null.
        /// </summary>
        public FileStream fileStream;
        private StreamReader reader;
        /// <summary>
        /// Set by Read when a matching TYPE / SERIAL NO line is met; until then every other label
        /// is ignored.
        /// </summary>
        public bool isHaveAntaData;
        public BiasAndNOAZI[] B_N;
        /// <summary>
        /// Kept so the MemoryStream that Read reads from has a backing array.
        /// </summary>
        private byte[] rawData;

        /// <summary>
        /// Builds from an in-memory byte array (ANTEX text; the first antenna in it is read); the
        /// other constructor takes a file name and an antenna type.
        /// </summary>
        public Antenna(byte[] data)
        {
            rawData = data;
            reader = new StreamReader(new MemoryStream(rawData));
            // With a null type, the first TYPE / SERIAL NO line in the data is accepted.
            Read(null);
        }

        public Antenna(string antFileName, string type)
        {
            fileStream = new FileStream(antFileName, FileMode.Open, FileAccess.Read);
            reader = new StreamReader(fileStream);
            Read(type);
            // Read has already closed the reader and, with it, the file stream.
            fileStream = null;
        }

        /// <summary>
        /// Reads the ANTEX block whose TYPE / SERIAL NO type (columns 1-20) is type (null: the
        /// first block; its FREQ RMS blocks are skipped) and closes the reader; isHaveAntaData tells
        /// whether it was found.
        /// </summary>
        private void Read(string type)
        {
            // Index of the current frequency block; START OF FREQUENCY moves it to 0 for the first
            // one, and later labels write into B_N[f].
            int f = -1;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // ANTEX labels start in column 61; shorter lines get an empty label and can only
                // match the NOAZI test.
                string label = line.Length > 60 ? line.Substring(60).Trim() : "";
                // Only columns 1 to 60 are split, so the label words never enter v.
                string[] v = line.Substring(0, Math.Min(60, line.Length)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (label == "TYPE / SERIAL NO" && !isHaveAntaData)
                {
                    isHaveAntaData = type == null || line.Substring(0, 20).Trim() == type.Trim();
                    if (isHaveAntaData)
                    {
                        TYPE = line.Substring(0, 20).Trim();
                        SERIAL_No = line.Substring(20, 20).Trim();
                    }
                }
                else if (!isHaveAntaData) continue;
                else if (label == "END OF ANTENNA") break;
                else if (label == "START OF FREQ RMS") while (!reader.ReadLine().Contains("END OF FREQ RMS")) { }
                else if (label == "DAZI") DAZI = double.Parse(v[0]);
                else if (label == "ZEN1 / ZEN2 / DZEN")
                {
                    ZEN1 = double.Parse(v[0]);
                    ZEN2 = double.Parse(v[1]);
                    DZEN = double.Parse(v[2]);
                }
                else if (label == "# OF FREQUENCIES")
                {
                    NUMBER_OF_FREQUENCIES = int.Parse(v[0]);
                    B_N = new BiasAndNOAZI[NUMBER_OF_FREQUENCIES];
                }
                else if (label == "SINEX CODE") SINEX_CODE = line.Substring(0, 10).Trim();
                else if (label == "START OF FREQUENCY") B_N[++f] = new BiasAndNOAZI((int)Math.Round((ZEN2 - ZEN1) / DZEN) + 1);
                else if (label == "NORTH / EAST / UP")
                {
                    B_N[f].biasN = double.Parse(v[0]);
                    B_N[f].biasE = double.Parse(v[1]);
                    B_N[f].biasU = double.Parse(v[2]);
                }
                else if (v.Length > 0 && v[0] == "NOAZI")
                {
                    // Drops the first 8 characters, which hold the NOAZI label, so v[i] is the
                    // i-th zenith value.
                    v = line.Substring(8).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < B_N[f].NOAZI.Length; i++) B_N[f].NOAZI[i] = double.Parse(v[i]);
                }
            }
            reader.Close();
        }

        public Antenna()
        {
        }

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
