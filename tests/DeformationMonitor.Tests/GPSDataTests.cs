using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using AntennaAndReceiver;
using GPSData;
using Position;
using Xunit;

namespace DeformationMonitor.Tests
{
    public class GPSDataTests
    {
        const double Deg = Math.PI / 180;

        // ---- GPStime ----
        [Fact]
        public void GPStimeFromDateAndBack()
        {
            // Sunday 20:30:15.25: 20·3600 + 30·60 + 15.25 = 73815.25 s into week 2449, day 0.
            GPStime t = new GPStime(2026, 12, 13, 20, 30, 15.25);
            Assert.Equal(2449, t.Week);
            Assert.Equal(73815.25, t.Second, 6);
            Assert.Equal("2449,73815.25", t.ToString());
            Assert.Equal(0, t.GetDayofWeek());
            // datetime keeps the milliseconds; ConvertToDatetime drops them to whole seconds and
            // returns the 0.25 s in frac.
            Assert.Equal(new DateTime(2026, 12, 13, 20, 30, 15, 250), t.datetime);
            double frac;
            Assert.Equal(new DateTime(2026, 12, 13, 20, 30, 15), t.ConvertToDatetime(out frac));
            Assert.Equal(0.25, frac, 9);
            GPStime s = new GPStime();
            // Saturday 23:59:59 of the first GPS week: day 6, second 604799, still week 0.
            s.datetime = new DateTime(1980, 1, 12, 23, 59, 59);
            Assert.Equal(0, s.Week);
            Assert.Equal(6, s.GetDayofWeek());
        }

        [Fact]
        public void GPStimeArithmeticAcrossWeek()
        {
            // 604790 + 20 = 604810, past the 604800 s week, so week 2001 second 10.
            GPStime t = new GPStime(2000, 604790);
            GPStime u = t + 20;
            Assert.Equal(2001, u.Week);
            Assert.Equal(10, u.Second, 9);
            Assert.Equal(20, u - t, 9);
            Assert.Equal(-20, t - u, 9);
            GPStime back = u - 20.0;
            Assert.True(back.Equals(t));
            // A negative second borrows from the week: (5, −1) equals (4, 604799).
            Assert.True(new GPStime(5, -1).Equals(new GPStime(4, 604799)));
            Assert.False(t.Equals(u));
            // Clone copies, so changing c leaves t alone.
            GPStime c = t.Clone();
            c.Second = 1;
            Assert.Equal(604790, t.Second);
        }

        [Fact]
        public void GPStimeOrdering()
        {
            // Week decides the order before second: a at week 10 is earlier than b despite its
            // larger second. b and c are distinct objects with equal time.
            GPStime a = new GPStime(10, 500000), b = new GPStime(11, 100), c = new GPStime(11, 100);
            Assert.True(a <= b && b >= a && b <= c && b >= c);
            Assert.False(b <= a || a >= b);
            Assert.True(a.CompareTo(b) < 0 && b.CompareTo((object)a) > 0 && b.CompareTo(c) == 0);
            var list = new List<GPStime> { b, a, new GPStime(9, 600000) };
            list.Sort();
            Assert.Equal(new[] { 9, 10, 11 }, list.ConvertAll(x => x.Week).ToArray());
            // OneKinematic sorts by starttime; Same checks the object itself was kept.
            var k = new List<OneKinematic> { new OneKinematic { starttime = b }, new OneKinematic { starttime = a } };
            k.Sort();
            Assert.Same(a, k[0].starttime);
        }

        // ---- positions ----
        [Fact]
        public void Wgs84PointRoundTripAndLocalPlane()
        {
            // n is the prime vertical radius at 45°, a/√(1 − e²·sin²45°). At B = L = 45°, X = Y =
            // n·cos²45° = n/2 and Z = n(1 − e²)·sin45°.
            double e2 = 0.00669437999014, n = 6378137 / Math.Sqrt(1 - e2 / 2);
            // B = L = 45 deg, H = 0
            SpatialPosition p = new SpatialPosition(n / 2, n / 2, n * (1 - e2) / Math.Sqrt(2));
            GeoPosition g = p.ConvertToGeoPosition();
            Assert.Equal(45 * Deg, g.b, 10);
            Assert.Equal(45 * Deg, g.l, 10);
            Assert.Equal(0, g.h, 4);
            SpatialPosition q = new GeoPosition(g.b, g.l, g.h).ConvertToSpatialPosition();
            Assert.Equal(0, SpatialPosition.Distance(p, q), 4);

            // Local north, east, up about p: 10 m straight up gives (0, 0, 10).
            PlanePosition up = new GeoPosition(g.b, g.l, 10).ConvertToZxdp(p);
            Assert.Equal(0, up.n, 4);
            Assert.Equal(0, up.e, 4);
            Assert.Equal(10, up.u, 4);
            // 1e-5 rad east at 45° is n·cos45°·1e-5 ≈ 45.2 m; north uses the meridian radius, ≈
            // 6367 km × 1e-5 ≈ 63.7 m.
            SpatialPosition east = new GeoPosition(g.b, g.l + 1e-5, 0).ConvertToSpatialPosition();
            SpatialPosition north = new GeoPosition(g.b + 1e-5, g.l, 0).ConvertToSpatialPosition();
            PlanePosition pe = east.ConvertToZxdp(p), pn = PositionTransform.Spatial2Zxdp(north, p);
            Assert.True(pe.e > 45 && Math.Abs(pe.n) < 0.01 && pn.n > 63 && Math.Abs(pn.e) < 0.01);
            // The local frame only rotates and shifts, so distances carry over.
            Assert.Equal(SpatialPosition.Distance(east, north), PlanePosition.Distance(pe, pn), 6);
        }

        static double[,] M(CSharpAlgorithm.Algorithm.Matrix m)
        {
            double[] d = m.GetData();
            double[,] r = new double[3, 3];
            // GetData is read as row-major.
            for (int i = 0; i < 9; i++) r[i / 3, i % 3] = d[i];
            return r;
        }

        static void AssertProductIsIdentity(double[,] a, double[,] b)
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(i == j ? 1 : 0, a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j], 9);
        }

        static GeoPosition Shift(GeoPosition g, int c, double d)
        {
            return new GeoPosition(g.b + (c == 0 ? d : 0), g.l + (c == 1 ? d : 0), g.h + (c == 2 ? d : 0));
        }

        [Fact]
        public void JacobiansAgainstFiniteDifference()
        {
            GeoPosition g = new GeoPosition(31 * Deg, 121 * Deg, 50);
            double[,] j = M(PositionTransform.GetBLHToXYZDiffMatrix(g));
            for (int c = 0; c < 3; c++)
            {
                // Central differences with 1e-7 rad (about 0.6 m) for B and L and 0.01 m for H;
                // the 1e-3 relative bound, floored at 1, allows for their truncation.
                double s = c == 2 ? 0.01 : 1e-7;
                SpatialPosition a = Shift(g, c, s).ConvertToSpatialPosition(), b = Shift(g, c, -s).ConvertToSpatialPosition();
                double[] fd = { (a.x - b.x) / (2 * s), (a.y - b.y) / (2 * s), (a.z - b.z) / (2 * s) };
                for (int r = 0; r < 3; r++)
                    Assert.True(Math.Abs(fd[r] - j[r, c]) < 1e-3 * Math.Max(1, Math.Abs(j[r, c])), "row " + r + " col " + c);
            }
            // Each inverse times its forward matrix must give the identity.
            AssertProductIsIdentity(M(PositionTransform.GetXYZToBLHDiffMatrix(g)), j);
            AssertProductIsIdentity(M(PositionTransform.GetXYZToxyHDiffMatrix(g)), M(PositionTransform.GetxyHToXYZDiffMatrix(g)));
            // the local rotation maps an ellipsoid-normal step to pure up
            double[,] r3 = M(PositionTransform.GetXYZToxyHDiffMatrix(g));
            // Row 2 of the rotation times column 2 of the Jacobian: a 1 m step in H is 1 m up.
            Assert.Equal(1, r3[2, 0] * j[0, 2] + r3[2, 1] * j[1, 2] + r3[2, 2] * j[2, 2], 9);
        }

        // ---- results ----
        [Fact]
        public void StatisticsAndLogOverThreeEpochs()
        {
            // A SortedList keeps epochs by time, so entries added at 30, 20, 10 s read back as 10,
            // 20, 30.
            SinglePosResult r = new SinglePosResult { EpochPosResultList = new SortedList<GPStime, EpochPosResult>() };
            float[] pdop = { 2.5f, 1.5f, 2.0f };
            for (int i = 0; i < 3; i++)
                r.EpochPosResultList.Add(new GPStime(100, 30 - i * 10), new EpochPosResult { PDOP = pdop[i], h = 10 * (i + 1), usedNum = (ushort)(6 + i) });
            r.CalculateStatistics();
            Assert.Equal(2.5f, r.MaxPDop);
            Assert.Equal(1.5f, r.MinPDop);
            // Averages: h (10+20+30)/3 = 20, PDOP (2.5+1.5+2)/3 = 2, usedNum (6+7+8)/3 = 7.
            Assert.Equal(20f, r.AverageResult.h, 4);
            Assert.Equal(2f, r.AverageResult.PDOP, 4);
            Assert.Equal(7, r.AverageResult.usedNum);
            Assert.Equal(10, r.StartTime.Second);
            Assert.Equal(30, r.EndTime.Second);
            string path = Path.GetTempFileName();
            r.OutputLogFile(path, "station A");
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            Assert.Equal("station A", lines[0]);
            // The name, two more lines, the three epochs in time order, then the average.
            Assert.Equal(7, lines.Length);
            Assert.StartsWith("100,10\t", lines[3]);
            Assert.StartsWith("Average\t7\t", lines[6]);
        }

        // ---- antenna and receiver ----
        static string Label(string data, string label)
        {
            // ANTEX data fills columns 1–60 and the label starts at column 61.
            return data.PadRight(60) + label + "\n";
        }

        static string AntexText()
        {
            var sb = new StringBuilder(Label("     1.4            M", "ANTEX VERSION / SYST"));
            sb.Append(Label("", "END OF HEADER"));
            // The type is exactly 20 characters, padding included, and the serial follows it in
            // the same record.
            foreach (string type in new[] { "AAA100          NONE", "BBB200          NONE" })
            {
                sb.Append(Label("", "START OF ANTENNA")).Append(Label(type + "12345", "TYPE / SERIAL NO"));
                sb.Append(Label("     0.0", "DAZI")).Append(Label("     0.0  10.0   5.0", "ZEN1 / ZEN2 / DZEN"));
                sb.Append(Label("     2", "# OF FREQUENCIES")).Append(Label("BBB200", "SINEX CODE"));
                for (int f = 1; f <= 2; f++)
                {
                    // Frequency f gets north 1.2f, up 64.7f and a second NOAZI value of −0.1f, so
                    // G02 gives 1.22, 64.72 and −0.12. Both antennas share these values; only the
                    // type tells them apart.
                    sb.Append(Label("   G0" + f, "START OF FREQUENCY")).Append(Label("      1.2" + f + "     -0.30     64.7" + f, "NORTH / EAST / UP"));
                    sb.Append("   NOAZI    0.00   -0.1" + f + "   -0.50\n").Append(Label("   G0" + f, "END OF FREQUENCY"));
                    sb.Append(Label("   G0" + f, "START OF FREQ RMS")).Append(Label("      0.10      0.10      0.20", "NORTH / EAST / UP"));
                    sb.Append("   NOAZI    0.00    0.01    0.02\n").Append(Label("   G0" + f, "END OF FREQ RMS"));
                }
                sb.Append(Label("", "END OF ANTENNA"));
            }
            return sb.ToString();
        }

        [Fact]
        public void AntennaFileReadBackAndUnknownType()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, AntexText());
            // The type must match with its padding; an unlisted type yields no data and a null
            // B_N.
            Antenna a = new Antenna(path, "BBB200          NONE");
            Antenna none = new Antenna(path, "CCC300          NONE");
            File.Delete(path);
            Assert.True(a.isHaveAntaData);
            Assert.Equal("BBB200          NONE", a.TYPE);
            Assert.Equal("12345", a.SERIAL_No);
            Assert.Equal("BBB200", a.SINEX_CODE);
            Assert.Equal(new[] { 0.0, 10.0, 5.0, 0.0 }, new[] { a.ZEN1, a.ZEN2, a.DZEN, a.DAZI });
            Assert.Equal(2, a.NUMBER_OF_FREQUENCIES);
            // B_N is zero-based: index 1 is G02.
            Assert.Equal(1.22, a.B_N[1].biasN);
            Assert.Equal(-0.30, a.B_N[1].biasE);
            Assert.Equal(64.72, a.B_N[1].biasU);
            Assert.Equal(new[] { 0.0, -0.11, -0.50 }, a.B_N[0].NOAZI);
            Assert.False(none.isHaveAntaData);
            Assert.Null(none.B_N);
            // Built from bytes with no type, it takes the first antenna.
            Antenna first = new Antenna(Encoding.ASCII.GetBytes(AntexText()));
            Assert.Equal("AAA100          NONE", first.TYPE);
            Assert.Equal(-0.12, first.B_N[1].NOAZI[1]);
        }

        [Fact]
        public void TruePRPHeightKnownAndUnknownKind()
        {
            Receiver r = new Receiver("R1", "1.0", "c");
            double h;
            // Kind 0 returns the height unchanged; kind 1 is refused for this receiver.
            Assert.True(r.GetTruePRPHeight(0, 1.534, out h));
            Assert.Equal(1.534, h);
            Assert.False(r.GetTruePRPHeight(1, 1.534, out h));
        }

        // ---- serialization ----
        [Fact]
        public void ObsFileHeaderBinaryRoundTrip()
        {
            ObsFileHeader o = new ObsFileHeader
            {
                MarkerName = "P1", startTime = new GPStime(2000, 12.5), ApproxPos = new SpatialPosition(1, 2, 3),
                ant = new Antenna(Encoding.ASCII.GetBytes(AntexText())), rover = new Receiver("R1", "2.1", "c"),
                GPSObsType = new[] { 1, 2 }, ObsType = ObsFileType.Rinex, AntiHeight = 1.5,
                KinematicInfo = new List<OneKinematic> { new OneKinematic { markername = "K", starttime = new GPStime(1, 2) } }
            };
            // BinaryFormatter needs every member type, the antenna and receiver included, to be
            // serializable.
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, o);
            ms.Position = 0;
            ObsFileHeader c = (ObsFileHeader)bf.Deserialize(ms);
            Assert.Equal("P1", c.MarkerName);
            Assert.True(c.startTime.Equals(o.startTime));
            Assert.Equal(new[] { 1.0, 2, 3 }, new[] { c.ApproxPos.x, c.ApproxPos.y, c.ApproxPos.z });
            Assert.Equal("AAA100          NONE", c.ant.TYPE);
            Assert.Equal(-0.12, c.ant.B_N[1].NOAZI[1]);
            Assert.Equal("2.1", c.rover.Version);
            Assert.Equal(new[] { 1, 2 }, c.GPSObsType);
            Assert.Equal(ObsFileType.Rinex, c.ObsType);
            Assert.Equal(1.5, c.AntiHeight);
            Assert.Equal(2, c.KinematicInfo[0].starttime.Second);
            // endTime is never set, so it comes back null.
            Assert.Null(c.endTime);
        }
    }
}
