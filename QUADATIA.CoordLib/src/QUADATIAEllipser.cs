/*
 * Named ellipsoid description holding a semi-major axis and a flattening as plain settable values.
 * ToString returns the name, which stays null after the parameterless constructor, so it returns
 * null until Name is set.
 */
namespace QUADATIA.CoordLib
{
	public class QUADATIAEllipser
	{
		private string name;
		private double semiMajorAxis;
		private double flattening;

		public string Name
		{
			get
			{
				return name;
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
				return semiMajorAxis;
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
				return flattening;
			}
			set
			{
				flattening = value;
			}
		}

		public override string ToString()
		{
			return name;
		}

		public QUADATIAEllipser()
		{
		}
	}
}
