/*
 * Wraps one Exams row, keyed by ExamId, with typed accessors over the base class's cached row.
 * CreatedDate is stored as UTC and read back as local time.
 */
using System;

namespace DrataLin.DataAccess.Tables
{
	internal class Exam : TableRowBase
	{
		#region Columns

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

		public string ClioLayout
		{
			get
			{
				return GetColumnData("ClioLayout", String.Empty);
			}
			set
			{
				SetColumnData("ClioLayout", value);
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
		#endregion

		#region Unused Columns

		public override string BackupFilePath
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Constructor

		/// <summary>
		/// The base constructor loads the row and throws if the id does not exist.
		/// </summary>
		protected Exam(int id)
			: base(id)
		{
		}
		#endregion

		#region Table Implementation

		protected override string TableName
		{
			get { return "Exams"; }
		}
		protected override string PrimaryKeyName
		{
			get { return "ExamId"; }
		}

		/// <summary>
		/// Throwing here makes the base class skip the backup file write, since BackupColumn
		/// catches NotImplementedException.
		/// </summary>
		protected override string BackupSectionName
		{
			get { throw new NotImplementedException(); }
		}
		#endregion
	}
}
