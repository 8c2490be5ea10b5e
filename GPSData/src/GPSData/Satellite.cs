namespace GPSData
{
    using Position;
    using System.Collections.Generic;
    using System.Linq;

    public class Satellite
    {
        /// <summary>
        /// Static list shared across the process; PutinBroadcastEphemeris adds records to it.
        /// </summary>
        public static List<NavData> broadcastEphemeris = new List<NavData>();

        /// <summary>
        /// One record per PRN, issue and toe: a repeated record replaces the older one.
        /// </summary>
        public static void PutinBroadcastEphemeris(NavData bd)
        {
            broadcastEphemeris.RemoveAll(e => e.ulPRN == bd.ulPRN && e.iIODE == bd.iIODE && e.lWeek == bd.lWeek && e.lToe == bd.lToe);
            broadcastEphemeris.Add(bd);
        }

        /// <summary>
        /// Position (ECEF, m) and clock offset (s) from the record nearest in toe; false when the
        /// PRN has no record within two hours.
        /// </summary>
        public static bool GetPositionBRDC(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = null;
            SateClk = 0;
            NavData n = null;
            double best = 7200;
            foreach (NavData e in broadcastEphemeris)
            {
                double d = System.Math.Abs(epochTime - new GPStime((int)e.lWeek, e.lToe));
                if ((int)e.ulPRN == prn && d <= best) { best = d; n = e; }
            }
            if (n == null)
                return false;
            SatePos = BroadcastOrbit.Compute(3.986005e14, 7.2921151467e-5, false, epochTime - new GPStime((int)n.lWeek, n.lToe),
                epochTime - new GPStime((int)n.lWeek, n.lToc), n.lToe, n.dSqr_A, n.dDlta_N, n.dM0, n.dE, n.dW, n.dCuc, n.dCus,
                n.dCrc, n.dCrs, n.dCic, n.dCis, n.dI, n.dIdot, n.dOmega, n.dOmegaDot, n.dAf0, n.dAf1, n.dAf2, out SateClk);
            return true;
        }

        public static int[] GetFlag()
        {
            return broadcastEphemeris.Select(e => (int)e.ulPRN).Distinct().OrderBy(p => p).ToArray();
        }
    }
}
