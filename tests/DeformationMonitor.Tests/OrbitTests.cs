/*
 * Checks the orbit, clock, atmosphere and observation-processing library against fixed expected
 * values. It covers GPS, BDS and GLONASS broadcast ephemerides, SP3 precise-orbit interpolation,
 * the Klobuchar and tropospheric delays, single-point positioning, between-station differencing
 * and binary saving of the ephemeris lists. Ephemerides live in static lists on Satellite,
 * CmpSatellite and GloSatellite, so records put in by one test stay visible to the others. Tests
 * therefore re-insert the same records freely, relying on a repeated insert not growing a list.
 * MakeEpoch builds pseudoranges from the stored orbits, so the positioning tests must call
 * PutConstellation first and can then recover a known station and clock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GPSData;
using Position;
using TropAndIon;
using Xunit;

namespace DeformationMonitor.Tests
{
    // Orbits, atmosphere and observation processing. Expected values are the ICD formulas
    // worked out apart from the library (Python); all in one class as they share static lists.
    public class OrbitTests
    {
        /// <summary>
        /// Deg turns degrees into radians; C is the speed of light in m/s, used to convert signal
        /// travel time to range.
        /// </summary>
        const double Deg = Math.PI / 180, C = 299792458.0;
        /// <summary>
        /// Station sits at 30°N, 114°E, 50 m height and is converted to Cartesian coordinates once;
        /// the atmosphere and positioning tests share it.
        /// </summary>
        static readonly SpatialPosition Station = new GeoPosition(30 * Deg, 114 * Deg, 50).ConvertToSpatialPosition();

        /// <summary>
        /// Both toe and toc are 7200 s into week 2300, so the test epochs 8100 s and 5400 s lie 900
        /// s after and 1800 s before the reference time. Only PRN, sqrt(A), inclination, mean
        /// anomaly and node vary between calls.
        /// </summary>
        static NavData Nav(int prn, double sqrtA, double i0, double m0, double omega0)
        {
            return new NavData { ulPRN = (ulong)prn, lWeek = 2300, lToe = 7200, lToc = 7200, dSqr_A = sqrtA, dDlta_N = 4.5e-9, dM0 = m0, dE = 0.01,
                dW = 0.5, dCuc = 1e-6, dCus = 5e-6, dCrc = 200, dCrs = 20, dCic = 1e-7, dCis = -1e-7, dI = i0, dIdot = 1e-10, dOmega = omega0,
                dOmegaDot = -8e-9, dAf0 = 1e-4, dAf1 = 1e-11 };
        }

        /// <summary>
        /// Each coordinate is checked on its own against tol; on failure the message shows the
        /// computed x, y and z.
        /// </summary>
        static void AssertPos(double x, double y, double z, SpatialPosition p, double tol)
        {
            Assert.True(Math.Abs(p.x - x) < tol && Math.Abs(p.y - y) < tol && Math.Abs(p.z - z) < tol, p.x + " " + p.y + " " + p.z);
        }

        [Fact]
        public void GpsBroadcastPositionAndClock()
        {
            Satellite.PutinBroadcastEphemeris(Nav(30, 5153.6, 0.96, 0.3, 1.2));
            int count = Satellite.broadcastEphemeris.Count;
            // The identical record is put in again and the list count must stay the same, so a
            // duplicate must not add an entry.
            Satellite.PutinBroadcastEphemeris(Nav(30, 5153.6, 0.96, 0.3, 1.2));
            Assert.Equal(count, Satellite.broadcastEphemeris.Count);
            Assert.Contains(30, Satellite.GetFlag());
            SpatialPosition p;
            double clk;
            // Expected positions hold to 1 mm and clocks to 13 decimal places.
            Assert.True(Satellite.GetPositionBRDC(new GPStime(2300, 8100), 30, out p, out clk));
            AssertPos(5758472.8548, 18880888.1647, 17407712.0366, p, 1e-3);
            Assert.Equal(9.999934088119175e-05, clk, 13);
            Assert.True(Satellite.GetPositionBRDC(new GPStime(2300, 5400), 30, out p, out clk));
            AssertPos(10049468.5823, 21644548.6160, 11041371.3556, p, 1e-3);
            Assert.Equal(9.998113422431553e-05, clk, 13);
            // PRN 31 has no record, so the lookup must fail.
            Assert.False(Satellite.GetPositionBRDC(new GPStime(2300, 8100), 31, out p, out clk));
            // 20000 s is 12800 s from toe; a record that old must be refused.
            Assert.False(Satellite.GetPositionBRDC(new GPStime(2300, 20000), 30, out p, out clk));
        }

        /// <summary>
        /// Both PRNs get identical elements, so their differing expected positions come only from
        /// the GEO and MEO handling the test name refers to.
        /// </summary>
        [Fact]
        public void BdsBroadcastGeoAndMeo()
        {
            // BDT week 944 = GPS week 2300; the epochs are GPS time (BDT + 14 s)
            foreach (int prn in new[] { 3, 11 })
            {
                NavData n = Nav(prn, 6493.4, 0.08, 0.3, 1.2);
                CmpSatellite.PutinBroadcastEphemeris(new CMPNav { ulPRN = n.ulPRN, lWeek = 944, lToe = 7200, lToc = 7200, dSqr_A = n.dSqr_A, dDlta_N = n.dDlta_N,
                    dM0 = n.dM0, dE = n.dE, dW = n.dW, dCuc = n.dCuc, dCus = n.dCus, dCrc = n.dCrc, dCrs = n.dCrs, dCic = n.dCic, dCis = n.dCis,
                    dI = n.dI, dIdot = n.dIdot, dOmega = n.dOmega, dOmegaDot = n.dOmegaDot, dAf0 = n.dAf0, dAf1 = n.dAf1 });
            }
            SpatialPosition p;
            double clk;
            Assert.True(CmpSatellite.GetPositionBRDC(new GPStime(2300, 8100), 3, out p, out clk));
            AssertPos(3730520.5633, 41142641.6500, 6178187.2742, p, 1e-3);
            Assert.Equal(9.999847590653415e-05, clk, 13);
            Assert.True(CmpSatellite.GetPositionBRDC(new GPStime(2300, 5400), 3, out p, out clk));
            AssertPos(3957840.7173, 41180536.8029, 5608291.9387, p, 1e-3);
            Assert.True(CmpSatellite.GetPositionBRDC(new GPStime(2300, 8100), 11, out p, out clk));
            AssertPos(3755139.4444, 41523160.5316, 2555349.4529, p, 1e-3);
            Assert.True(CmpSatellite.GetPositionBRDC(new GPStime(2300, 5400), 11, out p, out clk));
            AssertPos(3913597.5726, 41513052.1906, 2074681.8674, p, 1e-3);
            Assert.Equal(9.997699635729321e-05, clk, 13);
            // Assert.Subset takes the superset first: the flag set must contain 3 and 11, and may
            // hold others.
            Assert.Subset(new HashSet<int>(CmpSatellite.GetFlag()), new HashSet<int> { 3, 11 });
            Assert.False(CmpSatellite.GetPositionBRDC(new GPStime(2300, 8100), 12, out p, out clk));
        }

        [Fact]
        public void GlonassIntegration()
        {
            // The reference time is 7200 s of week 2300; the record holds position, velocity and
            // the three lunisolar acceleration terms.
            GloSatellite.AppendEphemeris(new GLONav { prn = 7, channel = -3, referenceTime = new GPStime(2300, 7200), TauN = 1e-5, GammaN = 1e-12,
                x = 1.5e7, y = -1.0e7, z = 1.7e7, u = 3000, v = 1500, w = -1764.7, xls = 1e-6, yls = -2e-6, zls = 3e-6 });
            // ValidPrn is indexed directly by PRN number.
            Assert.True(GloSatellite.ValidPrn[7]);
            Assert.Contains(7, GloSatellite.GetFlag());
            Assert.Equal(-3, GloSatellite.GetChannel(7));
            SpatialPosition p;
            double clk;
            // Reference: the same equations integrated in 1 s steps
            Assert.True(GloSatellite.GetGloSatPosInPZ90(7, new GPStime(2300, 8100), out p, out clk));
            // The 5 cm tolerance allows for the difference between the library's integrator and
            // the fixed 1 s steps of the reference.
            AssertPos(17650544.0661, -8744517.3683, 15237731.9377, p, 0.05);
            // Clock worked value: 900 s after reference gives -TauN + GammaN·900 = -1e-5 + 9e-10
            // s.
            Assert.Equal(-1e-5 + 900e-12, clk, 15);
            // 6600 s is 600 s before the reference, so the orbit is integrated backwards.
            Assert.True(GloSatellite.GetGloSatPosInPZ90(7, new GPStime(2300, 6600), out p, out clk));
            AssertPos(13186532.4304, -10940497.4248, 17977139.0059, p, 0.05);
            Assert.False(GloSatellite.GetGloSatPosInPZ90(8, new GPStime(2300, 8100), out p, out clk));
            // 9100 s is 1900 s from the reference time and must be refused.
            Assert.False(GloSatellite.GetGloSatPosInPZ90(7, new GPStime(2300, 9100), out p, out clk));
        }

        [Fact]
        public void Sp3InterpolatedBetweenEpochs()
        {
            // PRN 5 on a circle with a linear clock; PRN 7 has a missing clock
            double w = 2 * Math.PI / 43082, R = 26560;
            // A header line and a comment line, then 12 epochs 900 s apart. Epoch k is stamped at
            // hour k/4 and minute k%4·15, so the span runs from 0 s to 9900 s.
            var lines = new List<string> { "#cP2024  1  1  0  0  0.00000000      12 ORBIT IGS14 HLM  IGS", "/* test" };
            for (int k = 0; k < 12; k++)
            {
                double t = 900 * k;
                lines.Add(string.Format("*  2024  1  1 {0,2} {1,2}  0.00000000", k / 4, k % 4 * 15));
                // PRN 5 coordinates are written in km on a circle of radius R, with z rising 0.01
                // km/s; the clock is in microseconds and rises 0.001 per second.
                lines.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "PG05{0,14:F6}{1,14:F6}{2,14:F6}{3,14:F6}  7  6  9 111       P",
                    R * Math.Cos(w * t), R * Math.Sin(w * t), 1000 + 0.01 * t, 10 + 0.001 * t));
                // PRN 7 carries the SP3 bad-clock value 999999.999999 in its clock field at every
                // epoch.
                lines.Add("PG07  10000.000000  10000.000000  10000.000000 999999.999999");
            }
            lines.Add("EOF");
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            // The loader returns the PRNs found in the file, in order.
            Assert.Equal(new List<int> { 5, 7 }, PreciseSatellite.LoadSp3File(file));
            SpatialPosition p;
            // tm = 4050 s is 1:07:30, between the epochs at 3600 s and 4500 s. The interpolation
            // must follow the circle to 1 cm after scaling km by 1000 and µs by 1e-6.
            double clk, tm = 4050;
            Assert.True(PreciseSatellite.GetPrecisePositionAndClk(new GPStime(2024, 1, 1, 1, 7, 30), 5, out p, out clk));
            AssertPos(R * 1000 * Math.Cos(w * tm), R * 1000 * Math.Sin(w * tm), (1000 + 0.01 * tm) * 1000, p, 0.01);
            Assert.Equal((10 + 0.001 * tm) * 1e-6, clk, 12);
            // A valid orbit is not enough here: PRN 7's missing clock makes the lookup fail.
            Assert.False(PreciseSatellite.GetPrecisePositionAndClk(new GPStime(2024, 1, 1, 1, 7, 30), 7, out p, out clk));
            // 2:50 is 10200 s, past the last epoch at 9900 s, so the lookup is refused.
            Assert.False(PreciseSatellite.GetPrecisePositionAndClk(new GPStime(2024, 1, 1, 2, 50, 0), 5, out p, out clk));
            // This time falls before the first epoch and is also refused.
            Assert.False(PreciseSatellite.GetPrecisePositionAndClk(new GPStime(2023, 12, 31, 23, 59, 0), 5, out p, out clk));
        }

        [Fact]
        public void KlobucharAndTroposphere()
        {
            // The first array is the alpha set and the second the beta set of Klobuchar
            // coefficients. The two epochs are 20000 s and 60000 s into the third day, giving
            // different delays.
            IonDelay.SetIonParameter(new[] { 1.1176e-8, -7.4506e-9, -5.9605e-8, 1.1921e-7 }, new[] { 1.1674e5, -2.2938e5, -1.3107e5, 1.0486e6 });
            Assert.Equal(7.969465, IonDelay.GetIon(Station, 2 * 86400 + 20000, 30 * Deg, 120 * Deg), 4);
            Assert.Equal(2.649303, IonDelay.GetIon(Station, 2 * 86400 + 60000, 30 * Deg, 120 * Deg), 4);
            // After the reset, the ionospheric delay is expected to be zero.
            IonDelay.ReSetIonParameter();
            Assert.Equal(0, IonDelay.GetIon(Station, 20000, 30 * Deg, 120 * Deg));

            // Both models are checked under the same atmosphere settings; TropType.None must give
            // zero.
            TropDelay.SetAtmosphereParameter(20, 1000, 60);
            Assert.Equal(4.815287, TropDelay.GetTropDelay(TropType.Hopfield, Station, 30 * Deg), 4);
            Assert.Equal(4.838204, TropDelay.GetTropDelay(TropType.Saastamoinen, Station, 30 * Deg), 4);
            Assert.Equal(0, TropDelay.GetTropDelay(TropType.None, Station, 30 * Deg));
            // The atmosphere settings are static, so they are restored to 25, 1013.25 and 50 for
            // the other tests.
            TropDelay.SetAtmosphereParameter(25, 1013.25, 50);
        }

        // 24 GPS satellites (6 planes of 4); PRNs 2, 3, 6, 9, 13, 16, 22 are above 10 degrees at Station
        static void PutConstellation()
        {
            // Plane index is k/4 (0 to 5), with the node spaced 60° per plane. Four satellites per
            // plane are 90° apart in mean anomaly, plus a 15° shift per plane; for example k=5
            // gives node 60° and anomaly 105°.
            for (int k = 0; k < 24; k++)
            {
                NavData n = Nav(k + 1, 5153.6, 55 * Deg, (k % 4 * 90 + k / 4 * 15) * Deg, k / 4 * 60 * Deg);
                // Eccentricity, perturbations and clock terms are zeroed, leaving circular
                // Keplerian orbits with zero satellite clock coefficients.
                n.dDlta_N = n.dE = n.dW = n.dCuc = n.dCus = n.dCrc = n.dCrs = n.dCic = n.dCis = n.dIdot = n.dOmegaDot = n.dAf0 = n.dAf1 = 0;
                Satellite.PutinBroadcastEphemeris(n);
            }
        }

        // Pseudoranges for a receiver at sta with clock bias dtr (s), epoch stamped in receiver time
        static EpochObserv MakeEpoch(SpatialPosition sta, double dtr, int[] prns)
        {
            // The epoch is 7500 s, 300 s after the constellation's toe.
            GPStime t = new GPStime(2300, 7500);
            var obs = new List<GpsObsev>();
            foreach (int prn in prns)
            {
                // Light-time iteration starts from a 0.07 s guess and runs five passes.
                double tau = 0.07, clk = 0;
                for (int it = 0; it < 5; it++)
                {
                    SpatialPosition s;
                    // The epoch is in receiver time, so the true reception time is t - dtr; the
                    // satellite is evaluated at that time minus tau.
                    Satellite.GetPositionBRDC(t - dtr - tau, prn, out s, out clk);
                    // Earth rotation angle during the signal's flight; rotating the satellite by
                    // it gives the Sagnac correction.
                    double a = 7.2921151467e-5 * tau;
                    tau = SpatialPosition.Distance(new SpatialPosition(s.x * Math.Cos(a) + s.y * Math.Sin(a), s.y * Math.Cos(a) - s.x * Math.Sin(a), s.z), sta) / C;
                }
                // The pseudorange is geometric range plus receiver clock bias, minus satellite
                // clock, each times C.
                double P = C * (tau + dtr - clk);
                // P2 is offset 3 m from C1; L1 and L2 are fixed scalings of P.
                obs.Add(new GpsObsev { Prn = (short)prn, C1 = P, P2 = P + 3, L1 = P / 0.19, L2 = P / 0.244 });
            }
            // The epoch time and the observation time are both set to the same receiver-time
            // stamp.
            return new EpochObserv { EpochTime = t, Gps = new Observ { Gpstime = t, GpsObsevN = obs.ToArray(), obsnum = obs.Count } };
        }

        static int[] AllPrns()
        {
            int[] p = new int[24];
            for (int i = 0; i < 24; i++) p[i] = i + 1;
            return p;
        }

        [Fact]
        public void SinglePointPositionFromPseudoranges()
        {
            // The synthetic ranges have no ionospheric or tropospheric delay, so the ionosphere is
            // reset and TropType.None is used.
            PutConstellation();
            IonDelay.ReSetIonParameter();
            UdObsData ud = new UdObsData(0, new[] { 0 }, TropType.None);
            ud.GetFromRaw(MakeEpoch(Station, 2e-4, AllPrns()));
            Assert.Equal(24, ud.prnAll.Count);
            // The approximate position is offset (3000, -2000, 1000) m from Station, and the
            // elevation mask is 10°.
            ud.UpdateDetailInfo(new SpatialPosition(Station.x + 3000, Station.y - 2000, Station.z + 1000), 10);
            Assert.Equal(new List<int> { 2, 3, 6, 9, 13, 16, 22 }, ud.prnForL1AboveCutAngle);
            EpochPosResult r;
            // The solved height is expected to be 48.5 m: 1.5 m below Station's 50 m, matching the
            // 1.5 passed here.
            Assert.True(ud.GetSinglePosition(1.5, out r));
            Assert.Equal(7, r.usedNum);
            Assert.Equal(30 * Deg, r.b, 6);
            Assert.Equal(114 * Deg, r.l, 6);
            Assert.Equal(48.5, r.h, 1);
            // The receiver clock must come back as the 2e-4 s bias put into MakeEpoch.
            Assert.Equal(2e-4, r.clk, 9);
            Assert.True(r.PDOP > 1 && r.PDOP < 10);

            // a 40 degree cut leaves PRNs 6, 9 and 22: refused
            ud.UpdateDetailInfo(Station, 40);
            Assert.Equal(3, ud.prnForL1AboveCutAngle.Count);
            Assert.False(ud.GetSinglePosition(0, out r));
            // On refusal the result must be null.
            Assert.Null(r);
        }

        [Fact]
        public void BetweenStationDifferences()
        {
            PutConstellation();
            IonDelay.ReSetIonParameter();
            // Station b is offset (1000, 500, -300) m from Station.
            SpatialPosition b = new SpatialPosition(Station.x + 1000, Station.y + 500, Station.z - 300);
            UdObsData A = new UdObsData(0, new[] { 0 }, TropType.Saastamoinen), B = new UdObsData(0, new[] { 0 }, TropType.Saastamoinen);
            // A sees 2, 3, 6, 9 and B sees 3, 6, 9, 13, so only 3, 6 and 9 are common; B has a
            // 1e-6 s clock bias.
            A.GetFromRaw(MakeEpoch(Station, 0, new[] { 2, 3, 6, 9 }));
            B.GetFromRaw(MakeEpoch(b, 1e-6, new[] { 3, 6, 9, 13 }));
            A.UpdateDetailInfo(Station, 10);
            B.UpdateDetailInfo(b, 10);
            SdObsData sd = new SdObsData(TropType.None);
            sd.GetDataFromUdObsData(A, B);
            Assert.Equal(new List<int> { 3, 6, 9 }, sd.prnAll);
            // Differences are aligned by PRN and taken as A minus B. Sd index 1 is PRN 6, which
            // sits at A index 2 and B index 1; sd index 2 is PRN 9, at A index 3 and B index 2.
            Assert.Equal(A.CA[2] - B.CA[1], sd.CA[1]);
            Assert.Equal(A.T[3] - B.T[2], sd.SdT[2]);
            // The differenced data holds the same satellite-position object as B, not a copy.
            Assert.Same(B.SatePos[1], sd.BSatePos[1]);
            double[] part;
            double dS;
            sd.GetPhaseModSdf(1, 6, Station, b, out part, out dS);
            Assert.Equal(sd.SdG[1], dS, 6);
            // part[2] must be the satellite-minus-b z difference divided by B.G[1].
            Assert.Equal((sd.BSatePos[1].z - b.z) / B.G[1], part[2], 9);
            // A has no clock bias, so the differenced code equals the geometric difference minus
            // C·1e-6 (about 299.79 m).
            Assert.Equal(sd.SdG[1] - C * 1e-6, sd.CA[1], 2);
        }

        [Fact]
        public void EphemerisListsSavedToBinary()
        {
            Satellite.PutinBroadcastEphemeris(Nav(30, 5153.6, 0.96, 0.3, 1.2));
            CmpSatellite.PutinBroadcastEphemeris(new CMPNav { ulPRN = 11, lWeek = 944, lToe = 7200 });
            // One record goes into each of the three static lists.
            GloSatellite.AppendEphemeris(new GLONav { prn = 7, referenceTime = new GPStime(2300, 7200), x = 1.5e7 });
            string file = Path.GetTempFileName();
            // The three lists are written one after another and read back in the same order: GPS,
            // then BDS, then GLONASS. Contains is used because other tests may have added records.
            SatelliteSerializeChange.SerializeChangeTo(file);
            using (FileStream fs = File.OpenRead(file))
            {
                BinaryFormatter bf = new BinaryFormatter();
                Assert.Contains((List<NavData>)bf.Deserialize(fs), n => n.ulPRN == 30 && n.dSqr_A == 5153.6);
                Assert.Contains((List<CMPNav>)bf.Deserialize(fs), n => n.ulPRN == 11 && n.lToe == 7200);
                Assert.Contains((List<GLONav>)bf.Deserialize(fs), n => n.prn == 7 && n.x == 1.5e7);
            }
        }
    }
}
