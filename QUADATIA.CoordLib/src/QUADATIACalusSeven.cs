/*
 * Mutable value type pairing latitude, longitude and height with X, Y and Z, all stored
 * independently with no conversion between them. The Z property reads and writes the public zValue
 * field, so setting either one changes the same value.
 */
namespace QUADATIA.CoordLib
{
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
				return latitude;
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
				return longitude;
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
				return height;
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
				return zValue;
			}
			set
			{
				zValue = value;
			}
		}
	}
}
