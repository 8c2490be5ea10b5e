namespace GPSData
{
    using Position;
    using System.Collections.Generic;

    public class CmpSatellite
    {
        /// <summary>
        /// Static list shared across the process, like the other broadcast ephemeris holders.
        /// </summary>
        public static List<CMPNav> broadcastEphemeris = new List<CMPNav>();

        public static void PutinBroadcastEphemeris(CMPNav bd)
        {
        }

        /// <summary>
        /// Position and clock come back through out parameters; the bool gives the result.
        /// </summary>
        public static bool GetPositionBRDC(GPStime gt, int prn, out SpatialPosition SatePos, out double SateClk)
        {
            SatePos = null;
            SateClk = 0;
            return true;
        }

        public static int[] GetFlag()
        {
            return null;
        }
    }
}
