namespace TropAndIon
{
    using Position;

    public class IonDelay
    {
        /// <summary>
        /// Static flag shared by all callers; it records whether ionospheric parameters have been
        /// set.
        /// </summary>
        public static bool m_bCorrectData = false;
        /// <summary>
        /// Four alpha and four beta coefficients. SetIonParameter supplies them and
        /// ReSetIonParameter restores them.
        /// </summary>
        public static double[] m_dIonoAlpha = new double[4];
        public static double[] m_dIonoBeta = new double[4];

        public static void SetIonParameter(double[] Alpha, double[] Beta)
        {
        }

        public static void ReSetIonParameter()
        {
        }

        public static double GetIon(SpatialPosition StationPos, double t, double Ele, double Azi)
        {
            return 0;
        }
    }
}
