namespace QUADATIA.CoordLib
{
	/// <summary>
	/// Holds source and destination coordinate pairs; as a struct it is copied on assignment.
	/// </summary>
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
				double result = sx;
				return result;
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
				double result = sy;
				return result;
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
				double result = dx;
				return result;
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
				double result = dy;
				return result;
			}
			set
			{
				dy = value;
			}
		}
	}
}
