/*
 * Mutable value type carrying X, Y and Z plus a separate Height, each a plain stored double with
 * no link or conversion between them; a default instance is all zeros.
 */
namespace QUADATIA.CoordLib
{
	public struct QUADATIACalusH
	{
		private double x;
		private double y;
		private double z;
		private double height;

		public double X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public double Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}

		public double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}
	}
}
