/*
 * Applies polynomial corrections to geodetic coordinates (MalaysianPolyRegression) or plane
 * coordinates (MalaysianPolyFit), and reads or writes their parameters as text. Forward methods
 * add the polynomial evaluated at the scaled offset of the input point. Backward methods take 20
 * fixed-point steps toward the input that the forward step would move onto the given point. Poly
 * fixes the term order shared by every coefficient array. ValueText and ArrayText either write a
 * value and return it unchanged or read and return a new one, so a single DataTextOut serves both
 * directions.
 */
using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 多项式回归参数（大地坐标）：u = K(B - B0)，v = K(L - L0)（弧度），
    /// 改正量 dB、dL（弧度）与 dH（米）= Σ A[k]·t[k]，t = 1, u, v, u², uv, v², u³ ...
    /// </summary>
    public class MalaysianPolyRegression
    {
        /// <summary>
        /// With the default empty arrays, Poly returns 0, so an unread set leaves coordinates
        /// unchanged.
        /// </summary>
        public double B0 = 0.0;
        public double L0 = 0.0;
        public double K = 1.0;
        public double[] AB = new double[0];
        public double[] AL = new double[0];
        public double[] AH = new double[0];

        /// <summary>
        /// B0, L0, K a line each, then each coefficient array as its count and one value a line.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            // Below version 1 no line is read or written, so the defaults stay and the next set
            // starts at the same stream position.
            if (nVersion < 1)
            {
                return;
            }
            B0 = Malaysian.ValueText(sw, rw, bStore, B0);
            L0 = Malaysian.ValueText(sw, rw, bStore, L0);
            K = Malaysian.ValueText(sw, rw, bStore, K);
            AB = Malaysian.ArrayText(sw, rw, bStore, AB);
            AL = Malaysian.ArrayText(sw, rw, bStore, AL);
            AH = Malaysian.ArrayText(sw, rw, bStore, AH);
        }
    }

    /// <summary>
    /// 多项式平面拟合参数：u = K(x - X0)，v = K(y - Y0)，dx = Σ AX[k]·t[k]，dy = Σ AY[k]·t[k]（米）
    /// </summary>
    public class MalaysianPolyFit
    {
        public double X0 = 0.0;
        public double Y0 = 0.0;
        public double K = 1.0;
        public double[] AX = new double[0];
        public double[] AY = new double[0];

        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (nVersion < 1)
            {
                return;
            }
            X0 = Malaysian.ValueText(sw, rw, bStore, X0);
            Y0 = Malaysian.ValueText(sw, rw, bStore, Y0);
            K = Malaysian.ValueText(sw, rw, bStore, K);
            AX = Malaysian.ArrayText(sw, rw, bStore, AX);
            AY = Malaysian.ArrayText(sw, rw, bStore, AY);
        }
    }

    /// <summary>
    /// 多项式坐标转换（正算加改正量，反算迭代求逆）
    /// </summary>
    public class Malaysian
    {
        public static void CalPolyRegForward(ref double B, ref double L, ref double H, MalaysianPolyRegression reg)
        {
            // All three corrections use u and v from the uncorrected point.
            double u = reg.K * (B - reg.B0), v = reg.K * (L - reg.L0);
            B += Poly(reg.AB, u, v);
            L += Poly(reg.AL, u, v);
            H += Poly(reg.AH, u, v);
        }

        public static void CalPolyRegBackward(ref double B, ref double L, ref double H, MalaysianPolyRegression reg)
        {
            // Fixed-point iteration: the source point is where the forward shift lands on B, L.
            double b = B, l = L, u = 0, v = 0;
            // The iteration runs exactly 20 steps with no convergence test. Worked case: with only
            // a constant AB = {c}, the first step gives b = B − c, and later steps keep it there.
            for (int i = 0; i < 20; i++)
            {
                u = reg.K * (b - reg.B0);
                v = reg.K * (l - reg.L0);
                b = B - Poly(reg.AB, u, v);
                l = L - Poly(reg.AL, u, v);
            }
            H -= Poly(reg.AH, reg.K * (b - reg.B0), reg.K * (l - reg.L0));
            B = b;
            L = l;
        }

        public static void CalPolyFitForward(ref double x, ref double y, MalaysianPolyFit fit)
        {
            double u = fit.K * (x - fit.X0), v = fit.K * (y - fit.Y0);
            x += Poly(fit.AX, u, v);
            y += Poly(fit.AY, u, v);
        }

        /// <summary>
        /// This uses the same fixed-point scheme as CalPolyRegBackward, with a fixed 20 steps.
        /// </summary>
        public static void CalPolyFitBackward(ref double x, ref double y, MalaysianPolyFit fit)
        {
            double sx = x, sy = y;
            for (int i = 0; i < 20; i++)
            {
                double u = fit.K * (sx - fit.X0), v = fit.K * (sy - fit.Y0);
                sx = x - Poly(fit.AX, u, v);
                sy = y - Poly(fit.AY, u, v);
            }
            x = sx;
            y = sy;
        }

        /// <summary>
        /// Sum of c[k]·t[k] over the terms 1, u, v, u², uv, v², ... by total degree.
        /// </summary>
        private static double Poly(double[] c, double u, double v)
        {
            double s = 0;
            int k = 0;
            // Terms go by total degree d, and within a degree from u^d to v^d. Worked case: four
            // coefficients give c0 + c1·u + c2·v + c3·u². The loops stop mid-degree when c runs
            // out; Math.Pow(0, 0) is 1, so the constant term holds at u = v = 0.
            for (int d = 0; k < c.Length; d++)
            {
                for (int j = 0; j <= d && k < c.Length; j++)
                {
                    s += c[k++] * Math.Pow(u, d - j) * Math.Pow(v, j);
                }
            }
            return s;
        }

        internal static double ValueText(StreamWriter sw, StreamReader rw, bool bStore, double v)
        {
            if (bStore)
            {
                // The "R" format lets the read side parse back the same double.
                sw.WriteLine(v.ToString("R"));
                return v;
            }
            // In read mode sw is never touched, so it may be null.
            return double.Parse(rw.ReadLine());
        }

        internal static double[] ArrayText(StreamWriter sw, StreamReader rw, bool bStore, double[] c)
        {
            if (bStore)
            {
                sw.WriteLine(c.Length);
                foreach (double d in c)
                {
                    sw.WriteLine(d.ToString("R"));
                }
                return c;
            }
            // A count line comes first, then exactly that many value lines; a count of 0 gives an
            // empty array.
            c = new double[int.Parse(rw.ReadLine())];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = double.Parse(rw.ReadLine());
            }
            return c;
        }
    }
}
