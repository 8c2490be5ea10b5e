using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Position;
using GPSData;
using Position.DataAlgorithm;

namespace GPSData
{
    #region 观测数据头文件（Serializable）
    /// <summary>
    /// 观测数据头文件
    /// </summary>
    [Serializable]
    public class ObsFileHeader : ISerializable
    {
        /// <summary>
        /// 点名
        /// </summary>
        public string MarkerName;
        /// <summary>
        /// 点号
        /// </summary>
        public string MarkerNumber;
        /// <summary>
        /// 运动学标志
        /// </summary>
        public List<OneKinematic> KinematicInfo;//仅对卫星仪器而言这个标志有意义

        /// <summary>
        /// 来源卫星仪器还是解析出来
        /// </summary>
        public int ApproxPosSourceType;
        /// <summary>
        /// 近似坐标
        /// </summary>
        public SpatialPosition ApproxPos;
        /// <summary>
        /// 观测值类型
        /// </summary>
        public int[] GPSObsType;//由此决定SignalData
       
       /// <summary>
        /// 观测之前或附近的时间
        /// </summary>
        public GPStime quadatiaTime;

        /// <summary>
        /// 观测起始时间
        /// </summary>
        public GPStime startTime;
        /// <summary>
        /// 观测结束时间
        /// </summary>
        public GPStime endTime;
        /// <summary>
        /// 导航卫星起始周
        /// </summary>
        public int NavStartWeek;
        /// <summary>
        /// Last week of navigation data, paired with NavStartWeek. Both are bare week numbers, so a
        /// span that crosses a week boundary has NavEndWeek greater than NavStartWeek.
        /// </summary>
        public int NavEndWeek;
        /// <summary>
        /// 历元数
        /// </summary>
        public int EpochNum;
        /// <summary>
        /// 采样间隔
        /// </summary>
        public double Internal;
        /// <summary>
        /// UTC闰秒数
        /// </summary>
        public double UTCLeap;
        /// <summary>
        /// 天线信息
        /// </summary>
        public AntennaAndReceiver.Antenna ant;
        /// <summary>
        /// 观测站ID
        /// </summary>
        public string RoverID;


        /// <summary>
        /// 接收机
        /// </summary>
        public AntennaAndReceiver.Receiver rover;
        /// <summary>
        /// 天线高
        /// </summary>
        public double AntiHeight;
        /// <summary>
        /// How AntiHeight was measured, stored as an int code of the OneArnhBiasType kind. Together
        /// with AntiHeight it determines trueAntiHeight.
        /// </summary>
        public int AntHType;//OneArnhBiasType类型

        /// <summary>
        /// East component of the station eccentricity as written in the observation file header.
        /// </summary>
        public double deltaE;//观测文件头记录的测站偏心分量
        /// <summary>
        /// North component of the same eccentricity, paired with deltaE.
        /// </summary>
        public double deltaN;

        /// <summary>
        /// 真实天线高
        /// </summary>
        public double trueAntiHeight;

        /// <summary>
        /// 电离层参数
        /// </summary>
        public bool IsHaveIonParameters;

        /// <summary>
        /// Ionosphere alpha coefficients from the file header. Only meaningful when
        /// IsHaveIonParameters is true.
        /// </summary>
        public double[] IonoAlpha;
        /// <summary>
        /// Ionosphere beta coefficients, read together with IonoAlpha and under the same
        /// IsHaveIonParameters flag.
        /// </summary>
        public double[] IonoBeta;

        /// <summary>
        /// UTC参数
        /// </summary>
        public double UTC_A0;
        /// <summary>
        /// First-order UTC correction coefficient, paired with UTC_A0.
        /// </summary>
        public double UTC_A1;

        /// <summary>
        /// Reference time of the UTC parameters, in seconds of week UTC_W.
        /// </summary>
        public ulong UTC_T;
        /// <summary>
        /// Week that UTC_T counts from. Read the two together; neither is a full time alone.
        /// </summary>
        public int UTC_W;

        /// <summary>
        /// 观测文件类型
        /// </summary>
        public ObsFileType ObsType;

        /// <summary>
        /// Version number of the observation file, kept apart from ObsType.
        /// </summary>
        public int iObsVersion;
        #region 构造函数
        /// <summary>
        /// 缺省构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ObsFileHeader()
        { }

        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ObsFileHeader(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }
    #endregion 

    #region 观测信息（Serializable）
    /// <summary>
    /// CMP信号类，有CMP，GPS L1，L2,外加L5，Glonass暂时没有L5
    /// </summary>
    [Serializable]
    public class CmpObsev : ISerializable
    {
        /// <summary>
        /// CMP卫星号码
        /// </summary>
        public short Prn;
        /// <summary>
        /// CMP L1观测值
        /// </summary>
        public double L1;
        /// <summary>
        /// CMP L2观测值
        /// </summary>
        public double L2;
        /// <summary>
        /// CMP L5观测值
        /// </summary>
        public double L5;
        /// <summary>
        /// CMP C1伪距值
        /// </summary>
        public double C1;
        /// <summary>
        /// CMP P1伪距值
        /// </summary>
        public double P1;
        /// <summary>
        /// CMP P2伪距值
        /// </summary>
        public double P2;
        /// <summary>
        /// CMP P5伪距值
        /// </summary>
        public double P5;
        /// <summary>
        /// CMP L1多普勒观测值
        /// </summary>
        public double D1;
        /// <summary>
        /// CMP L2多普勒观测值
        /// </summary>
        public double D2;
        /// <summary>
        /// CMP L5多普勒观测值
        /// </summary>
        public double D5;
        /// <summary>
        /// CMP L1信号强度观测值
        /// </summary>
        public double S1;
        /// <summary>
        /// CMP L2信号强度观测值
        /// </summary>
        public double S2;
        /// <summary>
        /// CMP L5信号强度观测值
        /// </summary>
        public double S5;
        /// <summary>
        /// CMP信号对象的构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CmpObsev()
        { }
        /// <summary>
        /// CMP信号对象序列化的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CmpObsev(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// Cmp信号对象的填充方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
    }


    /// <summary>
    /// One epoch of CMP observations: a time plus one CmpObsev per satellite. obsnum counts the
    /// satellites, so it should match the used length of CmpObsevN.
    /// </summary>
    [Serializable]
    public class CmpOneObserv : ISerializable
    {
        /// <summary>
        /// 一个历元的时间
        /// </summary>
        public GPStime Gpstime;
        /// <summary>
        /// 对应一个历元时间的N个观测信息
        /// </summary>
        public CmpObsev[] CmpObsevN;
        /// <summary>
        /// 可见卫星数
        /// </summary>
        public int obsnum;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CmpOneObserv()
        { }

        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CmpOneObserv(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }

        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }



    /// <summary>
    /// GPS信号类
    /// </summary>
    [Serializable]
    public class GpsObsev : ISerializable
    {
        /// <summary>
        /// GPS卫星号码
        /// </summary>
        public short Prn;
        /// <summary>
        /// GPS L1载波观测值
        /// </summary>
        public double L1;
        /// <summary>
        /// GPS L2载波观测值
        /// </summary>
        public double L2;
        /// <summary>
        /// GPS L5载波观测值
        /// </summary>
        public double L5;
        /// <summary>
        /// GPS C1/A码伪距值
        /// </summary>
        public double C1;
        /// <summary>
        /// GPS P1码伪距值
        /// </summary>
        public double P1;
        /// <summary>
        /// GPS P2码伪距值
        /// </summary>
        public double P2;
        /// <summary>
        /// GPS P5码伪距值
        /// </summary>
        public double P5;
        /// <summary>
        /// GPS L1多普勒观测值
        /// </summary>
        public double D1;
        /// <summary>
        /// GPS L2多普勒观测值
        /// </summary>
        public double D2;
        /// <summary>
        /// GPS L5多普勒观测值
        /// </summary>
        public double D5;
        /// <summary>
        /// GPS L1信号强度观测值
        /// </summary>
        public double S1;
        /// <summary>
        /// GPS L2信号强度观测值
        /// </summary>
        public double S2;
        /// <summary>
        /// GPS L5信号强度观测值
        /// </summary>
        public double S5;
        /// <summary>
        /// GPS信号对象的构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GpsObsev()
        { }
        /// <summary>
        /// GPS信号对象序列化的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GpsObsev(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// Gps信号对象的填充方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
    }
    /// <summary>
    /// One epoch of GPS observations, laid out like CmpOneObserv. obsnum should match the used
    /// length of GpsObsevN.
    /// </summary>
    [Serializable]
    public class Observ:ISerializable
    {
        /// <summary>
        /// 一个历元的时间
        /// </summary>
        public GPStime Gpstime;
        /// <summary>
        /// 对应一个历元时间的N个观测信息
        /// </summary>
        public GpsObsev[] GpsObsevN;
        /// <summary>
        /// 可见卫星数
        /// </summary>
        public int obsnum;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Observ()
        { }
        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Observ(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }

    /// <summary>
    /// Glonass信号类
    /// </summary>
    [Serializable]
    public class GlonassObsev : ISerializable
    {
        /// <summary>
        /// Glonass卫星号码
        /// </summary>
        public short Prn;
        /// <summary>
        /// 卫星频率
        /// </summary>
        public short channel;
        /// <summary>
        /// Glonass L1载波观测值
        /// </summary>
        public double L1;
        /// <summary>
        /// Glonass L2载波观测值
        /// </summary>
        public double L2;
        /// <summary>
        /// Glonass L5载波观测值,该项观测值为0
        /// </summary>
        public double L5;
        /// <summary>
        /// Glonass C1/A码伪距
        /// </summary>
        public double C1;
        /// <summary>
        /// Glonass P1码伪距
        /// </summary>
        public double P1;
        /// <summary>
        /// Glonass P2码伪距
        /// </summary>
        public double P2;
        /// <summary>
        /// Glonass P5码伪距值，该项观测值为0
        /// </summary>
        public double P5;
        /// <summary>
        ///  Glonass L1多普勒观测值
        /// </summary>
        public double D1;
        /// <summary>
        /// Glonass L2多普勒观测值
        /// </summary>
        public double D2;
        /// <summary>
        /// Glonass L5多普勒观测值
        /// </summary>
        public double D5;
        /// <summary>
        /// Glonass L1信号强度观测值
        /// </summary>
        public double S1;
        /// <summary>
        /// Glonass L2信号强度观测值
        /// </summary>
        public double S2;
        /// <summary>
        /// Glonass L5信号强度观测值
        /// </summary>
        public double S5;
        /// <summary>
        /// Glonass L1载波连续跟踪时间
        /// </summary>
        public int locktime1;
        /// <summary>
        /// Continuous tracking time on L2, the counterpart of locktime1.
        /// </summary>
        public int locktime2;
        /// <summary>
        /// Continuous tracking time on L5. GLONASS carries no L5 observations here, so this has no
        /// L5 data to describe.
        /// </summary>
        public int locktime5;
        /// <summary>
        /// GLONASS信号对象构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GlonassObsev()
        { }
        /// <summary>
        /// Glonass信号对象序列化构造方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GlonassObsev(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// Glonass方法与序列化方法的填充方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }

    }
    /// <summary>
    /// 整个卫星主机一个历元的Glonass观测信息
    /// </summary>
    [Serializable] 
    public class GloOneObserv:ISerializable
    {
        /// <summary>
        /// Glonass卫星的GPST(以sn0为0时刻)观测时刻,此处以秒为单位
        /// </summary>
        public double tk;
        /// <summary>
        /// 一个历元的N个Glonass卫星观测信息
        /// </summary>
        public GlonassObsev[] GlonassObsevN;
        /// <summary>
        /// Glonass卫星数
        /// </summary>
        public int obsnum;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GloOneObserv()
        { }
        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GloOneObserv(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }
    /// <summary>
    /// CMP星历信息
    /// </summary>
    [Serializable]
    public class CMPNav:ISerializable
    {
        /// <summary>
        /// 星历开始时刻 s
        /// </summary>
        public GPStime referenceTime;

        /// <summary>
        /// 钟差参考时刻 s
        /// </summary>
        public double lToc;

        /// <summary>
        /// 星历参考周 
        /// </summary>
        public long lWeek;

        /// <summary>
        /// 卫星编号
        /// </summary>
        public ulong ulPRN;

        /// <summary>
        /// 卫星钟钟差系数
        /// </summary>
        public double dAf0;

        /// <summary>
        /// 卫星钟钟速系数
        /// </summary>
        public double dAf1;

        /// <summary>
        /// 卫星钟钟漂系数
        /// </summary>
        public double dAf2;

        /// <summary>
        /// 星历期号
        /// </summary>
        public int iIODE;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCrs;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dDlta_N;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dM0;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCuc;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dE;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCus;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dSqr_A;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double lToe;//naveph.sat[ip].toe 直接从fj格式中读取

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCic;
        /// <summary>
        /// Broadcast Keplerian orbit terms follow: right ascension of the ascending node.
        /// </summary>
        public double dOmega;
        /// <summary>
        /// Sine harmonic correction to inclination, paired with dCic.
        /// </summary>
        public double dCis;
        /// <summary>
        /// Inclination at the reference time, corrected by dCic, dCis and dIdot.
        /// </summary>
        public double dI;
        /// <summary>
        /// Cosine harmonic correction to orbit radius, paired with dCrs.
        /// </summary>
        public double dCrc;
        /// <summary>
        /// Argument of perigee.
        /// </summary>
        public double dW;
        /// <summary>
        /// Rate of right ascension. Applied over the time elapsed since lToe.
        /// </summary>
        public double dOmegaDot;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dIdot;

        /// <summary>
        /// 卫星导航电文类型
        /// </summary>
        public int iL2;
        /// <summary>
        /// Reference week of this record, kept beside lWeek.
        /// </summary>
        public ulong ulRefWeek;

        /// <summary>
        /// 用于L2测距数据
        /// </summary>
        public int iL2p;

        /// <summary>
        /// SV精度：m
        /// </summary>
        public double dSatPrec;

        /// <summary>
        /// SV是否在服务 0好 1 坏 
        /// </summary>
        public int iSatHealth;

        /// <summary>
        /// 导航电文中携带的TGD
        /// </summary>
        public double dTGD;
        /// <summary>
        /// Issue of data for the clock terms. It is stored as a double, unlike iIODE, so compare
        /// the two with care.
        /// </summary>
        public double dIODC;
        /// <summary>
        /// 卫星钟参数外推时刻 s
        /// </summary>
        public double tom;
        /// <summary>
        /// 拟合区间标识，最高分辨率1分钟
        /// </summary>
        public long Fit_Interval;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CMPNav()
        { }
        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CMPNav(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }

    /// <summary>
    /// GPS broadcast ephemeris record. Its fields match CMPNav one for one, so a change to one
    /// layout usually has to be made in both.
    /// </summary>
    [Serializable]
    public class NavData:ISerializable
    {
        /// <summary>
        /// 星历开始时刻 s
        /// </summary>
        public GPStime referenceTime;

        /// <summary>
        /// 钟差参考时刻 s
        /// </summary>
        public double lToc;

        /// <summary>
        /// 星历参考周 
        /// </summary>
        public long lWeek;

        /// <summary>
        /// 卫星编号
        /// </summary>
        public ulong ulPRN;

        /// <summary>
        /// 卫星钟钟差系数
        /// </summary>
        public double dAf0;

        /// <summary>
        /// 卫星钟钟速系数
        /// </summary>
        public double dAf1;

        /// <summary>
        /// 卫星钟钟漂系数
        /// </summary>
        public double dAf2;

        /// <summary>
        /// 星历期号
        /// </summary>
        public int iIODE;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCrs;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dDlta_N;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dM0;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCuc;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dE;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCus;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dSqr_A;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double lToe;//naveph.sat[ip].toe 直接从fj格式中读取

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dCic;
        /// <summary>
        /// Right ascension of the ascending node, as in CMPNav.
        /// </summary>
        public double dOmega;
        /// <summary>
        /// Sine harmonic correction to inclination.
        /// </summary>
        public double dCis;
        /// <summary>
        /// Inclination at the reference time.
        /// </summary>
        public double dI;
        /// <summary>
        /// Cosine harmonic correction to orbit radius.
        /// </summary>
        public double dCrc;
        /// <summary>
        /// Argument of perigee.
        /// </summary>
        public double dW;
        /// <summary>
        /// Rate of right ascension, applied from lToe.
        /// </summary>
        public double dOmegaDot;

        /// <summary>
        /// 卫星轨道参数
        /// </summary>
        public double dIdot;

        /// <summary>
        /// 卫星导航电文类型
        /// </summary>
        public int iL2;
        /// <summary>
        /// Reference week of this record, kept beside lWeek.
        /// </summary>
        public ulong ulRefWeek;

        /// <summary>
        /// 用于L2测距数据
        /// </summary>
        public int iL2p;

        /// <summary>
        /// SV精度：m
        /// </summary>
        public double dSatPrec;

        /// <summary>
        /// SV是否在服务 0好 1 坏 
        /// </summary>
        public int iSatHealth;

        /// <summary>
        /// 导航电文中携带的TGD
        /// </summary>
        public double dTGD;
        /// <summary>
        /// Issue of data for the clock terms, stored as a double.
        /// </summary>
        public double dIODC;
        /// <summary>
        /// 卫星钟参数外推时刻 s
        /// </summary>
        public double tom;
        /// <summary>
        /// 拟合区间标识，最高分辨率1分钟
        /// </summary>
        public long Fit_Interval;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NavData()
        { }
        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NavData(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }

    /// <summary>
    /// GLO星历
    /// </summary>
    [Serializable]
    public class GLONav:ISerializable
    {
        /// <summary>
        /// 卫星号
        /// </summary>
        public int prn;
        /// <summary>
        /// 参考历元（GPST）
        /// </summary>
        public GPStime referenceTime;
        /// <summary>
        /// Tb
        /// </summary>
        public double Tb;
        /// <summary>
        /// TauN
        /// </summary>
        public double TauN;
        /// <summary>
        /// GammaN
        /// </summary>
        public double GammaN;
        /// <summary>
        /// Tk
        /// </summary>
        public double Tk;
        /// <summary>
        /// 闰秒
        /// </summary>
        public int leapseconds;
        //卫星坐标
        /// <summary>
        /// X坐标
        /// </summary>
        public double x;
        /// <summary>
        /// X速度
        /// </summary>
        public double u;
        /// <summary>
        /// X加速度
        /// </summary>
        public double xls;
        /// <summary>
        /// Status flag carried with the X axis group of the GLONASS record.
        /// </summary>
        public int status;
        //Y轴
        /// <summary>
        /// Y坐标
        /// </summary>
        public double y;
        /// <summary>
        /// Y速度
        /// </summary>
        public double v;
        /// <summary>
        /// Y加速度
        /// </summary>
        public double yls;
        /// <summary>
        /// 工作信道
        /// </summary>
        public int channel;
        //Z轴
        /// <summary>
        /// Z坐标
        /// </summary>
        public double z;
        /// <summary>
        /// Z速度
        /// </summary>
        public double w;
        /// <summary>
        /// Z加速度
        /// </summary>
        public double zls;
        /// <summary>
        /// Day count carried with the GLONASS record.
        /// </summary>
        public int rundays;
        #region 序列化构造函数
        /// <summary>
        /// 构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GLONav()
        { }
        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GLONav(SerializationInfo info, StreamingContext context)
        { SerialFields.Load(this, info); }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        { SerialFields.Save(this, info); }
        #endregion
    }
    #endregion

    #region GPS时类（Serializable）
    /// <summary>
    /// GPS time held as Week plus seconds of week. The datetime property and the DateTime
    /// conversions are the bridge to CLI DateTime. Sorting goes through IComparable.CompareTo.
    /// </summary>
    [Serializable]
    public class GPStime : System.IComparable, ISerializable
    {

        /// <summary>
        ///  获取/设置对应的日期时间
        /// </summary>
        public DateTime datetime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => ConvertToDatetime();
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { GPStime t = new GPStime(value); Week = t.Week; Second = t.Second; }
        }

       
        /// <summary>
        /// GPS周
        /// </summary>
        public int Week;
        /// <summary>
        /// GPS周内秒
        /// </summary>
        public double Second;

        #region 方法
        /// <summary>
        /// 转换为CLI期日期时间
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime ConvertToDatetime()
        
        {return GpsStart.AddTicks((long)Math.Round((Week * 604800.0 + Second) * TimeSpan.TicksPerSecond));
        }
        /// <summary>
        /// 转换为CLI期日期时间
        /// </summary>
        /// <param name="resSecond">CLI期日期时间中秒的小数部分</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime ConvertToDatetime(out double resSecond)
        
        {
            double whole = Math.Floor(Second);
            resSecond = Second - whole;
            return GpsStart.AddSeconds(Week * 604800.0 + whole);
        }
        /// <summary>
        /// 返回一周中的某天
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetDayofWeek()
        {
            // 0 is Sunday
            return (int)(Second / 86400);
        }
        /// <summary>
        /// 判断两个GPStime是否等效，即Week和Second均相等
        /// </summary>
        /// <param name="gt"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Equals(GPStime gt)

        {return Week == gt.Week && Second == gt.Second;
        }
        #endregion

        #region 运算符重载
        /// <summary>
        /// 时间比较
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool operator <=(GPStime t1, GPStime t2)
        
        {return t1 - t2 <= 0;
        }
        /// <summary>
        /// 时间比较
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool operator >=(GPStime t1, GPStime t2)
        
        {return t1 - t2 >= 0;
        }
        /// <summary>
        /// 返回两个GPStime的差值，结果以秒为单位
        /// </summary>
        /// <param name="t1">被减的时间</param>
        /// <param name="t2">减数，不要求被减的比他晚</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double operator -(GPStime t1, GPStime t2)
        
        {return (t1.Week - t2.Week) * 604800.0 + (t1.Second - t2.Second);
        }
        /// <summary>
        /// 返回一个时间减去second秒后的结果
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GPStime operator -(GPStime t1, double second)
        
        {return new GPStime(t1.Week, t1.Second - second);
        }
        /// <summary>
        /// 返回一个时间加上second秒后的结果
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GPStime operator +(GPStime t1, double second)
        
        {return new GPStime(t1.Week, t1.Second + second);
        }
        #endregion
        /// <summary>
        /// 根据CLI期日期时间结构创建新的对象
        /// </summary>
        /// <param name="dt">CLI期日期时间结构</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime(DateTime dt)
        
        {
            long ticks = (dt - GpsStart).Ticks, perWeek = TimeSpan.TicksPerDay * 7;
            Week = (int)(ticks / perWeek);
            Second = (double)(ticks % perWeek) / TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// GPS时起点 1980-01-06 00:00:00
        /// </summary>
        static readonly DateTime GpsStart = new DateTime(1980, 1, 6);
        /// <summary>
        /// GPStime的缺省构造方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime()
        
        {
        }
        /// <summary>
        /// GPStime的拷贝构造方法
        /// </summary>
        /// <param name="gt">被拷贝的GPStime，数据将从gt拷贝而来</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime(GPStime gt)
        
        {
            Week = gt.Week;
            Second = gt.Second;
        }
        /// <summary>
        /// 根据GPS周和周内秒新建一个实例
        /// </summary>
        /// <param name="week">GPS时距离1980年1月6日00:00:00的周数</param>
        /// <param name="second">周内秒（从星期天0:00:00开始计时）</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime(int week, double second)
        
        {
            // seconds outside 0..604800 roll over into the week
            int w = (int)Math.Floor(second / 604800);
            Week = week + w;
            Second = second - w * 604800.0;
        }
        /// <summary>
        /// 根据年月日时分秒的值新建一个实例
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime(int year, int month, int day, int hour, int minute, double second)
        
        {
            GPStime t = new GPStime(new DateTime(year, month, day, hour, minute, 0)) + second;
            Week = t.Week;
            Second = t.Second;
        }
        /// <summary>
        /// 返回代表周数与周内秒（以逗号分隔）的字符串
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Week + "," + Second;
        }

        /// <summary>
        /// Returns a separate copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime Clone()

        {return new GPStime(this);
        }


        /// <summary>
        /// Orders by time: negative when this is earlier than obj (a GPStime), 0 when equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int CompareTo(object obj)

        {return CompareTo((GPStime)obj);
        }

        /// <summary>
        /// Typed overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int CompareTo(GPStime gt)

        {return (this - gt).CompareTo(0.0);
        }







        /// <summary>
        /// 反序列化对象时需要实现的构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GPStime(SerializationInfo info, StreamingContext context)
        
        {
            SerialFields.Load(this, info);
        }
        /// <summary>
        /// 填充序列化对象的字段
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        
        {
            SerialFields.Save(this, info);
        }
    }
    #endregion
    #region 

    /// <summary>
    /// Single-station data for one epoch. The per-satellite arrays (S1, Ele, SatePos, Vx and the
    /// rest) are parallel, so index i must refer to the same satellite in every one of them.
    /// </summary>
    public class UdObsData : BaseObsData
    
    {
        /// <summary>
        /// 轨道类型:广播星历，IGU，IGR
        /// </summary>
        public int OrbitType;

        /// <summary>
        /// 使用的卫星系统
        /// </summary>
        public int[] UsedSystem;

        /// <summary>
        /// 对流层延时改正类型（临时对象）
        /// </summary>
        public TropAndIon.TropType Troptype;


        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public double[] S1, S2;//每个流动站卫星信号强度
        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public double[] Ele, Azi;//每个流动站卫星高度角，方位角

        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public SpatialPosition[] SatePos;
        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public double[] Vx, Vy, Vz;//每个流动站卫星速度
        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public double[] SateClk;//每个流动站的SateClk
        //以下属性每个流动站数据（UdObsData）返回对应的一个矩阵
        public double[] G, I, T;//每个流动站的G,I,T

        /// <summary>
        /// Takes the orbit type (0 broadcast, otherwise the SP3 tables), the satellite systems to use
        /// (0 GPS, 1 GLONASS, 2 BDS) and the troposphere model.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public UdObsData(int orbtype, int[] usedsys, TropAndIon.TropType troptype)
        
        {
            OrbitType = orbtype;
            UsedSystem = usedsys;
            Troptype = troptype;
        }

        // Station position given to UpdateDetailInfo, the start of GetSinglePosition
        private SpatialPosition stationPos;

        /// <summary>
        /// 根据原始数据生成计算所用的数据结构
        /// prnAll holds system*100+PRN (GPS 1-32, GLONASS 101-124, BDS 201-263); CA is C1, CY is P2.
        /// </summary>
        /// <param name="rawobs">原始数据</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetFromRaw(EpochObserv rawobs)
        
        {
            EpochTime = rawobs.EpochTime;
            prnAll = new List<int>();
            List<double> ca = new List<double>(), cy = new List<double>(), l1 = new List<double>(), l2 = new List<double>();
            Action<int, double, double, double, double> add = (prn, c1, p2, phase1, phase2) => { prnAll.Add(prn); ca.Add(c1); cy.Add(p2); l1.Add(phase1); l2.Add(phase2); };
            foreach (int sys in UsedSystem)
            {
                if (sys == 0 && rawobs.Gps != null)
                    for (int i = 0; i < rawobs.Gps.obsnum; i++)
                    {
                        GpsObsev o = rawobs.Gps.GpsObsevN[i];
                        add(o.Prn, o.C1, o.P2, o.L1, o.L2);
                    }
                if (sys == 1 && rawobs.Glo != null)
                    for (int i = 0; i < rawobs.Glo.obsnum; i++)
                    {
                        GlonassObsev o = rawobs.Glo.GlonassObsevN[i];
                        add(100 + o.Prn, o.C1, o.P2, o.L1, o.L2);
                    }
                if (sys == 2 && rawobs.Cmp != null)
                    for (int i = 0; i < rawobs.Cmp.obsnum; i++)
                    {
                        CmpObsev o = rawobs.Cmp.CmpObsevN[i];
                        add(200 + o.Prn, o.C1, o.P2, o.L1, o.L2);
                    }
            }
            CA = ca.ToArray();
            CY = cy.ToArray();
            L1 = l1.ToArray();
            L2 = l2.ToArray();
        }

        // Satellite position and clock by system (OrbitType 0: broadcast, otherwise SP3 for GPS)
        private bool GetSatellite(int prn, GPStime t, out SpatialPosition pos, out double clk)
        {
            if (prn / 100 == 1)
                return GloSatellite.GetGloSatPosInPZ90(prn % 100, t, out pos, out clk);
            if (prn / 100 == 2)
                return CmpSatellite.GetPositionBRDC(t, prn % 100, out pos, out clk);
            return OrbitType == 0 ? Satellite.GetPositionBRDC(t, prn, out pos, out clk) : PreciseSatellite.GetPrecisePositionAndClk(t, prn, out pos, out clk);
        }

        /// <summary>
        /// Refreshes the satellite-dependent values for a station position: satellite position at
        /// emission time (rotated by the Earth's turn during the signal's flight) and clock (s),
        /// Ele/Azi (rad), G (geometric range), I (Klobuchar scaled to the frequency) and T (m).
        /// cutAngleMin (degrees) is the minimum elevation for the three cut-angle lists; PRNs
        /// without orbit are left out of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateDetailInfo(SpatialPosition StationPos, double cutAngleMin)
        {
            const double c = 299792458.0, we = 7.2921151467e-5;
            int n = prnAll.Count;
            stationPos = StationPos;
            SatePos = new SpatialPosition[n];
            SateClk = new double[n];
            Ele = new double[n];
            Azi = new double[n];
            G = new double[n];
            I = new double[n];
            T = new double[n];
            prnForL1AboveCutAngle = new List<int>();
            prnForL2AboveCutAngle = new List<int>();
            prnForL1L2AboveCutAngle = new List<int>();
            for (int i = 0; i < n; i++)
            {
                SpatialPosition p;
                double clk;
                GPStime t = EpochTime - (CA[i] != 0 ? CA[i] : CY[i]) / c;
                if (!GetSatellite(prnAll[i], t, out p, out clk) || !GetSatellite(prnAll[i], t - clk, out p, out clk))
                    continue;
                double a = we * SpatialPosition.Distance(p, StationPos) / c;
                SatePos[i] = new SpatialPosition(p.x * Math.Cos(a) + p.y * Math.Sin(a), p.y * Math.Cos(a) - p.x * Math.Sin(a), p.z);
                SateClk[i] = clk;
                G[i] = SpatialPosition.Distance(SatePos[i], StationPos);
                Position.Orientations.Orientation.GetEleAzi(StationPos, SatePos[i], out Ele[i], out Azi[i]);
                double f = prnAll[i] / 100 == 1 ? 1602.0 + 0.5625 * GloSatellite.GetChannel(prnAll[i] % 100) : prnAll[i] / 100 == 2 ? 1561.098 : 1575.42;
                I[i] = TropAndIon.IonDelay.GetIon(StationPos, EpochTime.Second, Ele[i], Azi[i]) * (1575.42 / f) * (1575.42 / f);
                T[i] = TropAndIon.TropDelay.GetTropDelay(Troptype, StationPos, Ele[i]);
                if (Ele[i] < cutAngleMin * Math.PI / 180)
                    continue;
                if (CA[i] != 0) prnForL1AboveCutAngle.Add(prnAll[i]);
                if (CY[i] != 0) prnForL2AboveCutAngle.Add(prnAll[i]);
                if (CA[i] != 0 && CY[i] != 0) prnForL1L2AboveCutAngle.Add(prnAll[i]);
            }
        }

        /// <summary>
        /// 计算出来的流动站单点定位位置
        /// Least squares on the CA codes of prnForL1AboveCutAngle from the UpdateDetailInfo station
        /// (one receiver clock): b, l in radians, h less trueAntiHeight, clk in s. False with fewer
        /// than four satellites.
        /// </summary>
        /// <param name="trueAntiHeight"></param>
        /// <param name="siglePosResult"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetSinglePosition(double trueAntiHeight, out EpochPosResult siglePosResult)

        {
            const double c = 299792458.0;
            siglePosResult = null;
            int n = prnForL1AboveCutAngle.Count;
            if (n < 4)
                return false;
            double[] x = { stationPos.x, stationPos.y, stationPos.z, 0 }, dx;
            double[,] Q;
            double s0;
            for (int it = 0; it < 10; it++)
            {
                double[,] A = new double[n, 4];
                double[] l = new double[n];
                for (int k = 0; k < n; k++)
                {
                    int i = prnAll.IndexOf(prnForL1AboveCutAngle[k]);
                    SpatialPosition s = SatePos[i];
                    double r = Math.Sqrt((x[0] - s.x) * (x[0] - s.x) + (x[1] - s.y) * (x[1] - s.y) + (x[2] - s.z) * (x[2] - s.z));
                    A[k, 0] = (x[0] - s.x) / r;
                    A[k, 1] = (x[1] - s.y) / r;
                    A[k, 2] = (x[2] - s.z) / r;
                    A[k, 3] = 1;
                    l[k] = CA[i] - (r + x[3] - c * SateClk[i] + I[i] + T[i]);
                }
                if (!LeastSquare.Solve(A, l, out dx, out Q, out s0))
                    return false;
                for (int j = 0; j < 4; j++)
                    x[j] += dx[j];
                if (Math.Abs(dx[0]) + Math.Abs(dx[1]) + Math.Abs(dx[2]) < 1e-4)
                {
                    GeoPosition g = new SpatialPosition(x[0], x[1], x[2]).ConvertToGeoPosition();
                    double[,] R = Position.Orientations.Orientation.NEURotation(g.b, g.l);
                    double[] neu = new double[3];
                    for (int r = 0; r < 3; r++)
                        for (int j = 0; j < 3; j++)
                            for (int k = 0; k < 3; k++)
                                neu[r] += R[r, j] * Q[j, k] * R[r, k];
                    siglePosResult = new EpochPosResult
                    {
                        usedNum = (ushort)n, b = (float)g.b, l = (float)g.l, h = (float)(g.h - trueAntiHeight), clk = (float)(x[3] / c),
                        Stdx = (float)(s0 * Math.Sqrt(neu[0])), Stdy = (float)(s0 * Math.Sqrt(neu[1])), Stdh = (float)(s0 * Math.Sqrt(neu[2])),
                        StdClk = (float)(s0 * Math.Sqrt(Q[3, 3]) / c), StdX = (float)(s0 * Math.Sqrt(Q[0, 0])), StdY = (float)(s0 * Math.Sqrt(Q[1, 1])),
                        StdZ = (float)(s0 * Math.Sqrt(Q[2, 2])), PDOP = (float)Math.Sqrt(Q[0, 0] + Q[1, 1] + Q[2, 2])
                    };
                    return true;
                }
            }
            return false;
        }
    }




    /// <summary>
    /// 卫星导航历书参数的序列化
    /// </summary>
    public class SatelliteSerializeChange
    {   
        /// <summary>
        /// Static entry point taking the path of the ephemeris binary data: writes the GPS, BDS and
        /// GLONASS broadcast lists, in that order, with one BinaryFormatter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SerializeChangeTo(string EphBindataPath)
        {
            using (System.IO.FileStream fs = System.IO.File.Create(EphBindataPath))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(fs, Satellite.broadcastEphemeris);
                bf.Serialize(fs, CmpSatellite.broadcastEphemeris);
                bf.Serialize(fs, GloSatellite.EphemerisLists);
            }
        }

        /// <summary>
        /// The class holds no state, so the static method can be called without an instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SatelliteSerializeChange()
        {
        }
    }
    #endregion
}
