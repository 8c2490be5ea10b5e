namespace QUADATIA.CoordLib
{
	/// <summary>
	/// Ellipsoid named by Name, which ToString returns so lists show the name.
	/// </summary>
	public class QUADATIAEllipser
	{
		private string name;
		private double semiMajorAxis;
		private double flattening;

		public string Name
		{
			get
			{
				string result = name;
				return result;
			}
			set
			{
				name = value;
			}
		}

		public double SemiMajorAxis
		{
			get
			{
				double result = semiMajorAxis;
				return result;
			}
			set
			{
				semiMajorAxis = value;
			}
		}

		public double Flattening
		{
			get
			{
				double result = flattening;
				return result;
			}
			set
			{
				flattening = value;
			}
		}

		public override string ToString()
		{
			string result = name;
			return result;
		}

		public QUADATIAEllipser()
		{
		}
	}
}
