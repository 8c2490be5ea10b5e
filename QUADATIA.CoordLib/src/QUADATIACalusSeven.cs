namespace QUADATIA.CoordLib
{
	/// <summary>
	/// Point record with geodetic and plane coordinates. Being a struct, it is copied on
	/// assignment.
	/// </summary>
	public struct QUADATIACalusSeven
	{
		private string name;
		private double latitude;
		private double longitude;
		private double height;
		private double x;
		private double y;
		public double zValue;

		public double Latitude
		{
			get
			{
				double result = latitude;
				return result;
			}
			set
			{
				latitude = value;
			}
		}

		public double Longitude
		{
			get
			{
				double result = longitude;
				return result;
			}
			set
			{
				longitude = value;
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
				double result = zValue;
				return result;
			}
			set
			{
				zValue = value;
			}
		}
	}
}
