/*
 * Maps insurance maximum and deductible rows, coverage exception rows and payment map rows onto
 * persistent objects, read through persistence-layer filters, raw SQL or hand-written data-record
 * readers. InsuranceMaximum can also be built in memory, either as a legacy "Standard" entry from
 * carrier, insured and patient records, or from a custom definition plus its amount rows. In both
 * cases the row matching the requested network flag is preferred, with the in-network row as the
 * fallback. Its lifetime loaders first run a COUNT against ins_dedmaxamts and only then load and
 * filter v_maximums rows, opening and disposing their own connection when given null. The
 * exception and payment map records raise Dirty, and KeyValueChanged for key columns, inside their
 * setters.
 */
using Rallato.Common.Insurance;
using Rallato.Persist;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Insurance
{
    // The carrier record of the estimates, which holds the maximums and deductibles read here.
    using InsCarrierRecord = Rallato.PORep.Misc.Guestimate.InsCarrierRecord;

    /// <summary>
    /// The three DefineFilter names match the constants declared below, which the LoadByFilter
    /// loaders pass; each filter binds one parameter value to its WHERE fragment.
    /// </summary>
    [TableMapping("v_maximums")]
    [DefineFilter("PatId", " patid = ?", "@patid")]
    [DefineFilter("CarrierId", " planid = ?", "@carrierid")]
    [DefineFilter("InsuredId", " insuredid = ?", "@insuredid")]
    [IgnoreAutoTimestamp]
    public class InsuranceMaximum : Persistent, IInsuranceDedMax
    {
        public const string PATID_FILTER = "PatId";
        public const string CARRIERID_FILTER = "CarrierId";
        /// <summary>
        /// Besides naming the filter, Populate uses this constant as the column name it reads the
        /// insured id from.
        /// </summary>
        public const string INSUREDID_FILTER = "InsuredId";
        #region Table Fields
        /// <summary>
        /// Backing fields for the six amount properties, whose setters clamp negative values to
        /// zero: setting -50 stores 0, while 125.5 is kept as is.
        /// </summary>
        decimal indvAmout, indLifeAmount, famAnnualAmount, indvMet, indvLifeMet, famAnualMet;

        [ColumnMapping("Dedmaxdefid")]
        public int Dedmaxdefid { get; set; }

        [ColumnMapping("Planid")]
        public int Planid { get; set; }

        [ColumnMapping("Insuredid")]
        public int InsuredId { get; set; }        

        [ColumnMapping("Description")]
        public string Description { get; set; }

        [ColumnMapping("Indvannualamount")]
        public decimal Indvannualamount
        {
            get { return indvAmout; }
            set { indvAmout = value; if (indvAmout < decimal.Zero) indvAmout = 0; }
        }
        [ColumnMapping("Indivlifetimeamount")]
        public decimal Indivlifetimeamount
        {
            get { return indLifeAmount; }
            set { indLifeAmount = value; if (indLifeAmount < decimal.Zero) indLifeAmount = 0; }
        }
        [ColumnMapping("Familyannualamount")]
        public decimal Familyannualamount
        {
            get { return famAnnualAmount; }
            set { famAnnualAmount = value; if (famAnnualAmount < decimal.Zero) famAnnualAmount = 0; }
        }
        [ColumnMapping("Indivannualmet")]
        public decimal Indivannualmet
        {
            get { return indvMet; }
            set { indvMet = value; if (indvMet < decimal.Zero) indvMet = 0; }
        }
        [ColumnMapping("Indivlifetimemet")]
        public decimal Indivlifetimemet
        {
            get { return indvLifeMet; }
            set { indvLifeMet = value; if (indvLifeMet < decimal.Zero) indvLifeMet = 0; }
        }
        /// <summary>
        /// EstFamilyAnnualmet and FamilyAnnualMet both map the FamilyAnnualmet column. Only this
        /// one clamps negatives, and it is the only one of the two that Populate sets.
        /// </summary>
        [ColumnMapping("FamilyAnnualmet")]
        public decimal EstFamilyAnnualmet
        {
            get { return famAnualMet; }
            set { famAnualMet = value; if (famAnualMet < decimal.Zero) famAnualMet = 0; }
        }        

        /// <summary>
        /// Holds its value without clamping. The standard constructor fills it from the same source
        /// as EstFamilyAnnualmet, while the custom constructor and Populate leave it at 0.
        /// </summary>
        [ColumnMapping("FamilyAnnualmet")]
        public decimal FamilyAnnualMet { get; set; }
        
        [ColumnMapping("Islegacy")]
        public bool Islegacy { get; set; }
        
        /// <summary>
        /// Populate casts the raw iscurrentyear integer into this enum, and
        /// LoadLifetimeMaximumMetForPatient compares its integer value with 1.
        /// </summary>
        [ColumnMapping("Iscurrentyear")]
        public EInsYearFlag YearFlag { get; set; }               

        [ColumnMapping("Patid")]
        public int Patid { get; set; }

        [ColumnMapping("Outofnetworkflag")]
        public EInsOutOfNetworkFlag OutOfNetworkFlag { get; set; }
        #endregion

        /// <summary>
        /// Populate builds on this constructor through an object initializer.
        /// </summary>
        public InsuranceMaximum() { }

        /// <summary>
        /// Creates a standard maximum based on the carrier fields
        /// </summary>
        /// <param name="carrier"></param>
        /// <param name="insured"></param>
        /// <param name="patient"></param>
        /// <param name="position"></param>
        /// <param name="oonFlag"></param>
        /// <param name="yearFlag"></param>
        public InsuranceMaximum(InsCarrierRecord carrier, InsuredRecord insured = null, PatRecord patient = null,
            EInsurancePosition position = EInsurancePosition.Primary, EInsOutOfNetworkFlag oonFlag = EInsOutOfNetworkFlag.False, 
            EInsYearFlag yearFlag = EInsYearFlag.CurrentYear, List<InsPlanCustomDedMaxAmountsRecord> amountRecs = null)
        {
            // Every input is optional: a null patient, insured or carrier yields 0 for the
            // matching id and amount fields, so an entry can be built from partial data.
            Patid = patient?.PatId ?? 0;
            InsuredId = insured?.InsuredId ?? 0;

            Planid = carrier?.CarrierId ?? 0;
            YearFlag = yearFlag;
            // Entries built here are always marked legacy, with Dedmaxdefid left at 0, unlike the
            // custom-definition constructor, which sets Islegacy to false.
            Islegacy = true;
            OutOfNetworkFlag = oonFlag;

            Description = "Standard";

            // Maximum amounts
            Indvannualamount = carrier?.MaxCovPerson ?? 0;
            Familyannualamount = carrier?.MaxCovFamily ?? 0;
            EstFamilyAnnualmet = insured?.FamilyBenefits ?? 0;
            FamilyAnnualMet = insured?.FamilyBenefits ?? 0;

            // The lifetime maximum prefers the Promary amount row whose network flag equals
            // oonFlag, then the in-network Promary row, and is 0 with no match or null amountRecs.
            // For example, with oonFlag True and only an in-network row of 1500, the result is
            // 1500.
            Indivlifetimeamount = amountRecs?.FirstOrDefault(rec => rec.OutOfNetworkFlag == oonFlag && rec.EntityFlag == EEntityFlag.Promary)?.IndvLifetimeAmount ?? 
                amountRecs?.FirstOrDefault(rec => rec.OutOfNetworkFlag == EInsOutOfNetworkFlag.False && rec.EntityFlag == EEntityFlag.Promary)?.IndvLifetimeAmount ?? 0;

            // The lifetime met amount comes only from an in-network Patient row whose patient id
            // and insured id equal this patient's and the InsuredId set above; year flags are not
            // compared. The InsuredId assignment therefore has to stay before this lookup.
            Indivlifetimemet = amountRecs?.FirstOrDefault(rec => 
            {
                if (rec.OutOfNetworkFlag == EInsOutOfNetworkFlag.False)
                    if (rec.PatientId == (patient?.PatId ?? 0))
                        if (rec.EntityFlag == EEntityFlag.Patient)
                            return rec.InsuredId == InsuredId;
                return false;
            })?.IndvLifetimeAmount ?? 0;

            // The annual met amount depends on position and year: primary reads PrBenefits or
            // PrBenefitsLastYr, and secondary reads ScBenefits or ScBenefitsLastYr. Any other
            // position or year flag leaves it at 0.
            if (position == EInsurancePosition.Primary)
            {
                if (yearFlag == EInsYearFlag.CurrentYear)
                    Indivannualmet = patient?.PrBenefits ?? 0;
                else if (yearFlag == EInsYearFlag.PreviousYear)
                    Indivannualmet = patient?.PrBenefitsLastYr ?? 0;
            }
            else if (position == EInsurancePosition.Secondary)
            {
                if (yearFlag == EInsYearFlag.CurrentYear)
                    Indivannualmet = patient?.ScBenefits ?? 0;
                else if (yearFlag == EInsYearFlag.PreviousYear)
                    Indivannualmet = patient?.ScBenefitsLastYr ?? 0;
            }
        }

        /// <summary>
        /// Creates a new maximum based off an existing custom deductible.
        /// </summary>
        public InsuranceMaximum(InsCustDedMaxRec customMaximum, List<InsPlanCustomDedMaxAmountsRecord> maximumDefinitions, EInsYearFlag yearFlag, EInsOutOfNetworkFlag OONFlag)
        {            
            // Picks the Promary row for the requested year and network flag, falling back to the
            // in-network row for the same year. If neither exists, Planid and the annual, family
            // and lifetime amounts become 0. maximumDefinitions is enumerated directly, so it must
            // not be null.
            InsPlanCustomDedMaxAmountsRecord amtRec = maximumDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Promary && rec.YearFlag == yearFlag && rec.OutOfNetworkFlag == OONFlag) ??
                                                      maximumDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Promary && rec.YearFlag == yearFlag && rec.OutOfNetworkFlag == EInsOutOfNetworkFlag.False);
            Islegacy = false;
            Dedmaxdefid = customMaximum?.DescriptionId ?? 0;
            YearFlag = yearFlag;
            OutOfNetworkFlag = OONFlag;

            Planid = amtRec?.Planid ?? 0;
            // customMaximum must be non-null at this point, because Description is read from it
            // without a null check.
            Description = customMaximum.Description;

            Indvannualamount = amtRec?.IndvAnnualAmount ?? 0;
            Familyannualamount = amtRec?.FamilyAnnualAmount ?? 0;
            Indivlifetimeamount = amtRec?.IndvLifetimeAmount ?? 0;

            // A missing patient row falls back to an empty record and a missing subscriber row stays
            // null, so the met values default instead of failing.
            var subRec = maximumDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Subscriber && rec.YearFlag == yearFlag);
            var patRec = maximumDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Patient && rec.YearFlag == yearFlag) ?? new InsPlanCustomDedMaxAmountsRecord();
            
            // The subscriber row's insured id wins over the patient's.
            InsuredId = subRec?.InsuredId ?? patRec?.InsuredId ?? 0;
            Patid = patRec?.PatientId ?? 0;

            // The family met value comes from the subscriber row, while the individual met values
            // below come from the patient row. With no subscriber row for the year, it is 0.
            EstFamilyAnnualmet = subRec?.FamilyAnnualAmount ?? 0;

            Indivannualmet = patRec?.IndvAnnualAmount ?? 0;
            Indivlifetimemet = patRec?.IndvLifetimeAmount ?? 0;
        }

        #region Loaders
        /// <summary>
        /// Formats the four values into the SQL text, writing the network flag as 1 or 0, and
        /// returns every matching v_maximums row regardless of year flag.
        /// </summary>
        public static List<InsuranceMaximum> LoadMaximumsByPatForCarrier(int patid, int insuredid, int carrierid, bool isOutOfNetwork, IConnection con)
        {
            string sql = string.Format("SELECT * FROM admin.v_maximums " +
                                       "  WHERE patid = {0} " +
                                       "AND insuredid = {1} " +
                                       "AND planid = {2} " +
                                       "AND outofnetworkflag = {3}", 
                                       patid, insuredid, carrierid, isOutOfNetwork ? 1 : 0);
            return EntityCollection<InsuranceMaximum>.LoadBySqlStatement(con, sql).ToList();
        }

        /// <summary>
        /// Returns every view row for the patient, whatever the plan, insured, year or network.
        /// LoadLifetimeMaximumMetForPatient narrows this list in memory.
        /// </summary>
        public static List<InsuranceMaximum> LoadMaximumsByPatId(int patid, IConnection con)
        {
            return EntityCollection<InsuranceMaximum>.LoadByFilter(con, PATID_FILTER, patid).ToList();
        }

        /// <summary>
        /// Returns every view row whose planid equals the given carrier id, through the CarrierId
        /// filter.
        /// </summary>
        public static List<InsuranceMaximum> LoadMaximumsByCarrierId(int carrierid, IConnection con)
        {
            return EntityCollection<InsuranceMaximum>.LoadByFilter(con, CARRIERID_FILTER, carrierid).ToList();
        }

        /// <summary>
        /// Returns every view row for the insured, through the InsuredId filter.
        /// </summary>
        public static List<InsuranceMaximum> LoadMaximumsByInsuredId(int insuredid, IConnection con)
        {
            return EntityCollection<InsuranceMaximum>.LoadByFilter(con, INSUREDID_FILTER, insuredid).ToList();
        }

        /// <summary>
        /// Uses the collection's LoadAll overload that takes no connection argument.
        /// </summary>
        public static List<InsuranceMaximum> LoadAll()
        {
            return EntityCollection<InsuranceMaximum>.LoadAll().ToList();
        }

        /// <summary>
        /// Returns a row only when ins_dedmaxamts has at least one current-year, in-network row
        /// with dedmaxdefid 0 for this plan, insured and patient; otherwise it returns null. A null
        /// con is replaced with a new connection from Manager, disposed afterwards.
        /// </summary>
        public static InsuranceMaximum LoadLifetimeMaximumMetForPatient(int patid, int insuredid, int planid, IConnection con)
        {
            if (con == null)
            {
                using (Connection ownConnection = new Manager().CreateConnection())
                    return LoadLifetimeMaximumMetForPatient(patid, insuredid, planid, ownConnection);
            }

            string strCount = "SELECT COUNT(*) FROM admin.ins_dedmaxamts WHERE dedmaxdefid = 0 " +
                              string.Format("AND planid = {0} ", planid) +
                              string.Format("AND inspartyid = {0} ", insuredid) +
                              string.Format("AND patientid = {0} ", patid) +
                              "AND yearflag = 1 AND OutOfNetworkFlag = 0";
            // The scalar result is unboxed straight to int, so the COUNT(*) value must come back
            // as an Int32 for the cast to succeed.
            var maxcount = (int)con.ExecuteSQLScalarQuery(strCount);
            if (maxcount > 0)
            {
                var maximums = LoadMaximumsByPatId(patid, con);
                // The final pick applies the plan, dedmaxdefid, insured, year and network
                // conditions from the count query to the patient's rows.
                return maximums.FirstOrDefault(max => max.Planid == planid && max.Dedmaxdefid == 0 && max.InsuredId == insuredid &&
                                                      (int)max.YearFlag == 1 && max.OutOfNetworkFlag == EInsOutOfNetworkFlag.False);
            }

            return null;
        }

        /// <summary>
        /// Returns the plan-level lifetime requirement, the row with patient and insured both 0,
        /// for the given network flag. A null con is replaced with a Manager connection that is
        /// disposed after the recursive call. If the COUNT of current-year rows with dedmaxdefid 0
        /// finds nothing, the result is null. Otherwise the first loaded plan-level row with
        /// dedmaxdefid 0 and a matching network flag is returned, or null if none matches.
        /// </summary>
        public static InsuranceMaximum LoadLifetimeRequirementForCarrier(int planid, bool isOutOfNetwork, IConnection con)
        {
            if (con == null)
            {
                using (Connection ownConnection = new Manager().CreateConnection())
                    return LoadLifetimeRequirementForCarrier(planid, isOutOfNetwork, ownConnection);
            }

            string strCount = string.Format("SELECT COUNT(*) FROM admin.ins_dedmaxamts WHERE dedmaxdefid = 0 " +
                                            "AND planid = {0} " +
                                            "AND inspartyid = 0 " +
                                            "AND patientid = 0 " +
                                            "AND yearflag = 1 AND outofnetworkflag = {1} ", planid,
                                                                                            isOutOfNetwork ? 1 : 0);
            var maxcount = (int)con.ExecuteSQLScalarQuery(strCount);
            if (maxcount > 0)
            {
                var maximums = LoadMaximumRequirementsByCarrierNoPat(planid, isOutOfNetwork, con);
                return maximums.FirstOrDefault(max => max.OutOfNetworkFlag == (isOutOfNetwork ? EInsOutOfNetworkFlag.True : EInsOutOfNetworkFlag.False) && max.Dedmaxdefid == 0);
            }

            return null;
        }

        /// <summary>
        /// Loads current-year view rows for the plan whose patid and insuredid are both 0, which
        /// the lifetime requirement loader treats as plan-level entries. The network flag is
        /// written as 1 or 0.
        /// </summary>
        public static List<InsuranceMaximum> LoadMaximumRequirementsByCarrierNoPat(int carrierId, bool isOutOfNetwork, IConnection con)
        {
            string strSQL = string.Format("SELECT * FROM admin.v_maximums " +
                                          "WHERE planid = {0} " +
                                          "AND patid = 0 " +
                                          "AND insuredid = 0 " +
                                          "AND iscurrentyear = 1 " +
                                          "AND outofnetworkflag = {1}", carrierId, isOutOfNetwork ? 1 : 0);
            return EntityCollection<InsuranceMaximum>.LoadBySqlStatement(con, strSQL).ToList();
        }

        /// <summary>
        /// Builds an entity from a data record by column name, converting each value with Convert,
        /// so a DBNull in any of these columns makes the conversion throw. Values pass through the
        /// setters, so negative amounts are clamped to 0. Islegacy is true only when the column
        /// equals 1, and FamilyAnnualMet is left at 0.
        /// </summary>
        public static InsuranceMaximum Populate(IDataRecord dataRecord)
        {
            var maxDed = new InsuranceMaximum()
            {
                Dedmaxdefid = Convert.ToInt32(dataRecord["dedmaxdefid"]),
                Planid = Convert.ToInt32(dataRecord["planId"]),
                Description = Convert.ToString(dataRecord["description"]),
                Indvannualamount = Convert.ToDecimal(dataRecord["indvannualamount"]),
                Indivlifetimeamount = Convert.ToDecimal(dataRecord["indivlifetimeamount"]),
                Familyannualamount = Convert.ToDecimal(dataRecord["familyannualamount"]),
                Indivannualmet = Convert.ToDecimal(dataRecord["indivannualmet"]),
                Indivlifetimemet = Convert.ToDecimal(dataRecord["indivlifetimemet"]),
                EstFamilyAnnualmet = Convert.ToDecimal(dataRecord["familyannualmet"]),
                Islegacy = Convert.ToInt32(dataRecord["islegacy"]) == 1,
                YearFlag = (EInsYearFlag)Convert.ToInt32(dataRecord["iscurrentyear"]),
                Patid = Convert.ToInt32(dataRecord["patid"]),
                InsuredId = Convert.ToInt32(dataRecord[INSUREDID_FILTER]),
                OutOfNetworkFlag = (EInsOutOfNetworkFlag)Convert.ToInt32(dataRecord["OutOfNetworkFlag"]),
            };

            return maxDed;
        }
        #endregion
    }

    /// <summary>
    /// Maps an ins_exceptions row keyed by Planid; the ByPlan filter returns every exception row
    /// for one plan.
    /// </summary>
    [TableMapping("ins_exceptions")]
    [DefineFilter("InsExceptionsRecord.ByPlan", "PlanId = ?", "@PlanId")]
    public class InsExceptionsRecord : Persistent
    {
        public const string INSURANCE_PLAN_FILTER = "InsExceptionsRecord.ByPlan";

        public InsExceptionsRecord() { }

        /// <summary>
        /// Chains to the loading constructor with a null connection.
        /// </summary>
        public InsExceptionsRecord(int planid) : this(planid, null) { }

        public InsExceptionsRecord(int planid, IConnection con)
        {
            // Loads the row whose key equals planid into this instance through the persistence
            // Load call.
            this.Load<InsExceptionsRecord>(planid, con);
        }

        /// <summary>
        /// Each setter marks the record Dirty only when the value actually changes. Planid, as the
        /// key column, also sets KeyValueChanged.
        /// </summary>
        int _planid; [ColumnMapping("Planid"), KeyColumn] public int Planid { get { return _planid; } set { if (_planid != value) { this.KeyValueChanged = true; this.Dirty = true; _planid = value; } } }
        byte _outofnetworkflag; [ColumnMapping("Outofnetworkflag")] public byte Outofnetworkflag { get { return _outofnetworkflag; } set { if (_outofnetworkflag != value) { this.Dirty = true; _outofnetworkflag = value; } } }
        string _beginproc; [ColumnMapping("Beginproc")] public string Beginproc { get { return _beginproc; } set { if (_beginproc != value) { this.Dirty = true; _beginproc = value; } } }
        string _endproc; [ColumnMapping("Endproc")] public string Endproc { get { return _endproc; } set { if (_endproc != value) { this.Dirty = true; _endproc = value; } } }
        string _servicedescription; [ColumnMapping("Servicedescription")] public string Servicedescription { get { return _servicedescription; } set { if (_servicedescription != value) { this.Dirty = true; _servicedescription = value; } } }
        short _waitingperiodamount; [ColumnMapping("Waitingperiodamount")] public short Waitingperiodamount { get { return _waitingperiodamount; } set { if (_waitingperiodamount != value) { this.Dirty = true; _waitingperiodamount = value; } } }
        short _waitingperiodinterval; [ColumnMapping("Waitingperiodinterval")] public short Waitingperiodinterval { get { return _waitingperiodinterval; } set { if (_waitingperiodinterval != value) { this.Dirty = true; _waitingperiodinterval = value; } } }
        string _downgradetoproc; [ColumnMapping("Downgradetoproc")] public string Downgradetoproc { get { return _downgradetoproc; } set { if (_downgradetoproc != value) { this.Dirty = true; _downgradetoproc = value; } } }
        short _agemax; [ColumnMapping("Agemax")] public short Agemax { get { return _agemax; } set { if (_agemax != value) { this.Dirty = true; _agemax = value; } } }
        short _agemin; [ColumnMapping("Agemin")] public short Agemin { get { return _agemin; } set { if (_agemin != value) { this.Dirty = true; _agemin = value; } } }
        string _coveredtoproc; [ColumnMapping("Coveredtoproc")] public string Coveredtoproc { get { return _coveredtoproc; } set { if (_coveredtoproc != value) { this.Dirty = true; _coveredtoproc = value; } } }
        short _frequencyamount; [ColumnMapping("Frequencyamount")] public short Frequencyamount { get { return _frequencyamount; } set { if (_frequencyamount != value) { this.Dirty = true; _frequencyamount = value; } } }
        short _frequencyapplication; [ColumnMapping("Frequencyapplication")] public short Frequencyapplication { get { return _frequencyapplication; } set { if (_frequencyapplication != value) { this.Dirty = true; _frequencyapplication = value; } } }
        short _frequencyperafternumber; [ColumnMapping("Frequencyperafternumber")] public short Frequencyperafternumber { get { return _frequencyperafternumber; } set { if (_frequencyperafternumber != value) { this.Dirty = true; _frequencyperafternumber = value; } } }
        short _frequencyperiod; [ColumnMapping("Frequencyperiod")] public short Frequencyperiod { get { return _frequencyperiod; } set { if (_frequencyperiod != value) { this.Dirty = true; _frequencyperiod = value; } } }
        byte _sharesfrequency; [ColumnMapping("Sharesfrequency")] public byte Sharesfrequency { get { return _sharesfrequency; } set { if (_sharesfrequency != value) { this.Dirty = true; _sharesfrequency = value; } } }
        byte _sameday; [ColumnMapping("Sameday")] public byte Sameday { get { return _sameday; } set { if (_sameday != value) { this.Dirty = true; _sameday = value; } } }
        string _note; [ColumnMapping("Note")] public string Note { get { return _note; } set { if (_note != value) { this.Dirty = true; _note = value; } } }

        /// <summary>
        /// Uses the filter overload without a connection and returns the collection itself rather
        /// than a list.
        /// </summary>
        public static EntityCollection<InsExceptionsRecord> LoadByPlan(int planId)
        {
            return EntityCollection<InsExceptionsRecord>.LoadByFilter(INSURANCE_PLAN_FILTER, planId);
        }
    }

    /// <summary>
    /// Maps ins_paymentmap rows; the ByPlanOON filter takes the plan id and the network flag, in
    /// that order.
    /// </summary>
    [TableMapping("ins_paymentmap")]
    [DefineFilter("InsPaymentMapRecord.ByPlan", "PlanId = ?", "@PlanId")]
    [DefineFilter("InsPaymentMapRecord.ByPlanOON", "PlanId = ? AND outofnetworkflag = ?", "@PlanId", "@outofnetworkflag")]
    public class InsPaymentMapRecord : Persistent
    {
        public const string INSURANCE_PLAN_FILTER = "InsPaymentMapRecord.ByPlan";
        public const string INSURANCE_PLAN_OON_FILTER = "InsPaymentMapRecord.ByPlanOON";
        private int _paymapid;
        private int _planid;
        private int _adacodeid;
        private decimal? _paymentamount;
        private decimal? _allowedamount;
        private bool _isOutOfNetwork;  
      
        /// <summary>
        /// The auto-numbered key. A changed value sets both KeyValueChanged and Dirty, and an equal
        /// value is ignored.
        /// </summary>
        [ColumnMapping("paymapid"), AutoNumber]
        public int PayMapId
        {
            get { return _paymapid; }
            set
            {
                if (_paymapid == value) return;
                _paymapid = value;
                KeyValueChanged = true;
                Dirty = true;
            }
        }
        [ColumnMapping("Planid")]
        public int Planid { get { return _planid; } set { if (_planid != value) { this.Dirty = true; _planid = value; } } }
        [ColumnMapping("Adacode")]
        public int AdaCodeId { get { return _adacodeid; } set { if (_adacodeid != value) { _adacodeid = value; this.Dirty = true; } } }
        /// <summary>
        /// AdaCode has no column mapping and starts as an empty string. Populate leaves it unset
        /// and reads only AdaCodeId, from the adaCode column.
        /// </summary>
        private string _adacode = string.Empty;
        public string AdaCode { get { return _adacode; } set { if (_adacode == value) return; _adacode = value; this.Dirty = true; } }
        /// <summary>
        /// Nullable, so a NULL payamt stays distinct from a zero amount.
        /// </summary>
        [ColumnMapping("payamt")]
        public decimal? PaymentAmount { get { return _paymentamount; } set { if (_paymentamount == value) return; _paymentamount = value; this.Dirty = true; } }
        [ColumnMapping("Allowedamount")]
        public decimal? AllowedAmount { get { return _allowedamount; } set { if (_allowedamount != value) { this.Dirty = true; _allowedamount = value; } } }
        /// <summary>
        /// Stored as a bool; Populate treats only a column value of 1 as true.
        /// </summary>
        [ColumnMapping("outofnetworkflag")]
        public bool IsOutOfNetwork { get { return _isOutOfNetwork; } set { if (_isOutOfNetwork == value) return; _isOutOfNetwork = value; this.Dirty = true; } }

        public InsPaymentMapRecord() { }

        /// <summary>
        /// Builds a record from a data row by hand, assigning through the setters, which raise the
        /// change flags along the way.
        /// </summary>
        public static InsPaymentMapRecord Populate(IDataRecord rec)
        {
            InsPaymentMapRecord rtrn = new InsPaymentMapRecord();
            // The modification timestamp is set through SetAutoModifiedTime rather than through a
            // property.
            rtrn.SetAutoModifiedTime(Convert.ToDateTime(rec["automodifiedtimestamp"]));
            rtrn.PayMapId = Convert.ToInt32(rec["paymapid"]);
            rtrn.Planid = Convert.ToInt32(rec["planid"]);
            rtrn.AdaCodeId = Convert.ToInt32(rec["adaCode"]);
            // GetOrdinal with IsDBNull maps a NULL payamt or allowedamount to null instead of
            // letting Convert throw.
            rtrn.PaymentAmount = rec.IsDBNull(rec.GetOrdinal("payamt")) ? (decimal?)null : Convert.ToDecimal(rec["payamt"]);
            rtrn.AllowedAmount = rec.IsDBNull(rec.GetOrdinal("allowedamount")) ? (decimal?)null : Convert.ToDecimal(rec["allowedamount"]);
            rtrn.IsOutOfNetwork = Convert.ToInt32(rec["outofnetworkflag"]) == 1;
            // Clears the flags the setters raised, so a freshly read record counts as unmodified;
            // without these two lines a loaded record would look edited.
            rtrn.Dirty = false;
            rtrn.KeyValueChanged = false;
            return rtrn;
        }
    }   
}
