using System;

namespace AccountAPI
{
	/// <summary>
	/// Class is used as proxy data object to carry out the data gathering and updates for an individual procedure
	/// within a claim. It prevents us from having to perform any "extra" unnecessary procedure data updates for
	/// a specific procedure in the event that the procedure was not changed in the Procedure View
	/// </summary>
	class ProcedureData
	{
		// Data members
		private bool m_Dirty;
		private int m_ProcedureID;
		private DateTime m_DateSent;
		private string m_Description = string.Empty; // Do not populate from grid (can't update from grid)
		private string m_Code = string.Empty; // Do not populate from grid (can't update from grid)
		private string m_Provider = string.Empty; // Do not populate from grid (can't update from grid)
		private decimal m_Fee;
		private decimal m_PreAuth;
		private decimal m_Estimate;
		private decimal m_Adjustment;
		private decimal m_Paid;
		private decimal? m_Allowed;
		private decimal m_Deductible;
		private bool? m_Update;

		/// <summary>
		/// if set true when getting the adjustment value, the calculation won't return the adjustment member value, but the difference between
		/// the fee and the allowed amount.
		/// </summary>
		public bool UseCalculationForAdjustments { get; set; }

		/// <summary>
		/// True once any tracked setter has stored a different value. Assigning the current value
		/// again leaves the record clean, so unchanged grid rows can skip the update.
		/// </summary>
		public bool Dirty
		{	get { return m_Dirty; } }

		public void ResetDirtyBit()
		{
			m_Dirty = false;
		}

		public int ProcedureID
		{
			set { if (value != m_ProcedureID) { m_Dirty = true; m_ProcedureID = value; } }
			get { return m_ProcedureID; }
		}

		public DateTime DateSent
		{
			// Compares against the getter, which reads m_DateSent, so this behaves like the other
			// setters.
			set { if (value != this.DateSent) { m_Dirty = true; m_DateSent = value; } }
			get { return m_DateSent; }
		}

		public string Description
		{
			set { if (value != m_Description) { m_Dirty = true; m_Description = value; } }
			get { return m_Description; }
		}

		public string Code
		{
			set { if (m_Code != value) { m_Dirty = true; m_Code = value; } }
			get { return m_Code; }
		}

		public string Provider
		{
			set { if (value != m_Provider) { m_Dirty = true; m_Provider = value; } }
			get { return m_Provider; }
		}

		public decimal Fee
		{
			set { if (m_Fee != value) { m_Dirty = true; m_Fee = value; } }
			get { return m_Fee; }
		}

		public decimal PreAuth
		{
			set { if (m_PreAuth != value) { m_Dirty = true; m_PreAuth = value; } }
			get { return m_PreAuth; }
		}

		public decimal Estimate
		{
			set { if (m_Estimate != value) { m_Dirty = true; m_Estimate = value; } }
			get { return m_Estimate; }
		}

		public decimal Adjustment
		{
			// The setter always stores m_Adjustment and marks the record dirty, even while the
			// getter is calculating the value instead.
			set { if (m_Adjustment != value) { m_Dirty = true; m_Adjustment = value; } }
			get
			{
				if(this.UseCalculationForAdjustments)
				{
					// For example, Fee 120.00 with Allowed 85.00 gives 35.00. When Allowed is
					// null, the subtraction is null and this returns 0.
					return (m_Fee - m_Allowed).GetValueOrDefault(); // allowed amount may be nullable for whatever reason depending on how we found out about a procedure
				}
				else
				{
					return m_Adjustment;
				}
			}
		}

		public decimal Paid
		{
			set { if (m_Paid != value) { m_Dirty = true; m_Paid = value; } }
			get { return m_Paid; }
		}

		public decimal? AllowedAmt
		{
			// A negative amount is stored as null, so -1 reads back as null rather than -1.
			set { decimal? v = value < 0 ? null : value; if (v != m_Allowed) { m_Dirty = true; m_Allowed = v; } }
			get { return m_Allowed; }
		}

		public decimal Deductible
		{
			set { if (m_Deductible != value) { m_Dirty = true; m_Deductible = value; } }
			get { return m_Deductible; }
		}

		public bool? Update
		{
			// A change between null, true and false counts as a change.
			set { if (m_Update != value) { m_Dirty = true; m_Update = value; } }
			get { return m_Update; }
		}
}
}
