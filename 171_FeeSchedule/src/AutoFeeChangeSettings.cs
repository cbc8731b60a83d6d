using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.Persist;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeeSchedule
{
	/// <summary>
	/// Fee change applied per procedure by AdjustedAmount; None still lets the minimum change be
	/// added.
	/// </summary>
	public enum AutoFeeTransformation
	{
		None,
		Add,
		Subtract,
		IncPercentage,
		DecPercentage
	}

    /// <summary>
    /// Settings for one bulk fee change: a copy from another schedule or an import, or an
    /// add/subtract/percentage adjustment, limited to the procedure codes between FromProcADA and
    /// ToProcADA.
    /// </summary>
    public class AutoFeeChangeSettings
    {
        private Dictionary<Int32, Boolean> CopyUseOfficeFeeDictionary;
        private Dictionary<Int32, Decimal> CopySchedDictionary;
        private Dictionary<Int32, String> ProcIDtoADA;  //This enables searching of the DB for Proccode amts
        private Boolean dictionaryBuilt;
		public Int32 CopyFromScheduleID { get; set; }
        public AutoFeeTransformation Transformation { get; set; }
        public ScheduleRoundToEnum RoundTo { get; set; }
        public Decimal TransformValue { get; set; }
        public Decimal MinimumValue { get; set; }
        public String FromProcADA { get; set; }
        public String ToProcADA { get; set; }
        public Boolean ShowSourceAsBlank { get; set; }
        public Boolean Applied { get; set; }
        public Boolean ImportedFromFile { get; set; }  
        public String TargetNewName { get; set; } //indicates a new target is required by
                                                  // concatenating the source name and this name
        public List<String> ProcCodesInRange { get; set; }
        public  AutoFeeChangeSettings()
        {
            this.TransformValue = Decimal.Zero;
            this.Transformation = AutoFeeTransformation.None;
            this.CopyFromScheduleID = 0;
			this.ImportedFromFile = false;
            this.ShowSourceAsBlank = false;
            // "<ALL>" means no bound; BuildProcCodeRange compares it case-insensitively, so
            // "<All>" also works.
            this.FromProcADA = "<ALL>";
            this.ToProcADA = "<ALL>";
        }

        //This only affects one procedure at a time
        internal bool AdjustedUseOfficeFee(bool useOfficeFee, Int32 procID)
        {
            //should the use of the office fee be affected?
            //This is the original use office fee, unaffected by imported changes
            //There is no transformation for use office fee - it is either true or false
            //so if one of the copy options is active, just looking at whether the copy version used
            // office fee is what is needed
            if (this.ProcIDtoADA == null)
                this.BuildProcADADictionary();

            //if not used, just set used office fee
            if (this.ShowSourceAsBlank)
            {
                // Blank source clears the office-fee flag for every procedure, whatever the copy
                // or range settings.
                return false;
            }
                else
            {
                // depends on copy operation or adj operation
                if (this.CopyFromScheduleID > 0 || this.ImportedFromFile)
                {
                    // An import supplies its dictionaries through SetImportDictionaries, so only a
                    // schedule copy loads from the DB, and only once.
                    if (!this.dictionaryBuilt && !ImportedFromFile)
                        this.BuildProcDictionary(); ;

                    //if it is in the dictionary and should be affected
                    return ((this.CopyUseOfficeFeeDictionary.ContainsKey(procID))
                        && (this.ProcedureBetween(procID))
                        && (this.CopyUseOfficeFeeDictionary[procID]));
                }
                else
                {
                    return useOfficeFee;
                }
            }
        }

        /// <summary>
        /// Returns the new fee for one procedure. A copy or import returns the source fee inside
        /// the range and zero outside it; an adjustment leaves out-of-range fees unchanged.
        /// </summary>
        internal decimal AdjustedAmount(decimal amt, Int32 procID)
        {
            //allow for the fee to be adjusted (change or multiple transformations)
            //this will be called for each procedurecode
            if (this.ProcIDtoADA == null)
                this.BuildProcADADictionary();
            //if fee hidden, just return zero -
            if (this.ShowSourceAsBlank)
            {
                return Decimal.Zero;
            }
            else
            {
                // depends on copy operation or adj operation
                if (this.CopyFromScheduleID > 0 || this.ImportedFromFile)
                {
                    if (!this.dictionaryBuilt && !ImportedFromFile)
                        this.BuildProcDictionary(); ;

                    //if no value (not in dict) don't change it, if it is in the dictionary and the source adj value is zero, 
                    //just return zero
                    if (this.CopySchedDictionary.ContainsKey(procID))
                    {
                        // Procedures outside the range come back as zero when copying, not as
                        // their current amount.
                        if (ProcedureBetween(procID))
                            return this.CopySchedDictionary[procID];
                        else
                            return Decimal.Zero;
                    }
                    else
                    {
                        return Decimal.Zero;
                    }
                }
                else
                {
                    // there is a target type
                    // if it should be affected
                    if (this.ProcedureBetween(procID))
                    {
                        // For None, Temp stays zero, so Temp - amt is negative and the minimum is
                        // always added.
                        Decimal Temp = Decimal.Zero;
                        switch (this.Transformation)
                        {
                            case AutoFeeTransformation.Add:
                                Temp = amt + this.TransformValue;

                                break;
                            case AutoFeeTransformation.Subtract:

                                Temp = amt - this.TransformValue;

                                if (Temp < Decimal.Zero)
                                {
                                    Temp = Decimal.Zero;
                                }
                                break;
                            case AutoFeeTransformation.IncPercentage:
                                Temp = amt + (amt * this.TransformValue / 100m);
                                break;
                            case AutoFeeTransformation.DecPercentage:
                                Temp = amt - (amt * this.TransformValue / 100);
                                if (Temp < Decimal.Zero)
                                    Temp = Decimal.Zero;
                                break;
                        }

                        //now apply minimum
                        if (this.Transformation == AutoFeeTransformation.Add ||
                            this.Transformation == AutoFeeTransformation.IncPercentage ||
                            this.Transformation == AutoFeeTransformation.None)
                        {
                            // The minimum is a floor on the size of the change: with amt 100, 2%
                            // and minimum 5, Temp is 102, the change 2 is under 5, so the result
                            // is 105.
                            if ((Temp - amt) < MinimumValue)
                            {
                                //add to it the min value instead
                                amt = amt + MinimumValue;
                            }
                            else
                            {
                                amt = Temp;
                            }
                        }
                        if (this.Transformation == AutoFeeTransformation.Subtract ||
                            this.Transformation == AutoFeeTransformation.DecPercentage)
                        {
                            // Same floor when lowering: amt 100, 2% decrease, minimum 5 gives 95,
                            // clamped at zero.
                            if ((amt - Temp) < MinimumValue)
                            {
                                //subtract the min value instead
                                amt = amt - MinimumValue;
                                if (amt < decimal.Zero)
                                {
                                    amt = Decimal.Zero;
                                }
                            }
                            else
                            {
                                amt = Temp;
                            }
                        }
                        //now adjust to the round to value
                        switch (this.RoundTo)
                        {
                            // Math.Round on decimal rounds half to even, so 12.5 with Dollar gives
                            // 12, not 13.
                            case ScheduleRoundToEnum.Penny:
                                amt = Math.Round(amt, 2);
                                break;
                            case ScheduleRoundToEnum.Dime:
                                amt = Math.Round(amt, 1);
                                break;
                            case ScheduleRoundToEnum.Dollar:
                                amt = Math.Round(amt, 0);
                                break;
                        }
                    }
                }
            }

            // Every path ends at two decimals, including copied and imported amounts.
            amt = Math.Round(amt, 2);
            return amt;
        }

        //Gets the dictionaries to process the copying.
        public Tuple<object, object, object> GetProcToADADict()
        {
            if (this.ProcIDtoADA == null)
                this.BuildProcADADictionary();

            // Items are the procedure-to-code map, the copied fees and the copied office-fee
            // flags, typed as object so callers must cast them back.
            return new Tuple<object, object, object>(this.ProcIDtoADA, this.CopySchedDictionary, this.CopyUseOfficeFeeDictionary);
        }
        /// <summary>
        /// Replaces the fee dictionaries with the imported ones; they are used only when
        /// ImportedFromFile is set.
        /// </summary>
        public void SetImportDictionaries(Dictionary<Int32, Decimal> newFeeDict, Dictionary<Int32, Boolean> useOfficeFeeDict)
        {
            this.CopySchedDictionary = newFeeDict;
            this.CopyUseOfficeFeeDictionary = useOfficeFeeDict;
        }

        /// <summary>
        /// Every known procedure starts at zero fee and no office fee, so procedures missing from
        /// the source schedule copy as zero.
        /// </summary>
        private void BuildProcADADictionary()
        {
            //This reloads all the procedureCodes, and sets them to zero amt
            this.ProcIDtoADA = new Dictionary<Int32, String>();
            this.CopySchedDictionary = new Dictionary<Int32, Decimal>();
            this.CopyUseOfficeFeeDictionary = new Dictionary<Int32, Boolean>();
            this.ProcCodesInRange = new List<String>();

            foreach (ProcCodeRecord ProcRec in ProcCodeRecord.LoadAll())
            {
                // Codes are stored upper-case so ProcedureBetween can match them against
                // ProcCodesInRange.
                ProcIDtoADA[ProcRec.CodeId] = ProcRec.ADACode.ToUpper();
                CopySchedDictionary[ProcRec.CodeId] = Decimal.Zero;
                CopyUseOfficeFeeDictionary[ProcRec.CodeId] = false;
            }
            //Now build the proccode range   
            BuildProcCodeRange();
        }

        /// <summary>
        /// Bounds are inclusive and compared as strings, not numbers, so the range follows
        /// alphabetical order of the codes.
        /// </summary>
        private void BuildProcCodeRange()
        {
            //This allows setting a range of procedures - this should only be called
            //after BuildProcADADictionary called
            Boolean FromChanged = String.Compare(this.FromProcADA, "<All>", true) != 0;
            Boolean ToChanged = String.Compare(this.ToProcADA, "<All>", true) != 0;
            foreach (String code in this.ProcIDtoADA.Values)
            {
                Boolean InRange = false;
                if (FromChanged & ToChanged)
                {
                    InRange = (String.Compare(code, this.FromProcADA, true) >= 0) && 
                        (!(String.Compare(code, this.ToProcADA, true) > 0));
                }
                else if ((ToChanged) && !FromChanged)
                {
                    InRange = String.Compare(code, this.ToProcADA, true) <= 0;
                }
                else if (FromChanged && !ToChanged)
                {
                    InRange = String.Compare(code, this.FromProcADA, true) >= 0;
                }
                else
                    InRange = true; //always set when neither changed
                if (InRange)
                    this.ProcCodesInRange.Add(code);
            }

        }

        private void BuildProcDictionary()
        {
            //This reloads all the records - it may take a while
            //Dictionary keyed on procID, value on Amt
            if (this.CopyFromScheduleID > 0)
            {
                this.UpdateDictFeesFromDB(); 
            }
            // Marked built even without a source schedule, so the load is never retried.
            this.dictionaryBuilt = true;

        }

        /// <summary>
        /// True only for a known procedure whose code fell within the range when the dictionaries
        /// were built; later changes to the bounds are not picked up.
        /// </summary>
        public Boolean ProcedureBetween(Int32 procID)
        {
			//do we have a list built?
			if (this.ProcIDtoADA == null)
				this.BuildProcADADictionary();

            Boolean Retval = false;
            //get the procID in a list
            if (this.ProcIDtoADA.ContainsKey(procID))
            {
                String Code = ProcIDtoADA[procID].ToUpper();
                Retval = this.ProcCodesInRange.Contains(Code);
            }
            return Retval;
        }

        private void UpdateDictFeesFromDB()
        {
            //Copies the fees of the source schedule from the DB
            foreach (FeeschedRecord Rec in FeeschedRecord.LoadBySchedId((short)CopyFromScheduleID))
            {
                // Fees for procedures not loaded by ProcCodeRecord.LoadAll are ignored.
                if (CopySchedDictionary.ContainsKey(Rec.ProcCodeId))
                {
                    CopySchedDictionary[Rec.ProcCodeId] = Rec.Amount;
                    CopyUseOfficeFeeDictionary[Rec.ProcCodeId] = Rec.UseOfficeFee;
                }
            }
        }
    }
}
