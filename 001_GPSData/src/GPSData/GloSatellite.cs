namespace GPSData
{
    using Position;
    using System.Collections.Generic;

    /// <summary>
    /// Broadcast data for this system is held in static members, so every caller in the process
    /// shares one ephemeris list and one validity table.
    /// </summary>
    public class GloSatellite
    {
        public static List<GLONav> EphemerisLists = new List<GLONav>();
        /// <summary>
        /// Sized 25, so indexes run 0 to 24; a PRN of 25 or more cannot be used directly as an
        /// index.
        /// </summary>
        public static bool[] ValidPrn = new bool[25];

        public static int[] GetFlag()
        {
            return null;
        }

        public static void AppendEphemeris(GLONav g)
        {
        }

        /// <summary>
        /// The position and clock come back through out parameters, and the bool reports whether
        /// they are usable.
        /// </summary>
        public static bool GetGloSatPosInPZ90(int prn, GPStime gt, out SpatialPosition satePos, out double Clk)
        {
            satePos = null;
            Clk = 0;
            return true;
        }

        public static int GetChannel(int Prn)
        {
            return 0;
        }

        public static double f1(double xi, double yi, double zi, double ui, double vi, double wi, double xl)
        {
            return 0;
        }

        public static double f2(double xi, double yi, double zi, double ui, double vi, double wi, double yl)
        {
            return 0;
        }

        public static double f3(double xi, double yi, double zi, double ui, double vi, double wi, double zl)
        {
            return 0;
        }

        /// <summary>
        /// Seven parameters: three shifts, three rotations and a scale term m.
        /// </summary>
        public struct Para7
        {
            public double dX;
            public double dY;
            public double dZ;
            public double fX;
            public double fY;
            public double fZ;
            public double m;
        }
    }
}
