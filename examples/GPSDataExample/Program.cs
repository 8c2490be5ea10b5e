using System;
using System.Collections.Generic;
using GPSData;
using Position;
using TropAndIon;

// GPSData example: broadcast ephemerides into Satellite, one satellite position, and a
// single-point position from pseudoranges made for a known station and receiver clock.
class Program
{
    const double C = 299792458.0, Deg = Math.PI / 180;

    static void Main()
    {
        // one ephemeris per satellite: 6 planes of 4 circular orbits, toe = week 2300, 7200 s
        for (int k = 0; k < 24; k++)
            Satellite.PutinBroadcastEphemeris(new NavData { ulPRN = (ulong)(k + 1), lWeek = 2300, lToe = 7200, lToc = 7200, dSqr_A = 5153.6,
                dI = 55 * Deg, dM0 = (k % 4 * 90 + k / 4 * 15) * Deg, dOmega = k / 4 * 60 * Deg, dAf0 = 1e-5 * k });
        GPStime t = new GPStime(2300, 7500);
        SpatialPosition s;
        double clk;
        Satellite.GetPositionBRDC(t, 9, out s, out clk);
        Console.WriteLine("PRN 9 at {0}: X {1:F3} Y {2:F3} Z {3:F3} m, clock {4:E6} s", t, s.x, s.y, s.z, clk);

        // pseudoranges of a station at 30N 114E, 50 m, with a receiver clock bias of 1e-4 s
        SpatialPosition sta = new GeoPosition(30 * Deg, 114 * Deg, 50).ConvertToSpatialPosition();
        var obs = new List<GpsObsev>();
        for (short prn = 1; prn <= 24; prn++)
        {
            double tau = 0.07;
            for (int i = 0; i < 5; i++)
            {
                Satellite.GetPositionBRDC(t - 1e-4 - tau, prn, out s, out clk);
                double a = 7.2921151467e-5 * tau;
                tau = SpatialPosition.Distance(new SpatialPosition(s.x * Math.Cos(a) + s.y * Math.Sin(a), s.y * Math.Cos(a) - s.x * Math.Sin(a), s.z), sta) / C;
            }
            obs.Add(new GpsObsev { Prn = prn, C1 = C * (tau + 1e-4 - clk) });
        }
        UdObsData ud = new UdObsData(0, new[] { 0 }, TropType.None);
        ud.GetFromRaw(new EpochObserv { EpochTime = t, Gps = new Observ { Gpstime = t, GpsObsevN = obs.ToArray(), obsnum = obs.Count } });
        ud.UpdateDetailInfo(new GeoPosition(30.01 * Deg, 114.01 * Deg, 0).ConvertToSpatialPosition(), 10);
        EpochPosResult r;
        if (ud.GetSinglePosition(0, out r))
            Console.WriteLine("Single point from {0} satellites: B {1:F5} L {2:F5} deg, H {3:F2} m, clock {4:E4} s, PDOP {5:F2}",
                r.usedNum, r.b / Deg, r.l / Deg, r.h, r.clk, r.PDOP);
    }
}
