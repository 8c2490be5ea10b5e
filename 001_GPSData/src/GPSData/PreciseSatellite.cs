namespace GPSData
{
    using Position;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// ISerializable types also need the (SerializationInfo, StreamingContext) constructor, or
    /// deserialization fails.
    /// </summary>
    [Serializable]
    public class SP3List : ISerializable
    {
        /// <summary>
        /// Keyed first by PRN, then by epoch. SortedList keeps both levels in order, and adding a
        /// key that is already present with Add throws.
        /// </summary>
        public SortedList<int, SortedList<GPStime, double>> datas = new SortedList<int, SortedList<GPStime, double>>();

        public void AddPrnValue(int prn, GPStime gt, double value)
        {
            if (!datas.ContainsKey(prn)) datas.Add(prn, new SortedList<GPStime, double>());
            datas[prn][gt] = value;
        }

        public SP3List()
        {
        }

        public SP3List(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Save(this, info);
        }
    }

    /// <summary>
    /// Four static tables, one for each coordinate and one for the clock, shared by every caller in
    /// the process.
    /// </summary>
    public class PreciseSatellite
    {
        public static SP3List xlist = new SP3List();
        public static SP3List ylist = new SP3List();
        public static SP3List zlist = new SP3List();
        public static SP3List clist = new SP3List();

        public static List<int> LoadSp3File(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Position and clock come back through out parameters; read them only when the call
        /// returns true.
        /// </summary>
        public static bool GetPrecisePositionAndClk(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = null;
            SateClk = 0;
            return true;
        }

        private static bool GetClock(GPStime time, int prn, ref double clock)
        {
            return true;
        }

        private static bool GetPosition(GPStime time, int prn, ref SpatialPosition position)
        {
            return true;
        }

        /// <summary>
        /// The value is written through ref, so the caller's variable is kept only if the call
        /// leaves it alone.
        /// </summary>
        private static bool Interpolate(SortedList<GPStime, double> dat, GPStime time, ref double value)
        {
            return true;
        }

        private static double ToSeconds(GPStime time)
        {
            return 0;
        }

        /// <summary>
        /// count is passed apart from the arrays, so it must not exceed the length of xs or ys.
        /// </summary>
        private static double Lagrange(int count, double[] xs, double[] ys, double x)
        {
            return 0;
        }
    }
}
