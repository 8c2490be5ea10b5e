/*
 * Holds six doubles A to F with text persistence, a display summary, a reversible masking step
 * keyed by a number, cloning and value equality. DataTextOut writes or reads the six values one
 * per line in order A to F, which is the stored format. Encrypt and Decrypt seed rand.r from the
 * key and draw six numbers in a fixed order, so each undoes the other only when rand gives the
 * same draws for the same r. IsEncrypted and EncryptionPWD travel with Clone but are not stored,
 * compared or changed by the other methods.
 */
using System;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    public class ZHDHFixPar : QUADATIA.CoordLib.ICustomClass
    {
        /// <summary>
        /// Starts at 0 and is copied by Clone. DataTextOut, Encrypt, Decrypt and the operators
        /// neither read nor write it, and the same holds for EncryptionPWD.
        /// </summary>
        public int IsEncrypted;
        /// <summary>
        /// 加密密钥
        /// </summary>
        public double EncryptionPWD;
        /// <summary>
        /// 计算属性
        /// </summary>
        public PropertyList PublicProperties 
        {
            set { Properties = value;  }
            get { return Properties; }
        }
        /// <summary>
        /// bStore true writes A to F through sw, false parses six lines from rw into A to F, and an
        /// nVersion below 1 does nothing. The two orders must stay equal. Parsing uses the current
        /// culture and throws on a missing or malformed line, after the earlier properties have
        /// already been set.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, int nVersion, bool bStore)
        {
            //Version接口版本
            if (bStore)  //保存数据
            {
                if (nVersion >= 1)
                {
                    sw.WriteLine(A.ToString());
                    sw.WriteLine(B.ToString());
                    sw.WriteLine(C.ToString());
                    sw.WriteLine(D.ToString());
                    sw.WriteLine(E.ToString());
                    sw.WriteLine(F.ToString());
                }



            }
            else
            {//读取数据

                if (nVersion >= 1)
                {
                    string szTemp;
                    szTemp = rw.ReadLine();
                    A = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    B = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    C = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    D = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    E = Double.Parse(szTemp);
                    szTemp = rw.ReadLine();
                    F = Double.Parse(szTemp);
                }
            }
        }
        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="pwd">加密密钥</param>
        public void Encrypt(double pwd)
        {            
            // Seeds rand.r with pwd + 6, then draws an offset for A from NextInt(10000000) and
            // five divisors for B to F from NextInt(100), in that order. Decrypt must repeat the
            // seed and the draw order exactly. Example: with a drawn as 2,000,000 and c drawn as
            // 8, A = 5 becomes 2,000,005 and C = 3.0 becomes 0.375.
            rand.r = pwd + 6.0;
            double a = rand.NextInt(10000000);
            double b = rand.NextInt(100);
            double c = rand.NextInt(100);
            double d = rand.NextInt(100);
            double e = rand.NextInt(100);
            double f = rand.NextInt(100);            
            A =A + a;
            B /= b;
            C /= c;
            D /= d;
            E /= e;
            F /= f;
        }
        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="pwd">加密密钥</param>
        public void Decrypt(double pwd)
        {
            // Draws the same values from the same pwd + 6 seed and reverses each step, subtracting
            // a from A and multiplying B to F back. With the 8 and 0.375 from Encrypt's example, C
            // returns to 3.0. A different pwd gives different draws, so the values are changed
            // rather than restored.
            rand.r = pwd + 6.0;
            double a = rand.NextInt(10000000);
            double b = rand.NextInt(100);
            double c = rand.NextInt(100);
            double d = rand.NextInt(100);
            double e = rand.NextInt(100);
            double f = rand.NextInt(100);
            A =A - a;
            B *= b;
            C *= c;
            D *= d;
            E *= e;
            F *= f;
        }
        /// <summary>
        /// One CRLF-ended "letter:value" line per parameter, in the same A to F order as
        /// DataTextOut.
        /// </summary>
        public string GetString()
        {
            string szText = "";
            szText = szText + "A:" + A.ToString() + "\r\n";
            szText = szText + "B:" + B.ToString() + "\r\n";
            szText = szText + "C:" + C.ToString() + "\r\n";
            szText = szText + "D:" + D.ToString() + "\r\n";
            szText = szText + "E:" + E.ToString() + "\r\n";
            szText = szText + "F:" + F.ToString() + "\r\n";
            return szText;
        }

        /// <summary>
        /// 参数构造函数，初始化为0
        /// </summary>
        public ZHDHFixPar()
        {
   
            // Sets every field explicitly, though the doubles and the two public fields would be 0
            // by default anyway; Properties gets a fresh PropertyList.
            IsEncrypted = 0;
            EncryptionPWD = 0.0;
            Properties = new PropertyList();
            this.dA = 0.0;
            this.dB = 0.0;
            this.dC = 0.0;
            this.dD = 0.0;
            this.dE = 0.0;
            this.dF = 0.0;
        }
        private double dA;
        /// <summary>
        /// 数学转换参数A
        /// </summary>
        public double A
        {
            set { dA = value; }
            get { return dA; }
        }
        private double dB;
        /// <summary>
        /// 数学转换参数B
        /// </summary>
        public double B
        {
            set { dB = value; }
            get { return dB; }
        }
        private double dC;
        /// <summary>
        /// 数学转换参数C
        /// </summary>
        public double C
        {
            set { dC = value; }
            get { return dC; }
        }
        private double dD;
        /// <summary>
        /// 数学转换参数D
        /// </summary>
        public double D
        {
            set { dD = value; }
            get { return dD; }
        }
        private double dE;
        /// <summary>
        /// 数学转换参数E
        /// </summary>
        public double E
        {
            set { dE = value; }
            get { return dE; }
        }
        private double dF;
        /// <summary>
        /// 数学转换参数F
        /// </summary>
        public double F
        {
            set { dF = value; }
            get { return dF; }
        }
        /// <summary>
        /// Copies A to F and the two public fields. The copy keeps the Properties list from its own
        /// constructor, not this one's.
        /// </summary>
        public QUADATIA.CoordLib.ZHDHFixPar Clone()
        {
            ZHDHFixPar newPar = new ZHDHFixPar();
            newPar.dA = this.dA;
            newPar.dB = this.dB;
            newPar.dC = this.dC;
            newPar.dD = this.dD;
            newPar.dE = this.dE;
            newPar.dF = this.dF;
            newPar.EncryptionPWD = EncryptionPWD;
            newPar.IsEncrypted = IsEncrypted;
            return newPar;
        }
        /// <summary>
        /// The object casts do the null checks by reference without re-entering this operator.
        /// Otherwise all six fields must match exactly, NaN never matches, and IsEncrypted,
        /// EncryptionPWD and Properties are ignored.
        /// </summary>
        public static bool operator ==(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
            if (par1.dA == par2.dA && par1.dB == par2.dB && par1.dC == par2.dC && par1.dD == par2.dD  && par1.dE == par2.dE  && par1.dF == par2.dF)
                return true;
            else 
            {
                return false;
            }
        }
        /// <summary>
        /// The negation of ==: the same null rule applies, then it returns true when any of A to F
        /// differs.
        /// </summary>
        public static bool operator !=(ZHDHFixPar par1, ZHDHFixPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
            if (par1.dA != par2.dA || par1.dB != par2.dB || par1.dC != par2.dC || par1.dD != par2.dD || par1.dE != par2.dE || par1.dF != par2.dF)
                return true;
            else
            {
                return false;
            }
        }
        PropertyList Properties;
    }
}
