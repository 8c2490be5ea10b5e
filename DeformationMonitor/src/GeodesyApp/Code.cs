using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using GPSData;

namespace GeodesyApp
{
    /// <summary>
    /// RINEX navigation files: GPS (2.11 N), BDS (3.04 N, PRNs Cnn, epoch and weeks in BDT) and
    /// GLONASS (2.11 G, epoch in UTC; GLONav holds GPST and m, m/s, m/s^2).
    /// </summary>
    public class Code
    {
        /// <summary>
        /// 导航文件头；缺省值写出合法的文件头
        /// </summary>
        public class NFileHeader
        {
            public double Version = 2.11;
            /// <summary>
            /// 电离层参数 alpha0-3 / beta0-3
            /// </summary>
            public double[] IonAlpha = new double[4];
            public double[] IonBeta = new double[4];
            /// <summary>
            /// UTC参数 A0, A1, 参考时刻T(周内秒), 参考周W
            /// </summary>
            public double A0, A1;
            public int T, W;
            public int LeapSeconds = 18;
        }

        static readonly CultureInfo C = CultureInfo.InvariantCulture;

        // Values after the epoch in file order, four a line; NavData and CMPNav share it.
        static readonly string[] Keps = { "dAf0", "dAf1", "dAf2", "iIODE", "dCrs", "dDlta_N", "dM0", "dCuc", "dE", "dCus", "dSqr_A",
            "lToe", "dCic", "dOmega", "dCis", "dI", "dCrc", "dW", "dOmegaDot", "dIdot", "iL2", "lWeek", "iL2p",
            "dSatPrec", "iSatHealth", "dTGD", "dIODC", "tom", "Fit_Interval" };
        // GLONASS: "-" the file holds the negated value, "*" the file holds km where the field holds m.
        static readonly string[] Glo = { "-TauN", "GammaN", "Tk", "*x", "*u", "*xls", "status", "*y", "*v", "*yls", "channel", "*z", "*w", "*zls", "rundays" };

        // File value = field value / Scale(name)
        static double Scale(string name) { return name[0] == '-' ? -1 : name[0] == '*' ? 1000 : 1; }

        const string RecV2 = "{0,2} {1:00} {2,2} {3,2} {4,2} {5,2}{6,5:0.0}", RecV3 = "C{0:00} {1} {2:00} {3:00} {4:00} {5:00} {6:00}";

        public class RinexDecoder
        {
            public static void Load_NFile(string file, ref List<NavData> list, ref NFileHeader h)
            {
                Load(file, list, h, 22, Keps, (r, prn, d) =>
                {
                    r.ulPRN = (ulong)prn; r.referenceTime = new GPStime(d); r.lToc = r.referenceTime.Second; r.ulRefWeek = (ulong)r.lWeek;
                });
            }

            public static void Load_CMPNFile(string file, ref List<CMPNav> list, ref NFileHeader h)
            {
                Load(file, list, h, 23, Keps, (r, prn, d) =>
                {
                    r.ulPRN = (ulong)prn; r.referenceTime = new GPStime(d); r.lToc = r.referenceTime.Second; r.ulRefWeek = (ulong)r.lWeek;
                });
            }

            /// <summary>
            /// SaveTime: the file's PGM / RUN BY / DATE as an OLE date (DateTime.ToOADate), 0 if absent.
            /// The UTC epoch is turned into GPST with the header's leap seconds.
            /// </summary>
            public static void Load_GFile(string file, ref List<GLONav> list, ref double SaveTime)
            {
                NFileHeader h = new NFileHeader();
                SaveTime = Load(file, list, h, 22, Glo, (r, prn, d) =>
                {
                    r.prn = prn; r.referenceTime = new GPStime(d.AddSeconds(h.LeapSeconds)); r.leapseconds = h.LeapSeconds;
                    r.Tb = (d.TimeOfDay.TotalSeconds + 10800) % 86400;  // Moscow time of day
                });
            }

            // Reads the header into h and the records into list; a malformed record or an unreadable file ends the reading.
            static double Load<T>(string file, List<T> list, NFileHeader h, int col, string[] names, Action<T, int, DateTime> set) where T : new()
            {
                DateTime save = new DateTime();
                try
                {
                    using (StreamReader sr = new StreamReader(file))
                    {
                        string l;
                        while (!(l = sr.ReadLine()).Contains("END OF HEADER"))
                        {
                            string lab = l.Length > 60 ? l.Substring(60).Trim() : "";
                            bool v3 = lab == "IONOSPHERIC CORR";
                            if (lab == "RINEX VERSION / TYPE") h.Version = D(l, 0, 9);
                            else if (lab == "PGM / RUN BY / DATE") DateTime.TryParseExact(l.Substring(40, 15), "yyyyMMdd HHmmss", C, DateTimeStyles.None, out save);
                            else if (v3 || lab == "ION ALPHA" || lab == "ION BETA")
                                for (int i = 0; i < 4; i++) ((v3 ? l[3] == 'A' : lab == "ION ALPHA") ? h.IonAlpha : h.IonBeta)[i] = D(l, (v3 ? 5 : 2) + 12 * i, 12);
                            else if (lab == "DELTA-UTC: A0,A1,T,W") { h.A0 = D(l, 3, 19); h.A1 = D(l, 22, 19); h.T = (int)D(l, 41, 9); h.W = (int)D(l, 50, 9); }
                            else if (lab == "TIME SYSTEM CORR") { h.A0 = D(l, 5, 17); h.A1 = D(l, 22, 16); h.T = (int)D(l, 38, 7); h.W = (int)D(l, 45, 5); }
                            else if (lab == "LEAP SECONDS") h.LeapSeconds = (int)D(l, 0, 6);
                        }
                        while ((l = sr.ReadLine()) != null)
                        {
                            if (l.Trim().Length == 0) continue;
                            string[] e = l.Substring(0, col).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            int y = int.Parse(e[1]);
                            DateTime d = new DateTime(y < 80 ? y + 2000 : y < 100 ? y + 1900 : y, int.Parse(e[2]), int.Parse(e[3]),
                                int.Parse(e[4]), int.Parse(e[5]), 0).AddSeconds(double.Parse(e[6], C));
                            T r = new T();
                            for (int i = 1; i <= names.Length; i++)
                            {
                                if (i % 4 == 0) l = sr.ReadLine();
                                FieldInfo f = typeof(T).GetField(names[i - 1].TrimStart('-', '*'));
                                f.SetValue(r, Convert.ChangeType(D(l, col - 19 + 19 * (i % 4), 19) * Scale(names[i - 1]), f.FieldType, C));
                            }
                            set(r, int.Parse(e[0].TrimStart('C')), d);
                            list.Add(r);
                        }
                    }
                }
                catch (Exception) { }
                return save.ToOADate();
            }

            // A fixed-width number (D or E exponent); blank or beyond the line end is 0.
            static double D(string l, int p, int w)
            {
                string s = l.Length > p ? l.Substring(p, Math.Min(w, l.Length - p)).Trim() : "";
                return s.Length == 0 ? 0 : double.Parse(s.Replace('D', 'E'), C);
            }
        }

        public class RinexBuilder
        {
            public static void SaveRinexNfile(string file, NavData[] navs, NFileHeader h)
            {
                Save(file, navs, Head("2.11", "N: GPS NAV DATA", h, L("  " + Ion(h.IonAlpha), "ION ALPHA") + L("  " + Ion(h.IonBeta), "ION BETA")
                    + L("   " + E(h.A0, 12, 19) + E(h.A1, 12, 19) + h.T.ToString().PadLeft(9) + h.W.ToString().PadLeft(9), "DELTA-UTC: A0,A1,T,W")),
                    RecV2, Keps, r => r.ulPRN, r => r.referenceTime.ConvertToDatetime());
            }

            public static void SaveRinexCfile(string file, CMPNav[] navs, NFileHeader h)
            {
                Save(file, navs, Head("3.04", "N: GNSS NAV DATA    C: BEIDOU", h, L("BDSA " + Ion(h.IonAlpha), "IONOSPHERIC CORR") + L("BDSB " + Ion(h.IonBeta), "IONOSPHERIC CORR")
                    + L("BDUT " + E(h.A0, 10, 17) + E(h.A1, 9, 16) + h.T.ToString().PadLeft(7) + h.W.ToString().PadLeft(5), "TIME SYSTEM CORR")),
                    RecV3, Keps, r => r.ulPRN, r => r.referenceTime.ConvertToDatetime());
            }

            /// <summary>
            /// The epoch is written in UTC: referenceTime less the leap seconds the record was read with,
            /// which the LEAP SECONDS line gives too (the header's own when there is no record).
            /// </summary>
            public static void SaveRinexGfile(string file, GLONav[] navs, NFileHeader h)
            {
                Save(file, navs, Head("2.11", "G: GLONASS NAV DATA", navs.Length > 0 ? new NFileHeader { LeapSeconds = navs[0].leapseconds } : h, ""), RecV2, Glo, r => r.prn, r => r.referenceTime.ConvertToDatetime().AddSeconds(-r.leapseconds));
            }

            static void Save<T>(string file, T[] recs, string head, string fmt, string[] names, Func<T, object> prn, Func<T, DateTime> time)
            {
                using (StreamWriter sw = new StreamWriter(file))
                {
                    sw.Write(head);
                    foreach (T r in recs)
                    {
                        DateTime d = time(r);
                        sw.Write(string.Format(C, fmt, prn(r), fmt == RecV2 ? d.Year % 100 : d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second + d.Millisecond / 1000.0));
                        for (int i = 1; i <= names.Length; i++)
                        {
                            if (i % 4 == 0) { sw.WriteLine(); sw.Write(fmt == RecV2 ? "   " : "    "); }
                            double v = Convert.ToDouble(typeof(T).GetField(names[i - 1].TrimStart('-', '*')).GetValue(r), C);
                            sw.Write(E(v / Scale(names[i - 1]), 12, 19));
                        }
                        sw.WriteLine();
                    }
                }
            }

            static string Head(string ver, string type, NFileHeader h, string body)
            {
                return L(ver.PadLeft(9) + "           " + type, "RINEX VERSION / TYPE")
                    + L("DeformationMonitor".PadRight(40) + DateTime.UtcNow.ToString("yyyyMMdd HHmmss", C) + " UTC", "PGM / RUN BY / DATE")
                    + body + L(h.LeapSeconds.ToString().PadLeft(6), "LEAP SECONDS") + L("", "END OF HEADER");
            }

            static string L(string s, string label) { return s.PadRight(60) + label + Environment.NewLine; }

            static string Ion(double[] a) { return string.Concat(Array.ConvertAll(a, v => E(v, 4, 12))); }

            // A number in d decimals of exponent form, right-aligned in w columns.
            static string E(double v, int d, int w) { return v.ToString("0." + new string('0', d) + "E+00", C).PadLeft(w); }
        }
    }
}
