/*
 * Maps one row of the accountsubmissions table with IgnoreAutoTimestamp set, carrying the
 * submission and statement reference numbers, the guarantor, the billed amount and several text
 * fields. Unlike the status record, no property here is marked AutoNumber or KeyColumn, and no
 * setter raises KeyValueChanged; every setter only sets Dirty, and only on an actual change.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using System;


namespace Rallato.PORep.Finance
{
	[TableMapping("accountsubmissions"), IgnoreAutoTimestamp]
	public class AccountSubmissionsRecord : PersistData
	{
		private int submissionId;

		private long statementRefNum;

		private DateTime submissionDate;

		private int guarId;

		private decimal billed;

		private int qbAccountId;

		private string senderId;

		private byte formatId;

		private string note;

		private string data;

		/// <summary>
		/// A plain mapped column here: changing it marks the row dirty but does not flag a key
		/// change.
		/// </summary>
		[ColumnMapping("Submissionid")]
		public int SubmissionId
		{
			get
			{
				return this.submissionId;
			}
			set
			{
				bool flag = this.submissionId == value;
				if (!flag)
				{
					this.Dirty = true;
					this.submissionId = value;
				}
			}
		}

		[ColumnMapping("Statementrefnum")]
		public long StatementRefNum
		{
			get
			{
				return this.statementRefNum;
			}
			set
			{
				bool flag = this.statementRefNum == value;
				if (!flag)
				{
					this.Dirty = true;
					this.statementRefNum = value;
				}
			}
		}

		[ColumnMapping("Submissiondate")]
		public DateTime SubmissionDate
		{
			get
			{
				return this.submissionDate;
			}
			set
			{
				bool flag = this.submissionDate == value;
				if (!flag)
				{
					this.Dirty = true;
					this.submissionDate = value;
				}
			}
		}

		[ColumnMapping("Guarid")]
		public int GuarId
		{
			get
			{
				return this.guarId;
			}
			set
			{
				bool flag = this.guarId == value;
				if (!flag)
				{
					this.Dirty = true;
					this.guarId = value;
				}
			}
		}

		[ColumnMapping("Billed")]
		public decimal Billed
		{
			get
			{
				return this.billed;
			}
			set
			{
				// Decimal equality ignores scale, so replacing 10.0 with 10.00 counts as unchanged
				// and leaves Dirty as it was.
				bool flag = this.billed == value;
				if (!flag)
				{
					this.Dirty = true;
					this.billed = value;
				}
			}
		}

		[ColumnMapping("Qbaccountid")]
		public int QbAccountId
		{
			get
			{
				return this.qbAccountId;
			}
			set
			{
				bool flag = this.qbAccountId == value;
				if (!flag)
				{
					this.Dirty = true;
					this.qbAccountId = value;
				}
			}
		}

		[ColumnMapping("Senderid")]
		public string SenderId
		{
			get
			{
				return this.senderId;
			}
			set
			{
				// Strings compare by content, so an equal copy does not dirty the record, while
				// changing null to an empty string does.
				bool flag = this.senderId == value;
				if (!flag)
				{
					this.Dirty = true;
					this.senderId = value;
				}
			}
		}

		[ColumnMapping("Formatid")]
		public byte FormatId
		{
			get
			{
				return this.formatId;
			}
			set
			{
				bool flag = this.formatId == value;
				if (!flag)
				{
					this.Dirty = true;
					this.formatId = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public string Note
		{
			get
			{
				return this.note;
			}
			set
			{
				bool flag = this.note == value;
				if (!flag)
				{
					this.Dirty = true;
					this.note = value;
				}
			}
		}

		[ColumnMapping("Data")]
		public string Data
		{
			get
			{
				return this.data;
			}
			set
			{
				// Uses the same content comparison as the other strings, so the whole payload is
				// compared on each assignment.
				bool flag = this.data == value;
				if (!flag)
				{
					this.Dirty = true;
					this.data = value;
				}
			}
		}

		public AccountSubmissionsRecord()
		{
		}
	}
}
