namespace GPSData
{
    using Position;
    using System.Collections.Generic;
    using System.Linq;

    public class CmpSatellite
    {
        /// <summary>
        /// Static list shared across the process, like the other broadcast ephemeris holders.
        /// </summary>
        public static List<CMPNav> broadcastEphemeris = new List<CMPNav>();

        /// <summary>
        /// One record per PRN, issue and toe: a repeated record replaces the older one.
        /// </summary>
        public static void PutinBroadcastEphemeris(CMPNav bd)
        {
            broadcastEphemeris.RemoveAll(e => e.ulPRN == bd.ulPRN && e.iIODE == bd.iIODE && e.lWeek == bd.lWeek && e.lToe == bd.lToe);
            broadcastEphemeris.Add(bd);
        }

        /// <summary>
        /// Position (ECEF, m) and clock offset (s) at GPS time gt. The records hold BDT week and
        /// seconds (BDT = GPST - 14 s, week - 1356); GEO satellites (PRN 1-5, 59-63) by the GEO rule.
        /// False when the PRN has no record within two hours.
        /// </summary>
        public static bool GetPositionBRDC(GPStime gt, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = null;
            SateClk = 0;
            CMPNav n = null;
            double best = 7200;
            GPStime bdt = gt - 14.0;
            bdt.Week -= 1356;
            foreach (CMPNav e in broadcastEphemeris)
            {
                double d = System.Math.Abs(bdt - new GPStime((int)e.lWeek, e.lToe));
                if ((int)e.ulPRN == prn && d <= best) { best = d; n = e; }
            }
            if (n == null)
                return false;
            SatePos = BroadcastOrbit.Compute(3.986004418e14, 7.2921150e-5, prn <= 5 || prn >= 59, bdt - new GPStime((int)n.lWeek, n.lToe),
                bdt - new GPStime((int)n.lWeek, n.lToc), n.lToe, n.dSqr_A, n.dDlta_N, n.dM0, n.dE, n.dW, n.dCuc, n.dCus,
                n.dCrc, n.dCrs, n.dCic, n.dCis, n.dI, n.dIdot, n.dOmega, n.dOmegaDot, n.dAf0, n.dAf1, n.dAf2, out SateClk);
            return true;
        }

        public static int[] GetFlag()
        {
            return broadcastEphemeris.Select(e => (int)e.ulPRN).Distinct().OrderBy(p => p).ToArray();
        }
    }
}
