namespace TropAndIon
{
    using Position;

    public class TropDelay
    {
        /// <summary>
        /// Default surface values: pressure 1013.25, temperature 25.0, humidity 50.0. They are
        /// static, so SetAtmosphereParameter changes them for every later caller.
        /// </summary>
        private static double pressure = 1013.25;
        private static double temperature = 25.0;
        private static double humidity = 50.0;

        /// <summary>
        /// The parameter order is t, p, h, unlike the declaration order of the fields above.
        /// </summary>
        public static void SetAtmosphereParameter(double t, double p, double h)
        {
        }

        public static double GetTropDelay(TropType troptype, SpatialPosition StationPos, double Ele)
        {
            return 0;
        }

        private static double ComputeDelay(double first, double second)
        {
            return 0;
        }

        private static double ComputeDelay(double first, double second, double third)
        {
            return 0;
        }
    }
}
