/*
 * Keeps the project settings as static fields shared by the whole program and passes them on to
 * the solver: Apply2ProcessConfig copies the solving values into MointorProcessing.ProcessConfig,
 * and LoadDatum hands it the datum and temporary parameters. Read fills the work path, project
 * name, datum name and language from Settings.txt beside the executable. LoadDatum builds its file
 * name from DatumName, so Read must run first for the saved datum name to be used. The remaining
 * methods fill the antenna type list and read or write the GPSNav.txt, CMPNav.txt and GloNav.txt
 * navigation files in the executable folder through Code.RinexDecoder and Code.RinexBuilder.
 */
using System;
using System.Collections.Generic;
using GPSData;
using GeodesyApp;
using QUADATIA.CoordSetCE;
using QUADATIA.CoordLib;
using System.Windows.Forms;
using System.IO;

namespace DeformationMonitor
{
    //监测测试软件，存储工程中的设置，如椭球、基线计算设置等
    public class Document
    {



        /// <summary>
        /// 截止角度
        /// </summary>
        public static double elevationmask = 10.0;

        /// <summary>
        /// Apply2ProcessConfig copies each field from here down to GapBetweenTwoStaticSlove into
        /// ProcessConfig, except MoniinfoShowWindow, Issavebindata, DatabaseType and
        /// DatabaseVerType; AutoAdjustPos goes to AutoAdjustMoniPos. These are value copies, so a
        /// later change reaches processing only after the next call.
        /// </summary>
        public static int MoniFilerWindow = 1800;  //跟踪时长1800秒
        public static int FilterMode = 1;   //跟踪方式,1-使用卫星信息，0-不使用
        public static double PosChangeLimit = 10000;  //坐标变化量小于该阀值，就不用重新解算了。
        public static int SloveMode = 1;  //解算模式 1-RTK;  2-定点
        public static int MaxIteration = 2;  //最大迭代次数
        public static int WeightModel = 1;   //解算中观测权方式，1-按卫星高度角；2-按信噪比；3-相等
        public static double MoniinfoShowWindow = 4; //在主界面显示的监测信息窗口时间长度，单位小时
        public static int AutoAdjustPos = 1;  //自动修订监测坐标标志位 1-自动修订，0-不修订
        public static int ProcessMode = 0;     //自动静态解算间隔 1-手动设置；0-自动变化监测
        public static double StaticGap = 1.0;  //静态解算时间间隔，单位小时
        public static int RunMode = 1;          //1-TD卡运行，0-CF卡运行；RunMode==1且DataInternal不为零则只执行监测解算

        public static DateTime QUADATIAHeaderTime = new System.DateTime(2010, 1, 7);//主机出厂标准时间

        public static double WriteDBInterval = 1.0;  //入数据库时间间隔，单位小时
        public static bool IsWritetoDb = false;      //是否入库标志位

        public static bool isOutPutLogFile = true;  //是否输出观测值文件的标志，用于系统调试使用

        public static bool Issavebindata = true;  //是否保存bin数据文件标志位

        /// <summary>
        /// Written as 10 / 1000.0 so the division is done in double and gives 0.01 m (10 mm); the
        /// integer form 10 / 1000 would give 0.
        /// </summary>
        public static double AjustDeformLimit = 10 / 1000.0;  //单位米，默认和人工监测坐标的上下限
        public static double AjustHD2003Ratio = 8;      //修订后解算模糊度强制控制在8以内
        public static double AjustHD2003RMS = 10 / 1000.0;  //单位米

        public static int DatabaseType = 0;      //数据库类型：0 MySql数据库，1 tunnel数据库
        public static int DatabaseVerType = 0;   //监测数据库版本类型： 0 mysql标准监测数据库

        public static int UsedRTKinforMethod = 1;  //0-OTF解算，1-卫星信息导入解算
        public static int AmSearchNum = 3;   //模糊度初始搜索组数， 3-3组， 5-5组， 7-7组     默认3组

        public static int InitialMinutes = 0;  //静默期见：计算时开始处理的历元

        public static double DataInternal = 5.0;  //测量数据采样间隔；5或10秒   //RunMode=0时实际数据采样间隔
        public static int MoniProcessFilterMode = 0;  //是否进行变形计算 1-变化计算；0-不进行变形计算

        public static double RmsLimit = 0.01;  //RMS下限，小于该值的解算被舍弃。0.01m
        
        public static double obssigma = 0.002;  //控制观测值先验中误差
        public static double GapBetweenTwoStaticSlove = 24.0;//两次相邻静态解算最小时间间隔，单位小时

        //数据库显示设置
        public static string dbIP = "192.168.0.5";
        public static string dbName = "MoniMsg";

        public static string dbUser = "monitor";
        public static string dbPwd = "<db-password>";
        //语言设置
        public static int lang = 0;

        /// <summary>
        /// Read overwrites WorkPath, ProjectName, DatumName and lang from the first four lines of
        /// Settings.txt; these initial values stay when that file is missing.
        /// </summary>
        public static string WorkPath = "C:/";
        public static string ProjectName = "ZMoniWork";
        public static List<string> listAntType = new List<string>();

        public static bool IsAutoStart = false;

        /// <summary>
        /// LoadDatum replaces myDatumPar, and LoadEllipsoids sets pEllipser inside myTempPar.
        /// </summary>
        public static QUADATIADatumPar myDatumPar = new QUADATIADatumPar();
        public static QUADATIATempPar myTempPar = new QUADATIATempPar();

        /// <summary>
        /// Names the datum file DatumName + ".dam" in the executable folder, which LoadDatum looks
        /// for.
        /// </summary>
        public static string DatumName = "unamed";

        /// <summary>
        /// Keeps the text between the first two double quotes of every line, e.g. ANT "AB12" X
        /// gives AB12. Each line must hold two quotes, otherwise Substring throws (the file is
        /// closed all the same). The list is cleared first, so a call replaces the previous types.
        /// </summary>
        public static void ReadAntType(string antFileName)
        {
            // Cleared before the file is opened, so if opening throws, the list is left empty
            // rather than holding the previous types.
            listAntType.Clear();
            FileStream fs = new FileStream(antFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1024, true);
            StreamReader sr = new StreamReader(fs);
            string StrData;
            try
            {
                while ((StrData = sr.ReadLine()) != null)
                {
                    int n = StrData.IndexOf("\"");
                    int n1 = StrData.IndexOf("\"", n + 1);
                    string antType = StrData.Substring(n + 1, n1 - n - 1);
                    listAntType.Add(antType);
                }
            }
            finally
            {
                sr.Close();
                fs.Close();
            }
        }

        public static string GetLanguageString()
        {
            if(lang == 0)
                return "zh-cn";
            else
                return "en";
        }
        /// <summary>
        /// The datum parameters come from LoadDatum.
        /// </summary>
        public static void LoadEllipsoids(string szEllipseFile)
        {
            // Only pEllipser is replaced; the rest of myTempPar keeps its values. LoadDatum hands
            // myTempPar to ProcessConfig, so loading the ellipsoids before LoadDatum makes sure
            // ProcessConfig gets them.
            myTempPar.pEllipser = DatumReader.ReadEllipses(szEllipseFile);
        }

        public static void LoadDatum()
        {
            string appPath = Application.ExecutablePath;
            // Cut after the last separator, keeping it: C:\App\Moni.exe gives C:\App\ (/app/ under mono).
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            // With no datum file, both myDatumPar and ProcessConfig are left exactly as they were.
            if (File.Exists(appPath + "/" + DatumName + ".dam"))
            {
                bool retSucceed = false;
                myDatumPar = DatumReader.ReadDatumPar(appPath + "/" + DatumName + ".dam", out retSucceed, appPath);
                // A failed read is replaced by a default-constructed parameter set, so
                // ProcessConfig receives defaults instead of whatever ReadDatumPar returned.
                if (!retSucceed)
                {
                    myDatumPar = new QUADATIADatumPar();
                }
                MointorProcessing.ProcessConfig.myDatumPar = myDatumPar;
                MointorProcessing.ProcessConfig.myTempPar = myTempPar;
            }
        }

        public static void Apply2ProcessConfig()
        {

            //***************************************************************
            //允许监测点卫星高度角设置
            MointorProcessing.ProcessConfig.cutAngleMin = Math.PI * elevationmask / 180.0;


            MointorProcessing.ProcessConfig.SloveMode = SloveMode;
            MointorProcessing.ProcessConfig.PosChangeLimit = PosChangeLimit;
            MointorProcessing.ProcessConfig.WeightModel = WeightModel;
            MointorProcessing.ProcessConfig.MaxIteration = MaxIteration;

            MointorProcessing.ProcessConfig.FilterMode = FilterMode;
            MointorProcessing.ProcessConfig.MoniFilerWindow = MoniFilerWindow;
            MointorProcessing.ProcessConfig.AutoAdjustMoniPos = AutoAdjustPos;
            MointorProcessing.ProcessConfig.ProcessMode = ProcessMode;
            MointorProcessing.ProcessConfig.StaticGap = StaticGap;


            MointorProcessing.ProcessConfig.RunMode = RunMode;
            MointorProcessing.ProcessConfig.QUADATIAHeaderTime = QUADATIAHeaderTime;

            MointorProcessing.ProcessConfig.WriteDBInterval = WriteDBInterval;
            MointorProcessing.ProcessConfig.IsWritetoDb = IsWritetoDb;
            MointorProcessing.ProcessConfig.isOutPutLogFile = isOutPutLogFile;
            MointorProcessing.ProcessConfig.AjustDeformLimit = AjustDeformLimit;
            MointorProcessing.ProcessConfig.AjustHD2003Ratio = AjustHD2003Ratio;
            MointorProcessing.ProcessConfig.AjustHD2003RMS = AjustHD2003RMS;
            MointorProcessing.ProcessConfig.DataInternal = DataInternal;
            MointorProcessing.ProcessConfig.MoniProcessFilterMode = MoniProcessFilterMode;
            MointorProcessing.ProcessConfig.RmsLimit = RmsLimit;
            MointorProcessing.ProcessConfig.obssigma = obssigma;
            MointorProcessing.ProcessConfig.GapBetweenTwoStaticSlove = GapBetweenTwoStaticSlove;

            MointorProcessing.ProcessConfig.UsedRTKinforMethod = UsedRTKinforMethod;
            
            MointorProcessing.ProcessConfig.AmSearchNum = AmSearchNum;

            MointorProcessing.ProcessConfig.InitialMinutes = InitialMinutes;

            // Reads ProcessConfig.StaticGap, so it depends on the copy made above; with StaticGap
            // 1.0 h the maximum becomes 1.2 h.
            MointorProcessing.ProcessConfig.StaticGap_Max = MointorProcessing.ProcessConfig.StaticGap + 0.2;
            // Below about a third of an hour the +0.2 rule is replaced by a fixed 0.5 h: StaticGap
            // 0.25 gives 0.5, not 0.45.
            if (StaticGap < 0.333)
            {
                MointorProcessing.ProcessConfig.StaticGap_Max = 0.5;
            }
            //***************************************************************

        }
        /// <summary>
        /// Returns true in every case, whether the file is missing, complete or unreadable.
        /// </summary>
        public static bool Read()
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            if (File.Exists(appPath + "Settings.txt"))
            {
                StreamReader stmreader = new StreamReader(appPath + "Settings.txt");
                try
                {
                    WorkPath = stmreader.ReadLine();
                    ProjectName = stmreader.ReadLine();
                    DatumName = stmreader.ReadLine();
                    // If a line is missing, ReadLine gives null, which is stored in that string
                    // field. If the fourth line is missing or not an integer, int.Parse throws and
                    // the catch keeps lang unchanged while the three fields already read keep
                    // their new values.
                    lang = int.Parse(stmreader.ReadLine());
                }
                catch
                {

                }
                // Runs after the catch, so the reader is closed after a parse failure as well.
                stmreader.Close();
            }
            return true;
        }

        /// <summary>
        /// With no GPSNav.txt an empty list is returned; otherwise the list filled by Load_NFile is
        /// returned and the header it reads is discarded.
        /// </summary>
        public static List<GPSData.NavData> ReadNavfile()
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "GPSNav.txt";
            List<GPSData.NavData> list = new List<NavData>();
            if (File.Exists(filename))
            {
                Code.NFileHeader nHeader = new Code.NFileHeader();
                Code.RinexDecoder.Load_NFile(filename, ref list, ref nHeader);
                return list;
            }
            return list;
        }

        /// <summary>
        /// Writes to the same GPSNav.txt that ReadNavfile loads, using a fresh default header; list
        /// must not be null because ToArray is called on it.
        /// </summary>
        public static void SaveNavFile(List<NavData> list)
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "GPSNav.txt";
            Code.RinexBuilder.SaveRinexNfile(filename, list.ToArray(), new Code.NFileHeader());
        }

        /// <summary>
        /// Same pattern as ReadNavfile for CMPNav.txt, loaded through Load_CMPNFile.
        /// </summary>
        public static List<GPSData.CMPNav> ReadCMPNavfile()
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "CMPNav.txt";
            List<GPSData.CMPNav> list = new List<CMPNav>();
            if (File.Exists(filename))
            {
                Code.NFileHeader nHeader = new Code.NFileHeader();
                Code.RinexDecoder.Load_CMPNFile(filename, ref list, ref nHeader);
                return list;
            }
            return list;
        }

        /// <summary>
        /// Writes CMPNav.txt with SaveRinexCfile and a default NFileHeader, matching what
        /// ReadCMPNavfile loads.
        /// </summary>
        public static void SaveCMPNavFile(List<CMPNav> list)
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "CMPNav.txt";
            Code.RinexBuilder.SaveRinexCfile(filename, list.ToArray(), new Code.NFileHeader());
        }

        /// <summary>
        /// Same pattern for GloNav.txt; the SaveTime value filled by Load_GFile is discarded.
        /// </summary>
        public static List<GLONav> ReadGLoNavFile()
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "GloNav.txt";
            List<GLONav> list = new List<GLONav>();
            if (File.Exists(filename))
            {
                double SaveTime = 0;
                Code.RinexDecoder.Load_GFile(filename, ref list, ref SaveTime);
                return list;
            }
            return list;
        }

        public static void SaveGLONavFile(List<GLONav> list)
        {
            string appPath = Application.ExecutablePath;
            appPath = appPath.Substring(0, appPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            string filename = appPath + "GloNav.txt";
            Code.RinexBuilder.SaveRinexGfile(filename, list.ToArray(), new Code.NFileHeader());
        }


    }




}
