/*
 * Describes the header of a binary grid file: latitude and longitude bounds, steps, row and column
 * counts, and flags. ReadHGridFileHead or ReadXYGridFileHead fills an existing instance from one
 * of four header layouts, chosen by nFileType, and records FilePath. ReadHGridFileHead also sets
 * HeadOffset, the byte position where cell data begins, for every layout. GetValueAt then seeks
 * from HeadOffset to a cell and reads a 4-byte float; the name prefix and the move flag decide
 * whether rows are counted from the end. Clone copies the buffer into a new array, while the
 * equality operators compare it by reference.
 */
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
	using System;
	using System.IO;
	using System.Text;

	public class ZHDBINHead : ICustomClass
	{
		/// <summary>
		/// Raw byte storage that Clone copies into a new array; neither header reader fills it.
		/// </summary>
		public byte[] buffer;
		private PropertyList publicProperties;
		private double minLatitude;
		private double minLongitude;
		private double latitudeStep;
		private double longitudeStep;
		private int rowCount;
		private int columnCount;
		/// <summary>
		/// ReadHGridFileHead takes this from the file only in layout 1 and fixes it in the other
		/// layouts. GetValueAt takes the number of values per cell from its dimention argument
		/// rather than from this field.
		/// </summary>
		private int kind;
		private double maxLongitude;
		private double maxLatitude;
		private int model;
		/// <summary>
		/// A value of 1 makes GetValueAt count rows from the last row. Only layout 1 reads it from
		/// the file; every other layout sets 0.
		/// </summary>
		private int move;
		private string name;
		/// <summary>
		/// Byte position of the first cell: 96, 146, 44 or 48 in ReadHGridFileHead's layouts 1 to
		/// 4. ReadXYGridFileHead sets it only for layout 4, so in the other layouts it keeps the
		/// value the head already had, which is 0 for a new head.
		/// </summary>
		public int HeadOffset;
		public string FilePath;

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
		/// Read-only; only the two header readers assign the field behind it.
		/// </summary>
		public double GLAMN
		{
			get
			{
				return minLatitude;
			}
		}

		public string szGLAMN
		{
			get
			{
				return string.Format("{0:F1}", minLatitude);
			}
		}

		public double GLOMN
		{
			get
			{
				return minLongitude;
			}
		}

		public string szGLOMN
		{
			get
			{
				return string.Format("{0:F1}", minLongitude);
			}
		}

		public double LatitudeStep
		{
			get
			{
				return latitudeStep;
			}
		}

		public string LatitudeStepText
		{
			get
			{
				// Shows the step multiplied by 60 with one decimal; for example, a step of
				// 0.0416667 gives 2.500002, shown as "2.5".
				return string.Format("{0:F1}", latitudeStep * 60.0);
			}
		}

		public double LongitudeStep
		{
			get
			{
				return longitudeStep;
			}
		}

		public string LongitudeStepText
		{
			get
			{
				return string.Format("{0:F1}", longitudeStep * 60.0);
			}
		}

		public int RowCount
		{
			get
			{
				return rowCount;
			}
		}

		public int ColumnCount
		{
			get
			{
				return columnCount;
			}
		}

		public int Kind
		{
			get
			{
				return kind;
			}
		}

		public double MaxLongitude
		{
			get
			{
				return maxLongitude;
			}
		}

		public string MaxLongitudeText
		{
			get
			{
				return string.Format("{0:F1}", maxLongitude);
			}
		}

		public double MaxLatitude
		{
			get
			{
				return maxLatitude;
			}
		}

		public string MaxLatitudeText
		{
			get
			{
				return string.Format("{0:F1}", maxLatitude);
			}
		}

		public int Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
			}
		}

		public int Move
		{
			get
			{
				return move;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Hi is the row and Wi the column. The caller passes dimention, 1 or 2 floats per cell,
		/// and col picks the first or second float. Name must hold at least three characters, or
		/// Substring throws; a new head has a null name, so one of the header readers must run
		/// first.
		/// </summary>
		public float GetValueAt(BinaryReader bReader, int Hi, int Wi, int dimention, int col)
		{
			int index;
			bool moved = Move == 1;
			// ReadHGridFileHead gives layout 2 heads the "GGF:" prefix, so for those heads this
			// test is true.
			bool isGgf = Name.Substring(0, 3) == "GGF";
			// When both reversals would apply, the method shows a message box and returns 0, which
			// a caller cannot tell apart from a cell whose value is 0.
			if (moved && isGgf)
			{
				MessageBox.Show("error in Get Value ,unsuported file");
				return 0f;
			}
			// Either condition alone counts rows from the end. For example, with RowCount 10,
			// ColumnCount 20, Hi 2 and Wi 5, the reversed index is (10-2-1)*20+5 = 145, and the
			// plain index below is 2*20+5 = 45.
			if (moved || isGgf)
			{
				index = (RowCount - Hi - 1) * ColumnCount + Wi;
			}
			else
			{
				index = Hi * ColumnCount + Wi;
			}
			// Each single value takes 4 bytes, so with HeadOffset 96 and index 45 the seek goes to
			// 276. For two values per cell, each cell takes 8 bytes, and col 1 reads at 96+360 =
			// 456 while any other col reads at 460. For any other dimention, no seek happens and
			// the read starts at the current position.
			if (dimention == 1)
			{
				bReader.BaseStream.Seek(HeadOffset + index * 4, SeekOrigin.Begin);
			}
			else if (dimention == 2)
			{
				if (col == 1)
				{
					bReader.BaseStream.Seek(HeadOffset + index * 8, SeekOrigin.Begin);
				}
				else
				{
					bReader.BaseStream.Seek(HeadOffset + index * 8 + 4, SeekOrigin.Begin);
				}
			}
			// BitConverter decodes in the machine's byte order, and it throws if fewer than 4
			// bytes remain before the end of the stream.
			byte[] bytes = bReader.ReadBytes(4);
			return BitConverter.ToSingle(bytes, 0);
		}

		/// <summary>
		/// Fills the caller's head in place; a null head throws inside the try. Any exception, such
		/// as a missing or short file, returns false and may leave the head partly filled. An
		/// nFileType outside 1 to 4 reads nothing and returns true with only FilePath set.
		/// </summary>
		public static bool ReadHGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
		{
			FileStream fileStream;
			char[] chars;
			BinaryReader binaryReader;
			StringBuilder stringBuilder;
			StringBuilder stringBuilder2;
			ushort storedModel;
			bool result;
			try
			{
				fileStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read);
				try
				{
					binaryReader = new BinaryReader(fileStream);
					switch (nFileType)
					{
					case 1:
						// Layout 1: six doubles at bytes 8 to 55, then five uint32 values at 56 to
						// 75, a 10-character name at 86, and cell data from 96.
						binaryReader.BaseStream.Seek(8L, SeekOrigin.Begin);
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						head.kind = (int)binaryReader.ReadUInt32();
						head.model = (int)binaryReader.ReadUInt32();
						head.move = (int)binaryReader.ReadUInt32();
						binaryReader.BaseStream.Seek(86L, SeekOrigin.Begin);
						// The BinaryReader was created without an encoding, so it decodes
						// characters as UTF-8, and multibyte characters consume more than one byte
						// each.
						chars = binaryReader.ReadChars(10);
						stringBuilder = new StringBuilder();
						stringBuilder.Append(chars);
						head.name = "ZGF:" + stringBuilder.ToString();
						head.HeadOffset = 96;
						break;
					// Layout 2: a 32-character name at byte 16, then six doubles and the two
					// counts. The model is stored counting from 1 at byte 136, so a stored 1
					// becomes model 0, and cell data starts at byte 146.
					case 2:
						binaryReader.BaseStream.Seek(16L, SeekOrigin.Begin);
						chars = binaryReader.ReadChars(32);
						stringBuilder2 = new StringBuilder();
						stringBuilder2.Append(chars);
						head.name = "GGF:" + stringBuilder2.ToString();
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						binaryReader.BaseStream.Seek(136L, SeekOrigin.Begin);
						storedModel = binaryReader.ReadUInt16();
						head.model = storedModel - 1;
						head.move = 0;
						head.kind = 1;
						binaryReader.BaseStream.Seek(146L, SeekOrigin.Begin);
						head.HeadOffset = 146;
						break;
					// Layout 3 has no seek and reads from byte 0: four doubles (32 bytes), then
					// three uint32 values (12 bytes), so data starts at 44. The maximum bounds are
					// derived: a minimum of 30, 121 rows and a step of 0.25 give 30 + 120*0.25 =
					// 60. The kind just read is then replaced by 1.
					case 3:
						head.minLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						head.kind = (int)binaryReader.ReadUInt32();
						head.maxLatitude = head.GLAMN + (head.RowCount - 1) * head.LatitudeStep;
						head.maxLongitude = head.GLOMN + (head.ColumnCount - 1) * head.LongitudeStep;
						head.model = 2;
						head.move = 0;
						head.kind = 1;
						head.name = "BinGEOID99";
						head.HeadOffset = 44;
						break;
					// Layout 4 stores longitude before latitude in six doubles, which take 48
					// bytes, so data starts at byte 48. The counts stay 0, and the full path
					// becomes part of the name.
					case 4:
						binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.columnCount = 0;
						head.rowCount = 0;
						head.model = 4;
						head.move = 0;
						head.kind = 0;
						head.name = "GRD:" + szGridFile;
						head.HeadOffset = 48;
						break;
					}
					head.FilePath = szGridFile;
					binaryReader.Close();
					fileStream.Close();
				}
				finally
				{
					// Disposing here releases the file handle even when a read throws. The
					// exception then reaches the outer catch, which returns false.
					if (fileStream != null)
					{
						fileStream.Dispose();
					}
				}
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Uses the same four layouts as ReadHGridFileHead, but the names get no prefix, layouts 2
		/// and 3 set kind 2, and layout 2 sets model 2 instead of reading it. Layout 3 reads only
		/// six header fields, skipping kind. Failure handling is the same: any exception returns
		/// false and may leave a partly filled head.
		/// </summary>
		public static bool ReadXYGridFileHead(string szGridFile, int nFileType, ref ZHDBINHead head)
		{
			FileStream fileStream;
			char[] chars;
			BinaryReader binaryReader;
			StringBuilder stringBuilder;
			StringBuilder stringBuilder2;
			bool result;
			try
			{
				fileStream = new FileStream(szGridFile, FileMode.Open, FileAccess.Read);
				try
				{
					binaryReader = new BinaryReader(fileStream);
					switch (nFileType)
					{
					case 1:
						binaryReader.BaseStream.Seek(8L, SeekOrigin.Begin);
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						head.kind = (int)binaryReader.ReadUInt32();
						head.model = (int)binaryReader.ReadUInt32();
						head.move = (int)binaryReader.ReadUInt32();
						binaryReader.BaseStream.Seek(86L, SeekOrigin.Begin);
						chars = binaryReader.ReadChars(10);
						stringBuilder = new StringBuilder();
						stringBuilder.Append(chars);
						head.name = stringBuilder.ToString();
						break;
					case 2:
						binaryReader.BaseStream.Seek(16L, SeekOrigin.Begin);
						chars = binaryReader.ReadChars(32);
						stringBuilder2 = new StringBuilder();
						stringBuilder2.Append(chars);
						head.name = stringBuilder2.ToString();
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						head.model = 2;
						head.move = 0;
						head.kind = 2;
						break;
					case 3:
						head.minLatitude = binaryReader.ReadDouble();
						head.minLongitude = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.rowCount = (int)binaryReader.ReadUInt32();
						head.columnCount = (int)binaryReader.ReadUInt32();
						head.maxLatitude = head.GLAMN + (head.RowCount - 1) * head.LatitudeStep;
						head.maxLongitude = head.GLOMN + (head.ColumnCount - 1) * head.LongitudeStep;
						head.model = 2;
						head.move = 0;
						head.name = "GEOID99";
						head.kind = 2;
						break;
					case 4:
						binaryReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						head.minLongitude = binaryReader.ReadDouble();
						head.maxLongitude = binaryReader.ReadDouble();
						head.minLatitude = binaryReader.ReadDouble();
						head.maxLatitude = binaryReader.ReadDouble();
						head.longitudeStep = binaryReader.ReadDouble();
						head.latitudeStep = binaryReader.ReadDouble();
						head.columnCount = 0;
						head.rowCount = 0;
						head.model = 4;
						head.move = 0;
						head.kind = 0;
						head.name = "GRD:" + szGridFile;
						head.HeadOffset = 48;
						break;
					}
					binaryReader.Close();
					fileStream.Close();
				}
				finally
				{
					if (fileStream != null)
					{
						fileStream.Dispose();
					}
				}
				// Runs only after every read has succeeded, so a failed read leaves the head's
				// FilePath as it was.
				head.FilePath = szGridFile;
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The buffer is copied element by element into a new array, and a null buffer stays null.
		/// PublicProperties is not carried over; the clone gets a new empty PropertyList.
		/// </summary>
		public ZHDBINHead Clone()
		{
			ZHDBINHead newHead = new ZHDBINHead();
			newHead.HeadOffset = HeadOffset;
			newHead.FilePath = FilePath;
			newHead.latitudeStep = latitudeStep;
			newHead.longitudeStep = longitudeStep;
			newHead.minLatitude = minLatitude;
			newHead.maxLatitude = maxLatitude;
			newHead.minLongitude = minLongitude;
			newHead.maxLongitude = maxLongitude;
			newHead.kind = kind;
			newHead.model = model;
			newHead.move = move;
			newHead.name = name;
			newHead.rowCount = rowCount;
			newHead.columnCount = columnCount;
			if (buffer != null)
			{
				newHead.buffer = new byte[buffer.Length];
				Array.Copy(buffer, newHead.buffer, buffer.Length);
			}
			return newHead;
		}

		/// <summary>
		/// Buffers compare by reference, so two heads with equal but separate buffers are unequal,
		/// and a clone with a buffer never equals its source. A null operand equals only null.
		/// </summary>
		public static bool operator ==(ZHDBINHead par1, ZHDBINHead par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 == (object)par2;
			return par1.buffer == par2.buffer && par1.FilePath == par2.FilePath && par1.latitudeStep == par2.latitudeStep && par1.longitudeStep == par2.longitudeStep && par1.minLatitude == par2.minLatitude && par1.maxLatitude == par2.maxLatitude && par1.minLongitude == par2.minLongitude && par1.maxLongitude == par2.maxLongitude && par1.kind == par2.kind && par1.model == par2.model && par1.move == par2.move && par1.name == par2.name && par1.rowCount == par2.rowCount && par1.columnCount == par2.columnCount;
		}

		public static bool operator !=(ZHDBINHead par1, ZHDBINHead par2)
		{
			if ((object)par1 == null || (object)par2 == null) return (object)par1 != (object)par2;
			return par1.buffer != par2.buffer || par1.FilePath != par2.FilePath || par1.latitudeStep != par2.latitudeStep || par1.longitudeStep != par2.longitudeStep || par1.minLatitude != par2.minLatitude || par1.maxLatitude != par2.maxLatitude || par1.minLongitude != par2.minLongitude || par1.maxLongitude != par2.maxLongitude || par1.kind != par2.kind || par1.model != par2.model || par1.move != par2.move || par1.name != par2.name || par1.rowCount != par2.rowCount || par1.columnCount != par2.columnCount;
		}

		/// <summary>
		/// Numeric fields start at zero and the name starts as null.
		/// </summary>
		public ZHDBINHead()
		{
			buffer = null;
			publicProperties = new PropertyList();
			HeadOffset = 0;
			FilePath = "";
		}
	}
}
