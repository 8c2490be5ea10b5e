using System;
using QUADATIA.CoordSetCE;
using QUADATIA.CoordLib;

namespace MointorProcessing
{
    /// <summary>
    /// Processing settings, set by Document.Apply2ProcessConfig and Document.LoadDatum. Each field
    /// holds the Document field of the same name (AutoAdjustMoniPos is Document.AutoAdjustPos).
    /// </summary>
    public class ProcessConfig
    {
        public static double cutAngleMin;  //截止角，弧度
        public static int SloveMode, WeightModel, MaxIteration, FilterMode, MoniFilerWindow, AutoAdjustMoniPos, ProcessMode, RunMode;
        public static double PosChangeLimit, StaticGap, StaticGap_Max, WriteDBInterval;
        public static DateTime QUADATIAHeaderTime;
        public static bool IsWritetoDb, isOutPutLogFile;
        public static double AjustDeformLimit, AjustHD2003Ratio, AjustHD2003RMS, DataInternal;
        public static int MoniProcessFilterMode, UsedRTKinforMethod, AmSearchNum, InitialMinutes;
        public static double RmsLimit, obssigma, GapBetweenTwoStaticSlove;

        public static QUADATIADatumPar myDatumPar;
        public static QUADATIATempPar myTempPar;
    }
}
