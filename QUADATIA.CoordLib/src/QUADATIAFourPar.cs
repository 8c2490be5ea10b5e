/*
 * Holds a planar four-parameter transform: two translations, a rotation and a scale. DataTextOut
 * saves and loads these as four text lines. Encrypt and Decrypt shift the values by numbers drawn
 * from rand after seeding it from a password. GetString builds a labelled text report, and Clone
 * and the equality operators copy or compare the four values. The encryption fields travel with
 * Clone but are never changed by the methods here, so callers must keep them in step with the
 * values.
 */
using System.IO;
using QUADATIA.CoordLib.Properties;

namespace QUADATIA.CoordLib
{
	public class QUADATIAFourPar : ICustomClass
	{
		public int IsEncrypted;
		public double EncryptionPWD;
		private PropertyList publicProperties;
		private double translationX;
		private double translationY;
		private double rotation;
		private double scale;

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
		/// Starts as the identity transform: no shift, no rotation and a scale of 1.
		/// </summary>
		public QUADATIAFourPar()
		{
			IsEncrypted = 0;
			EncryptionPWD = 0.0;
			publicProperties = new PropertyList();
			translationX = 0.0;
			translationY = 0.0;
			scale = 1.0;
			rotation = 0.0;
		}

		/// <summary>
		/// One method serves both directions: bStore true writes through sw, false reads through
		/// rw, and the other stream is not touched. Both sides use the order X, Y, rotation, scale,
		/// and versions below 1 do nothing either way. Numbers are written and parsed with the
		/// current culture, so a file must be read under the same number format it was written
		/// with. A missing line makes ReadLine return null, and double.Parse then throws.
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
				}
				return;
			}
		}

		/// <summary>
		/// Sets rand.r to pwd + 4, then takes four draws in a fixed order: two below 10000000 are
		/// added to the translations, and two below 100 divide the rotation and the scale. For
		/// example, draws of 1234567, 7654321, 5 and 20 turn TranslationX 100 into 1234667 and
		/// Scale 1.0 into 0.05.
		/// </summary>
		public void Encrypt(double pwd)
		{
			rand.r = pwd + 4.0;
			double num = (double)rand.NextInt(10000000);
			double num2 = (double)rand.NextInt(10000000);
			double num3 = (double)rand.NextInt(100);
			double num4 = (double)rand.NextInt(100);
			TranslationX += num;
			TranslationY += num2;
			Rotation /= num3;
			Scale /= num4;
		}

		/// <summary>
		/// Inverse of Encrypt: it takes the same four draws in the same order, then subtracts the
		/// offsets and multiplies by the divisors. It restores the values only when the same pwd
		/// yields the same draws, and only once for each Encrypt.
		/// </summary>
		public void Decrypt(double pwd)
		{
			rand.r = pwd + 4.0;
			double num = (double)rand.NextInt(10000000);
			double num2 = (double)rand.NextInt(10000000);
			double num3 = (double)rand.NextInt(100);
			double num4 = (double)rand.NextInt(100);
			TranslationX -= num;
			TranslationY -= num2;
			Rotation *= num3;
			Scale *= num4;
		}

		/// <summary>
		/// Each label from Resources is padded to 60 characters by Coord.myPadLeft, and each entry
		/// ends with CRLF. The rotation goes through Coord.Radian2DMS with false as the last
		/// argument, while RotationText passes true, so the two texts can differ.
		/// </summary>
		public string GetString()
		{
			string text = "";
			text = text + Coord.myPadLeft(Resources.uC4lPbTkV(), 60) + TranslationX.ToString() + "\r\n";
			text = text + Coord.myPadLeft(Resources.ICoCgxRjQ(), 60) + TranslationY.ToString() + "\r\n";
			text = text + Coord.myPadLeft(Resources.SFTB2gouF(), 60) + Coord.Radian2DMS(3, Rotation, false, false) + "\r\n";
			text = text + Coord.myPadLeft(Resources.bw(), 60) + Scale.ToString() + "\r\n";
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
		/// Text form of the rotation. The getter formats through Coord.Radian2DMS and the setter
		/// parses through Coord.DMSParser, so a round trip depends on the two agreeing on the
		/// format.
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

		/// <summary>
		/// Copies the four values and both encryption fields. PublicProperties is not copied; the
		/// clone gets the new empty PropertyList made by the constructor.
		/// </summary>
		public QUADATIAFourPar Clone()
		{
			QUADATIAFourPar extent = new QUADATIAFourPar();
			extent.translationX = translationX;
			extent.translationY = translationY;
			extent.scale = scale;
			extent.rotation = rotation;
			extent.EncryptionPWD = EncryptionPWD;
			extent.IsEncrypted = IsEncrypted;
			return extent;
		}

		/// <summary>
		/// Compares only the four parameters; encryption state is ignored. A null operand equals
		/// only null.
		/// </summary>
		public static bool operator ==(QUADATIAFourPar par1, QUADATIAFourPar par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
			return par1.translationX == par2.translationX && par1.translationY == par2.translationY && par1.scale == par2.scale && par1.rotation == par2.rotation;
		}

		public static bool operator !=(QUADATIAFourPar par1, QUADATIAFourPar par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
			return par1.translationX != par2.translationX || par1.translationY != par2.translationY || par1.scale != par2.scale || par1.rotation != par2.rotation;
		}
	}
}
