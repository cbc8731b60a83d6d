/*
 * Wraps one ClioImages row, keyed by ClioImageId, as typed properties over the base class's cached
 * row. Nullable and string columns go through GetColumnData, which maps NULL to null or an empty
 * string. The remaining columns unbox dataRow directly, so a NULL there throws
 * InvalidCastException. Setters write through SetColumnData, but BackupSectionName throws a
 * NotImplementedException that the base class catches, so no backup file is written for these
 * rows.
 */
using DrataLin.DataAccess.Tables;

using System;

namespace DrataLin.DataAccess.Tables
{
	internal class ClioImage : TableRowBase
	{
		#region Columns

		public int? PlaceholderIndex
		{
			get
			{
				return GetColumnData<int?>("PlaceholderIndex", null);
			}
			set
			{
				SetColumnData("PlaceholderIndex", value);
			}
		}

		/// <summary>
		/// AddClioImage inserts no UmPerPixel or Inverted value. These getters therefore need the
		/// column to hold a non-NULL value set elsewhere, or the cast throws.
		/// </summary>
		public double UmPerPixel
		{
			get
			{
				return ((double)dataRow["UmPerPixel"]);
			}
			set
			{
				SetColumnData("UmPerPixel", value);
			}
		}

		public bool Mirrored
		{
			get
			{
				return ((bool)dataRow["Mirrored"]);
			}
			set
			{
				SetColumnData("Mirrored", value);
			}
		}

		public bool Inverted
		{
			get
			{
				return ((bool)dataRow["Inverted"]);
			}
			set
			{
				SetColumnData("Inverted", value);
			}
		}

		public double Gamma
		{
			get
			{
				return ((double)dataRow["Gamma"]);
			}
			set
			{
				SetColumnData("Gamma", value);
			}
		}

		public int Contrast
		{
			get
			{
				return ((int)dataRow["Contrast"]);
			}
			set
			{
				SetColumnData("Contrast", value);
			}
		}

		public double ColorizeGamma
		{
			get
			{
				return ((double)dataRow["ColorizeGamma"]);
			}
			set
			{
				SetColumnData("ColorizeGamma", value);
			}
		}

		public int ColorizeContrast
		{
			get
			{
				return ((int)dataRow["ColorizeContrast"]);
			}
			set
			{
				SetColumnData("ColorizeContrast", value);
			}
		}

		public double ReliefGamma
		{
			get
			{
				return ((double)dataRow["ReliefGamma"]);
			}
			set
			{
				SetColumnData("ReliefGamma", value);
			}
		}

		public int ReliefContrast
		{
			get
			{
				return ((int)dataRow["ReliefContrast"]);
			}
			set
			{
				SetColumnData("ReliefContrast", value);
			}
		}

		public string ToothNumbers
		{
			get
			{
				return GetColumnData("ToothNumbers", String.Empty);
			}
			set
			{
				SetColumnData("ToothNumbers", value);
			}
		}

		public int PlaceholderType
		{
			get
			{
				return ((int)dataRow["PlaceholderType"]);
			}
			set
			{
				SetColumnData("PlaceholderType", value);
			}
		}

		public int? PatientId
		{
			get
			{
				return GetColumnData<int?>("PatientId", null);
			}
			set
			{
				SetColumnData("PatientId", value);
			}
		}

		public int? ExamId
		{
			get
			{
				return GetColumnData<int?>("ExamId", null);
			}
			set
			{
				SetColumnData("ExamId", value);
			}
		}

		public string Hash
		{
			get
			{
				return GetColumnData("Hash", string.Empty);
			}
			set
			{
				SetColumnData("Hash", value);
			}
		}

		/// <summary>
		/// Stored as UTC, both by AddClioImage's GETUTCDATE() and by this setter. The value read
		/// back has Unspecified kind, which ToLocalTime treats as UTC.
		/// </summary>
		public DateTime CreatedDate
		{
			get
			{
				return ((DateTime)dataRow["CreatedDate"]).ToLocalTime();
			}
			set
			{
				SetColumnData("CreatedDate", value.ToUniversalTime());
			}
		}

		public string Description
		{
			get
			{
				return GetColumnData("Description", String.Empty);
			}
			set
			{
				SetColumnData("Description", value);
			}
		}

		public string AdvancedFilter
		{
			get
			{
				return GetColumnData("AdvancedFilter", String.Empty);
			}
			set
			{
				SetColumnData("AdvancedFilter", value);
			}
		}

		/// <summary>
		/// Source is written only by AddClioImage, and this class gives it no setter.
		/// </summary>
		protected string Source
		{
			get
			{
				return GetColumnData("Source", String.Empty);
			}
		}

		protected int Rotation
		{
			get
			{
				return ((int)dataRow["Rotation"]);
			}
			set
			{
				SetColumnData("Rotation", value);
			}
		}

		protected int Filter
		{
			get
			{
				return ((int)dataRow["Filter"]);
			}
			set
			{
				SetColumnData("Filter", value);
			}
		}
		#endregion

		#region Unused Columns

		public override string BackupFilePath
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Constructor

		/// <summary>
		/// The constructor is protected, so only a derived class can create an instance. The base
		/// constructor loads the row and throws if the id does not exist.
		/// </summary>
		protected ClioImage(int id)
			: base(id)
		{
		}
		#endregion //Constructor

		#region Table Implementation

		protected override string TableName
		{
			get { return "ClioImages"; }

		}
		protected override string PrimaryKeyName
		{
			get { return "ClioImageId"; }
		}

		/// <summary>
		/// Throwing here makes BackupColumn skip the backup file write after every setter, because
		/// the exception is caught there.
		/// </summary>
		protected override string BackupSectionName
		{
			get { throw new NotImplementedException(); }
		}
		#endregion
	}
}
