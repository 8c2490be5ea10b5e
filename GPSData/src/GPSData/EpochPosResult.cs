/*
 * EpochPosResult holds one epoch's position solution: satellite count, b/l/h, clock, standard
 * deviations and PDOP. SinglePosResult keeps these results in a list sorted by GPStime.
 * CalculateStatistics must run before OutputLogFile, because it sets the average, the PDOP range
 * and the start and end times that the log prints. Both routines walk the public fields of
 * EpochPosResult by reflection, so adding a field adds it to both the average and the log columns.
 */
namespace GPSData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Every public field must convert to double and back, because CalculateStatistics averages
    /// them all by reflection.
    /// </summary>
    [Serializable]
    public class EpochPosResult : ISerializable
    {
        public ushort usedNum;
        public float b;
        public float l;
        public float h;
        public float clk;
        public float Stdx;
        public float Stdy;
        public float Stdh;
        public float StdClk;
        public float StdX;
        public float StdY;
        public float StdZ;
        public float PDOP;

        public EpochPosResult()
        {
        }

        public EpochPosResult(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Save(this, info);
        }
    }

    /// <summary>
    /// A run of per-epoch results plus the summary values computed from them.
    /// </summary>
    [Serializable]
    public class SinglePosResult : ISerializable
    {
        public GPStime StartTime;
        public GPStime EndTime;
        public double Internal;
        public int[] UsedSystem;
        public float MaxPDop;
        public float MinPDop;
        public EpochPosResult AverageResult;
        public SortedList<GPStime, EpochPosResult> EpochPosResultList;

        /// <summary>
        /// Needs at least one epoch: Keys[0] and the division by Count both assume a non-empty
        /// list.
        /// </summary>
        public void CalculateStatistics()
        {
            FieldInfo[] fields = typeof(EpochPosResult).GetFields();
            double[] sum = new double[fields.Length];
            MaxPDop = float.MinValue;
            MinPDop = float.MaxValue;
            foreach (EpochPosResult r in EpochPosResultList.Values)
            {
                MaxPDop = Math.Max(MaxPDop, r.PDOP);
                MinPDop = Math.Min(MinPDop, r.PDOP);
                // Sums every field of every epoch as a double, usedNum included.
                for (int i = 0; i < fields.Length; i++) sum[i] += Convert.ToDouble(fields[i].GetValue(r));
            }
            AverageResult = new EpochPosResult();
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(AverageResult, Convert.ChangeType(sum[i] / EpochPosResultList.Count, fields[i].FieldType));
            // The SortedList keeps its keys ordered by GPStime, so the first and last keys are the
            // earliest and latest epochs.
            StartTime = EpochPosResultList.Keys[0];
            EndTime = EpochPosResultList.Keys[EpochPosResultList.Count - 1];
        }

        public SinglePosResult()
        {
        }

        public SinglePosResult(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Load(this, info);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerialFields.Save(this, info);
        }

        /// <summary>
        /// Writes resource as a title line, then one line per epoch and the average (fields in
        /// EpochPosResult order, tab separated) to the text file path.
        /// </summary>
        public void OutputLogFile(string path, string resource)
        {
            FieldInfo[] fields = typeof(EpochPosResult).GetFields();
            using (StreamWriter w = new StreamWriter(path))
            {
                w.WriteLine(resource);
                // Prints MinPDop and MaxPDop, so CalculateStatistics must already have run.
                w.WriteLine("Start\t" + StartTime + "\tEnd\t" + EndTime + "\tInterval\t" + Internal + "\tPDOP\t" + MinPDop + "\t" + MaxPDop);
                w.WriteLine("Week,Second\t" + string.Join("\t", Array.ConvertAll(fields, f => f.Name)));
                foreach (KeyValuePair<GPStime, EpochPosResult> e in EpochPosResultList)
                    w.WriteLine(e.Key + "\t" + string.Join("\t", Array.ConvertAll(fields, f => f.GetValue(e.Value))));
                w.WriteLine("Average\t" + string.Join("\t", Array.ConvertAll(fields, f => f.GetValue(AverageResult))));
            }
        }
    }
}
