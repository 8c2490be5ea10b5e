using System;
using System.IO;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 投影参数：角度为弧度，NF/EF 为米。默认值为中央子午线 0 的高斯投影，比例 1。
    /// </summary>
    public class QUADATIAProjPars
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        public double EncryptionPWD = 0.0;
        /// <summary>
        /// 北坐标为正（false 时取反）
        /// </summary>
        public bool North = true;
        /// <summary>
        /// 东坐标为正（false 时取反）
        /// </summary>
        public bool Eath = true;
        /// <summary>
        /// 投影面高程
        /// </summary>
        public double PH = 0.0;
        /// <summary>
        /// 中心纬度（参考图形）
        /// </summary>
        public double Bc = 0.0;
        /// <summary>
        /// 原点纬度
        /// </summary>
        public double Bo = 0.0;
        /// <summary>
        /// 中央子午线
        /// </summary>
        public double Lo = 0.0;
        /// <summary>
        /// 比例因子
        /// </summary>
        public double Ko = 1.0;
        /// <summary>
        /// 第一、第二标准纬线
        /// </summary>
        public double B1 = 0.0;
        public double B2 = 0.0;
        /// <summary>
        /// 北、东加常数
        /// </summary>
        public double NF = 0.0;
        public double EF = 0.0;
        /// <summary>
        /// 带号
        /// </summary>
        public int Add = 0;
        /// <summary>
        /// 东坐标前加带号
        /// </summary>
        public bool bAdd = false;

        /// <summary>
        /// One value a line in a fixed order that reading must match; versions below 1 do
        /// nothing.
        /// </summary>
        public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
        {
            if (nVersion < 1)
            {
                return;
            }
            if (bStore)
            {
                sw.WriteLine(North.ToString());
                sw.WriteLine(Eath.ToString());
                sw.WriteLine(PH.ToString());
                sw.WriteLine(Bc.ToString());
                sw.WriteLine(Bo.ToString());
                sw.WriteLine(Lo.ToString());
                sw.WriteLine(Ko.ToString());
                sw.WriteLine(B1.ToString());
                sw.WriteLine(B2.ToString());
                sw.WriteLine(NF.ToString());
                sw.WriteLine(EF.ToString());
                sw.WriteLine(Add.ToString());
                sw.WriteLine(bAdd.ToString());
            }
            else
            {
                North = bool.Parse(rw.ReadLine());
                Eath = bool.Parse(rw.ReadLine());
                PH = double.Parse(rw.ReadLine());
                Bc = double.Parse(rw.ReadLine());
                Bo = double.Parse(rw.ReadLine());
                Lo = double.Parse(rw.ReadLine());
                Ko = double.Parse(rw.ReadLine());
                B1 = double.Parse(rw.ReadLine());
                B2 = double.Parse(rw.ReadLine());
                NF = double.Parse(rw.ReadLine());
                EF = double.Parse(rw.ReadLine());
                Add = int.Parse(rw.ReadLine());
                bAdd = bool.Parse(rw.ReadLine());
            }
        }

        /// <summary>
        /// 加密数据：the draws must come in the same order in Decrypt.
        /// </summary>
        public void Encrypt(double pwd)
        {
            rand.r = pwd + 9.0;
            NF += rand.NextInt(10000000);
            EF += rand.NextInt(10000000);
            PH += rand.NextInt(10000000);
            Lo /= rand.NextInt(100);
            Bo /= rand.NextInt(100);
            Ko /= rand.NextInt(100);
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        public void Decrypt(double pwd)
        {
            rand.r = pwd + 9.0;
            NF -= rand.NextInt(10000000);
            EF -= rand.NextInt(10000000);
            PH -= rand.NextInt(10000000);
            Lo *= rand.NextInt(100);
            Bo *= rand.NextInt(100);
            Ko *= rand.NextInt(100);
        }
    }
}
