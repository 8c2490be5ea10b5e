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
        /// The parameter order is t, p, h, unlike the declaration order of the fields above
        /// (temperature in deg C, pressure in hPa, relative humidity in %).
        /// </summary>
        public static void SetAtmosphereParameter(double t, double p, double h)
        {
            temperature = t;
            pressure = p;
            humidity = h;
        }

        /// <summary>
        /// Zenith-mapped tropospheric delay (m) at elevation Ele (rad) from the surface values:
        /// Hopfield or Saastamoinen; None gives 0.
        /// </summary>
        public static double GetTropDelay(TropType troptype, SpatialPosition StationPos, double Ele)
        {
            if (troptype == TropType.None)
                return 0;
            GeoPosition g = StationPos.ConvertToGeoPosition();
            return troptype == TropType.Hopfield ? ComputeDelay(Ele, g.h) : ComputeDelay(Ele, g.b, g.h);
        }

        /// <summary>
        /// Hopfield: elevation (rad), station height (m).
        /// </summary>
        private static double ComputeDelay(double ele, double height)
        {
            double T = temperature + 273.16, e = humidity / 100 * System.Math.Exp(-37.2465 + 0.213166 * T - 0.000256908 * T * T);
            double kd = 155.2e-7 * pressure / T * (40136 + 148.72 * (T - 273.16) - height), kw = 155.2e-7 * 4810 * e / (T * T) * (11000 - height);
            double E = ele * 180 / System.Math.PI;
            return kd / System.Math.Sin(System.Math.Sqrt(E * E + 6.25) * System.Math.PI / 180) + kw / System.Math.Sin(System.Math.Sqrt(E * E + 2.25) * System.Math.PI / 180);
        }

        /// <summary>
        /// Saastamoinen: elevation (rad), latitude (rad), station height (m).
        /// </summary>
        private static double ComputeDelay(double ele, double lat, double height)
        {
            double T = temperature + 273.15, e = 6.108 * humidity / 100 * System.Math.Exp((17.15 * T - 4684.0) / (T - 38.45));
            double cz = System.Math.Sin(ele);
            return (0.0022768 * pressure / (1.0 - 0.00266 * System.Math.Cos(2 * lat) - 0.00028 * height / 1e3) + 0.002277 * (1255.0 / T + 0.05) * e) / cz;
        }
    }
}
