using System;
using System.Collections.Generic;

namespace MointorProcessing
{
    /// <summary>
    /// State of the static adjustment, shown by frmStaticAdjust.Refresh.
    /// </summary>
    public class StaticAdjustInfo
    {
        public int AdjustStatus = 0;            //1-等待下次解算（倒计时）；其它-正在解算
        public TimeSpan TimeToNextAdjust;
        public DateTime LastAdjustTime;
        public Dictionary<string, StationAdjustInfo> AjustInfoList = new Dictionary<string, StationAdjustInfo>();  //监测点ID -> 解算信息
    }

    /// <summary>
    /// Last static adjustment of one monitoring station; DX/DY/DZ and RMS in metres.
    /// </summary>
    public class StationAdjustInfo
    {
        public DateTime LastSucceedAdjustTime;
        public int LastAdjustResult = 0;        //0-不合格，其它-合格
        public TimeSpan AdjustFreeTimeSpan;
        public double LastAdjustDX;
        public double LastAdjustDY;
        public double LastAdjustDZ;
        public double LastAdjustRatio;
        public double LastAdjustRMS;
    }
}
