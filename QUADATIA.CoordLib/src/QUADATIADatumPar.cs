namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标系统参数（数据文件 .dam 的内容）：模型编号、椭球序号、各参数集与格网。
    /// </summary>
    public class QUADATIADatumPar
    {
        /// <summary>
        /// 投影模型（Coord.ProjectionEnum）
        /// </summary>
        public int ProjModel = 0;
        /// <summary>
        /// 转换模型（Coord.ConvertEnum；3 为平面七参数）
        /// </summary>
        public int ConvertModel = 0;
        /// <summary>
        /// 平面改正模型（Coord.PaneEnum）
        /// </summary>
        public int PaneModel = 0;
        /// <summary>
        /// 高程模型（Coord.HighEnum）
        /// </summary>
        public int HeightModel = 0;
        /// <summary>
        /// 高程拟合模型（Coord.HFixEnum）
        /// </summary>
        public int HFixModel = 0;
        /// <summary>
        /// 用户类型：3 及以上输出高程为 0，1 以下才用高程格网
        /// </summary>
        public int UserType = 0;
        /// <summary>
        /// 源椭球、当地椭球在 QUADATIATempPar.pEllipser 中的序号
        /// </summary>
        public int SouceEllips = 0;
        public int LocalEllips = 0;

        /// <summary>
        /// 参数加密标识（1 加密）与密钥
        /// </summary>
        public int IsEncrypted = 0;
        /// <summary>
        /// Used together with IsEncrypted. When that flag is 0, this value defaults to 0.0.
        /// </summary>
        public double EncryptionPWD = 0.0;
        /// <summary>
        /// 加密参数的有效期（含当天）；默认已过期
        /// </summary>
        public int expirDateYear = 1;
        public int expirDateMonth = 1;
        public int expirDateDay = 1;
        /// <summary>
        /// 限定接收机：LimitedDeviceID 为逗号分隔的接收机号
        /// </summary>
        public bool IsLimitDevice = false;
        /// <summary>
        /// Device IDs are separated by commas. The list stays empty while IsLimitDevice is false.
        /// </summary>
        public string LimitedDeviceID = "";

        /// <summary>
        /// 投影参数
        /// </summary>
        public QUADATIAProjPars PPs;
        /// <summary>
        /// 七参数
        /// </summary>
        public QUADATIASevenPar SPs;
        /// <summary>
        /// 四参数、TGO 四参数、自由四参数
        /// </summary>
        public QUADATIAFourPar FPs;
        public ZHDTGOFourPar TFPs;
        public QUADATIAFreeFourPar FFPs;
        /// <summary>
        /// 高程拟合、TGO 高程拟合、自由高程拟合参数
        /// </summary>
        public ZHDHFixPar HPs;
        public ZHDTGOHFixPar THPs;
        public QUADATIAFreeHFixPar FHPs;
        /// <summary>
        /// 多项式平面拟合、多项式回归（大地坐标）
        /// </summary>
        public MalaysianPolyFit PolyFit;
        public MalaysianPolyRegression PolyRegression;

        /// <summary>
        /// 格网文件：纬度、经度改正（GRD），高程，平面与第二平面格网
        /// </summary>
        public int IsEnableBGrid = 0;
        public int IsEnableLGrid = 0;
        public int IsEnable2ndXYGrid = 0;
        /// <summary>
        /// File paths default to empty strings rather than null.
        /// </summary>
        public string BGridFile = "";
        public string LGridFile = "";
        public string HGridFile = "";
        public string XYGridFile = "";
        public string XYGridFile2 = "";
        public ZHDBINHead pBFixGrid;
        public ZHDBINHead pLFixGrid;
        public ZHDBINHead pHFixGrid;
        public ZHDBINHead pXYGrid;
        public ZHDBINHead pXYGrid2;

        /// <summary>
        /// Every parameter set and grid header is created here, so none of them is null after
        /// construction.
        /// </summary>
        public QUADATIADatumPar()
        {
            PPs = new QUADATIAProjPars();
            SPs = new QUADATIASevenPar();
            FPs = new QUADATIAFourPar();
            TFPs = new ZHDTGOFourPar();
            FFPs = new QUADATIAFreeFourPar();
            HPs = new ZHDHFixPar();
            THPs = new ZHDTGOHFixPar();
            FHPs = new QUADATIAFreeHFixPar();
            PolyFit = new MalaysianPolyFit();
            PolyRegression = new MalaysianPolyRegression();
            pBFixGrid = new ZHDBINHead();
            pLFixGrid = new ZHDBINHead();
            pHFixGrid = new ZHDBINHead();
            pXYGrid = new ZHDBINHead();
            pXYGrid2 = new ZHDBINHead();
        }
    }
}
