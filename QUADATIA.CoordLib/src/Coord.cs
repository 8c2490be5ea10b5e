/*
 * Converts between geodetic coordinates in radians and plane coordinates for the projections in
 * ProjectionEnum, including Gauss-Krüger series with an optional projection-plane height. Btox
 * runs the forward conversion and ConvertProjectedToGeodetic the inverse. Each picks a
 * per-projection routine by enum value and wraps it with the shared scale factor, false northing
 * and easting, Gauss zone prefix and axis sign flips; the inverse undoes these in reverse order.
 * Static fields act as process-wide switches: IsEncrypted makes both dispatchers decrypt the
 * parameter object in place and re-encrypt it afterwards, and e2formula changes how the Gauss
 * routines derive e². Both dispatchers write zone values back into the passed parameter object, so
 * later calls see them.
 */
namespace QUADATIA.CoordLib
{
	using System;
	using System.Windows.Forms;
	using QUADATIA.PublicLib;

	/// <summary>
	/// Coord 的摘要说明。
	/// </summary>
	public partial class Coord
	{
		/// <summary>
		/// 备用测地坐标系
		/// </summary>
		public enum ProjectionEnum
		{
			/// <summary>
			///  3度分带高斯克吕格转换
			/// </summary>
			Guas3,
			/// <summary>
			///  6度分带高斯克吕格转换
			/// </summary>
			Guass6,
			/// <summary>
			///  自定义高斯克吕格转换
			/// </summary>
			Guass_Userdefine,
			/// <summary>
			///  墨卡托投影
			/// </summary>
			Mecator,
			/// <summary>
			///  UTM 投影
			/// </summary>
			UTM,
			/// <summary>
			///  UTM——南半球投影
			/// </summary>
			TM_South,
			/// <summary>
			///  单标准纬度的兰勃特投影
			/// </summary>
			Lambert_1CCP,
			/// <summary>
			///  双标准纬度的兰勃特投影
			/// </summary>
			Lambert_2CCP,
			/// <summary>
			///  双标准纬度的斜轴切面正射投影
			/// </summary>
			Oblique_Stereo,
			/// <summary>
			///  双标准纬度的双轴切面正射投影
			/// </summary>
			Double_Stereographic,
			/// <summary>
			///  单标准纬度的斜轴墨卡托投影
			/// </summary>
			Mecator_Oblique,
			/// <summary>
			///  双标准纬度的斜轴墨卡托投影
			/// </summary>
			Mecator_Hotine_Oblique,
			/// <summary>
			/// 卡西尼投影Cassini-Soldner
			/// </summary>
			CassiniSoldner
		};

		/// <summary>
		/// Threshold below which the Mercator origin latitude counts as zero.
		/// </summary>
		private const double Epsilon = 1e-12;
		/// <summary>
		/// Used only as a logarithm base: Log10(v) divided by Log10(EulerNumber) gives the natural
		/// logarithm of v.
		/// </summary>
		private const double EulerNumber = 2.71828182845904;

		/// <summary>
		/// Display labels that line up by position with ProjectionEnum's 13 members, so (int)value
		/// indexes the matching label. Adding or reordering an enum member needs the same change
		/// here.
		/// </summary>
		public static string[] ProjectionEnumString=new string[]{"3度带高斯克吕格投影","6度带高斯克吕格投影","自定义高斯克吕格投影",
																	"墨卡托投影", "UTM投影", "南半球UTM投影", "Lambert单标准纬度",
																	"Lambert双标准纬度", "斜轴切面投影","双轴切面投影",
																	"斜轴墨卡托投影", "Hotine斜轴墨卡托投影",
																	"卡西尼投影Cassini-Soldner"};

		public string[] ConvertEnumString;
		public string[] PaneEnumString;

		public string[] HighEnumString;

		public string[] HFixEnumString;

		/// <summary>
		/// 接收机类型
		/// </summary>
		public static string ReceiverID;

		#region 以下服务于事后处理软件
		/// <summary>
		/// 计算年
		/// </summary>
		public static int Now_Year;
		/// <summary>
		/// 计算月
		/// </summary>
		public static int Now_Month;
		/// <summary>
		/// 计算日
		/// </summary>
		public static int Now_Day;

		/// <summary>
		/// 两步解算加密
		/// 所有涉及椭球参数的地方，要判断加密
		/// </summary>
		public static int IsEncrypted = 0;

		/// <summary>
		/// 转换公式 0 布尔沙模型 1 范氏模型
		/// </summary>
		public static int helmertformula = 0;

		/// <summary>
		/// e2计算公式选择 0 常规公式 1 传统公式
		/// </summary>
		public static int e2formula = 0;

		#endregion

		public static int processingmode = 0;



		#region 弹出一次对话框,免得Down一次坐标库对话框弹一次
		/// <summary>
		/// 是否已经弹出提示框，防止多次弹出
		///面向连续批处理任务（不退出软件，连续处理GPS,DPS,PPP任务）
		/// </summary>
		public static bool IsMsgBoxShowed = false; 
		#endregion

        #region 投影正算
		/// <summary>
		///     Btox 投影正算：大地坐标到投影平面坐标
		/// </summary>
		/// <param name="nModel">投影类型（Gauss,Mecator,Lambert投影）</param>
		/// <param name="ea">椭球长半轴（米）</param>
		/// <param name="ef">椭球扁率分母</param>
		/// <param name="par">投影参数:参考 QUADATIAProjPars</param>
		/// <param name="dB">大地坐标纬度B</param>
		/// <param name="dL">大地坐标经度L</param>
		/// <param name="H">大地高度</param>
		/// <param name="dx">偏北坐标（地方坐标系下的值）单位：米</param>
		/// <param name="dy">偏东坐标（地方坐标系下的值）单位：米</param>
		/// <param name="bNorth">为 false 时北坐标取反</param>
		/// <param name="bEast">为 false 时东坐标取反</param>
		public static void Btox(ProjectionEnum nModel, double ea, double ef,
			QUADATIAProjPars par,
			double dB, double dL, ref double H,
			ref double dx, ref double dy, bool bNorth, bool bEast)
		{
			// Parameters stored encrypted are decrypted in place for the duration of the call. The
			// Encrypt at the end restores them, so both steps must stay paired around all the
			// work.
			if (IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}

			// Removes whole turns, truncating toward zero, so dL ends up inside (−2π, 2π). dL =
			// 7.0 gives turns = 1 and dL ≈ 0.717; dL = −7.0 gives turns = 1 and dL ≈ −0.717.
			if ((dL) > 0)
			{
				int turns = (int)(dL / (2 * Math.PI));
				dL -= (turns) * 2 * Math.PI;
			}
			else
			{
				int turns = (int)(dL / (-2 * Math.PI));
				dL += (turns) * 2 * Math.PI;
			}

			// If the point is still more than half a turn from the central meridian, it is shifted
			// one full turn toward it so the series sees a small longitude difference. For
			// example, Lo = 3.0 and dL = −3.0 differ by 6.0, so dL becomes about 3.283.
			if (System.Math.Abs(dL - par.Lo) > Math.PI)
			{
				if ((dL) > 0)
				{
					dL -= 2 * Math.PI;
				}
				else
				{
					dL += 2 * Math.PI;
				}
			}

			// Set only for the two zoned Gauss cases, the only ones where the zone number can be
			// prefixed to the easting.
			bool bGauss = false;
			switch (nModel)
			{
				case ProjectionEnum.Guas3:
				{
					bGauss = true;

					// Add is recomputed on every forward call from Lo in degrees, rounded to the
					// nearest zone: 117° / 3 gives 39. It is only used when par.bAdd requests the
					// zone prefix.
					par.Add = (int)Math.Round((par.Lo * 180 / Math.PI) / 3);
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.Guass6:
				{
					bGauss = true;

					// (degrees + 3) / 6 is rounded to the nearest zone. For example, 117° gives
					// 120 / 6 = 20.
					par.Add = (int)Math.Round(((par.Lo * 180 / Math.PI) + 3) / 6);
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
				}
					break;
				// Same series as the zoned cases, but bGauss stays false and Add is not
				// recomputed, so no zone prefix is written whatever par.bAdd says.
				case ProjectionEnum.Guass_Userdefine:
				{
					Gauss_Btox(ea, ef, par.PH, par.Bc, dB, dL, ref H, par.Lo, ref dx, ref dy);
				}
					break;
				// Mercator takes par.Bo as its standard latitude and par.Bc for the height
				// correction of the semi-major axis.
				case ProjectionEnum.Mecator:
				{
					Mercator_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Bo, par.Lo, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.UTM:
				{
					UTM_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.TM_South:
				{
					UTM_South_Btox(ea, ef, par.PH, par.Bc, dB, dL, par.Lo, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.Lambert_1CCP:
				{
					Lambert_CC1SP_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.Lambert_2CCP:
				{
					Lambert_CC2SP_Btox(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dB, dL, ref dx, ref dy);
				}
					break;
				// Both stereographic variants share one routine and one set of parameters.
				case ProjectionEnum.Oblique_Stereo:
				case ProjectionEnum.Double_Stereographic:
				{
					Stereo_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, dB, dL, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.Mecator_Oblique:
				{
					Mecator_Oblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.Mecator_Hotine_Oblique:
				{
					Mecator_HotineOblique_Btox(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dB, dL, ref dx, ref dy);
				}
					break;
				case ProjectionEnum.CassiniSoldner:
				{
					// A new CassiniSoldner is built on each call from the origin and ellipsoid, so
					// no state carries over between calls.
					CassiniSoldner cass = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					cass.TransformValue(dB, dL, ref dx, ref dy);
				}
					break;
			}
			// The three excluded models receive par.Ko as an argument and apply it themselves.
			// Every other model is scaled here, after projecting and before the false offsets, so
			// NF and EF are never scaled.
			if ((nModel != ProjectionEnum.Mecator_Oblique) && (nModel != ProjectionEnum.Mecator_Hotine_Oblique) &&
				(nModel != ProjectionEnum.Lambert_1CCP))
			{
				dx = dx * par.Ko;
				dy = dy * par.Ko;
			}
			dx = dx + par.NF;
			dy = dy + par.EF;

			//不能简单地＋1，因为高斯经差有浮点误差
			if (bGauss && par.bAdd)
			{
				// Builds the prefixed easting as text so the zone digits sit in front of the
				// integer part. Add = 39 and dy = 500123.456 give "39500123.45600", parsed as
				// 39500123.456. The value is rounded to five decimals, and the sign of dy is put
				// back afterwards.
				string strTemp = (par.Add).ToString() + System.Math.Abs(dy).ToString("f5");

				double dTemp = double.Parse(strTemp);
				if (dy < 0)
				{
					dy = -(dTemp);
				}
				else
				{
					dy = (dTemp);
				}
			}
			// Axis flips come last, after the offsets and prefix, which is why the inverse undoes
			// them first.
			if (bNorth == false)
			{
				dx = -dx;
			}
			if (bEast == false)
			{
				dy = -dy;
			}

			// Re-encrypts the parameter object that was decrypted at entry.
			if (IsEncrypted == 1)
			{
				par.Encrypt(par.EncryptionPWD);
			}
		}
        #endregion

        #region 投影反算
		/// <summary>
		/// 投影反算：投影平面坐标到大地坐标
		/// </summary>
		/// <param name="nModel">投影类型（Gauss,Mecator,Lambert投影）</param>
		/// <param name="ea">椭球长半轴（米）</param>
		/// <param name="ef">椭球扁率分母</param>
		/// <param name="par">投影参数:见 QUADATIAProjPars</param>
		/// <param name="dx">偏北坐标（地方坐标系下的值）单位：米</param>
		/// <param name="dy">偏东坐标（地方坐标系下的值）单位：米</param>
		/// <param name="dh">高程</param>
		/// <param name="dB">大地坐标纬度 B</param>
		/// <param name="dL">大地坐标经度 L</param>
		/// <param name="dH">大地高度</param>
		/// <param name="bNorth">为 false 时北坐标取反</param>
		/// <param name="bEast">为 false 时东坐标取反</param>
		public static void ConvertProjectedToGeodetic(ProjectionEnum nModel, double ea, double ef,
			QUADATIAProjPars par,
			double dx, double dy, double dh, ref double dB, ref double dL, ref double dH, bool bNorth, bool bEast)
		{
			// Decrypts par in place. The Encrypt at the end of the method restores it.
			if (IsEncrypted == 1)
			{
				par.Decrypt(par.EncryptionPWD);
			}

			bool bGauss = false;
			switch (nModel)
			{
				case ProjectionEnum.Guas3:
				{
					bGauss = true;
					// Add and Lo are derived only while Add is still 0. A nonzero Add, for example
					// one left on the same par by an earlier Btox call, is used as it stands and
					// Lo is kept.
					if (par.Add == 0)
					{
						par.Add = (int)Math.Round((par.Lo * 180 / Math.PI) / 3);
						// Snaps the central meridian to the exact zone meridian, Add × 3°, so that
						// Lo and the stripped easting agree. For example, a Lo of 116.9° gives Add
						// = 39 and Lo exactly 117°.
						par.Lo = par.Add * 3 * Math.PI / 180;
					}
				}
					break;
				case ProjectionEnum.Guass6:
				{
					bGauss = true;
					if (par.Add == 0)
					{
						// (degrees + 3) / 6 is rounded to the nearest zone, whose meridian is
						// Add × 6° − 3°. For example, 117° gives 120 / 6 = 20.
						par.Add = (int)Math.Round(((par.Lo * 180 / Math.PI) + 3) / 6);
						par.Lo = (par.Add * 6 - 3) * Math.PI / 180;
					}
				}
					break;
			}

			// Sign flips are undone first because Btox applied them last.
			if (bNorth == false)
			{
				dx = -dx;
			}
			if (bEast == false)
			{
				dy = -dy;
			}

			// Drops as many leading characters as Add has digits from the five-decimal text of
			// |dy|. Add = 39 and dy = 39500123.456 leave "500123.45600". The sign of dy is
			// restored after parsing.
			if (bGauss && par.bAdd)
			{
				if (par.Add != 0)
				{
					string strTemp = System.Math.Abs(dy).ToString("f5");
					string strAdd = (par.Add).ToString();
					string dTemp = strTemp.Substring(strAdd.Length, strTemp.Length - strAdd.Length);

					if (dy < 0)
					{
						dy = -(double.Parse(dTemp));
					}
					else
					{
						dy = (double.Parse(dTemp));
					}
				}
			}
			// Offsets are removed before dividing by Ko, mirroring the forward order of scaling
			// then offsetting. The same three models skip the division because their inverse
			// routines take Ko themselves.
			dx -= par.NF;
			dy -= par.EF;
			if ((nModel != ProjectionEnum.Mecator_Oblique) && (nModel != ProjectionEnum.Mecator_Hotine_Oblique) &&
				(nModel != ProjectionEnum.Lambert_1CCP))
			{
				dx /= par.Ko;
				dy /= par.Ko;
			}
			// Only the Gauss branches receive dh and can write dH; every other branch leaves dH as
			// the caller passed it.
			switch (nModel)
			{
				case ProjectionEnum.Guas3:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
				}
					break;
				case ProjectionEnum.Guass6:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
				}
					break;
				case ProjectionEnum.Guass_Userdefine:
				{
					Gauss_xtoB(ea, ef, par.PH, par.Bc, dx, dy, dh, par.Lo, ref dB, ref dL, ref dH);
				}
					break;
				case ProjectionEnum.Mecator:
				{
					Mercator_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Bo, par.Lo, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.UTM:
				{
					UTM_ToGeodetic(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.TM_South:
				{
					UTM_South_xtoB(ea, ef, par.PH, par.Bc, dx, dy, par.Lo, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.Lambert_1CCP:
				{
					Lambert_CC1SP_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.Lambert_2CCP:
				{
					Lambert_CC2SP_xtoB(ea, ef, par.Bo, par.Lo, par.B1, par.B2, dx, dy, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.Oblique_Stereo:
				case ProjectionEnum.Double_Stereographic:
				{
					Stereo_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, dx, dy, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.Mecator_Oblique:
				{
					Mecator_Oblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.Mecator_Hotine_Oblique:
				{
					Mecator_HotineOblique_xtoB(ea, ef, par.Bo, par.Lo, par.Ko, par.B1, par.B2, dx, dy, ref dB, ref dL);
				}
					break;
				case ProjectionEnum.CassiniSoldner:
				{
					// As in the forward case, a fresh CassiniSoldner is built from the origin and
					// ellipsoid on each call.
					CassiniSoldner cass = new CassiniSoldner(par.Bo, par.Lo, ef, ea);
					cass.ReverseValue(dx, dy, ref dB, ref dL);
				}
					break;
			}

			if (IsEncrypted == 1)
			{
				par.Encrypt(par.EncryptionPWD);
			}
		}
        #endregion

        #region 高斯投影算法

		/// <summary>
		/// 大地坐标到高斯平面直角坐标
		/// </summary>
		/// <param name="a">椭球长半轴</param>
		/// <param name="f">扁率 椭球扁率分母值</param>
		/// <param name="B">纬度(弧度制)</param>
		/// <param name="L">经度(弧度制)</param>
		/// <param name="L0">中央子午线(弧度制)</param>
		/// <param name="m_x">北坐标</param>
		/// <param name="m_y">东坐标</param>
		public static void Gauss_BL2xy(double a, double f, double B, double L, double L0, ref double m_x, ref double m_y)
		{
			// Plain Gauss-Krüger series: there is no height correction, no e2formula choice and no
			// scale factor or false offsets. e² comes from the flattening denominator as 1 − (1 −
			// 1/f)².
			double e2		= 1-Math.Pow(1-1/f,2);
			double N;
			double l;
			double lc;
			double th;
			double eta2;
			// Coefficients of the meridian-arc series in powers of e² up to e⁸. t0 below is the
			// arc length from the equator to B.
			double A0		= 1+3.0/4*e2+45.0/64*Math.Pow(e2,2)+175.0/256*Math.Pow(e2,3)+11025.0/16384*Math.Pow(e2,4);
			double A2		= -1.0/2*(3.0/4*e2+15.0/16*Math.Pow(e2,2)+525.0/512*Math.Pow(e2,3)+2205.0/2048*Math.Pow(e2,4));
			double A4		= 1.0/4*(15.0/64*Math.Pow(e2,2)+105.0/256*Math.Pow(e2,3)+2205.0/4096*Math.Pow(e2,4));
			double A6		= -1.0/6*(35.0/512*Math.Pow(e2,3)+315.0/2048*Math.Pow(e2,4));
			double A8		= 315.0/131072*Math.Pow(e2,4);
			// lc = (L − L0)·cos B is the expansion variable: northing gets even powers of it and
			// easting odd powers.
			l				= L-L0;
			th				= Math.Tan(B);
			lc				= l*Math.Cos(B);
			eta2			= e2/(1-e2)*Math.Pow(Math.Cos(B),2);
			N				= a/Math.Sqrt(1-e2*Math.Pow(Math.Sin(B),2));
			double t0		= a*(1-e2)*(A0*B+A2*Math.Sin(2*B)+A4*Math.Sin(4*B)+A6*Math.Sin(6*B)+A8*Math.Sin(8*B));
			// On the central meridian (l = 0) the northing reduces to the arc t0 and the easting
			// to 0.
			m_x=t0+0.5*N*th*Math.Pow(lc,2)
				+1.0/24*(5-Math.Pow(th,2)+9*eta2+4*Math.Pow(eta2,2))*N*th*Math.Pow(lc,4)
				+1.0/720*(61-58*Math.Pow(th,2)+Math.Pow(th,4))*N*th*Math.Pow(lc,6);
			m_y=N*lc+1.0/6*(1-Math.Pow(th,2)+eta2)*N*Math.Pow(lc,3)
				+1.0/120*(5-18*Math.Pow(th,2)+Math.Pow(th,4)+14*eta2-58*eta2*Math.Pow(th,2))*N*Math.Pow(lc,5);
		}
        #endregion

        #region 高斯投影算法 Btox
		/// <summary>
		/// 大地坐标(B,L,H)到高斯直角投影坐标(x,y)转换
		/// </summary>
		/// <param name="a">椭球长半轴(m)</param>
		/// <param name="f">椭球扁率分母</param>
		/// <param name="H0">投影面高程</param>
		/// <param name="B0">中心纬度(参考图形)</param>
		/// <param name="B">大地坐标纬度值(rad)</param>
		/// <param name="L">大地坐标经度值(rad)</param>
		/// <param name="H">大地坐标高程值</param>
		/// <param name="L0">中央子午线(rad)</param>
		/// <param name="m_x">北坐标</param>
		/// <param name="m_y">东坐标</param>
		public static void Gauss_Btox(double a, double f, double H0, double B0,
			double B, double L, ref double H, double L0,
			ref double m_x, ref double m_y)
		{
			double e2		= 1 - Math.Pow((1 - 1 / f), 2);

			// The route through the semi-minor axis b = a(1 − 1/f) gives the same e²
			// algebraically; it differs only in floating rounding.
			if (e2formula == 1)
			{
				double b =  a * ((f - 1) / f); //椭球短半轴b=a*(1-1/f)
				e2 = (a * a - b * b) / (a * a);
			}

			double dRdB = 0.0;
			double dRdL = 0.0;

			double dRdH = 0.0;

			double dA = 0.0;

			double dF = 0.0;


			// A nonzero projection-plane height H0 replaces the ellipsoid with one from
			// EllipsoidExpand, initialised around B0 and L0. The translation method passes −H0 and
			// the other two pass +H0; any other method skips Init.
			if (H0 != 0.0)
			{
				switch (EllipsoidExpand.expandmethod)
				{
					case ExpandMethod.expand:
						EllipsoidExpand.Init(a,f,B0,L0,H0);
						break;
					case ExpandMethod.translation:
						EllipsoidExpand.Init(a,f,B0,L0,-H0);
						break;
					case ExpandMethod.morph:
						EllipsoidExpand.Init(a,f,B0,L0,H0);
						break;
				}
				dA = EllipsoidExpand.GetDeltaA();
				dF = EllipsoidExpand.GetDeltaF();
				// 1/f + dF is the adjusted flattening, and f is set back to its reciprocal so it
				// stays a denominator. e² is then rebuilt from the new a and f regardless of
				// e2formula.
				double flattening = 1/f+dF;
				a = a + dA;
				f = 1 /flattening;

				double b = a * ((f - 1) / f);
				e2 = (a * a - b * b) / (a * a);
				// Deltas are evaluated at the original B, L and H, then added. H is passed by
				// reference, so the caller's height changes too.
				dRdB = EllipsoidExpand.GetDeltaB(B,L,H);
				dRdL = EllipsoidExpand.GetDeltaL(B,L,H);
				dRdH = EllipsoidExpand.GetDeltaH(B,L,H);
				B = B + dRdB;
				L = L + dRdL;
				H = H+dRdH;
			}
			// The same meridian-arc coefficients as Gauss_BL2xy, now taken from the possibly
			// adjusted e².
			double A0		= 1 + 3.0/4*e2 + 45.0/64*Math.Pow(e2,2) + 175.0/256*Math.Pow(e2,3) + 11025.0/16384*Math.Pow(e2,4);
			double A2		= -1.0/2*(3.0/4*e2 + 15.0/16*Math.Pow(e2,2) + 525.0/512*Math.Pow(e2,3) + 2205.0/2048*Math.Pow(e2,4));
			double A4		= 1.0/4*(15.0/64*Math.Pow(e2,2) + 105.0/256*Math.Pow(e2,3) + 2205.0/4096*Math.Pow(e2,4));
			double A6		= -1.0/6*(35.0/512*Math.Pow(e2,3) + 315.0/2048*Math.Pow(e2,4));
			double A8		= 315.0/131072*Math.Pow(e2,4);

			double l		= L - L0;
			double th		= Math.Tan(B);							//tanB
			double lc		= l * Math.Cos(B);
			double eta2		= e2/(1-e2)*Math.Pow(Math.Cos(B),2);
			double N		= a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B),2));	//卯酉圈曲率半径

			double t0		= a*(1-e2)*(A0*B + A2*Math.Sin(2*B) + A4*Math.Sin(4*B) + A6*Math.Sin(6*B) + A8*Math.Sin(8*B));
			m_x				= t0 + 0.5 * N * th * Math.Pow(lc, 2) + 1.0/24 * (5 - Math.Pow(th, 2) + 9 * eta2 + 4 * Math.Pow(eta2, 2)) 
				* N * th * Math.Pow(lc, 4) + 1.0/720 * (61 - 58 * Math.Pow(th, 2) + Math.Pow(th, 4)) * N * th * Math.Pow(lc, 6);
			m_y				= N * lc + 1.0/6 * (1 - Math.Pow(th, 2) + eta2) * N * Math.Pow(lc, 3) + 1.0/120 * (5 - 18 * Math.Pow(th, 2) 
				+ Math.Pow(th, 4) + 14 * eta2 - 58 * eta2 * Math.Pow(th, 2)) * N * Math.Pow(lc, 5);
		}
        #endregion

        #region 墨卡托投影坐标转换

		/// <summary>
		/// 墨卡托投影正算。
		/// 输入：h 投影面高程，Bc 参考纬度，B0 标准纬度，L0 中央经线，B、L 大地坐标
		/// 输出：x、y
		/// </summary>
		public static void Mercator_Btox(double a, double f, double h, double Bc,
			double B, double L, double B0, double L0,
			ref double m_x, ref double m_y)
		{
			// Lengthens the semi-major axis for projection height h, scaled by (1 − e² sin²
			// Bc)/√(1 − e²) at the reference latitude Bc.
			double e2		= 1 - Math.Pow((1 - 1 / f), 2);
			double dA		= h * (1 - e2 * Math.Pow(Math.Sin(Bc), 2)) / Math.Sqrt(1 - e2);
			a				+= dA;

			// m is the first eccentricity e, computed from the unadjusted flattening.
			double m			= System.Math.Sqrt(1-Math.Pow(1 - 1/f, 2));
			// Radius of the standard parallel B0, equal to N·cos B0 on the height-adjusted axis.
			double nr			= a * System.Math.Cos(B0) / System.Math.Sqrt(1-Math.Pow(m*System.Math.Sin(B0),2));
			
			// s1 and s2 become the isometric latitudes ln(tan(π/4 + B/2)·((1 − e sin B)/(1 + e sin
			// B))^(e/2)) of B0 and B.
			double s1			= System.Math.Tan(Math.PI/4 +B0/2)*System.Math.Pow((1 - m*System.Math.Sin(B0))/(1 + m*System.Math.Sin(B0)),m/2);
			s1				= System.Math.Log10(s1)/System.Math.Log10(EulerNumber);
			double y0			= -nr*s1;

			double s2			= System.Math.Tan(Math.PI/4 +B/2)*System.Math.Pow((1 - m*System.Math.Sin(B))/(1 + m*System.Math.Sin(B)),m/2);
			s2				= System.Math.Log10(s2)/System.Math.Log10(EulerNumber);

			// y0 enters only when B0 is within Epsilon of zero. For B0 = 0, s1 = ln(tan(π/4)) = 0
			// and nr = a.
			if (System.Math.Abs(B0) < Epsilon)
			{
				m_x			= nr*s2 + y0;
			}
			else
			{
				m_x			= nr*s2 ;
			}
			// Easting is linear in longitude: nr·(L − L0).
			m_y				= nr*(L-L0);
		}


		#endregion

		#region UTM转换坐标算法

		/// <summary>
		///  坐标正算
		///输入 a,1/f,Bc, B,L,L0输出 m_x，m_y
		///与软件联用 TM投影——填入投影参数
		/// </summary>
		public static void UTM_Btox(double a, double f, double h, double Bc,
			double B, double L, double L0,
			ref double m_x, ref double m_y)
		{
			// e_2 is the second eccentricity squared, e²/(1 − e²); C = e_2·cos² B and T = tan² B.
			double e2		= 1 - System.Math.Pow(1 - 1 / f, 2);
			double e_2		= e2/(1 - e2);
			double C		= e_2*Math.Pow(Math.Cos(B),2);
			double T		= Math.Pow(Math.Tan(B),2);
			// Meridian-arc series coefficients. S is the arc to B and SF the arc to Bc, so
			// northing is measured from latitude Bc rather than from the equator.
			double en		= 1 - e2/4 - Math.Pow(e2,2)*3/64 - Math.Pow(e2,3)*5/256;

			double temp1	= e2*3/8+Math.Pow(e2,2)*3/32 + Math.Pow(e2,3)*45/1024;
			double temp2	= Math.Pow(e2,2)*15/256+Math.Pow(e2,3)*45/1024;
			double temp3	= Math.Pow(e2,3)*35/3072;
			double S		= a*(en*B-temp1*Math.Sin(2*B)+temp2*Math.Sin(4*B)-temp3*Math.Sin(6*B));
			double SF		= a*(en*Bc-temp1*Math.Sin(2*Bc)+temp2*Math.Sin(4*Bc)-temp3*Math.Sin(6*Bc));
			// l is (L − L0)·cos B, and val is the prime-vertical radius N at B.
			double l		= (L-L0)*System.Math.Cos(B);
			double val		= a/System.Math.Sqrt(1-e2*System.Math.Pow(System.Math.Sin(B),2));

			m_y				= val * (l + (1 - T + C) * Math.Pow(l,3)/6 + (5 -18 * T
				+ Math.Pow(T,2) + 72 * C - 58 * e_2) * Math.Pow(l,5)/120);

			// m_x first holds the bracketed series in l, then becomes S − SF + N·tan B·series. At
			// B = Bc and L = L0 both outputs are 0.
			m_x				= Math.Pow(l,2)/2 + (5 - T + 9 * C +4 * Math.Pow(C,2)) 
				* Math.Pow(l,4) / 24 + (61 - 58 * T 
				+ Math.Pow(T,2) + 600 * C - 330 * e_2) * Math.Pow(l,6) / 720;
			m_x				= S - SF + val * Math.Tan(B) * m_x;
		}
		#endregion

		#region UTM KL公式计算投影正算(TM_South)
		/// <summary>
		///  UTM -KL 坐标正算（南半球）
		///输入 a,1/f,Bc, B,L,L0输出 m_x，m_y
		///与软件联用 TM_south投影——填入投影参数
		/// </summary>
		public static void UTM_South_Btox(double a, double f, double h, double Bc,
			double B, double L, double L0,
			ref double m_x, ref double m_y)
		{
			// Identical series to UTM_Btox; only the signs of the two outputs differ.
			double e2		= 1 - System.Math.Pow(1 - 1 / f, 2);
			double e_2		= e2/(1 - e2);
			double C		= e_2*Math.Pow(Math.Cos(B),2);
			double T		= Math.Pow(Math.Tan(B),2);
			double en		= 1 - e2/4 - Math.Pow(e2,2)*3/64 - Math.Pow(e2,3)*5/256;
			double temp1	= e2*3/8+Math.Pow(e2,2)*3/32 + Math.Pow(e2,3)*45/1024;
			double temp2	= Math.Pow(e2,2)*15/256+Math.Pow(e2,3)*45/1024;
			double temp3	= Math.Pow(e2,3)*35/3072;
			double S		= a*(en*B-temp1*Math.Sin(2*B)+temp2*Math.Sin(4*B)-temp3*Math.Sin(6*B));
			double SF		= a*(en*Bc-temp1*Math.Sin(2*Bc)+temp2*Math.Sin(4*Bc)-temp3*Math.Sin(6*Bc));
			double l		= (L-L0)*Math.Cos(B);
			double val		= a/Math.Sqrt(1-e2*Math.Pow(Math.Sin(B),2));

			// Easting is negated.
			m_y				= -(val * (l + (1 - T + C) * Math.Pow(l,3)/6 + (5 -18 * T
				+ Math.Pow(T,2) + 72 * C - 58 * e_2) * Math.Pow(l,5)/120));
			m_x				= Math.Pow(l,2)/2 + (5 - T + 9 * C +4 * Math.Pow(C,2)) 
				* Math.Pow(l,4) / 24 + (61 - 58 * T 
				+ Math.Pow(T,2) + 600 * C - 330 * e_2) * Math.Pow(l,6) / 720;
			// Northing is negated as well, so both axes point opposite to UTM_Btox's.
			m_x				= - (S - SF + val * Math.Tan(B) * m_x);
		}
		#endregion

		#region Lambert 投影算法（1CCP）正算
		///<summary>
		///--- Lambert 投影算法（1CCP）正算
		/// </summary>
		///<param name="a">椭球长半轴</param>
		///<param name="f">扁率 1/f</param>

		///<param name="B0">原点纬度(弧度制)</param>
		///<param name="L0">原点经线(弧度制)</param>
		///<param name="k0">比例因子</param>

		///<param name="B">纬度(弧度制)</param>
		///<param name="L">经度(弧度制)</param>

		///<param name="x">地方坐标(北)</param>
		///<param name="y">地方坐标(东)</param>
		public static void Lambert_CC1SP_Btox(double a,double f,double B0,double L0,double k0,double B,double L,ref double x,ref double y)
		{
			// W holds e. Ww is cos B0/√(1 − e² sin² B0), and Ww_ and Ww__ are the t-terms at B0
			// and at B.
			double W,Ww,Ww_,Ww__,R,a_,a__;

			double e2 = 1-Math.Pow( 1-1/f,2);
			W=Math.Sqrt(e2);
			Ww=Math.Cos(B0)/Math.Sqrt(1-e2*Math.Pow(Math.Sin(B0),2));
			Ww_=Math.Tan(Math.PI/4-B0/2)/Math.Pow(((1-W*Math.Sin(B0))/(1+W*Math.Sin(B0))),(W/2));
			Ww__=Math.Tan(Math.PI/4-B/2)/Math.Pow(((1-W*Math.Sin(B))/(1+W*Math.Sin(B))),(W/2));
			// The cone constant is sin B0, so B0 = 0 makes it zero and the division in R fails.
			a_=Math.Sin(B0);
			// R = Ww/(n·Ww_ⁿ). p is the polar radius for B and a__ the radius at the origin, both
			// already multiplied by k0, which is why Btox does not rescale this model.
			R=Ww/(a_*Math.Pow(Ww_,a_));
			double p=a*R*Math.Pow(Ww__,a_)*k0;
			a__=a*R*Math.Pow(Ww_,a_)*k0;
			double thita=a_*(L-L0);
			// At B = B0 and L = L0, p equals a__ and θ is 0, so x = y = 0.
			x=a__-p*Math.Cos(thita);
			y=p*Math.Sin(thita);

		}
		#endregion

		#region Lambert 投影算法（2CCP）正算
		///<summary>
		///--- Lambert 投影算法（2CCP）正算
		/// </summary>
		///<param name="a">椭球长半轴</param>
		///<param name="f">扁率 1/f</param>

		///<param name="B0">原点纬度(弧度制)</param>
		///<param name="L0">原点经线(弧度制)</param>
		///<param name="B1">第一标准纬线(弧度制)</param>
		///<param name="B2">第二标准纬线(弧度制)</param>

		///<param name="B">纬度</param>
		///<param name="L">经度</param>

		///<param name="x">地方坐标(北)</param>
		///<param name="y">地方坐标(东)</param>
		public static void Lambert_CC2SP_Btox(double a,double f,double B0,double L0,double B1,double B2,double B,double L,
			ref double x,ref double y)
		{
			double e2 = 1 - System.Math.Pow(1 - 1 / f,2);
			double e = Math.Sqrt(e2);

			//1st:
			double Ww = Math.Cos(B1)/Math.Sqrt(1 - e2*Math.Pow(Math.Sin(B1),2));
			//2nd:
			double Ww_ = Math.Cos(B2)/Math.Sqrt(1 - e2*Math.Pow(Math.Sin(B2),2));
			//3rd:
			double Ww__ = Math.Tan(Math.PI/4-B1/2)/Math.Pow(((1-e*Math.Sin(B1))/(1+e*Math.Sin(B1))),(e/2));
			double Ww___ = Math.Tan(Math.PI/4-B2/2)/Math.Pow(((1-e*Math.Sin(B2))/(1+e*Math.Sin(B2))),(e/2));
			//4th:
			double Ww____ = Math.Tan(Math.PI/4-B0/2)/Math.Pow(((1-e*Math.Sin(B0))/(1+e*Math.Sin(B0))),(e/2));
			//5th:
			double Ww_____ = Math.Tan(Math.PI/4-B/2)/Math.Pow(((1-e*Math.Sin(B))/(1+e*Math.Sin(B))),(e/2));

			//中间变量:
			double K = Math.Log10(Ww/Ww_) / Math.Log10(Ww__/Ww___);
			// The cone constant K above is ln(m1/m2)/ln(t1/t2); a ratio of Log10 values equals the
			// ratio of natural logs. B1 = B2 makes K 0/0. No k0 is applied here, so Btox
			// multiplies by par.Ko afterwards.
			double R = Ww/(K*Math.Pow(Ww__,K));
			double p0 = a*R*Math.Pow(Ww____,K);
			double p = a*R*Math.Pow(Ww_____,K);
			double thita = K*(L-L0);

			// Northing is counted from the origin latitude B0 as ρ0 − ρ·cos θ, with θ = K(L − L0).
			x = p0-p*Math.Cos(thita);
			y = p*Math.Sin(thita);
		}
		#endregion

		#region “斜轴切面投影”（Oblique stereographic projection）
		/// <summary>
		/// “斜轴切面投影”（Oblique stereographic projection），亦用于“Double Stereographic”
		/// 一种 投影方式  将椭球面进行投影转化到平面
		/// </summary>
		/// <param name="a">椭球长半轴（米）</param>
		/// <param name="f">椭球扁率的分母</param>
		/// <param name="B0">原点纬度</param>
		/// <param name="L0">原点经度</param>
		/// <param name="k0">比例因子</param>
		/// <param name="B">纬度</param>
		/// <param name="L">经度</param>
		/// <param name="m_x">返回结果：地方坐标系下的x</param>
		/// <param name="m_y">返回结果：地方坐标系下的y</param>
		public static void Stereo_Oblique_Btox(double a, double f, double B0, double L0, double k0,
			double B, double L, ref double m_x, ref double m_y )
		{
			// m_fsqrte is e² and e the first eccentricity.
			double m_fsqrte = 1 - Math.Pow((1 - 1 / f), 2);
			double e = Math.Sqrt(m_fsqrte);
			double r,x,y;
			// Rm and n are the meridian and prime-vertical radii at B0, so r = √(Rm·n) is the
			// radius of the conformal sphere.
			double Rm = a*(1 - m_fsqrte) / Math.Pow((1 - m_fsqrte * Math.Pow(Math.Sin(B0), 2)), 1.5);
			double n = a / Math.Sqrt(1 - m_fsqrte * Math.Pow(Math.Sin(B0), 2));			
			r = Math.Sqrt(Rm*n);
			// The local x and y are not coordinates. x is the exponent of the conformal mapping
			// and y the constant fitted to the origin; the results go to m_x and m_y.
			x = Math.Sqrt(1 + m_fsqrte * Math.Pow(Math.Cos(B0), 4)/(1 - m_fsqrte));
			double m_Sin = (1 + Math.Sin(B0))/(1 - Math.Sin(B0));
			double m_e= (1 - e * Math.Sin(B0))/(1 + e * Math.Sin(B0 ));
			double m_ee= Math.Pow(m_Sin*Math.Pow(m_e, e), x) ;
			double N;

			double m_fsinw = (m_ee- 1) / (m_ee+ 1);

			y = (x + Math.Sin(B0))*(1 - m_fsinw)/((x - Math.Sin(B0))*(1 + m_fsinw));
			N = y*m_ee;
			// B1 is the origin's conformal latitude, asin((N − 1)/(N + 1)) with N = y·m_ee. The
			// origin's longitude is kept as L1.
			double B1=Math.Asin((N - 1) / (N + 1));
			double L1=L0;
			// The same mapping applied to B gives the point's conformal latitude B2, and mmm9 =
			// x·(L − L1) + L1 is its conformal longitude.
			double mm6 = (1 + Math.Sin(B)) / (1 - Math.Sin(B));
			double mm7 = (1 - e * Math.Sin(B)) / (1 + e *Math.Sin(B));
			double mm8 = y * Math.Pow((mm6 * Math.Pow(mm7, e )), x);
			double B2;

			double mmm9 = x * (L - L1) + L1;
			B2 = Math.Asin((mm8 - 1) / (mm8 + 1));


			// Stereographic projection on the sphere of radius r, centred at (B1, L1). mmm0 is the
			// shared denominator; it equals 2 at the origin, where both outputs are 0. The scale
			// factor comes from the Ko multiplication in Btox.
			double mmm0 = 1 + Math.Sin( B2) * Math.Sin(B1) + Math.Cos(B2) * Math.Cos(B1) * Math.Cos(mmm9 - L1);
			          m_x = 2 * r * (Math.Sin(B2) * Math.Cos(B1) - Math.Cos(B2) * Math.Sin(B1) * Math.Cos(mmm9 - L1)) / mmm0;
			          m_y = 2 * r * Math.Cos(B2) * Math.Sin(mmm9 - L1) / mmm0;

		}
		#endregion

		#region Gauss反算
		/// <summary>
		/// 反解高斯投影计算(xtoB)
		/// </summary>
		/// <param name="a">椭球长半轴（米）</param>
		/// <param name="f">椭球扁率的分母</param>
		/// <param name="H0">投影面高程</param>
		/// <param name="Bc">中心纬度（参考图形）</param>
		/// <param name="x">北坐标</param>
		/// <param name="y">东坐标</param>
		/// <param name="h">高程</param>
		/// <param name="L0">中央子午线</param>
		/// <param name="m_B">纬度</param>
		/// <param name="m_L">经度</param>
		/// <param name="m_H">大地高</param>
		public static void Gauss_xtoB(double a,double f,double H0,double Bc,double x,double y,double h,double L0, 
			ref double m_B,ref double m_L,ref double m_H)
		{
			// e² from the flattening denominator, used unless one of the switches below replaces
			// it.
			double e2 = 1 - Math.Pow((1 - 1 / f), 2);

			// With e2formula set to 1, three exact (a, f) pairs get fixed e² values. The tests are
			// exact floating equality, so a slightly different a or f falls through to the
			// semi-minor-axis formula.
			if (e2formula == 1)
			{
				if(a==6378137 && f == 298.2572236)
				{
					e2 = 0.0066943799013;//6378137 298.2572236	;
				}
				else if(a==6378245 && f == 298.3)
				{
					e2 = 0.006693421622966;//6378245 298.3	;
				}
				else if(a==6378140 && f == 298.257)
				{
					e2 = 0.006694384999588;//6378140 298.257	;
				}
				else
				{
					double b =  a * ((f - 1) / f); //椭球短半轴b=a*(1-1/f)
					e2 = (a * a - b * b) / (a * a);
				}
			}

			double dA = 0.0;

			double dF = 0.0;

			double dRdB = 0.0;

			double dRdL = 0.0;

			double dRdH = 0.0;

			// Swaps the ellipsoid as Gauss_Btox does, with Init around Bc and L0. Only a, f and e²
			// change before the inversion; the position deltas are removed afterwards.
			if (H0 != 0.0)
			{
				switch (EllipsoidExpand.expandmethod)
				{
					case ExpandMethod.expand:
						EllipsoidExpand.Init(a,f,Bc,L0,H0);
						break;
					case ExpandMethod.translation:
						EllipsoidExpand.Init(a,f,Bc,L0,-H0);
						break;
					case ExpandMethod.morph:
						EllipsoidExpand.Init(a,f,Bc,L0,H0);
						break;
				}
				dA = EllipsoidExpand.GetDeltaA();
				dF = EllipsoidExpand.GetDeltaF();
				double flattening = 1/f+dF;
				a = a + dA;
				f = 1 /flattening;

				double b = a * ((f - 1) / f);
				e2 = (a * a - b * b) / (a * a);
			}

			// Coefficients of the inverse arc series. B_ = x/(c0·a(1 − e²)) is a first latitude
			// estimate, and Bf is the footpoint latitude whose meridian arc equals x.
			double c2		= 1.0/2 * (0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4));
			double c4		= -1.0/3 * (0.984375 * Math.Pow(e2, 2) + 2.1640625 * Math.Pow(e2, 3) + 3.55462646484375 * Math.Pow(e2, 4));
			double c6		= 1.0/3 * (1.1796875 * Math.Pow(e2, 3) + 4.179931640625 * Math.Pow(e2, 4));
			double c8		= -0.53564453125 * Math.Pow(e2, 4);
			double c0		= 1 + 0.75 * e2 + 0.703125 * Math.Pow(e2, 2) + 0.68359375 * Math.Pow(e2, 3) + 0.67291259765625 * Math.Pow(e2, 4);

			double B_		= x/(c0*a*(1-e2));
			double Bf		= B_ + Math.Sin(2*B_)*(c2+ (Math.Pow(Math.Sin(B_), 2)) * (c4+ (Math.Pow(Math.Sin(B_), 2)) * (c6+ c8* (Math.Pow(Math.Sin(B_), 2)))));
			// U = tan Bf, E = e'²·cos² Bf and W = N at Bf, with cal² = 1 + E. The latitude and
			// longitude series below run in powers of y/W.
			double U		= Math.Tan(Bf);
			double E		= (e2/(1-e2))*(Math.Pow(Math.Cos(Bf), 2));
			double W		= a/Math.Sqrt(1-e2*(Math.Pow(Math.Sin(Bf),2)));
			double cal		= Math.Sqrt(1 + E);
			m_B = Bf - 0.5 * (Math.Pow(cal, 2)) * U * Math.Pow((y/W), 2) + 1.0/24 * (5+3*(Math.Pow(U, 2)) + E - 9*E*(Math.Pow(U, 2))) * (Math.Pow(cal, 2))*U*(Math.Pow((y/W), 4)) 
				- 1.0/720 * (61+90*(Math.Pow(U,2)) + 45*(Math.Pow(U,4))) * (Math.Pow(cal, 2))*U*(Math.Pow((y/W), 6));

			double l = 1/Math.Cos(Bf)*y/W - 1.0/6*(1 + 2*(Math.Pow(U, 2)) + E)*(1/Math.Cos(Bf))*Math.Pow((y/W), 3) + 1.0/120 
				* (5+28*(Math.Pow(U,2)) + 24*(Math.Pow(U,4)) + 6*E + 8*E*(Math.Pow(U, 2)))* (1/Math.Cos(Bf))*Math.Pow((y/W), 5);


			// At y = 0 the series give m_B = Bf and m_L = L0.
			m_L = l + L0;

			// Deltas are evaluated at the computed point with H0 as the height instead of h, then
			// subtracted to reverse the forward addition. m_H is written only in this branch; with
			// H0 = 0 the caller's value is kept.
			if (H0 != 0.0)
			{
				dRdB = EllipsoidExpand.GetDeltaB(m_B,m_L,H0);
				dRdL = EllipsoidExpand.GetDeltaL(m_B,m_L,H0);
				dRdH = EllipsoidExpand.GetDeltaH(m_B,m_L,H0);
				m_B = m_B - dRdB;
				m_L = m_L - dRdL;
				m_H = h - dRdH;
			}
		}
		#endregion
	}
}
