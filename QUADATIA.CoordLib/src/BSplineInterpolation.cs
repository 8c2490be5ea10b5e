/*
 * Evaluates one value from a 4×4 block of samples with a cubic Hermite patch. The inner 2×2 cell's
 * corner values, their one-sided slopes in both directions and their mixed differences are turned
 * into 16 polynomial coefficients. These are dotted with the caller's weights in ff. Both arrays
 * are used from index 1 to 16, az is overwritten with the coefficients, and the result is read
 * afterwards through getShift_value.
 */
namespace QUADATIA.CoordLib
{
    public class BSplineInterpolation
    {
        /// <summary>
        /// Result of the most recent doBSInterpolation call; 0 until the first call.
        /// </summary>
        private double dbShift_Value;
        public double getShift_value()
        {
            return dbShift_Value;
        }
        /// <summary>
        /// Both arrays need at least 17 elements, and index 0 is never read or written. With all 16
        /// az values equal to c, every slope and mixed term is 0, only az[1] stays c, and the
        /// result is c·ff[1].
        /// </summary>
        public void doBSInterpolation(double[] ff, double[] az)
        {
            double[] aa = new double[17];
            /*
             B样条内插计算
             */
            aa[1] = az[6];
            aa[2] = az[7];
            aa[3] = az[10];
            aa[4] = az[11];
            // Slopes use the three-point one-sided difference (−f(i+2)+4f(i+1)−3f(i))/2 or its
            // mirror, stepping by 1 along a row and by 4 down a column, so only points inside the
            // block are read.
            aa[5] = (-az[8] + 4 * az[7] - 3 * az[6]) / 2.0;
            aa[6] = (3 * az[7] - 4 * az[6] + az[5]) / 2.0;
            aa[7] = (-az[12] + 4 * az[11] - 3 * az[10]) / 2.0;
            aa[8] = (3 * az[11] - 4 * az[10] + az[9]) / 2.0;
            aa[9] = (-az[14] + 4 * az[10] - 3 * az[6]) / 2.0;
            aa[10] = (-az[15] + 4 * az[11] - 3 * az[7]) / 2.0;
            aa[11] = (3 * az[10] - 4 * az[6] + az[2]) / 2.0;
            aa[12] = (3 * az[11] - 4 * az[7] + az[3]) / 2.0;
            // Each corner's mixed term takes its four diagonal neighbours divided by 4; for index
            // 6 these are 1, 3, 9 and 11.
            aa[13] = (az[1] + az[11] - (az[3] + az[9])) / 4.0;
            aa[14] = (az[2] + az[12] - (az[4] + az[10])) / 4.0;
            aa[15] = (az[5] + az[15] - (az[7] + az[13])) / 4.0;
            aa[16] = (az[6] + az[16] - (az[8] + az[14])) / 4.0;
            //计算16个 系数值
            az[1] = aa[1];
            // Each coefficient mixes corner values, slopes and mixed terms with the cubic Hermite
            // weights, and az keeps them after the call.
            az[2] = aa[5];
            az[3] = -3 * aa[1] + 3 * aa[2] - 2 * aa[5] - aa[6];
            az[4] = 2 * aa[1] - 2 * aa[2] + aa[5] + aa[6];
            az[5] = aa[9];
            az[6] = aa[13];
            az[7] = -3 * aa[9] + 3 * aa[10] - 2 * aa[13] - aa[14];
            az[8] = 2 * aa[9] - 2 * aa[10] + aa[13] + aa[14];
            az[9] = -3 * aa[1] + 3 * aa[3] - 2 * aa[9] - aa[11];
            az[10] = -3 * aa[5] + 3 * aa[7] - 2 * aa[13] - aa[15];
            az[11] = 9 * aa[1] - 9 * aa[2] - 9 * aa[3] + 9 * aa[4] + 6 * aa[5] + 3 * aa[6] - 6 * aa[7] - 3 * aa[8] + 6 * aa[9] - 6 * aa[10] + 3 * aa[11] - 3 * aa[12] + 4 * aa[13] + 2 * aa[14] + 2 * aa[15] + aa[16];
            az[12] = -6 * aa[1] + 6 * aa[2] + 6 * aa[3] - 6 * aa[4] - 3 * aa[5] - 3 * aa[6] + 3 * aa[7] + 3 * aa[8] - 4 * aa[9] + 4 * aa[10] - 2 * aa[11] + 2 * aa[12] - 2 * aa[13] - 2 * aa[14] - aa[15] - aa[16];

            az[13] = 2 * aa[1] - 2 * aa[3] + aa[9] + aa[11];
            az[14] = 2 * aa[5] - 2 * aa[7] + aa[13] + aa[15];
            az[15] = -6 * aa[1] + 6 * aa[2] + 6 * aa[3] - 6 * aa[4] - 4 * aa[5] - 2 * aa[6] + 4 * aa[7] + 2 * aa[8] - 3 * aa[9] + 3 * aa[10] - 3 * aa[11] + 3 * aa[12] - 2 * aa[13] - aa[14] - 2 * aa[15] - aa[16];
            az[16] = 4 * aa[1] - 4 * aa[2] - 4 * aa[3] + 4 * aa[4] + 2 * aa[5] + 2 * aa[6] - 2 * aa[7] - 2 * aa[8] + 2 * aa[9] - 2 * aa[10] + 2 * aa[11] - 2 * aa[12] + aa[13] + aa[14] + aa[15] + aa[16];

            dbShift_Value = 0;
            // aa.Length is 17, so i runs from 1 to 16 over every coefficient.
            for (int i = 1; i < aa.Length; i++)
            {
                dbShift_Value = dbShift_Value + az[i] * ff[i];
            }
        }
    }
}
