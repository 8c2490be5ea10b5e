using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using GPSData;
using QUADATIA.CoordLib;

namespace DeformationMonitor
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Start();
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }

        /// <summary>
        /// Everything Main does before the main window: settings, UI language, antenna types,
        /// ellipsoids and datum, ProcessConfig, and the nav files into the GPS library. The
        /// shipped files lie beside the executable, where Document looks for its own.
        /// </summary>
        public static void Start()
        {
            Document.Read();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Document.GetLanguageString());
            // The datum expiry check compares against today.
            Coord.Now_Year = DateTime.Now.Year;
            Coord.Now_Month = DateTime.Now.Month;
            Coord.Now_Day = DateTime.Now.Day;

            string appPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "/";
            Document.ReadAntType(appPath + "AntType.txt");
            Document.LoadEllipsoids(appPath + "Ellipsoid.txt");
            Document.LoadDatum();
            Document.Apply2ProcessConfig();

            foreach (NavData nav in Document.ReadNavfile())
                Satellite.PutinBroadcastEphemeris(nav);
            foreach (CMPNav nav in Document.ReadCMPNavfile())
                CmpSatellite.PutinBroadcastEphemeris(nav);
            foreach (GLONav nav in Document.ReadGLoNavFile())
                GloSatellite.AppendEphemeris(nav);
        }
    }
}
