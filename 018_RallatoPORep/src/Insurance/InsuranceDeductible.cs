/*
 * Maps one deductible or maximum row of the v_deductibles view to an object that also serves as
 * IInsuranceDedMax for the owed calculations. Objects come from the static loaders, which query
 * the view by patient, carrier, insured or network, or from two constructors. The legacy
 * constructor builds a row from a carrier record plus optional insured and patient records. The
 * other builds one from a custom definition and the amount rows picked by year and network flag.
 * Every amount and met setter stores zero in place of a negative value, so the later subtractions
 * never start from a negative met total.
 */
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.PORep.Insurance
{
    // The carrier record of the estimates, which holds the maximums and deductibles read here.
    using InsCarrierRecord = Rallato.PORep.Misc.Guestimate.InsCarrierRecord;

    /// <summary>
    /// The three DefineFilter names are the keys the filter loaders pass to LoadByFilter, and each
    /// binds one parameter into its where clause.
    /// </summary>
    [TableMapping("v_deductibles")]
    [DefineFilter("PatId", " patid = ?", "@patid")]
    [DefineFilter("CarrierId", " planid = ?", "@carrierid")]
    [DefineFilter("InsuredId", " insuredid = ?", "@insuredid")]
    [IgnoreAutoTimestamp()]
    public class InsuranceDeductible : Persistent, IInsuranceDedMax
    {
        /// <summary>
        /// These constants must match the first argument of the DefineFilter attributes above;
        /// changing one without the other leaves LoadByFilter asking for a filter name the class
        /// does not define.
        /// </summary>
        public const string PATID_FILTER = "PatId";
        public const string CARRIERID_FILTER = "CarrierId";
        public const string INSUREDID_FILTER = "InsuredId";

        [ColumnMapping("Dedmaxdefid")]
        public int Dedmaxdefid { get; set; }

        [ColumnMapping("Planid")]
        public int Planid { get; set; }

        [ColumnMapping("Insuredid")]
        public int InsuredId { get; set; }

        [ColumnMapping("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Backing field for the individual annual amount; the setter stores zero for any negative
        /// value, so assigning -25 reads back as 0, and the other amount and met setters below
        /// follow the same rule.
        /// </summary>
        private decimal indvAmout;
        [ColumnMapping("Indvannualamount")]
        public decimal Indvannualamount
        {
            get
            {
                return indvAmout;
            }
            set
            {
                indvAmout = value;
                if (indvAmout < 0)
                {
                    indvAmout = 0;
                }
            }
        }

        private decimal indLifeAmount;
        [ColumnMapping("Indivlifetimeamount")]
        public decimal Indivlifetimeamount
        {
            get { return indLifeAmount; }
            set { indLifeAmount = value;
            if (indLifeAmount < 0)
            {
                indLifeAmount = 0;
            }
            }
        }

        private decimal famAnnualAmount;
        [ColumnMapping("Familyannualamount")]
        public decimal Familyannualamount
        {
            get { return famAnnualAmount; }
            set { famAnnualAmount = value;
            if (famAnnualAmount < 0)
            {
                famAnnualAmount = 0;
            }
            }
        }

        /// <summary>
        /// Read-only: in this class only the legacy constructor fills it, by writing the backing
        /// field directly, and the custom constructor leaves it at zero.
        /// </summary>
        private decimal famAnnualMet = 0;
        [ColumnMapping(@"FamilyAnnualMet")]
        public decimal FamilyAnnualMet => famAnnualMet;

        private decimal indvMet = 0;
        [ColumnMapping("Indivannualmet")]
        public decimal Indivannualmet
        {
            get { return indvMet; }
            set { indvMet = value;
                if (indvMet < 0)
                {
                    indvMet = 0;
                }
            }
        }

        private decimal indvLifeMet = 0;
        [ColumnMapping("Indivlifetimemet")]
        public decimal Indivlifetimemet
        {
            get { return indvLifeMet; }
            set { indvLifeMet = value;
                if (indvLifeMet < 0)
                {
                    indvLifeMet = 0;
                }
            }
        }

        /// <summary>
        /// Estimated family met total that GetBenefitOwed subtracts from the family limit, and that
        /// UpdateOwed raises for every record sharing this record's definition id, insured id and
        /// year flag.
        /// </summary>
        private decimal famAnualMet = 0;
        [ColumnMapping("FamilyAnnualmet")]
        public decimal EstFamilyAnnualmet //ESTIMATED
        {
            get { return famAnualMet; }
            set { famAnualMet = value;
                if (famAnualMet < 0)
                {
                    famAnualMet = 0;
                }
            }
        }

        [ColumnMapping("Islegacy")]
        public Boolean Islegacy { get; set; }

        [ColumnMapping("Iscurrentyear")]
        public EInsYearFlag YearFlag { get; set; }

        [ColumnMapping("Patid")]
        public int Patid { get; set; }

        /// <summary>
        /// do NOT use for global history, falls back on an OON value
        /// </summary>
        [ColumnMapping("Outofnetworkflag")]
        public EInsOutOfNetworkFlag OutOfNetworkFlag { get; set; }

        public InsuranceDeductible()
        {
        }

        /// <summary>
        /// Legacy constructor, uses defaults to pick carrier data
        /// </summary>
        /// <param name="carrier"></param>
        /// <param name="dedType"></param>
        /// <param name="insured"></param>
        /// <param name="patient"></param>
        /// <param name="position"></param>
        /// <param name="OONFlag"></param>
        /// <param name="yearFlag">the current year means calling a computed variable</param>
        public InsuranceDeductible(InsCarrierRecord carrier, EDeductibleType dedType, InsuredRecord insured = null, PatRecord patient = null, EInsurancePosition position = EInsurancePosition.Primary
            , EInsOutOfNetworkFlag OONFlag = EInsOutOfNetworkFlag.False, EInsYearFlag yearFlag = EInsYearFlag.CurrentYear)
        {
            // The definition id is the deductible type's enum value plus one, so a type with value
            // 0 gets Dedmaxdefid 1.
            this.Islegacy = true;
            this.Dedmaxdefid = ((int)dedType) + 1;
            this.YearFlag = yearFlag;
            this.OutOfNetworkFlag = OONFlag;
            this.Planid = carrier?.CarrierId ?? 0;
            this.Patid = patient?.PatId ?? 0;
            // The insured id is the one the patient holds at the given coverage position, which
            // defaults to primary; with no patient it is 0.
            this.InsuredId = patient?.GetInsuredIdAtPos(position) ?? 0;
            this.Description = dedType.ToString();
            this.Indvannualamount = carrier.GetIndividualDeductible(dedType);
            this.Familyannualamount = carrier.GetFamilyDeductible(dedType);
            this.Indivlifetimeamount = carrier.GetLifetimeDeductible(dedType);
            // Family met comes from the insured record and is stored twice, into the estimated
            // property and into the FamilyAnnualMet backing field; individual met comes from the
            // patient at the given position, and lifetime met is read with the LifeTime flag
            // whatever yearFlag says.
            this.EstFamilyAnnualmet = insured?.GetDeductibleMet(dedType, yearFlag) ?? decimal.Zero;
            this.famAnnualMet = insured?.GetDeductibleMet(dedType, yearFlag) ?? decimal.Zero;
            this.Indivannualmet = patient?.GetDeductibleMet(dedType, position, yearFlag) ?? decimal.Zero;
            this.Indivlifetimemet = patient?.GetDeductibleMet(dedType, position, EInsYearFlag.LifeTime) ?? decimal.Zero;
        }

        /// <summary>
        /// Builds a non-legacy row: the insurance row supplies the carrier amounts and is the first
        /// matching both yearFlag and OONFlag, falling back to the in-network row for that year, so
        /// an out-of-network request with only in-network amounts uses those; with no insurance
        /// row, Planid and all three amounts stay zero.
        /// </summary>
        public InsuranceDeductible(InsCustDedMaxRec customDeductible, List<InsPlanCustomDedMaxAmountsRecord> deductibleDefinitions,
            EInsYearFlag yearFlag, EInsOutOfNetworkFlag OONFlag)
        {
            //find max or deductible, which may be null
            var insuranceTotals = deductibleDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Insurance
                 && rec.YearFlag == yearFlag && rec.OutOfNetworkFlag == OONFlag) ?? deductibleDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Insurance
                 && rec.YearFlag == yearFlag && rec.OutOfNetworkFlag == EInsOutOfNetworkFlag.False);
            this.Islegacy = false;
            // Here the definition id is the custom definition's description id, not a value
            // derived from an enum.
            this.Dedmaxdefid = customDeductible?.DescriptionId ?? 0;
            this.YearFlag = yearFlag;
            this.OutOfNetworkFlag = OONFlag;
            this.Planid = insuranceTotals?.Planid ?? 0;
            this.Description = customDeductible.Description;
            this.Indvannualamount = insuranceTotals?.IndvAnnualAmount ?? decimal.Zero;
            this.Familyannualamount = insuranceTotals?.FamilyAnnualAmount ?? decimal.Zero;
            this.Indivlifetimeamount = insuranceTotals?.IndvLifetimeAmount ?? decimal.Zero;
            // A missing patient row falls back to an empty record and a missing family row stays
            // null, so the met values default instead of failing.
            var family = deductibleDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Family
                 && rec.YearFlag == yearFlag);
            // The family row and this patient row are each matched on year only, not on the
            // network flag, so the first row for the year is taken whichever network it carries.
            var patient = deductibleDefinitions.FirstOrDefault(rec => rec.EntityFlag == EEntityFlag.Patient
                 && rec.YearFlag == yearFlag) ?? new InsPlanCustomDedMaxAmountsRecord();
            // The insured id prefers the family row and falls back to the patient row.
            this.InsuredId = family?.InsuredId ?? patient?.InsuredId ?? 0;
            this.Patid = patient?.PatientId ?? 0;
            // The met values are read from the amount fields of the family and patient rows, so
            // those rows supply totals already met rather than limits.
            this.EstFamilyAnnualmet = family?.FamilyAnnualAmount ?? decimal.Zero;
            this.Indivannualmet = patient?.IndvAnnualAmount ?? decimal.Zero;
            this.Indivlifetimemet = patient?.IndvLifetimeAmount ?? decimal.Zero;
        }

        /// <summary>
        /// Selects the rows that match patient, insured, carrier and network together, with the
        /// network flag written into the query as 1 or 0.
        /// </summary>
        public static List<InsuranceDeductible> LoadDeductiblesByPatForCarrier(int patid, int insuredid, int carrierid, Boolean isOutOfNetwork, IConnection con)
        {
            string select = $"SELECT * FROM admin.v_deductibles WHERE patid = {patid} and insuredid = {insuredid} and planid = {carrierid} and outofnetworkflag = {(isOutOfNetwork ? 1 : 0)} ";
            return EntityCollection<InsuranceDeductible>.LoadBySqlStatement(con, select).ToList();
        }

        /// <summary>
        /// Selects the carrier's own rows, those with patient and insured both 0, for one network.
        /// </summary>
        public static List<InsuranceDeductible> LoadDeductiblesByCarrierNoPat(int carrierId, Boolean isOutOfNetwork, IConnection con)
        {
            string SQL = "SELECT * FROM admin.v_deductibles " +
                $"WHERE planid = {carrierId} AND patid = 0 AND insuredid = 0 AND outofnetworkflag = {(isOutOfNetwork ? 1 : 0)}";

            return EntityCollection<InsuranceDeductible>.LoadBySqlStatement(con, SQL).ToList();
        }

        /// <summary>
        /// This loader and the next two go through the named filters, each matching a single column
        /// with no network condition, so both in- and out-of-network rows come back.
        /// </summary>
        public static List<InsuranceDeductible> LoadDeductiblesByPatId(int patid, IConnection con)
        {
            return EntityCollection<InsuranceDeductible>.LoadByFilter(con, PATID_FILTER, patid).ToList();
        }

        public static List<InsuranceDeductible> LoadDeductiblesByCarrierId(int carrierid, IConnection con)
        {
            return EntityCollection<InsuranceDeductible>.LoadByFilter(con, CARRIERID_FILTER, carrierid).ToList();
        }

        public static List<InsuranceDeductible> LoadDeductiblesByInsuredId(int insuredid, IConnection con)
        {
            return EntityCollection<InsuranceDeductible>.LoadByFilter(con, INSUREDID_FILTER, insuredid).ToList();
        }

        /// <summary>
        /// Loads every row of the view and, unlike the other loaders, takes no connection.
        /// </summary>
        public static List<InsuranceDeductible> LoadAll()
        {
            return EntityCollection<InsuranceDeductible>.LoadAll().ToList();
        }
    }
}
