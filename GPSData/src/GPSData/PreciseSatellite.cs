/*
 * Loads SP3 precise orbit and clock records into four static tables, keyed by PRN and then by
 * epoch, and interpolates position and clock at any time inside the loaded span. LoadSp3File fills
 * xlist, ylist, zlist and clist, and GetPrecisePositionAndClk reads from them. Because the tables
 * are static and never cleared, loading several files merges them, and a later file overwrites any
 * epoch that is already present.
 */
namespace GPSData
{
    using Position;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable]
    public class SP3List : ISerializable
    {
        /// <summary>
        /// Outer key is the PRN; the inner list keeps that PRN's values in GPStime order.
        /// </summary>
        public SortedList<int, SortedList<GPStime, double>> datas = new SortedList<int, SortedList<GPStime, double>>();

        public void AddPrnValue(int prn, GPStime gt, double value)
        {
            if (!datas.ContainsKey(prn)) datas.Add(prn, new SortedList<GPStime, double>());
            // Assigning through the indexer replaces any value already stored at the same epoch.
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

    public class PreciseSatellite
    {
        /// <summary>
        /// Shared by all callers: positions in metres and clocks in seconds.
        /// </summary>
        public static SP3List xlist = new SP3List();
        public static SP3List ylist = new SP3List();
        public static SP3List zlist = new SP3List();
        public static SP3List clist = new SP3List();

        /// <summary>
        /// Reads the GPS records of an SP3 (a/c) file into the four tables: positions in m, clocks in
        /// s (columns 5-60; the deviations and flags after them are not read); zero positions and
        /// 999999 clocks are left out. Returns the PRNs read, in order.
        /// </summary>
        public static List<int> LoadSp3File(string fileName)
        {
            List<int> prns = new List<int>();
            GPStime gt = null;
            foreach (string line in System.IO.File.ReadAllLines(fileName))
            {
                // An epoch header sets the time for the P lines that follow it; P lines before the
                // first header are skipped because gt is still null.
                if (line.StartsWith("* "))
                {
                    string[] f = line.Substring(1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    gt = new GPStime(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]),
                        double.Parse(f[5], System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (gt != null && line.Length > 4 && line[0] == 'P' && (line[1] == 'G' || line[1] == ' '))
                {
                    // The satellite number sits in columns 3 and 4, after the P and the system
                    // letter.
                    int prn = int.Parse(line.Substring(2, 2));
                    // Columns 5 to 60 hold x, y and z in km and the clock in microseconds, which
                    // the lines below scale to m and s.
                    double[] v = Array.ConvertAll(line.Substring(4, Math.Min(56, line.Length - 4)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                        t => double.Parse(t, System.Globalization.CultureInfo.InvariantCulture));
                    // An all-zero position marks a missing orbit, so no position is stored for
                    // that epoch.
                    if (v[0] != 0 || v[1] != 0 || v[2] != 0)
                    {
                        xlist.AddPrnValue(prn, gt, v[0] * 1000);
                        ylist.AddPrnValue(prn, gt, v[1] * 1000);
                        zlist.AddPrnValue(prn, gt, v[2] * 1000);
                    }
                    // Missing clocks are written as 999999.999999, which this test leaves out.
                    if (v.Length > 3 && v[3] < 999999)
                        clist.AddPrnValue(prn, gt, v[3] * 1e-6);
                    if (!prns.Contains(prn))
                        prns.Add(prn);
                }
            }
            prns.Sort();
            return prns;
        }

        /// <summary>
        /// Position (m) and clock (s) interpolated at epochTime; read them only when the call
        /// returns true (false when the PRN has no data around that time).
        /// </summary>
        public static bool GetPrecisePositionAndClk(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = null;
            SateClk = 0;
            // The clock is interpolated only when the position succeeded, so SateClk stays 0 if
            // the position fails.
            return GetPosition(epochTime, prn, ref SatePos) && GetClock(epochTime, prn, ref SateClk);
        }

        private static bool GetClock(GPStime time, int prn, ref double clock)
        {
            return clist.datas.ContainsKey(prn) && Interpolate(clist.datas[prn], time, ref clock);
        }

        private static bool GetPosition(GPStime time, int prn, ref SpatialPosition position)
        {
            double x = 0, y = 0, z = 0;
            if (!xlist.datas.ContainsKey(prn) || !ylist.datas.ContainsKey(prn) || !zlist.datas.ContainsKey(prn)
                || !Interpolate(xlist.datas[prn], time, ref x) || !Interpolate(ylist.datas[prn], time, ref y) || !Interpolate(zlist.datas[prn], time, ref z))
                return false;
            position = new SpatialPosition(x, y, z);
            return true;
        }

        /// <summary>
        /// Lagrange interpolation through the (up to) 10 epochs around time; value is written only
        /// when time lies within the epochs of dat.
        /// </summary>
        private static bool Interpolate(SortedList<GPStime, double> dat, GPStime time, ref double value)
        {
            double t = ToSeconds(time);
            // No extrapolation: time must lie between the first and last stored epochs.
            if (dat.Count < 2 || t < ToSeconds(dat.Keys[0]) || t > ToSeconds(dat.Keys[dat.Count - 1]))
                return false;
            int i = 0;
            // Stops at the first epoch not earlier than t; the range check above guarantees that
            // it stops.
            while (ToSeconds(dat.Keys[i]) < t)
                i++;
            int n = Math.Min(10, dat.Count);
            // Centres a window of n epochs on i and shifts it back inside the data near the ends.
            // With 96 epochs and i = 41, the window starts at 36 and covers epochs 36 to 45; with
            // i = 2 it starts at 0; with i = 95 it starts at 86.
            int start = Math.Max(0, Math.Min(i - n / 2, dat.Count - n));
            double[] xs = new double[n], ys = new double[n];
            for (int j = 0; j < n; j++)
            {
                // Abscissas are taken relative to t, so the polynomial is evaluated at 0 with
                // small numbers instead of whole-week seconds.
                xs[j] = ToSeconds(dat.Keys[start + j]) - t;
                ys[j] = dat.Values[start + j];
            }
            value = Lagrange(n, xs, ys, 0);
            return true;
        }

        private static double ToSeconds(GPStime time)
        {
            // Continuous seconds across week boundaries, at 604800 s per week.
            return time.Week * 604800.0 + time.Second;
        }

        private static double Lagrange(int count, double[] xs, double[] ys, double x)
        {
            double sum = 0;
            for (int i = 0; i < count; i++)
            {
                double l = ys[i];
                for (int j = 0; j < count; j++)
                    if (j != i) l *= (x - xs[j]) / (xs[i] - xs[j]);
                sum += l;
            }
            return sum;
        }
    }
}
