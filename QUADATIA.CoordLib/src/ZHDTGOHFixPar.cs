/*
 * Holds five doubles (H0, Kb, Kl, N0 and E0) with text persistence, a display summary, cloning and
 * value equality, plus a small holder for an array of QUADATIAEllipser. DataTextOut fixes the
 * stored order as H0, Kb, Kl, N0, E0, while GetString lists the values in a different order for
 * display only. Clone and the operators work on the five backing fields and leave PublicProperties
 * out.
 */
using System;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    public class ZHDTGOHFixPar : QUADATIA.CoordLib.ICustomClass
    {
        private double dH0;
        /// <summary>
        /// 起算参考面高度
        /// </summary>
        public double H0
        {
            set { dH0 = value; }
            get { return dH0; }
        }
        private double dKb;
        /// <summary>
        /// 南北方向上比例参数
        /// </summary>
        public double Kb
        {
            set { dKb = value; }
            get { return dKb; }
        }
        private double dKl;
        /// <summary>
        /// 东西方向上的比例参数
        /// </summary>
        public double Kl
        {
            set { dKl = value; }
            get { return dKl; }
        }
        private double dN0;
        /// <summary>
        /// 天文大地起算纬度
        /// </summary>
        public double N0
        {
            set { dN0 = value; }
            get { return dN0; }
        }
        private double dE0;
        /// <summary>
        /// 天文大地起算经度
        /// </summary>
        public double E0
        {
            set { dE0 = value; }
            get { return dE0; }
        }
        /// <summary>
        /// 计算属性
        /// </summary>
        public PropertyList PublicProperties 
        {
            set { Properties = value;  }
            get { return Properties; }
        }
        /// <summary>
        /// bStore true writes the five values through sw, false reads five lines from rw in the
        /// same order, and an nVersion below 1 does nothing. A missing or malformed line throws
        /// from Double.Parse after the earlier properties have already been replaced.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, int nVersion, bool bStore)
        {

            //Version接口版本
            if (bStore)  //保存数据
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(H0.ToString());
                    sw.WriteLine(Kb.ToString());
                    sw.WriteLine(Kl.ToString());
                    sw.WriteLine(N0.ToString());
                    sw.WriteLine(E0.ToString());
                }



            }
            else
            {//读取数据

                if (nVersion >= 1)
                {
                    string szTemp;
                    szTemp = rw.ReadLine();
                    H0 = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    Kb = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    Kl = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    N0 = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    E0 = Double.Parse(szTemp);
                }
            }
        }
        /// <summary>
        /// 除参数初始化为0
        /// </summary>
        public ZHDTGOHFixPar()
        {
         
            // Zeroing the five doubles repeats their defaults; Properties gets a new PropertyList
            // of its own.
            Properties = new PropertyList();
            this.dH0 = 0.0;
            this.dKb = 0.0;
            this.dKl = 0.0;
            this.dN0 = 0.0;
            this.dE0 = 0.0;
        }

        /// <summary>
        /// Copies the five backing fields into a new instance, whose Properties stays the one its
        /// constructor made.
        /// </summary>
        public QUADATIA.CoordLib.ZHDTGOHFixPar Clone()
        {
            ZHDTGOHFixPar newPar = new ZHDTGOHFixPar();
            newPar.dE0 = this.dE0;
            newPar.dH0 = this.dH0;
            newPar.dKb = this.dKb;
            newPar.dKl = this.dKl;
            newPar.dN0 = this.dN0;
            return newPar;
        }
        /// <summary>
        /// Reads the backing fields directly and lists them as E0, H0, Kb, Kl, N0. That is not the
        /// DataTextOut order, so this text is for display and not for reloading.
        /// </summary>
        public string GetString()
        {
            string szText = "";
            szText = szText + "E0" + dE0.ToString() + "\r\n";
            szText = szText + "H0:" + dH0.ToString() + "\r\n";
            szText = szText + "Kb:" + dKb.ToString() + "\r\n";
            szText = szText + "Kl:" + dKl.ToString() + "\r\n";
            szText = szText + "N0:" + dN0.ToString() + "\r\n";
            return szText;
        }

        /// <summary>
        /// The object casts compare null operands by reference without recursing, and two nulls are
        /// equal. Non-null instances need all five fields exactly equal, so NaN in any field makes
        /// them unequal.
        /// </summary>
        public static bool operator ==(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
            if (par1.dE0 == par2.dE0 && par1.dH0 == par2.dH0 && par1.dKb == par2.dKb && par1.dKl == par2.dKl && par1.dN0 == par2.dN0)
                return true;
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The negation of ==, with the same null rule; it returns true as soon as one of the five
        /// fields differs.
        /// </summary>
        public static bool operator !=(ZHDTGOHFixPar par1, ZHDTGOHFixPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
            if (par1.dE0 != par2.dE0 || par1.dH0 != par2.dH0 || par1.dKb != par2.dKb || par1.dKl != par2.dKl || par1.dN0 != par2.dN0)
                return true;
            else
            {
                return false;
            }
        }
        PropertyList Properties;
    }
  //椭球参数
    public class QUADATIATempPar
    {

	/// <summary>
	/// The constructor leaves this null, so code must assign an array before indexing it or reading
	/// its Length.
	/// </summary>
	public	QUADATIAEllipser[] pEllipser;
        public QUADATIATempPar()
        {
         
            pEllipser = null;
        }
    }
}
