/*
 * Holds six doubles (DX, DY, T, K, X0, Y0) and moves them between memory, a text stream with one
 * value per line, and a readable summary. DataTextOut handles persistence: the same method writes
 * or reads depending on bStore, so its field order is the file format. TDms and T are two views of
 * the one backing field dt. Clone, == and != all work on the six backing fields and keep the
 * PropertyList behind PublicProperties apart from them.
 */
using System;
using System.Windows;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 参数四参数
    /// </summary>
    public class QUADATIAFreeFourPar:QUADATIA.CoordLib.ICustomClass
    {
        /// <summary>
        /// 计算属性
        /// </summary>
        public PropertyList PublicProperties 
        {
            set { Properties = value; }
            get { return Properties; }
        }

        /// <summary>
        /// With bStore true only sw is used, and with bStore false only rw is used, so the other
        /// stream can be anything in each case. Any nVersion below 1 does nothing either way.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, int nVersion, bool bStore)
        {
            //Version接口版本
            if (bStore)  //保存数据
            {
                // The write order DX, DY, T, K, X0, Y0 must stay the same as the read order below,
                // or values land in the wrong properties. ToString and Double.Parse both use the
                // current culture, so text written under one decimal separator may not parse under
                // another.
                if (nVersion >= 1)
                {
                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(T.ToString());
                    sw.WriteLine(K.ToString());
                    sw.WriteLine(X0.ToString());
                    sw.WriteLine(Y0.ToString());
                }



            }
            else
            {//读取数据

                // A missing line gives Double.Parse a null and it throws, and a malformed line
                // throws FormatException. Properties assigned before the failure keep their new
                // values.
                if (nVersion >= 1)
                {
                    string szTemp;
                    szTemp = rw.ReadLine();
                    DX = Double.Parse(szTemp);
                     szTemp = rw.ReadLine();
                    DY = Double.Parse(szTemp);
                     szTemp = rw.ReadLine();
                    T = Double.Parse(szTemp);
                     szTemp = rw.ReadLine();
                    K = Double.Parse(szTemp);
                     szTemp = rw.ReadLine();
                    X0 = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    Y0 = Double.Parse(szTemp);
                
                
                
                }


            }
        }
        /// <summary>
        /// Builds one CRLF-ended line per parameter, with labels taken from the resource strings.
        /// The order here is X0, Y0, DX, DY, T, K, which differs from the DataTextOut order, so
        /// this text is for display and cannot be read back by DataTextOut.
        /// </summary>
        public string GetString()
        { 
            string szText = "";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.X0 + X0.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.Y0 + Y0.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.DX + DX.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.DY + DY.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.Rotate + T.ToString() + "\r\n";
            szText = szText + QUADATIA.CoordLib.Properties.Resources.Zoom + K.ToString() + "\r\n";
            return szText;
        }
        private double dDX;
        /// <summary>
        /// X平移参数
        /// </summary>
        public double DX
        {
            set { dDX = value; }
            get { return dDX; }
        }
        private double dDY;
        /// <summary>
        /// Y平移参数
        /// </summary>
        public double DY
        {
            set { dDY = value; }
            get { return dDY; }
        }
        private double dt;
        /// <summary>
        /// 相关旋转参数
        /// </summary>
        public double T
        {
            set { dt = value; }
            get { return dt; }
        }
        /// <summary>
        /// 旋转角对应度分秒
        /// </summary>
        public string TDms
        {
            // Parses into dt, the same field T uses, so setting TDms replaces T. The same 3 is
            // passed to both Coord calls in the setter and the getter.
            set { dt = Coord.DMSParser(3,value); }
            get
            {
                return Coord.Radian2DMS(3,dt,false,true);
            }
        }
        private double dK;
        /// <summary>
        /// 相关比例参数
        /// </summary>
        public double K
        {
            set { dK = value; }
            get { return dK; }
        }
        private double dx0;
        /// <summary>
        /// X0参数
        /// </summary>
        public double X0
        {
            set { dx0 = value; }
            get { return dx0; }
        }
        private double dy0;
        /// <summary>
        /// Y0参数
        /// </summary>
        public double Y0
        {
            set { dy0 = value; }
            get { return dy0; }
        }

        /// <summary>
        /// Copies the six backing fields into a new instance. The copy's Properties is the new
        /// PropertyList its constructor makes, not this one's.
        /// </summary>
        public QUADATIA.CoordLib.QUADATIAFreeFourPar Clone()
        {
            QUADATIAFreeFourPar Par = new QUADATIAFreeFourPar();
            Par.dDX = this.dDX;
            Par.dDY = this.dDY;
            Par.dK = this.dK;
            Par.dt = this.dt;
            Par.dx0 = this.dx0;
            Par.dy0 = this.dy0;
            return Par;




        }
        /// <summary>
        /// Casting to object makes the null checks reference comparisons instead of calling this
        /// operator again: two nulls are equal, and one null is not. Otherwise all six fields must
        /// match exactly with double ==, so a NaN field makes an instance unequal even to itself.
        /// Properties is not compared.
        /// </summary>
        public static bool operator == (QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
            if (par1.dDX == par2.dDX &&
                par1.dDY == par2.dDY &&
                par1.dK == par2.dK &&
                par1.dt == par2.dt&&
                par1.dx0==par2.dx0&&
                par1.dy0==par2.dy0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Kept as the exact negation of ==: the same null rule applies, then it returns true as
        /// soon as any one of the six fields differs.
        /// </summary>
        public static bool operator != (QUADATIAFreeFourPar par1, QUADATIAFreeFourPar par2)

        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
            if (par1.dDX != par2.dDX ||
                par1.dDY != par2.dDY ||
                par1.dK != par2.dK ||
                par1.dt != par2.dt ||
                par1.dx0 != par2.dx0||
                par1.dy0 != par2.dy0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Backing store for PublicProperties; only the constructor and that setter assign it.
        /// </summary>
        PropertyList Properties;

        /// <summary>
        /// The six doubles stay at their C# default of 0, so only Properties needs creating here.
        /// </summary>
        public QUADATIAFreeFourPar()
        {
  
            Properties = new PropertyList();
        }
    }
}
