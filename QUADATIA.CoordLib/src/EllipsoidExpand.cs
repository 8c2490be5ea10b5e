/*
 * Adjusts an ellipsoid so that a projection-plane height H0 lies on its surface at a reference
 * point, and maps points to and from the Cassini-Soldner plane. EllipsoidExpand keeps the old
 * ellipsoid and the chosen change in static fields that Init sets and the GetDelta methods read.
 * Init must therefore run first, and every caller shares that one state. CassiniSoldner keeps its
 * origin and ellipsoid per instance. TransformValue maps B, L to x, y by series. ReverseValue goes
 * back through the footpoint latitude.
 */
using System;
using QUADATIA.CoordLib;

namespace QUADATIA.PublicLib
{
    /// <summary>
    /// 投影面高程的椭球变换：Init fixes a new ellipsoid (or a shifted centre) whose surface
    /// passes H0 at (B0, L0); GetDeltaB/L/H give a point's change of B, L (radians) and H (metres)
    /// from the old to the new ellipsoid by the standard Molodensky formulas.
    /// </summary>
    public static class EllipsoidExpand
    {
        /// <summary>
        /// Only Init reads this, so a change takes effect at the next Init call.
        /// </summary>
        public static ExpandMethod expandmethod = ExpandMethod.expand;

        /// <summary>
        /// a is in metres and f is the flattening itself, not its denominator; the d-fields hold
        /// the old-to-new change that the GetDelta formulas use.
        /// </summary>
        private static double a, f, dA, dF, dX, dY, dZ;

        /// <param name="a0">椭球长半轴</param>
        /// <param name="f0">扁率分母</param>
        public static void Init(double a0, double f0, double B0, double L0, double H0)
        {
            a = a0;
            // f0 is a denominator: 298.257223563 gives f ≈ 0.0033528.
            f = 1 / f0;
            // The fields are reset so each case leaves the others' terms at zero; for example,
            // translation keeps dA = dF = 0.
            dA = dF = dX = dY = dZ = 0;
            double e2 = f * (2 - f);
            switch (expandmethod)
            {
                case ExpandMethod.translation:
                    // The centre moves along the normal at (B0, L0).
                    dX = H0 * Math.Cos(B0) * Math.Cos(L0);
                    dY = H0 * Math.Cos(B0) * Math.Sin(L0);
                    dZ = H0 * Math.Sin(B0);
                    break;
                case ExpandMethod.morph:
                    // Both semi-axes grow by H0.
                    dA = H0;
                    // The new flattening is a·f/(a+H0), so a'·f' = a·f: a − b is unchanged, and b
                    // grows by H0 just as a does.
                    dF = a * f / (a + H0) - f;
                    break;
                default:
                    // Same flattening, a grown so that the surface at B0 rises by H0.
                    dA = H0 / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B0), 2));
                    // Worked case: at B0 = 0 the root is 1, so dA = H0; away from the equator the
                    // root is below 1, so dA is slightly larger than H0.
                    break;
            }
        }

        /// <summary>
        /// Returns the change from the last Init, in metres; it is zero after a translation.
        /// </summary>
        public static double GetDeltaA()
        {
            return dA;
        }

        /// <summary>
        /// Change of the flattening (not of its denominator).
        /// </summary>
        public static double GetDeltaF()
        {
            return dF;
        }

        /// <summary>
        /// B, L and H are on the old ellipsoid; the result is in radians because the metric shift
        /// is divided by the meridian radius M plus H.
        /// </summary>
        public static double GetDeltaB(double B, double L, double H)
        {
            double e2 = f * (2 - f), W = Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            double N = a / W, M = a * (1 - e2) / (W * W * W), b = a * (1 - f);
            return (-dX * Math.Sin(B) * Math.Cos(L) - dY * Math.Sin(B) * Math.Sin(L) + dZ * Math.Cos(B)
                + dA * N * e2 * Math.Sin(B) * Math.Cos(B) / a
                + dF * (M * a / b + N * b / a) * Math.Sin(B) * Math.Cos(B)) / (M + H);
        }

        /// <summary>
        /// Only the centre shift moves longitude; dA and dF have no term here. At B = ±90° the cos
        /// B in the divisor is zero.
        /// </summary>
        public static double GetDeltaL(double B, double L, double H)
        {
            double e2 = f * (2 - f), N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            return (-dX * Math.Sin(L) + dY * Math.Cos(L)) / ((N + H) * Math.Cos(B));
        }

        /// <summary>
        /// Worked case with the default method at B = B0: a/N equals the root W, so −dA·a/N =
        /// −(H0/W)·W = −H0, and the point's height over the new surface drops by H0.
        /// </summary>
        public static double GetDeltaH(double B, double L, double H)
        {
            double e2 = f * (2 - f), N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2)), b = a * (1 - f);
            return dX * Math.Cos(B) * Math.Cos(L) + dY * Math.Cos(B) * Math.Sin(L) + dZ * Math.Sin(B)
                - dA * a / N + dF * b / a * N * Math.Pow(Math.Sin(B), 2);
        }
    }

    /// <summary>
    /// 卡西尼投影（Cassini-Soldner，EPSG 9806 公式）：x 北，y 东，自原点 (B0, L0) 起算。
    /// </summary>
    public class CassiniSoldner
    {
        /// <summary>
        /// M0 is the meridian arc at B0, so x counts northward from the origin's parallel.
        /// </summary>
        private double B0, L0, a, e2, M0;

        /// <param name="f">扁率分母</param>
        /// <param name="a">椭球长半轴</param>
        public CassiniSoldner(double B0, double L0, double f, double a)
        {
            this.B0 = B0;
            this.L0 = L0;
            this.a = a;
            // f here is a denominator; 1 − (1 − 1/f)² equals the squared first eccentricity.
            e2 = 1 - Math.Pow(1 - 1 / f, 2);
            M0 = Arc(B0);
        }

        /// <summary>
        /// Meridian arc length from the equator to latitude B (radians), in metres, by series in e²
        /// up to e⁶; Arc(0) is 0.
        /// </summary>
        private double Arc(double B)
        {
            double e4 = e2 * e2, e6 = e4 * e2;
            return a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * B - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * B)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * B) - 35 * e6 / 3072 * Math.Sin(6 * B));
        }

        /// <summary>
        /// Worked case: with B and L in radians and L = L0, A is 0, so y = 0 and x = Arc(B) − M0.
        /// </summary>
        public void TransformValue(double B, double L, ref double x, ref double y)
        {
            double A = (L - L0) * Math.Cos(B), T = Math.Pow(Math.Tan(B), 2), C = e2 * Math.Pow(Math.Cos(B), 2) / (1 - e2);
            double N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));
            y = N * (A - T * Math.Pow(A, 3) / 6 - (8 - T + 8 * C) * T * Math.Pow(A, 5) / 120);
            x = Arc(B) - M0 + N * Math.Tan(B) * (A * A / 2 + (5 - T + 6 * C) * Math.Pow(A, 4) / 24);
        }

        public void ReverseValue(double x, double y, ref double B, ref double L)
        {
            double e4 = e2 * e2, e6 = e4 * e2, se = Math.Sqrt(1 - e2), e1 = (1 - se) / (1 + se);
            // mu is the rectifying latitude of the footpoint, whose meridian arc equals M0 + x; B1
            // is that footpoint latitude.
            double mu = (M0 + x) / (a * (1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256));
            double B1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + 151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu) + 1097 * Math.Pow(e1, 4) / 512 * Math.Sin(8 * mu);
            double W2 = 1 - e2 * Math.Pow(Math.Sin(B1), 2), N1 = a / Math.Sqrt(W2), R1 = a * (1 - e2) / Math.Pow(W2, 1.5);
            double T1 = Math.Pow(Math.Tan(B1), 2), D = y / N1;
            B = B1 - N1 * Math.Tan(B1) / R1 * (D * D / 2 - (1 + 3 * T1) * Math.Pow(D, 4) / 24);
            // Worked case: when y = 0, D is 0, so B = B1 and L = L0.
            L = L0 + (D - T1 * Math.Pow(D, 3) / 3 + (1 + 3 * T1) * T1 * Math.Pow(D, 5) / 15) / Math.Cos(B1);
        }
    }
}
