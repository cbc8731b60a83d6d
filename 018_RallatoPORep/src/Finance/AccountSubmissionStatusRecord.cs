/*
 * Maps one row of the accountsubmissionstatus table, holding a submission id, a statement
 * reference number, a status date, two byte-sized status codes and a message. Each setter marks
 * the record Dirty only when the value actually changes; Id, the auto-numbered key, also raises
 * KeyValueChanged.
 */
using Rallato.Persist;
using System;

namespace Rallato.PORep.Finance
{
	[TableMapping("accountsubmissionstatus")]
	public class AccountSubmissionStatusRecord : PersistData
	{
		private int id;

		private int submissionId;

		private long statementRefNum;

		private DateTime statusDate;

		private byte statusType;

		private byte status;

		private string message;

		[AutoNumber, ColumnMapping("Id")]
		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				// Assigning the same key does nothing; a different one flags both the key change
				// and the dirty state for the persistence base.
				bool flag = this.id == value;
				if (!flag)
				{					
					base.KeyValueChanged = true;
					base.Dirty = true;
					this.id = value;
				}
			}
		}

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

		[ColumnMapping("Statusdate")]
		public DateTime StatusDate
		{
			get
			{
				return this.statusDate;
			}
			set
			{
				// DateTime equality compares ticks, so a value that differs only in milliseconds
				// still marks the record dirty.
				bool flag = this.statusDate == value;
				if (!flag)
				{
					this.Dirty = true;
					this.statusDate = value;
				}
			}
		}

		[ColumnMapping("Statustype")]
		public byte StatusType
		{
			get
			{
				return this.statusType;
			}
			set
			{
				bool flag = this.statusType == value;
				if (!flag)
				{
					this.Dirty = true;
					this.statusType = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public byte Status
		{
			get
			{
				return this.status;
			}
			set
			{
				bool flag = this.status == value;
				if (!flag)
				{
					this.Dirty = true;
					this.status = value;
				}
			}
		}

		[ColumnMapping("Message")]
		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				bool flag = this.message == value;
				if (!flag)
				{
					this.Dirty = true;
					this.message = value;
				}
			}
		}

		public AccountSubmissionStatusRecord()
		{
			
		}
	}
}
