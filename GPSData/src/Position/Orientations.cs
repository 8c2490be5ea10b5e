namespace Position.Orientations
{
    using System;

    /// <summary>
    /// Local north/east/up and satellite elevation/azimuth on WGS84 (angles in radians).
    /// </summary>
    public static class Orientation
    {
        /// <summary>
        /// Rotation rows north, east, up at latitude b and longitude l (radians).
        /// </summary>
        public static double[,] NEURotation(double b, double l)
        {
            double sb = Math.Sin(b), cb = Math.Cos(b), sl = Math.Sin(l), cl = Math.Cos(l);
            return new double[,] { { -sb * cl, -sb * sl, cb }, { -sl, cl, 0 }, { cb * cl, cb * sl, sb } };
        }

        /// <summary>
        /// The vector (dx, dy, dz) from origin as local north, east, up at origin.
        /// </summary>
        public static PlanePosition XYZ2NEU(GeoPosition origin, double dx, double dy, double dz)
        {
            double[,] r = NEURotation(origin.b, origin.l);
            return new PlanePosition(r[0, 0] * dx + r[0, 1] * dy + r[0, 2] * dz,
                r[1, 0] * dx + r[1, 1] * dy, r[2, 0] * dx + r[2, 1] * dy + r[2, 2] * dz);
        }

        /// <summary>
        /// Elevation (-pi/2..pi/2) and azimuth (0..2pi, from north through east) of sat seen from station.
        /// </summary>
        public static void GetEleAzi(SpatialPosition station, SpatialPosition sat, out double ele, out double azi)
        {
            PlanePosition p = XYZ2NEU(station.ConvertToGeoPosition(), sat.x - station.x, sat.y - station.y, sat.z - station.z);
            ele = Math.Atan2(p.u, Math.Sqrt(p.n * p.n + p.e * p.e));
            azi = Math.Atan2(p.e, p.n);
            if (azi < 0) azi += 2 * Math.PI;
        }
    }
}
