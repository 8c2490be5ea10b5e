/*
 * Holds five doubles (H0, Kb, Kl, B0 and L0) with text persistence, a display summary, cloning and
 * value equality. DataTextOut writes or reads the values one per line in a fixed order, and that
 * order is the stored format. B0Dms and L0Dms are string views over the same fields as B0 and L0,
 * converted through Coord. Clone and the two operators go straight to the backing fields and leave
 * PublicProperties out.
 */
using System;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    public class QUADATIAFreeHFixPar : QUADATIA.CoordLib.ICustomClass
    {


        /// <summary>
        /// 计算属性
        /// </summary>
        public PropertyList PublicProperties 
        {
            set { Properties = value;  }
            get { return Properties; }
        }
        /// <summary>
        /// bStore picks the direction: true writes H0, Kb, Kl, B0, L0 through sw, and false reads
        /// the same five lines through rw in the same order. An nVersion below 1 skips both. A
        /// short or malformed stream makes Double.Parse throw partway through, leaving the earlier
        /// properties already overwritten.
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
                    sw.WriteLine(B0.ToString());
                    sw.WriteLine(L0.ToString());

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
                    B0 = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    L0 = Double.Parse(szTemp);


                }


            }
        }
        /// <summary>
        /// Labels the first three values with literal text and the last two with resource strings,
        /// one CRLF-ended line each. The lines come in the same order DataTextOut writes them.
        /// </summary>
        public string GetString()
        {
            string szText = "";
            szText = szText + "H0"  + H0.ToString() + "\r\n";
            szText = szText + "Kb:" + Kb.ToString() + "\r\n";
            szText = szText + "Kl:" + Kl.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.Txt_B0 + B0.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.Txt_L0 + L0.ToString() + "\r\n";
            
            return szText;
        }
        /// <summary>
        /// The explicit zeroing repeats the C# defaults for these fields; Properties gets its own
        /// new list.
        /// </summary>
        public QUADATIAFreeHFixPar()
        {
          
            Properties = new PropertyList();
            this.dH0 = 0.0;
            this.dKb = 0.0;
            
            this.dKl = 0.0;
            this.dB0 = 0.0;
            this.dL0 = 0.0;
        }
        private double dH0;

        public double H0
        {
            set { dH0 = value; }
            get { return dH0; }
        }
        /// <summary>
        /// Copies the five backing fields. Properties is not shared: the new instance keeps the
        /// list its constructor made.
        /// </summary>
        public QUADATIA.CoordLib.QUADATIAFreeHFixPar Clone()
        {
            QUADATIAFreeHFixPar newPar = new QUADATIAFreeHFixPar();
            newPar.dB0 = this.dB0;
            newPar.dL0 = this.dL0;
    
            newPar.dKb = this.dKb;
            newPar.dKl = this.dKl;
           newPar.dH0 = dH0;
            return newPar;
        }
        private double dKb;
        /// <summary>
        /// 东南西北方向上比例参数,南北方向比例
        /// </summary>
        public double Kb
        {
            set { dKb = value; }
            get { return dKb; }
        }
        private double dKl;
        /// <summary>
        /// 东南西北方向上的比例参数，东西方向比例
        /// </summary>
        public double Kl
        {
            set { dKl = value; }
            get { return dKl; }
        }
        private double dB0;
        /// <summary>
        /// 大地起算纬度
        /// </summary>
        public double B0
        {
            get { return dB0; }
            set { dB0 = value; }
        }
        public string B0Dms
        {
            // The setter and getter both pass 3 and true to Coord, where L0Dms passes false. The
            // string form writes straight into dB0, so B0 changes with it.
            set { this.dB0 = Coord.GetRadian(3, value,true); }
            get { return Coord.RadianStrOut(3, this.dB0,true); }
        }
        private double dL0;
        /// <summary>
        /// 大地起算经度
        /// </summary>
        public double L0
        {
            get { return dL0; }
            set { dL0 = value; }
        }
        public string L0Dms
        {
            // Passes false where B0Dms passes true, in both directions, and writes into dL0, the
            // field behind L0.
            set { dL0 = Coord.GetRadian(3, value,false); }
            get { return Coord.RadianStrOut(3, dL0,false); }
        }
    
        /// <summary>
        /// The object casts compare null operands by reference, which avoids recursing into this
        /// operator. Two non-null instances are equal only when all five fields match exactly, so
        /// any NaN makes them unequal.
        /// </summary>
        public static bool operator ==(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
            if (par1.dB0 == par2.dB0 &&
                par1.dL0 == par2.dL0 &&
                par1.dKb == par2.dKb &&
                par1.dKl == par2.dKl &&
                par1.dH0 == par2.dH0)
                
            return true;
            else 
            {
                return false;
            }
        }
        /// <summary>
        /// Mirrors ==: the same null rule applies, then it returns true when any of the five fields
        /// differs.
        /// </summary>
        public static bool operator !=(QUADATIAFreeHFixPar par1, QUADATIAFreeHFixPar par2)  
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
            if (par1.dB0 != par2.dB0 ||
                par1.dL0 != par2.dL0 ||
                par1.dKb != par2.dKb ||
                par1.dKl != par2.dKl ||
                par1.dH0 != par2.dH0)
                return true;
            else
            {
                return false;
            }
        }
        PropertyList Properties;
    }
}
