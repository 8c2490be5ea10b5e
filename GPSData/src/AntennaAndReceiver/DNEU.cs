/*
 * Holds a north, east and up triple; the parameterless constructor leaves all three at zero.
 */
namespace AntennaAndReceiver
{
    public class DNEU
    {
        public double n;
        public double e;
        public double u;

        public DNEU(double N, double E, double U)
        {
            n = N;
            e = E;
            u = U;
        }

        public DNEU()
        {
        }
    }
}
