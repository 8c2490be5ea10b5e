namespace GPSData
{
    using Position;
    using System;

    /// <summary>
    /// Keplerian broadcast orbit and clock shared by GPS (IS-GPS-200 20.3.3.4.3) and BDS (BDS-SIS-ICD 5.2.4).
    /// </summary>
    internal static class BroadcastOrbit
    {
        /// <summary>
        /// tk: time from toe; tc: time from toc (both s). geo: BDS GEO rule (rotate by -5 deg and OmegaE*tk).
        /// Returns the ECEF position; clk gets the clock offset (s) with the relativistic term.
        /// </summary>
        internal static SpatialPosition Compute(double mu, double omegaE, bool geo, double tk, double tc, double toe,
            double sqrtA, double dn, double m0, double e, double w, double cuc, double cus, double crc, double crs,
            double cic, double cis, double i0, double idot, double omega0, double omegaDot,
            double af0, double af1, double af2, out double clk)
        {
            double a = sqrtA * sqrtA;
            double m = m0 + (Math.Sqrt(mu / (a * a * a)) + dn) * tk;
            double E = m, E0;
            do { E0 = E; E = m + e * Math.Sin(E0); } while (Math.Abs(E - E0) > 1e-14);
            double phi = Math.Atan2(Math.Sqrt(1 - e * e) * Math.Sin(E), Math.Cos(E) - e) + w;
            double s2 = Math.Sin(2 * phi), c2 = Math.Cos(2 * phi);
            double u = phi + cus * s2 + cuc * c2;
            double r = a * (1 - e * Math.Cos(E)) + crs * s2 + crc * c2;
            double i = i0 + cis * s2 + cic * c2 + idot * tk;
            double x = r * Math.Cos(u), y = r * Math.Sin(u);
            double om = omega0 + (omegaDot - (geo ? 0 : omegaE)) * tk - omegaE * toe;
            double X = x * Math.Cos(om) - y * Math.Cos(i) * Math.Sin(om);
            double Y = x * Math.Sin(om) + y * Math.Cos(i) * Math.Cos(om);
            double Z = y * Math.Sin(i);
            clk = af0 + af1 * tc + af2 * tc * tc - 2 * Math.Sqrt(mu) / (299792458.0 * 299792458.0) * e * sqrtA * Math.Sin(E);
            if (!geo)
                return new SpatialPosition(X, Y, Z);
            // GEO: Rz(OmegaE*tk) * Rx(-5 deg)
            double tilt = -5.0 * Math.PI / 180, turn = omegaE * tk;
            double yg = Y * Math.Cos(tilt) + Z * Math.Sin(tilt), zg = -Y * Math.Sin(tilt) + Z * Math.Cos(tilt);
            return new SpatialPosition(X * Math.Cos(turn) + yg * Math.Sin(turn), -X * Math.Sin(turn) + yg * Math.Cos(turn), zg);
        }
    }
}
