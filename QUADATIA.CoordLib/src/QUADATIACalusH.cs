namespace QUADATIA.CoordLib
{
	/// <summary>
	/// Point with X, Y, Z and a height; as a struct it is copied on assignment.
	/// </summary>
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
				double result = x;
				return result;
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
				double result = y;
				return result;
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
				double result = z;
				return result;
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
				double result = height;
				return result;
			}
			set
			{
				height = value;
			}
		}
	}
}
