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
        }

        /// <summary>
        /// The first argument feeds the A arrays and the second the B arrays, so passing them in
        /// the other order swaps the stations.
        /// </summary>
        public void GetDataFromUdObsData(UdObsData AUdData, UdObsData BUdData)
        {
        }

        /// <summary>
        /// Returns partial derivatives in dPartS and the modelled value in dS, scaled by the given
        /// ionospheric coefficient.
        /// </summary>
        public void GetPhaseModSdf(double dIonoCoef, int Prn, SpatialPosition PosA, SpatialPosition PosB, out double[] dPartS, out double dS)
        {
            dPartS = null;
            dS = 0;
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
