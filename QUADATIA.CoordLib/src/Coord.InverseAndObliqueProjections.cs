/*
 * Converts between grid coordinates and geodetic latitude and longitude, in radians, on an
 * ellipsoid given by a and inverse flattening f. It covers Mercator, northern and southern
 * transverse series, one- and two-parallel Lambert conics, oblique stereographic and two oblique
 * Mercator families. Each projection method derives e2 = 1 − (1 − 1/f)² itself, for example about
 * 0.00669 for f ≈ 298.257, and returns results through ref parameters. The methods share only the
 * class-level EulerNumber, Epsilon and e2formula and the solvers FindLatitudeRoots and
 * SolveLatitudeSecant. The wrappers at the end let formulas call Sin, Pow, Ln and the rest
 * unqualified.
 */
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// Inverse normal Mercator. Longitude is y divided by the parallel radius at B0. Latitude
        /// comes from handing EulerNumber raised to the scaled x, with e, to FindLatitudeRoots over
        /// −π/2..π/2 with step 0.2 and tolerance Epsilon, then reading Btemp[0].
        /// </summary>
        public static void Mercator_xtoB(double a, double f, double h, double Bc, double x, double y, double B0, double L0, ref double m_B, ref double m_L)
        {
            double e, N, W, Bi, At1 = 0;
            double[] Btemp = new double[2];
            double PM;
            double e2 = 1.0 - System.Math.Pow(1.0 - (1.0 / f), 2);
            // PM is h scaled by (1 − e2·sin²Bc)/√(1 − e2). At Bc = 0 and e2 ≈ 0.00669 the factor
            // is about 1.0034, so h = 100 adds roughly 100.34 to a.
            PM = h * (1.0 - e2 * System.Math.Pow(System.Math.Sin(Bc), 2)) / System.Math.Sqrt(1.0 - e2);
            // The parameter a is overwritten, so every later radius here uses the enlarged axis.
            a = a + PM;

            e = System.Math.Sqrt(1.0 - System.Math.Pow(1.0 - 1.0 / f, 2));
            // Parallel radius at B0. At B0 = ±π/2 it is zero and the divisions below give
            // infinities or NaN.
            N = a * System.Math.Cos(B0) / System.Math.Sqrt(1.0 - System.Math.Pow(e * System.Math.Sin(B0), 2));
            m_L = L0 + y / N;
            // Exponential form of the isometric latitude at B0. The next line takes its logarithm
            // to base EulerNumber.
            Bi = System.Math.Tan(System.Math.PI / 4.0 + B0 / 2.0) * System.Math.Pow((1.0 - e * System.Math.Sin(B0)) / (1.0 + e * System.Math.Sin(B0)), e / 2.0);
            Bi = System.Math.Log10(Bi) / System.Math.Log10(EulerNumber);
            // Only when B0 is within Epsilon of zero is x shifted by −N·Bi; otherwise x is used
            // unshifted.
            if (System.Math.Abs(B0) < Epsilon)
            {
                W = -N * Bi;
                At1 = (x - W) / N;
            }
            else
            {
                W = 0;
                At1 = (x - W) / N;
            }
            // Pow(10, z·Log10(EulerNumber)) equals EulerNumber to the power z, undoing the
            // logarithm before the root search.
            At1 = System.Math.Pow(10, At1 * System.Math.Log10(EulerNumber));
            FindLatitudeRoots(e, At1, -System.Math.PI / 2.0, System.Math.PI / 2.0, 0.2, Epsilon, Btemp, 1);
            m_B = Btemp[0];
        }
        /// <summary>
        /// Inverse transverse Mercator, north side. x is added to the meridian arc up to Bc. A sine
        /// series turns the total arc into footpoint latitude BF, and the radii at BF drive the
        /// latitude and longitude series. No scale factor or false offset is removed.
        /// </summary>
        public static void UTM_ToGeodetic(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1 - System.Math.Pow(1 - 1.0 / f, 2);
            double eP2 = e2 / (1 - e2);
            double BF, W, V, n, Bj, N, M, t, Eta2;
            // A–D are meridian-arc series coefficients in e2. With e2 ≈ 0.00669, A ≈ 0.99832.
            double A = 1 - e2 / 4 - e2 * e2 * 3 / 64 - e2 * e2 * e2 * 5 / 256;
            double B = e2 * 3 / 8 + e2 * e2 * 3 / 32 + e2 * e2 * e2 * 45 / 1024;
            double C = e2 * e2 * 15 / 256 + e2 * e2 * e2 * 45 / 1024;
            double D = e2 * e2 * e2 * 35 / 3072;

            Bj = a * (A * Bc - B * System.Math.Sin(2 * Bc) + C * System.Math.Sin(4 * Bc) - D * System.Math.Sin(6 * Bc));
            W = Bj + x;
            // Dividing the arc by a·A gives the rectifying latitude n in radians.
            n = W / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            // For e2 ≈ 0.00669, V ≈ 0.00168.
            V = (1 - System.Math.Sqrt(1 - e2)) / (1 + System.Math.Sqrt(1 - e2));

            BF = n + (V * 3 / 2 - V * V * V * 27 / 32) * System.Math.Sin(2 * n);
            BF = BF + (V * V * 21 / 16 - V * V * V * V * 55 / 32) * System.Math.Sin(4 * n);
            BF = BF + V * V * V * 151 / 96 * System.Math.Sin(6 * n);
            BF = BF + V * V * V * V * 1097 / 512 * System.Math.Sin(8 * n);
            N = a / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(BF), 2));               
            M = a * (1 - e2) / System.Math.Pow(1 - e2 * (System.Math.Pow(System.Math.Sin(BF), 2)), 1.5);
            t = System.Math.Pow(System.Math.Tan(BF), 2);
            Eta2 = eP2 * (System.Math.Pow(System.Math.Cos(BF), 2));

            // X is the easting as an angle at radius N. Longitude is divided by cos BF, so BF near
            // ±π/2 gives huge or infinite values.
            double X = y / N;
            W = X * X / 2 - (5 + 3 * t + 10 * Eta2 - 4 * Eta2 * Eta2 - 9 * eP2) * System.Math.Pow(X, 4) / 24 + (61 + 90 * t + 298 * Eta2 + 45 * t * t - 252 * eP2 - 3 * Eta2 * Eta2) * System.Math.Pow(X, 6) / 720;
            // For y = 0, X and W are zero, so the results are exactly BF and L0.
            m_B = BF - N * System.Math.Tan(BF) / M * W;
            m_L = X - (1 + 2 * t + Eta2) * X * X * X / 6 + (5 - 2 * Eta2 + 28 * t - 3 * Eta2 * Eta2 + 8 * eP2 + 24 * t * t) * X * X * X * X * X / 120;
            m_L = L0 + m_L / System.Math.Cos(BF);

        }

        /// <summary>
        /// Southern mirror of UTM_ToGeodetic. x is subtracted from the arc, and X takes the
        /// opposite sign of y/N, so a positive y gives a longitude below L0.
        /// </summary>
        public static void UTM_South_xtoB(double a, double f, double h, double Bc, double x, double y, double L0, ref double m_B, ref double m_L)
        {
            double e2 = 1 - System.Math.Pow(1 - 1.0 / f, 2);
            double eP2 = e2 / (1 - e2);
            double BF, W, V, n, Bj, N, M, t, Eta2;
            double A = 1 - e2 / 4 - e2 * e2 * 3 / 64 - e2 * e2 * e2 * 5 / 256;
            double B = e2 * 3 / 8 + e2 * e2 * 3 / 32 + e2 * e2 * e2 * 45 / 1024;
            double C = e2 * e2 * 15 / 256 + e2 * e2 * e2 * 45 / 1024;
            double D = e2 * e2 * e2 * 35 / 3072;

            Bj = a * (A * Bc - B * System.Math.Sin(2 * Bc) + C * System.Math.Sin(4 * Bc) - D * System.Math.Sin(6 * Bc));
            W = Bj - x;
            n = W / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            V = (1 - System.Math.Sqrt(1 - e2)) / (1 + System.Math.Sqrt(1 - e2));

            BF = n + (V * 3 / 2 - V * V * V * 27 / 32) * System.Math.Sin(2 * n);
            BF = BF + (V * V * 21 / 16 - V * V * V * V * 55 / 32) * System.Math.Sin(4 * n);
            BF = BF + V * V * V * 151 / 96 * System.Math.Sin(6 * n);
            BF = BF + V * V * V * V * 1097 / 512 * System.Math.Sin(8 * n);
            M = a * (1 - e2) / System.Math.Pow(1 - e2 * (System.Math.Pow(System.Math.Sin(BF), 2)), 1.5);
            N = a / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(BF), 2));
            t = System.Math.Pow(System.Math.Tan(BF), 2);
            Eta2 = eP2 * (System.Math.Pow(System.Math.Cos(BF), 2));

            double X = -y / N;
            W = X * X / 2 - (5 + 3 * t + 10 * Eta2 - 4 * Eta2 * Eta2 - 9 * eP2) * System.Math.Pow(X, 4) / 24 + (61 + 90 * t + 298 * Eta2 + 45 * t * t - 252 * eP2 - 3 * Eta2 * Eta2) * System.Math.Pow(X, 6) / 720;
            m_B = BF - N * System.Math.Tan(BF) / M * W;
            m_L = X - (1 + 2 * t + Eta2) * System.Math.Pow(X, 3) / 6 + (5 - 2 * Eta2 + 28 * t - 3 * Eta2 * Eta2 + 8 * eP2 + 24 * t * t) * System.Math.Pow(X, 5) / 120;
            m_L = L0 + m_L / System.Math.Cos(BF);
        }

        /// <summary>
        /// Inverse one-parallel Lambert conic. The polar angle and radius of the point about the
        /// cone apex give longitude directly. They also give m, which SolveLatitudeSecant receives
        /// with 1e−8, 20 and e to produce m_B.
        /// </summary>
        public static void Lambert_CC1SP_xtoB(double a, double f, double B0, double L0, double k0, double x, double y, ref double m_B, ref double m_L)
        {
            double N, M, n, r;
            double e2 = 1 - System.Math.Pow(1 - 1 / f, 2);
            r = System.Math.Sqrt(e2);
            N = System.Math.Cos(B0) / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(B0), 2));
            M = System.Math.Tan(System.Math.PI / 4 - B0 / 2) / System.Math.Pow((1 - r * System.Math.Sin(B0)) / (1 + r * System.Math.Sin(B0)), r / 2);
            // The cone constant n = sin B0 is a divisor and an exponent, so B0 = 0 gives 0/0.
            n = System.Math.Sin(B0);
            // c fits the cone to B0: the next line's tmpM equals a·k0·N/n, the radius to the
            // origin.
            double c = N / (n * System.Math.Pow(M, n));
            double tmpM = a * c * System.Math.Pow(M, n) * k0;
            // Atan is used rather than Atan2, so the angle stays within ±π/2. For B0 = 30°, n =
            // 0.5, and an angle of 0.1 becomes 0.2 east of L0.
            double l = System.Math.Atan(y / (tmpM - x));
            m_L = l / n + L0;
            double t = System.Math.Sqrt(System.Math.Pow(y, 2) + System.Math.Pow(tmpM - x, 2));
            // The radius takes the sign of n. Because c also carries that sign, t/(a·c·k0) stays
            // positive for southern B0.
            t=System.Math.Abs(t)*n/System.Math.Abs(n);
            // Inverts radius = a·c·k0·m^n, the same form that built tmpM from M.
            double m = System.Math.Pow(t / (a * c * k0), 1 / n);
            SolveLatitudeSecant(ref m_B,  1.0e-8,  20, m, r);
        }
        /// <summary>
        /// Two-parallel version of the conic inverse, with no scale factor. B1 and B2 fix the cone,
        /// and B0 sets only the origin radius. Local names are swapped: n holds the eccentricity
        /// and e the cone constant.
        /// </summary>
        public static void Lambert_CC2SP_xtoB(double a, double f, double B0, double L0, double B1, double B2, double x, double y, ref double m_B, ref double m_L)
        {
            double e, M1, M2, M0, N1, N2, n;
            double e2 = 1 - System.Math.Pow(1 - 1 / f, 2);
            n = System.Math.Sqrt(e2);
            N1 = System.Math.Cos(B1) / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(B1), 2));
            N2 = System.Math.Cos(B2) / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(B2), 2));
            M1 = System.Math.Tan(System.Math.PI / 4 - B1 / 2) / System.Math.Pow((1 - n * System.Math.Sin(B1)) / (1 + n * System.Math.Sin(B1)), n / 2);
            M2 = System.Math.Tan(System.Math.PI / 4 - B2 / 2) / System.Math.Pow((1 - n * System.Math.Sin(B2)) / (1 + n * System.Math.Sin(B2)), n / 2);
            M0 = System.Math.Tan(System.Math.PI / 4 - B0 / 2) / System.Math.Pow((1 - n * System.Math.Sin(B0)) / (1 + n * System.Math.Sin(B0)), n / 2);
            // The ratio of logarithms does not depend on the base. B1 equal to B2 gives 0/0.
            e = (System.Math.Log10(N1 / N2) / System.Math.Log10(M1 / M2));
            double c = N1 / (e * System.Math.Pow(M1, e));
            double tmpM = a * c * System.Math.Pow(M0, e);
            double l = System.Math.Atan(y / (tmpM - x));
            m_L = l / e + L0;
            double t = System.Math.Sqrt(System.Math.Pow(y, 2) + System.Math.Pow(tmpM - x, 2));
            t = System.Math.Abs(t) * e / System.Math.Abs(e);
            double m = System.Math.Pow(t / (a * c), 1 / e);
            SolveLatitudeSecant(ref m_B,  1.0e-8,  20, m, n);
        }
        /// <summary>
        /// Inverse oblique stereographic through a conformal sphere of radius R = √(M1·N1) with
        /// exponent n. The grid point yields sphere longitude and latitude q0 through arctangents.
        /// A Newton loop on the isometric latitude then refines m_B.
        /// </summary>
        public static void Stereo_Oblique_xtoB(double a, double f, double B0, double L0, double k0, double m_x, double m_y, ref double m_B, ref double m_L)
        {
            double e;
            double e2 = 1 - System.Math.Pow(1 - 1 / f, 2);
            e = System.Math.Sqrt(e2);
            double M, R, n, B2, B1, C, Z;
            double M1 = a * (1 - e2) / System.Math.Pow(1 - e2 * System.Math.Pow(System.Math.Sin(B0), 2), 1.5);
            double N1 = a / System.Math.Sqrt(1 - e2 * System.Math.Pow(System.Math.Sin(B0), 2));
            R = System.Math.Sqrt(M1 * N1);
            // At B0 = 0 with e2 ≈ 0.00669, n ≈ 1.00336; at the poles n is exactly 1.
            n = System.Math.Sqrt(1 + e2 * System.Math.Pow(System.Math.Cos(B0), 4) / (1 - e2));
            B1 = (1 + System.Math.Sin(B0)) / (1 - System.Math.Sin(B0));
            B2 = (1 - e * System.Math.Sin(B0)) / (1 + e * System.Math.Sin(B0));
            double B4 = System.Math.Pow(B1 * System.Math.Pow(B2, e), n);
            double w;
            double B6 = (B4 - 1) / (B4 + 1);
            // B6 is a first sine of the origin's sphere latitude. Z rescales B4 so that w yields
            // the final q, and Z is divided out again when latitude is recovered.
            Z = (n + System.Math.Sin(B0)) * (1 - B6) / ((n - System.Math.Sin(B0)) * (1 + B6));
            w = Z * B4;
            double q = System.Math.Asin((w - 1) / (w + 1));
            double l1 = L0;
            // For x = y = 0, d and l0 are 0, so l = L0 and q0 = q: the grid origin maps back to
            // the sphere origin.
            C = 2 * R * k0 * System.Math.Tan(System.Math.PI / 4 - q / 2);
            M = 4 * R * k0 * System.Math.Tan(q) + C;
            double d = System.Math.Atan(m_y * k0 / (M + m_x * k0));
            double l0 = System.Math.Atan(m_y * k0 / (C - m_x * k0)) - d;
            double q0;
            double l = l0 + 2 * d + l1;

            q0 = q + 2 * System.Math.Atan((m_x * k0 - m_y * k0 * System.Math.Tan(l0 / 2)) / (2 * R * k0));
            m_L = (l - l1) / n + l1;
            // C is the target isometric latitude: half the base-EulerNumber log of (1 + sin
            // q0)/(Z·(1 − sin q0)), divided by n.
            C = 0.5 * System.Math.Log10((1 + System.Math.Sin(q0)) / (Z * (1 - System.Math.Sin(q0)))) / System.Math.Log10(EulerNumber) / n;
            // The starting value treats C as a spherical isometric latitude.
            m_B = 2 * System.Math.Atan(System.Math.Pow(EulerNumber, C)) - System.Math.PI / 2;
            int i = 0;
            double C1, D1;
            // The loop stops once a step is at most 1e−8 or after 10 passes, whichever comes
            // first.
            do
            {
                C1 = System.Math.Log10(System.Math.Tan(m_B / 2 + System.Math.PI / 4) * System.Math.Pow((1 - e * System.Math.Sin(m_B)) / (1 + e * System.Math.Sin(m_B)), e / 2)) / System.Math.Log10(EulerNumber);
                // The factor cos B·(1 − e2·sin²B)/(1 − e2) is the reciprocal slope of the
                // isometric latitude, so each pass is a Newton step.
                D1 = (C1 - C) * System.Math.Cos(m_B) * (1 - e2 * System.Math.Pow(System.Math.Sin(m_B), 2)) / (1 - e2);
                m_B = m_B - D1;
                i++;
            } while (System.Math.Abs(D1) > 1.0e-8 && i < 10);
        }



        /// <summary>
        /// Forward oblique Mercator. Constants come from B0, Kc and the angle B1. The point maps to
        /// skew values xm and ya, with the offset u removed from ya, and the last two lines rotate
        /// these by B2.
        /// </summary>
        public static void Mecator_Oblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double e;
            double e2 = 1 - Pow(1 - 1 / f, 2);
            e = Sqrt(e2);
            double m, n, D, r, F, s, t, u, v, c, xa, ya, w, xk, pk, xm;
            // Only for exactly this a and f, compared with ==, are fixed e and e2 used. Any other
            // pair keeps the derived values.
            if (a == 6377298.556 && f == 300.8017)
            {
                e = 0.081472981;
                e2 = 0.006637847;
            }
            n = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
            r = a * n * Kc * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
            m = Tan(System.Math.PI / 4 - B0 / 2) / Pow((1 - e * Sin(B0)) / (1 + e * Sin(B0)), e / 2);
            xk = n * Sqrt(1 - e2) / (Cos(B0) * Sqrt(1 - e2 * Pow(Sin(B0), 2)));
            // At B0 = 0, xk works out to 1 and Sign returns 0, so pk equals xk.
            if (xk < 1)
            {
                pk = xk;
            }
            else
            {
                pk = xk+Sqrt(xk * xk - 1) * Sign(B0);
            }
            
            D = pk * Pow(m, n);
            F = (pk - 1 / pk) / 2;
            // Asin gives NaN once |sin B1| exceeds xk.
            t = Asin(Sin(B1) / xk);
            c = L0 - Asin(F * Tan(t)) / n;
            if (xk < 1)
            {
                u = 0;
            }
            else
            {
                u = r / n * Atan(Sqrt(xk * xk - 1) / Cos(B1)) * Sign(B0);
            }
            // For B = B0, s equals pk.
            m = Tan(System.Math.PI / 4 - B / 2) / Pow((1 - e * Sin(B)) / (1 + e * Sin(B)), e / 2);
            s = D / Pow(m, n);
            v = (s - 1 / s) / 2;
            w = (s + 1 / s) / 2;
            xa = Sin(n * (L - c));
            ya = (-xa * Cos(t) + v * Sin(t)) / w;
            // Log10 divided by Log10(EulerNumber) is a base-EulerNumber log; ya = 0 gives xm = 0.
            // The next line overwrites ya.
            xm = r * Log10((1 - ya) / (1 + ya)) / (2 * n) / Log10(EulerNumber);
            ya = r / n * Atan((v * Cos(t) + xa * Sin(t)) / Cos(n * (L - c)))-Abs(u)*Sign(B0);
            // With B2 = 0, y = xm and x = ya.
            y = xm * Cos(B2) + ya * Sin(B2);
            x = ya * Cos(B2) - xm * Sin(B2);
        }

        /// <summary>
        /// Inverse of Mecator_Oblique_Btox with the same constants. The point is rotated back and E
        /// is re-added. F3 and a root give an angle that a one-pass series in e2 turns into B,
        /// without iteration.
        /// </summary>
        public static void Mecator_Oblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double e;
            double e2 = 1 - Pow(1 - 1 / f, 2);
            e = Sqrt(e2);
            double m, n, r, F, t, u, xk, pk;
            if (a == 6377298.556 && f == 300.8017)
            {
                e = 0.081472981;
                e2 = 0.006637847;
            }
            n = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
            r = a * n * Kc * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
            m = Tan(System.Math.PI / 4 - B0 / 2) / Pow((1 - e * Sin(B0)) / (1 + e * Sin(B0)), e / 2);
            xk = n * Sqrt(1 - e2) / (Cos(B0) * Sqrt(1 - e2 * Pow(Sin(B0), 2)));
            if (xk < 1)
            {
                pk = xk;
            }
            else
            {
                pk = xk + Sqrt(xk * xk - 1) * Sign(B0);
            }
            double D, E;
            D = pk * Pow(m, n);
            F = (pk - 1 / pk) / 2;
            t = Asin(Sin(B1) / xk);
             // u here plays the role of c in the forward method, and E that of u.
             u = L0 - Asin(F * Tan(t)) / n;
            if (xk < 1)
            {
                E = 0;
            }
            else
            {
                E = r / n * Atan(Sqrt(xk * xk - 1) / Cos(B1)) * Sign(B0);
            }
            double dx, dy, C, G, F1, F2, F3, H, F0, D1;
            dx = x;
            dy = y;
      
            C= dy * Cos(B2) - dx * Sin(B2);
            G = dx * Cos(B2) + dy * Sin(B2) + Abs(E) * Sign(B0);
            // This reverses the forward logarithm. F1 and F2 are the half-difference and half-sum
            // of F0 and 1/F0.
            F0=Pow(EulerNumber, -n * C / r);
            F1 = (F0 - 1 / F0) / 2;
            F2=(F0 + 1 / F0) / 2;
            H=Sin(n * G / r);
            F3=(H * Cos(t) + F1 * Sin(t)) / F2;

            D1=Pow(D / Sqrt((1 + F3) / (1 - F3)), 1 / n);
            B=0.5*System.Math.PI- 2 * Atan(D1);
            // Sine terms of 2B, 4B, 6B and 8B with e2-polynomial coefficients; with e2 = 0 all
            // vanish.
            B=B+Sin(2*B)*(0.50 * e2 + 0.20833333333333334 * e2 * e2 + 0.08333333333333333 * e2 * e2 * e2 + 0.03611111111111111 * e2*e2*e2*e2)+
            Sin(4 * B) * ( 0.14583333333333334 * e2*e2+  0.12083333333333333 * e2 * e2 * e2 + 0.07039930555555556 * e2 * e2 * e2 * e2)+Sin(6*B)* (  0.058333333333333334 * e2 * e2
                * e2 + 0.07232142857142858 * e2 * e2 * e2 * e2)+Sin(8*B)* ( 0.026531498015873015 * e2 * e2 * e2 * e2);
            L = u - Atan((F1 * Cos(t) - H * Sin(t)) / Cos(n * G / r)) / n;
        }

        /// <summary>
        /// Forward oblique Mercator with two cases. When B1 is within 1e−6 of π/2, the point goes
        /// through a conformal sphere tilted by E. Otherwise the Mecator_Oblique_Btox steps run
        /// without subtracting u.
        /// </summary>
        public static void Mecator_HotineOblique_Btox(double a, double f, double B0, double L0, double Kc, double B1, double B2, double B, double L, ref double x, ref double y)
        {
            double e;
            double e2 = 1 - Pow(1 - 1 / f, 2);
            double r, M, c, E, i, f0, D, C, T, j, t, g, h, D1, J, T3;
            e = Sqrt(e2);
            // Only when e2formula is 1 is e2 changed: to the fixed pair, or else recomputed from
            // the semi-minor axis r. The recomputed value is algebraically equal to the initial
            // e2.
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    e = 0.081472981;
                    e2 = 0.006637847;
                }
                else
                {
                    r = a * ((f - 1) / f);
                    e2 = (a * a - r * r) / (a * a);
                }
            }
            if (Abs(B1 - System.Math.PI / 2) < 1.0e-6)
            {
                e = Sqrt(e2);
                M = a * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                c = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                E = ArcSin(Sin(B0) / c);
                // i makes B = B0 give t = E. At the origin, j = 0, so D and T3 are 0 and both
                // outputs are 0.
                i = Ln(Tan(System.Math.PI / 4 + E / 2)) - c * Ln(Tan(System.Math.PI / 4 + B0 / 2)) + c * e / 2 * Ln((1 + e * Sin(B0)) / (1 - e * Sin(B0)));
                f0 = c * Ln(Tan(System.Math.PI / 4 + B / 2)) - c * e / 2 * Ln((1 + e * Sin(B)) / (1 - e * Sin(B))) + i;
                t = 2 * (ArcTan(Pow(System.Math.E, f0)) - System.Math.PI / 4);
                j = c * (L - L0);
                D = ArcTan(Sin(j) / (Sin(E)*Tan(t)+Cos(E)*Cos(j)));
                T3 = ArcSin(Cos(E) * Sin(t)-Sin(E)*Cos(t)*Cos(j));
                g = M * D;
                // h applies ½·ln((1 + sin T3)/(1 − sin T3)) to T3.
                h = M / 2 * Ln((1 + Sin(T3))/(1 - Sin(T3)));
                y = g;
                x = h;
            }
            else
            {
                // D1, J, T and j stand for n, r, xk and pk of Mecator_Oblique_Btox.
                D1 = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                J = a * D1 * Kc * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                t = Tan(System.Math.PI / 4 - B0 / 2) / Pow((1 - e * Sin(B0)) / (1 + e * Sin(B0)), e / 2);
                T = D1 * Sqrt(1 - e2) / (Cos(B0) * Sqrt(1 - e2 * Pow(Sin(B0), 2)));
                if (T < 1)
                {
                    j = T;
                }
                else
                {
                    j = T + Sqrt(T * T - 1) * Sign(B0);
                }
                M = j * Pow(t, D1);
                C = (j - 1 / j) / 2;
                E = Asin(Sin(B1) / T);
                D = L0 - Asin(C * Tan(E)) / D1;
                // Later lines overwrite t, M, J and the parameter f, so flattening is unavailable
                // below.
                t = Tan(System.Math.PI / 4 - B / 2) / Pow((1 - e * Sin(B)) / (1 + e * Sin(B)), e / 2);
                i = M / Pow(t, D1);
                f0 = (i - 1 / i) / 2;
                f = (i + 1 / i) / 2;
                g = Sin(D1 * (L - D));
                h = (-1 * g * Cos(E) + f0 * Sin(E)) / f;
                M = J * Ln((1 - h) / (1 + h)) / (2 * D1);
                J = J / D1 * Atan((f0 * Cos(E) + g * Sin(E)) / Cos(D1 * (L - D)));
                y = M * Cos(B2) + J * Sin(B2);
                x = J * Cos(B2) - M * Sin(B2);
            }
        }
        /// <summary>
        /// Inverse of Mecator_HotineOblique_Btox with the same two cases.
        /// </summary>
        public static void Mecator_HotineOblique_xtoB(double a, double f, double B0, double L0, double Kc, double B1, double B2, double x, double y, ref double B, ref double L)
        {
            double e;
            double e2 = 1 - Pow(1 - 1 / f, 2);
            double r, M, c, E, i, f0, f1, f2, f3, D, C, T, j, t, D1, J;
            e = Sqrt(e2);
            // Here e2formula = 1 only swaps in the fixed pair.
            if (e2formula == 1)
            {
                if (a == 6377298.556 && f == 300.8017)
                {
                    e = 0.081472981;
                    e2 = 0.006637847;
                }
            }
            if (Abs(B1 - System.Math.PI / 2) < 1.0e-6)
            {
                M = a * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                r = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                E = ArcSin(Sin(B0) / r);
                c = Ln(Tan(System.Math.PI / 4 + E / 2)) - r * Ln(Tan(System.Math.PI / 4 + B0 / 2)) + r * e / 2 * Ln((1 + e * Sin(B0)) / (1 - e * Sin(B0)));
                i = y;
                f0 = x;
                // For x = y = 0, f2 and f1 are 0, so f = E, D = 0 and L = L0.
                f1 = i / M;
                f2 = 2 * (ArcTan(System.Math.Exp(f0 / M)) - System.Math.PI / 4);
                f = ArcSin(Cos(E) * Sin(f2) + Sin(E) * Cos(f2) * Cos(f1));
                D = ArcTan(Sin(f1) / (Cos(E) * Cos(f1) - Sin(E) * Tan(f2)));
                L = L0 + D / r;
                B = f;
                T = 0;
                // ln tan(π/4 + asin(e·sin B)/2) equals ½·ln((1 + e·sin B)/(1 − e·sin B)). The loop
                // has no pass limit and ends only when successive values agree within 1e−14.
                do
                {
                    D1 = B;
                    T = (Ln(Tan(System.Math.PI / 4 + f / 2)) - c) / r + e * Ln(Tan(System.Math.PI / 4 + ArcSin(e * Sin(D1)) / 2));
                    B = 2 * ArcTan(System.Math.Exp(T)) - System.Math.PI / 2;
                } while (Abs(B - D1) > 1.0e-14);
            }
            else
            {
                D1 = Sqrt(1 + e2 * Pow(Cos(B0), 4) / (1 - e2));
                J = a * D1 * Kc * Sqrt(1 - e2) / (1 - e2 * Pow(Sin(B0), 2));
                t = Tan(System.Math.PI / 4 - B0 / 2) / Pow((1 - e * Sin(B0)) / (1 + e * Sin(B0)), e / 2);
                T = D1 * Sqrt(1 - e2) / (Cos(B0) * Sqrt(1 - e2 * Pow(Sin(B0), 2)));
                if (T < 1)
                {
                    j = T;
                }
                else
                {
                    j = T + Sqrt(T * T - 1) * Sign(B0);
                }
                M = j * Pow(t, D1);
                C = (j - 1 / j) / 2;
                E = Asin(Sin(B1) / T);
                c = L0 - Asin(C * Tan(E)) / D1;
                if (T < 1)
                {
                    t = 0;
                }
                else
                {
                    t = J / D1 * Atan(Sqrt(T * T - 1) / Cos(B1)) * Sign(B0);
                }
                i = y * Cos(B2) - x * Sin(B2);
                f0 = x * Cos(B2) + y * Sin(B2);

                // This matches Mecator_Oblique_xtoB, with f1, f2, f3, T and i in place of F0, F1,
                // F2, H and F3.
                f1=Pow(EulerNumber, -1 * D1 * i / J);
                f2 = (f1- 1 / f1) / 2;
                f3=(f1+ 1/ f1) / 2;
                T = Sin(D1 * f0 / J);
                i = (T * Cos(E) + f2 * Sin(E)) / f3;
                j=Pow(M / Sqrt((1 + i) / (1 - i)), 1 / D1);
                B = System.Math.PI / 2 - 2 * Atan(j);
                B = B + Sin(2 * B) * (0.50 * e2 + 0.20833333333333334 * e2 * e2 + 0.08333333333333333 * e2 * e2 * e2 + 0.03611111111111111 * e2 * e2 * e2 * e2) +
                Sin(4 * B) * (0.14583333333333334 * e2 * e2 + 0.12083333333333333 * e2 * e2 * e2 + 0.07039930555555556 * e2 * e2 * e2 * e2) + Sin(6 * B) * (0.058333333333333334 * e2 * e2
                    * e2 + 0.07232142857142858 * e2 * e2 * e2 * e2) + Sin(8 * B) * (0.026531498015873015 * e2 * e2 * e2 * e2);
                L = c - Atan((f2 * Cos(E) - T * Sin(E)) / Cos(D1 * f0 / J)) / D1;

            }
        }
        /// <summary>
        /// Returns 0 for zero and for NaN, because both comparisons fail. Multiplying by it at B0 =
        /// 0 cancels the square-root and offset terms.
        /// </summary>
        static int Sign(double  value)
        {
            int  result=0;
            if(value >  0 )
            {
                result= 1;
            }
            else
            {
                if(value <  0 )
                {
                    result=  -1;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns exactly what System.Math returns, as do the wrappers below.
        /// </summary>
        static double Sqrt(double  value)
        {
            return System.Math.Sqrt(value);
        }
        static double Pow(double  value, double  power)
        {
            return System.Math.Pow(value, power);
        }
        static double  Sin(double  value)
        {
            return System.Math.Sin(value);
        }

        static double Cos(double  value)
        {
            return System.Math.Cos(value);
        }
        static double  Tan(double  value)
        {
            return System.Math.Tan(value);
        }
        static double Asin(double  value)
        {
            return System.Math.Asin(value);
        }
        static double Atan(double  value)
        {
            return System.Math.Atan(value);
        }
        static double Abs(double  value)
        {
            return System.Math.Abs(value);
        }
        static double  Log10(double  value)
        {
            return System.Math.Log10(value);
        }
        /// <summary>
        /// ArcSin and ArcTan are second names for Asin and Atan.
        /// </summary>
        static double ArcSin(double  value)
        {
            return System.Math.Asin(value);
        }
        /// <summary>
        /// Ln is the natural log, used where other methods divide Log10 by Log10(EulerNumber).
        /// </summary>
        static double Ln(double  value)
        {
            return System.Math.Log(value);
        }
        static double ArcTan(double  value)
        {
            return System.Math.Atan(value);
        }
    }
}
