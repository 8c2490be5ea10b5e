/*
 * Computes the Klobuchar ionospheric delay from eight broadcast coefficients held in static fields
 * that all callers share. SetIonParameter must be called before GetIon gives anything but 0, and
 * ReSetIonParameter switches the model off again.
 */
namespace TropAndIon
{
    using Position;

    public class IonDelay
    {
        /// <summary>
        /// Set only by SetIonParameter and cleared by ReSetIonParameter; GetIon returns 0 while it
        /// is false.
        /// </summary>
        public static bool m_bCorrectData = false;
        /// <summary>
        /// Four alpha and four beta coefficients. SetIonParameter supplies them and
        /// ReSetIonParameter clears them.
        /// </summary>
        public static double[] m_dIonoAlpha = new double[4];
        public static double[] m_dIonoBeta = new double[4];

        public static void SetIonParameter(double[] Alpha, double[] Beta)
        {
            // Copies exactly four values, so later changes to the caller's arrays do not reach the
            // model.
            System.Array.Copy(Alpha, m_dIonoAlpha, 4);
            System.Array.Copy(Beta, m_dIonoBeta, 4);
            m_bCorrectData = true;
        }

        public static void ReSetIonParameter()
        {
            System.Array.Clear(m_dIonoAlpha, 0, 4);
            System.Array.Clear(m_dIonoBeta, 0, 4);
            m_bCorrectData = false;
        }

        /// <summary>
        /// Klobuchar L1 delay (m), IS-GPS-200 20.3.3.5.2.5: t is GPS seconds (of week or day),
        /// Ele and Azi in radians. 0 while no parameters are set.
        /// </summary>
        public static double GetIon(SpatialPosition StationPos, double t, double Ele, double Azi)
        {
            if (!m_bCorrectData)
                return 0;
            GeoPosition g = StationPos.ConvertToGeoPosition();
            // The model works in semicircles: e is the elevation in semicircles, and psi is the
            // earth-centred angle to the ionospheric point.
            double e = Ele / System.Math.PI, psi = 0.0137 / (e + 0.11) - 0.022;
            // Latitude of the ionospheric point, clamped to ±0.416 semicircles.
            double phi = System.Math.Max(-0.416, System.Math.Min(0.416, g.b / System.Math.PI + psi * System.Math.Cos(Azi)));
            double lam = g.l / System.Math.PI + psi * System.Math.Sin(Azi) / System.Math.Cos(phi * System.Math.PI);
            double phim = phi + 0.064 * System.Math.Cos((lam - 1.617) * System.Math.PI);
            // Local time at the ionospheric point: with lam = 0.5 semicircles and t = 0, lt =
            // 21600 s, and the next line folds it into 0 to 86400.
            double lt = 43200 * lam + t;
            lt -= System.Math.Floor(lt / 86400) * 86400;
            double amp = 0, per = 0;
            // Horner evaluation of the amplitude and period polynomials in geomagnetic latitude.
            for (int i = 3; i >= 0; i--)
            {
                amp = amp * phim + m_dIonoAlpha[i];
                per = per * phim + m_dIonoBeta[i];
            }
            amp = System.Math.Max(amp, 0);
            // Negative amplitudes become 0, and periods are held at 72000 s or more.
            per = System.Math.Max(per, 72000);
            double x = 2 * System.Math.PI * (lt - 50400) / per, f = 1 + 16 * System.Math.Pow(0.53 - e, 3);
            // Cosine term around 50400 s local time, and a 5 ns night value when |x| ≥ 1.57.
            // Multiplying by the speed of light gives metres: the night value at e = 0.5 is about
            // 1.499 m times f = 1.000432.
            return 299792458.0 * f * (System.Math.Abs(x) < 1.57 ? 5e-9 + amp * (1 - x * x / 2 + x * x * x * x / 24) : 5e-9);
        }
    }
}
