namespace GPSData
{
    using AntennaAndReceiver;
    using Position;
    using System;
    using System.Collections.Generic;
    using TropAndIon;

    /// <summary>
    /// Between-station data for stations A and B, built on the shared PRN lists and observation
    /// arrays of BaseObsData.
    /// </summary>
    public class SdObsData : BaseObsData
    {
        /// <summary>
        /// The PRN subset that goes into the solution, separate from the cut-angle lists in the
        /// base class.
        /// </summary>
        public List<int> prnForSolve = new List<int>();
        public double[] AEle;
        public double[] BEle;
        public double[] AAzi;
        public double[] BAzi;
        public SpatialPosition[] ASatePos;
        public SpatialPosition[] BSatePos;
        public double[] SdG;
        public double[] SdI;
        /// <summary>
        /// Fixed at construction; the class offers no setter.
        /// </summary>
        private TropType tropType;
        public double[] SdT;
        public double[] CM;

        public SdObsData(TropType tropdelaytype)
        {
            tropType = tropdelaytype;
        }

        /// <summary>
        /// The first argument feeds the A arrays and the second the B arrays, so passing them in
        /// the other order swaps the stations. Keeps the satellites common to both (both after
        /// UpdateDetailInfo); CA, CY, L1, L2, SdG, SdI and SdT are A minus B.
        /// </summary>
        public void GetDataFromUdObsData(UdObsData AUdData, UdObsData BUdData)
        {
            EpochTime = AUdData.EpochTime;
            prnAll = AUdData.prnAll.FindAll(BUdData.prnAll.Contains);
            prnForL1AboveCutAngle = AUdData.prnForL1AboveCutAngle.FindAll(BUdData.prnForL1AboveCutAngle.Contains);
            prnForL2AboveCutAngle = AUdData.prnForL2AboveCutAngle.FindAll(BUdData.prnForL2AboveCutAngle.Contains);
            prnForL1L2AboveCutAngle = AUdData.prnForL1L2AboveCutAngle.FindAll(BUdData.prnForL1L2AboveCutAngle.Contains);
            int[] a = prnAll.ConvertAll(AUdData.prnAll.IndexOf).ToArray(), b = prnAll.ConvertAll(BUdData.prnAll.IndexOf).ToArray();
            Func<double[], double[], double[]> sd = (x, y) =>
            {
                double[] r = new double[a.Length];
                for (int k = 0; k < a.Length; k++)
                    r[k] = x[a[k]] - y[b[k]];
                return r;
            };
            CA = sd(AUdData.CA, BUdData.CA);
            CY = sd(AUdData.CY, BUdData.CY);
            L1 = sd(AUdData.L1, BUdData.L1);
            L2 = sd(AUdData.L2, BUdData.L2);
            SdG = sd(AUdData.G, BUdData.G);
            SdI = sd(AUdData.I, BUdData.I);
            SdT = sd(AUdData.T, BUdData.T);
            AEle = Array.ConvertAll(a, i => AUdData.Ele[i]);
            AAzi = Array.ConvertAll(a, i => AUdData.Azi[i]);
            ASatePos = Array.ConvertAll(a, i => AUdData.SatePos[i]);
            BEle = Array.ConvertAll(b, i => BUdData.Ele[i]);
            BAzi = Array.ConvertAll(b, i => BUdData.Azi[i]);
            BSatePos = Array.ConvertAll(b, i => BUdData.SatePos[i]);
        }

        /// <summary>
        /// Modelled single difference (m) of satellite Prn for stations at PosA and PosB:
        /// range A - range B, troposphere by tropType, minus dIonoCoef times SdI (phase advance);
        /// dPartS holds its partial derivatives for the coordinates of PosB.
        /// </summary>
        public void GetPhaseModSdf(double dIonoCoef, int Prn, SpatialPosition PosA, SpatialPosition PosB, out double[] dPartS, out double dS)
        {
            int k = prnAll.IndexOf(Prn);
            SpatialPosition sa = ASatePos[k], sb = BSatePos[k];
            double ra = SpatialPosition.Distance(sa, PosA), rb = SpatialPosition.Distance(sb, PosB);
            dPartS = new double[] { (sb.x - PosB.x) / rb, (sb.y - PosB.y) / rb, (sb.z - PosB.z) / rb };
            dS = ra - rb + TropDelay.GetTropDelay(tropType, PosA, AEle[k]) - TropDelay.GetTropDelay(tropType, PosB, BEle[k]) - dIonoCoef * SdI[k];
        }
    }

    public class BaseObsData
    {
        /// <summary>
        /// The three cut-angle lists below split PRNs by frequency: L1 only, L2 only, and both.
        /// </summary>
        public List<int> prnAll = new List<int>();
        public List<int> prnForL1AboveCutAngle = new List<int>();
        public List<int> prnForL2AboveCutAngle = new List<int>();
        public List<int> prnForL1L2AboveCutAngle = new List<int>();
        private GPStime epochTime;
        private int index;
        public double[] CA;
        public double[] CY;
        public double[] L1;
        public double[] L2;

        /// <summary>
        /// Plain wrapper over a private field; no checks are done.
        /// </summary>
        public GPStime EpochTime
        {
            get
            {
                return this.epochTime;
            }
            set
            {
                this.epochTime = value;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
    }
}
