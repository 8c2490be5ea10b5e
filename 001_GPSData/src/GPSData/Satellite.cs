namespace GPSData
{
    using Position;
    using System.Collections.Generic;

    public class Satellite
    {
        /// <summary>
        /// Static list shared across the process; PutinBroadcastEphemeris adds records to it.
        /// </summary>
        public static List<NavData> broadcastEphemeris = new List<NavData>();

        public static void PutinBroadcastEphemeris(NavData bd)
        {
        }

        /// <summary>
        /// Position and clock come back through out parameters; the bool gives the result.
        /// </summary>
        public static bool GetPositionBRDC(GPStime epochTime, int prn, out SpatialPosition SatePos, out double SateClk)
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
