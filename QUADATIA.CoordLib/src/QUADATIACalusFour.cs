/*
 * Mutable value type holding two X/Y pairs, SX/SY and DX/DY, each read and written directly
 * through its own property; a default instance has all four values at zero.
 */
namespace QUADATIA.CoordLib
{
	public struct QUADATIACalusFour
	{
		private string name;
		private double sx;
		private double sy;
		private double dx;
		private double dy;

		public double SX
		{
			get
			{
				return sx;
			}
			set
			{
				sx = value;
			}
		}

		public double SY
		{
			get
			{
				return sy;
			}
			set
			{
				sy = value;
			}
		}

		public double DX
		{
			get
			{
				return dx;
			}
			set
			{
				dx = value;
			}
		}

		public double DY
		{
			get
			{
				return dy;
			}
			set
			{
				dy = value;
			}
		}
	}
}
