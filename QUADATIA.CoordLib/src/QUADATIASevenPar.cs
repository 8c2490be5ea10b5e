/*
 * Holds seven doubles (offsets DX, DY, DZ, rotations WX, WY, WZ and a factor K) with text
 * persistence, display, a reversible masking step keyed by a number, negation, cloning and value
 * equality. The Seconds properties scale the rotation fields by 648000/π, and the Seconds values
 * are what DataTextOut stores and GetString shows. Encrypt and Decrypt seed rand.r from the key
 * and draw seven numbers in a fixed order, so each undoes the other only when rand gives the same
 * draws for the same r. IsEncrypted and EncryptionPWD are copied by Clone but are not stored,
 * compared or changed by the other methods here.
 */
using System;
using System.Windows.Forms;
namespace QUADATIA.CoordLib
{
    public class QUADATIASevenPar : QUADATIA.CoordLib.ICustomClass
    {
        /// <summary>
        /// Starts at 0 in the constructor and is copied by Clone. Encrypt, Decrypt, DataTextOut and
        /// the operators do not touch it, and the same holds for EncryptionPWD.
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
        /// true writes through sw, false reads through rw, and an nVersion below 1 does neither.
        /// Rotations go out through WxSeconds, WySeconds and WzSeconds, so the text holds the
        /// scaled values and reading converts them back into dWX, dWY and dWZ. The line order DX,
        /// DY, DZ, Wx, Wy, Wz, K must match in both branches.
        /// </summary>
        public void DataTextOut(System.IO.StreamWriter sw, System.IO.StreamReader rw, int nVersion, bool bStore)
        {
            //Version接口版本
            if (bStore)  //保存数据
            {
                if (nVersion >= 1)
                {

                    sw.WriteLine(DX.ToString());
                    sw.WriteLine(DY.ToString());
                    sw.WriteLine(DZ.ToString());
                    sw.WriteLine(WxSeconds.ToString());
                    sw.WriteLine(WySeconds.ToString());
                    sw.WriteLine(WzSeconds.ToString());
                    sw.WriteLine(K.ToString());

                }



            }
            else
            {//读取数据

                if (nVersion >= 1)
                {
                    string szTemp;
                    szTemp = rw.ReadLine();
                    DX = Double.Parse(szTemp);
                     szTemp=rw.ReadLine();
                    DY = Double.Parse(szTemp);
                     szTemp=rw.ReadLine();
                    DZ = Double.Parse(szTemp); 
                    szTemp = rw.ReadLine();
                    WxSeconds = Double.Parse(szTemp);
                     szTemp=rw.ReadLine();
                    WySeconds = Double.Parse(szTemp);
                     szTemp= rw.ReadLine();
                    WzSeconds = Double.Parse(szTemp);
                    szTemp= rw.ReadLine();
                    K = Double.Parse(szTemp);
                    
                }

            }
        }
        /// <summary>
        /// Each label is passed through Coord.myPadLeft with 60 before its value is appended.
        /// Rotations are shown through the Seconds properties, so a dWX of π/648000 prints as about
        /// 1.
        /// </summary>
        public string GetString()
        {
            string szText = "";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.DX, 60) + DX.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.DY, 60) + DY.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.DZ, 60) + DZ.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.sWX, 60) + WxSeconds.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.sWY, 60) + WySeconds.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.sWZ, 60) + WzSeconds.ToString() + "\r\n";
            szText = szText + Coord.myPadLeft(QUADATIA.CoordLib.Properties.Resources.Zoom, 60) + K.ToString() + "\r\n";
            
            return szText;
        }
        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="pwd">加密密钥</param>
        public void Encrypt(double pwd)
        {            
            // Seeds rand.r with pwd + 7, then draws three offsets from NextInt(10000000) and four
            // divisors from NextInt(100), in this order. It adds the offsets to DX, DY, DZ and
            // divides WX, WY, WZ and K. Decrypt repeats the same seed and draws, so the two
            // methods must change together. Example: if sa is 4, a WX of 2.0 becomes 0.5 here and
            // 2.0 again in Decrypt, exactly, since 4 is a power of two; other divisors can leave a
            // last-bit rounding difference.
            rand.r = pwd + 7.0;
            double a = rand.NextInt(10000000);
            double b = rand.NextInt(10000000);
            double c = rand.NextInt(10000000);
            double sa = rand.NextInt(100);
            double sb = rand.NextInt(100);
            double sc = rand.NextInt(100);
            double sk = rand.NextInt(100);
            DX = DX + a;
            DY = DY + b;
            DZ = DZ + c;
            WX /= sa;
            WY /= sb;
            WZ /= sc;
            K /= sk;            
        }
        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="pwd">加密密钥</param>
        public void Decrypt(double pwd)
        {
            // Rebuilds Encrypt's draws from the same pwd + 7 seed and reverses each step: it
            // subtracts the offsets and multiplies the rotations and K by the divisors. The
            // original returns only if pwd equals the value given to Encrypt. Adding and then
            // subtracting a number near 10^7 keeps a double only to about 2e-9, so smaller digits
            // of an offset can be lost.
            rand.r = pwd + 7.0;
            double a = rand.NextInt(10000000);
            double b = rand.NextInt(10000000);
            double c = rand.NextInt(10000000);
            double sa = rand.NextInt(100);
            double sb = rand.NextInt(100);
            double sc = rand.NextInt(100);
            double sk = rand.NextInt(100);
            DX = DX - a;
            DY = DY - b;
            DZ = DZ - c;
 
            WX *= sa;
            WY *= sb;
            WZ *= sc;
 
            K *= sk;
            
        }
        /// <summary>
        /// Builds a new instance with all seven backing fields sign-flipped, K included, so a K of
        /// 1.5 becomes -1.5. IsEncrypted and EncryptionPWD are not copied and stay at the
        /// constructor's 0.
        /// </summary>
        public static QUADATIASevenPar operator -(QUADATIASevenPar par)
        {
            QUADATIASevenPar newPar = new QUADATIASevenPar();
            /// <summary>
            /// X平移参数
            /// </summary>
            newPar.dDX = -par.dDX;
            /// <summary>
            /// Y平移参数
            /// </summary>
            newPar.dDY = -par.dDY;
            /// <summary>
            /// Z平移参数
            /// </summary>
            newPar.dDZ = -par.dDZ;
            /// <summary>
            /// OX相关旋转参数
            /// </summary>
            newPar.dWX=-par.dWX ;
            /// <summary>
            /// OY相关旋转参数
            /// </summary>
            newPar.dWY=-par.dWY ;
            /// <summary>
            /// OZ相关旋转参数
            /// </summary>
            newPar.dWZ=-par.dWZ ;
            /// <summary>
            /// 相关比例参数
            /// </summary>
            newPar.dK=-par.dK ;
            return newPar;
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
        private double dDZ;
        /// <summary>
        /// Z平移参数
        /// </summary>
        public double DZ
        {
            set { dDZ = value; }
            get { return dDZ; }
        }
        private double dWX;
        /// <summary>
        /// OX相关旋转参数
        /// </summary>
        public double WX
        {
            set { dWX = value; }
            get { return dWX; }
        }
        /// <summary>
        /// OX旋转秒单位
        /// </summary>
        public double WxSeconds
        {
            // 648000 is 180 × 3600, the arc seconds in π radians: setting 1 stores about 4.848e-6
            // in dWX, and the getter multiplies back by 180 × 3600 / π. WySeconds and WzSeconds
            // use the same scaling.
            set { dWX = value *Math.PI / 648000; }
            get { return dWX * 180 * 3600 / Math.PI; }
        }
        private double dWY;
        /// <summary>
        /// OY相关旋转参数
        /// </summary>
        public double WY
        {
            set { dWY = value; }
            get { return dWY; }
        }
        /// <summary>
        /// OY旋转秒单位
        /// </summary>
        public double WySeconds
        {
            set { dWY = value * Math.PI / 648000; }
            get { return dWY * 180 * 3600 / Math.PI; }
        }
        private double dWZ;
        /// <summary>
        /// OZ相关旋转参数
        /// </summary>
        public double WZ
        {
            set { dWZ = value; }
            get { return dWZ; }
        }
        /// <summary>
        /// OZ旋转秒单位
        /// </summary>
        public double WzSeconds
        {
            set { dWZ = value * Math.PI / 648000; }
            get { return dWZ * 180 * 3600 / Math.PI; }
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

        /// <summary>
        /// The object casts keep the null checks from re-entering this operator; two nulls are
        /// equal and one null is not. Non-null instances match only when all seven backing fields
        /// are exactly equal, so NaN in any field makes them unequal. IsEncrypted, EncryptionPWD
        /// and Properties are left out.
        /// </summary>
        public static bool operator == (QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
            if (par1.dDX == par2.dDX && 
                par1.dDY == par2.dDY && 
                par1.dDZ == par2.dDZ && 
                par1.dK == par2.dK && 
                par1.dWX == par2.dWX &&
                par1.dWY == par2.dWY &&
                par1.dWZ == par2.dWZ)
            return true;
            else 
            {
                return false;
            }
        }
        /// <summary>
        /// Copies the seven backing fields plus IsEncrypted and EncryptionPWD. Properties is not
        /// carried over; the copy keeps the new list its constructor made.
        /// </summary>
        public QUADATIA.CoordLib.QUADATIASevenPar Clone()
        {
            QUADATIASevenPar newPar = new QUADATIASevenPar();
            newPar.dDX = this.dDX;
            newPar.dDY = this.dDY;
            newPar.dDZ = this.dDZ;
            newPar.dK = this.dK;
            newPar.dWX = this.dWX;
            newPar.dWY = this.dWY;
            newPar.dWZ = this.dWZ;
            newPar.EncryptionPWD = EncryptionPWD;
            newPar.IsEncrypted = IsEncrypted;

            return newPar;
        }

        /// <summary>
        /// Written as the negation of the same seven-field test that == uses, with the matching
        /// null rule, so the two operators always give opposite answers.
        /// </summary>
        public static bool operator !=(QUADATIASevenPar par1, QUADATIASevenPar par2)
        {
            if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
            if (par1.dDX == par2.dDX &&
                par1.dDY == par2.dDY &&
                par1.dDZ == par2.dDZ &&
                par1.dK == par2.dK &&
                par1.dWX == par2.dWX &&
                par1.dWY == par2.dWY &&
                par1.dWZ == par2.dWZ)
                return false;
            else
            {
                return true;
            }
        }

        PropertyList Properties;

        /// <summary>
        /// The seven doubles keep their default 0; only the two public fields and Properties are
        /// set here.
        /// </summary>
        public QUADATIASevenPar():base()
        {
            IsEncrypted = 0;
            EncryptionPWD = 0.0;
            Properties = new PropertyList();
        }
    }
    
    /// <summary>
    /// A value type with three doubles X, Y, Z behind plain properties. As a struct, its default
    /// has all three at 0 and assignment copies it.
    /// </summary>
    public struct ZHDPT
    { 
        private double dX;
        /// <summary>
        /// X平移参数
        /// </summary>
        public double X
        {
            set { dX = value; }
            get { return dX; }
        }
        private double dY;
        /// <summary>
        /// Y平移参数
        /// </summary>
        public double Y
        {
            set { dY = value; }
            get { return dY; }
        }
        private double dZ;
        /// <summary>
        /// Z平移参数
        /// </summary>
        public double Z
        {
            set { dZ = value; }
            get { return dZ; }
        }
    
    }
}
