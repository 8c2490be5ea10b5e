/*
 * Holds a planar four-parameter transform that carries its own origin: two translations, a
 * rotation, a scale and an origin X/Y pair. DataTextOut saves or loads the six values as text
 * lines; its first four lines match the order QUADATIAFourPar uses. GetString lists the values
 * under labels from Resources, and Clone and the equality operators copy or compare all six
 * values. Unlike QUADATIAFourPar, there is no encryption, and a new instance starts with every
 * value at 0, scale included, rather than at the identity.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
	public class ZHDTGOFourPar : ICustomClass
	{
		private PropertyList publicProperties;
		private double translationX;
		private double translationY;
		private double rotation;
		private double scale;
		private double originX;
		private double originY;

		public PropertyList PublicProperties
		{
			get
			{
				return publicProperties;
			}
			set
			{
				publicProperties = value;
			}
		}

		/// <summary>
		/// bStore true writes through sw and false reads through rw. The order is X, Y, rotation,
		/// scale, origin X, origin Y, and versions below 1 do nothing. Reading needs all six lines:
		/// at end of input ReadLine returns null and double.Parse throws, so input with only four
		/// lines fails on the origin. Numbers use the current culture on both sides, so reading
		/// must use the same number format as writing.
		/// </summary>
		public void DataTextOut(StreamWriter sw, StreamReader rw, int nVersion, bool bStore)
		{
			string text;
			if (bStore)
			{
				if (nVersion < 1)
				{
					return;
				}
				sw.WriteLine(TranslationX.ToString());
				sw.WriteLine(TranslationY.ToString());
				sw.WriteLine(Rotation.ToString());
				sw.WriteLine(Scale.ToString());
				sw.WriteLine(OriginX.ToString());
				sw.WriteLine(OriginY.ToString());
				return;
			}
			else
			{
				if (nVersion >= 1)
				{
					text = rw.ReadLine();
					TranslationX = double.Parse(text);
					text = rw.ReadLine();
					TranslationY = double.Parse(text);
					text = rw.ReadLine();
					Rotation = double.Parse(text);
					text = rw.ReadLine();
					Scale = double.Parse(text);
					text = rw.ReadLine();
					OriginX = double.Parse(text);
					text = rw.ReadLine();
					OriginY = double.Parse(text);
				}
				return;
			}
		}

		/// <summary>
		/// Lists the origin first, then the four transform values, each line ending with CRLF.
		/// Unlike QUADATIAFourPar.GetString, the labels are not padded and the rotation is printed
		/// as a plain number, not through Coord.Radian2DMS.
		/// </summary>
		public string GetString()
		{
			string text = "";
			text = text + Resources.kW47HYgnk() + OriginX.ToString() + "\r\n";
			text = text + Resources.bx() + OriginY.ToString() + "\r\n";
			text = text + Resources.uC4lPbTkV() + TranslationX.ToString() + "\r\n";
			text = text + Resources.ICoCgxRjQ() + TranslationY.ToString() + "\r\n";
			text = text + Resources.SFTB2gouF() + Rotation.ToString() + "\r\n";
			text = text + Resources.bw() + Scale.ToString() + "\r\n";
			return text;
		}

		public double TranslationX
		{
			get
			{
				return translationX;
			}
			set
			{
				translationX = value;
			}
		}

		public double TranslationY
		{
			get
			{
				return translationY;
			}
			set
			{
				translationY = value;
			}
		}

		public double Rotation
		{
			get
			{
				return rotation;
			}
			set
			{
				rotation = value;
			}
		}

		/// <summary>
		/// The getter formats through Coord.Radian2DMS and the setter parses through
		/// Coord.DMSParser, so a round trip depends on the two agreeing on the format.
		/// </summary>
		public string RotationText
		{
			get
			{
				return Coord.Radian2DMS(3, rotation, false, true);
			}
			set
			{
				rotation = Coord.DMSParser(3, value);
			}
		}

		public double Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		public double OriginX
		{
			get
			{
				return originX;
			}
			set
			{
				originX = value;
			}
		}

		public double OriginY
		{
			get
			{
				return originY;
			}
			set
			{
				originY = value;
			}
		}

		/// <summary>
		/// Copies all six values. PublicProperties is not copied; the clone gets the new empty
		/// PropertyList made by the constructor.
		/// </summary>
		public ZHDTGOFourPar Clone()
		{
			ZHDTGOFourPar extent = new ZHDTGOFourPar();
			extent.translationX = translationX;
			extent.translationY = translationY;
			extent.scale = scale;
			extent.rotation = rotation;
			extent.originX = originX;
			extent.originY = originY;
			return extent;
		}

		/// <summary>
		/// Compares all six parameters; a null operand equals only null.
		/// </summary>
		public static bool operator ==(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
			return par1.translationX == par2.translationX && par1.translationY == par2.translationY && par1.scale == par2.scale && par1.rotation == par2.rotation && par1.originX == par2.originX && par1.originY == par2.originY;
		}

		public static bool operator !=(ZHDTGOFourPar par1, ZHDTGOFourPar par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
			return par1.translationX != par2.translationX || par1.translationY != par2.translationY || par1.scale != par2.scale || par1.rotation != par2.rotation || par1.originX != par2.originX || par1.originY != par2.originY;
		}

		/// <summary>
		/// Only the property list is created, so scale starts at 0, which differs from
		/// QUADATIAFourPar's 1.
		/// </summary>
		public ZHDTGOFourPar()
		{
			publicProperties = new PropertyList();
		}
	}
}
