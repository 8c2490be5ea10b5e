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

        // PZ-90 constants of the GLONASS ICD
        const double GM = 398600.4418e9, AE = 6378136.0, J2 = 1082625.75e-9, WE = 7.292115e-5;

        public static int[] GetFlag()
        {
            List<int> prns = new List<int>();
            for (int i = 0; i < ValidPrn.Length; i++)
                if (ValidPrn[i]) prns.Add(i);
            return prns.ToArray();
        }

        /// <summary>
        /// Adds a record (a repeat of PRN and reference time replaces the older) and marks its PRN valid.
        /// </summary>
        public static void AppendEphemeris(GLONav g)
        {
            EphemerisLists.RemoveAll(e => e.prn == g.prn && e.referenceTime.Equals(g.referenceTime));
            EphemerisLists.Add(g);
            if (g.prn > 0 && g.prn < ValidPrn.Length)
                ValidPrn[g.prn] = true;
        }

        /// <summary>
        /// Integrates the state vector (m, m/s, m/s^2 lunisolar terms) of the record nearest to gt
        /// with 4th order Runge-Kutta (steps of at most 60 s). The clock offset is -TauN + GammaN*(t - tb)
        /// in s. False when the PRN has no record within 30 minutes.
        /// </summary>
        public static bool GetGloSatPosInPZ90(int prn, GPStime gt, out SpatialPosition satePos, out double Clk)
        {
            satePos = null;
            Clk = 0;
            GLONav g = null;
            double best = 1800;
            foreach (GLONav e in EphemerisLists)
            {
                double d = System.Math.Abs(gt - e.referenceTime);
                if (e.prn == prn && d <= best) { best = d; g = e; }
            }
            if (g == null)
                return false;
            double tk = gt - g.referenceTime;
            double[] s = { g.x, g.y, g.z, g.u, g.v, g.w };
            for (double t = tk; t != 0; )
            {
                double h = System.Math.Abs(t) > 60 ? System.Math.Sign(t) * 60 : t;
                double[] k1 = Deriv(s, g), k2 = Deriv(Add(s, k1, h / 2), g), k3 = Deriv(Add(s, k2, h / 2), g), k4 = Deriv(Add(s, k3, h), g);
                for (int i = 0; i < 6; i++)
                    s[i] += h / 6 * (k1[i] + 2 * k2[i] + 2 * k3[i] + k4[i]);
                t -= h;
            }
            satePos = new SpatialPosition(s[0], s[1], s[2]);
            Clk = -g.TauN + g.GammaN * tk;
            return true;
        }

        private static double[] Deriv(double[] s, GLONav g)
        {
            return new double[] { s[3], s[4], s[5], f1(s[0], s[1], s[2], s[3], s[4], s[5], g.xls),
                f2(s[0], s[1], s[2], s[3], s[4], s[5], g.yls), f3(s[0], s[1], s[2], s[3], s[4], s[5], g.zls) };
        }

        private static double[] Add(double[] s, double[] k, double h)
        {
            double[] r = new double[6];
            for (int i = 0; i < 6; i++)
                r[i] = s[i] + k[i] * h;
            return r;
        }

        /// <summary>
        /// Frequency channel of the PRN's latest record, 0 when it has none.
        /// </summary>
        public static int GetChannel(int Prn)
        {
            GLONav g = EphemerisLists.FindLast(e => e.prn == Prn);
            return g == null ? 0 : g.channel;
        }

        // Accelerations in the rotating PZ-90 frame (GLONASS ICD A.3.1.2); xl, yl, zl are the lunisolar terms.
        public static double f1(double xi, double yi, double zi, double ui, double vi, double wi, double xl)
        {
            double r2 = xi * xi + yi * yi + zi * zi, r = System.Math.Sqrt(r2);
            return -GM / (r2 * r) * xi - 1.5 * J2 * GM * AE * AE / (r2 * r2 * r) * xi * (1 - 5 * zi * zi / r2) + WE * WE * xi + 2 * WE * vi + xl;
        }

        public static double f2(double xi, double yi, double zi, double ui, double vi, double wi, double yl)
        {
            double r2 = xi * xi + yi * yi + zi * zi, r = System.Math.Sqrt(r2);
            return -GM / (r2 * r) * yi - 1.5 * J2 * GM * AE * AE / (r2 * r2 * r) * yi * (1 - 5 * zi * zi / r2) + WE * WE * yi - 2 * WE * ui + yl;
        }

        public static double f3(double xi, double yi, double zi, double ui, double vi, double wi, double zl)
        {
            double r2 = xi * xi + yi * yi + zi * zi, r = System.Math.Sqrt(r2);
            return -GM / (r2 * r) * zi - 1.5 * J2 * GM * AE * AE / (r2 * r2 * r) * zi * (3 - 5 * zi * zi / r2) + zl;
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
