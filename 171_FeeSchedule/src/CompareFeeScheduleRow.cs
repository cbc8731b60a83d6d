/*
 * Represents one row of a fee schedule comparison, pairing a procedure code with its original fee
 * record, new fee record and office fee record. Displayed fees resolve to the office record's
 * amount when a fee record uses the office fee. Edits to NewFee or UseOfficeFee change only the
 * new record, mark the row dirty and raise change events for the values that depend on them. Save
 * writes only dirty rows.
 */
using System.ComponentModel;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.Persist.Common;

namespace FeeSchedule
{
	public class CompareFeeScheduleRow
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private readonly ProcedureCodeRecord procedureRecord;
		private readonly FeeschedRecord originalFeeRecord;
		private readonly FeeschedRecord newFeeRecord;
		private readonly FeeschedRecord officeFeeRecord;
		private bool _isDirty;

		public int ProcedureId
		{
			get { return procedureRecord.CodeId; }
		}
		public string AdaCode
		{
			get { return procedureRecord.ADACode; }
		}
		public string AbbrevDescription
		{
			get { return procedureRecord.AbbrevDesc; }
		}
		public string Description
		{
			get { return procedureRecord.Description; }
		}
		public decimal OriginalFee
		{
			get { return originalFeeRecord.UseOfficeFee ? officeFeeRecord.Amount : originalFeeRecord.Amount; }
		}
		public decimal NewFee
		{
			get
			{
				// Example: the new record uses the office fee, is in the office record's category,
				// and the original row does not use it; NewFee is then 0.
				if (newFeeRecord.UseOfficeFee)
				{
					// If you are in the same fee schedule category just show it as 0 (or as the office amount when the original row also uses the office fee, matching OriginalFee), so that it doesn't look like you made a change -- whether it is true or not doesn't matter.
					return newFeeRecord.FeeSchedCategoryId == officeFeeRecord.FeeSchedCategoryId && !originalFeeRecord.UseOfficeFee
						? 0
						: officeFeeRecord.Amount;
				}
				return newFeeRecord.Amount;
			}
			set
			{
				// Edits are ignored while the office fee is in use, and an equal value leaves the
				// row clean.
				if (newFeeRecord.UseOfficeFee || newFeeRecord.Amount == value) return;
				newFeeRecord.Amount = value;
				IsDirty = true;
				OnPropertyChanged("NewFee");
				// Difference is derived from NewFee, so it is notified as well.
				OnPropertyChanged("Difference");
			}
		}
		public decimal OfficeFee
		{
			get { return officeFeeRecord.Amount; }
		}
		public decimal Difference
		{
			get { return NewFee - OriginalFee; }
		}
		public bool OriginalUseOfficeFee
		{
			get { return originalFeeRecord.UseOfficeFee; }
		}
		public bool UseOfficeFee
		{
			get { return newFeeRecord.UseOfficeFee; }
			set
			{
				if (newFeeRecord.UseOfficeFee == value) return;
				newFeeRecord.UseOfficeFee = value;
				IsDirty = true;
				OnPropertyChanged("UseOfficeFee");
				OnPropertyChanged("NewFee");
				OnPropertyChanged("Difference");
			}
		}
		public bool IsDirty
		{
			get { return _isDirty; }
			// Only the setters of NewFee and UseOfficeFee set this flag; Save does not clear it.
			private set
			{
				_isDirty = value;
				OnPropertyChanged("IsDirty");
			}
		}

		public CompareFeeScheduleRow(ProcedureCodeRecord procedureRecord, FeeschedRecord originalFeeRecord,
			FeeschedRecord newFeeRecord, FeeschedRecord officeFeeRecord)
		{
			this.procedureRecord = procedureRecord;
			this.originalFeeRecord = originalFeeRecord;
			this.newFeeRecord = newFeeRecord;
			this.officeFeeRecord = officeFeeRecord;
		}

		public void Save(IConnection conn)
		{
			if (IsDirty)
			{
				// When the office fee is in use, the stored amount is zeroed before the write.
				UpdateNewFeeScheduleAmount();
				// A changed key value leads to an insert, otherwise the existing row is updated.
				if (newFeeRecord.KeyValueChanged)
					conn.InsertEntity(newFeeRecord);
				else
					conn.UpdateEntity(newFeeRecord);
			}
		}

		private void UpdateNewFeeScheduleAmount()
		{
			if (newFeeRecord.UseOfficeFee)
			{
				newFeeRecord.Amount = 0;
			}
		}

		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}
