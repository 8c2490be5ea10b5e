using Position;
using Position.DataAlgorithm;
using GPSData;

namespace GPSData
{
    /// <summary>
    /// 差分定位数据
    /// </summary>
    public class DdObsData : BaseObsData
    {

        /// <summary>
        /// Index of the reference satellite for double differencing. Every DD array is formed
        /// against this satellite.
        /// </summary>
        public int RefSV
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => refSV;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { refSV = value; }
        }

        /// <summary>
        /// Starts at 0, so the first satellite is the reference until something changes it.
        /// </summary>
        int refSV = 0;

        /// <summary>
        /// 差分C1伪距
        /// </summary>
        public double[] DDC1;
        /// <summary>
        /// 差分C2伪距
        /// </summary>
        public double[] DDC2;

        /// <summary>
        /// 表示这组参考数据相对于选定的参考卫星和选定的误差阈值是否合乎要求
        /// </summary>
        public bool[] isValid;

        /// <summary>
        ///流动站和参考站相对观测卫星高度角平均值
        /// </summary>
        public double[] EleAvg;

        /// <summary>
        /// 差分电子含量
        /// </summary>
        public double[] DDG;

        /// <summary>
        /// 差分对流层延迟
        /// </summary>
        public double[] DDT;

        /// <summary>
        /// 差分电离层延迟
        /// </summary>
        public double[] DDI;
        /// <summary>
        /// 差分L1载波整周模糊度
        /// </summary>
        public double[] DDN1;
        /// <summary>
        /// 差分L2载波整周模糊度
        /// </summary>
        public double[] DDN2;

        /// <summary>
        /// 每颗卫星的模糊度计数器
        /// </summary>
        public int[] CountN1, CountN2;

        /// <summary>
        /// 差分L1载波整周模糊度平均值
        /// </summary>
        public double[] DDN1Avg;
        /// <summary>
        /// 差分L2载波整周模糊度平均值
        /// </summary>
        public double[] DDN2Avg;

        /// <summary>
        /// Allocates none of the DD arrays, so they stay null until they are assigned elsewhere.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DdObsData()
        {
        }
    }
}
