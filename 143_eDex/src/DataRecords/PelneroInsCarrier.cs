/*
 * Adapts an insurance carrier record into a contact-list entry and also exposes its plan fields:
 * group, local and payor numbers, employer id, renewal month and nine deductible amounts.
 * PopulateInsurance copies these from the record and keeps the record in _carrier. GetCoverageData
 * reads rows from that kept record, GetInsuranceNote queries by DBID, and Employer loads a
 * separate employer entry by EmpID. Load passes this object and an id to
 * PelneroConnection.LoadPelneroDataObj and reports failure as false.
 */
using ValtaNix.Common.Interfaces;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace eDex.DataRecords
{
    /// <summary>
    /// Wraps a Pelnero insurance carrier. Coverage data and the note query depend on state set by
    /// PopulateInsurance.
    /// </summary>
    public sealed class PelneroInsCarrier : IRoloListDisplayable
    {
        public string Name
        {
            get;
            set;
        }



        public List<IPhoneDisplayable> PhoneNumbers
        {
            get;
            set;
        }



        public IAddressDisplayable Address
        {
            get;
            set;
        }



        public IContactCategoryDisplayable CType
        {
            get;
            set;
        }



        public object DBID
        {
            get;
            set;
        }



        public int InsTableID
        {
            get;
            set;
        }
        #region Search Members
        public string SearchNameString
        {
            get;
            set;
        }
        #endregion


        public string GroupNum
        {
            get;
            set;
        }



        public string LocalNum
        {
            get;
            set;
        }



        public string PayorID
        {
            get;
            set;
        }

        /// <summary>
        /// This is true for any non-zero EmpID, including a negative one, whereas Employer loads
        /// only when EmpID is positive.
        /// </summary>
        public bool HasValidEmployer
        {
            get { return (EmpID != 0); }
        }
        public int EmpID
        {
            get;
            set;
        }

        public short RenewMonth
        {
            get;
            set;
        }

        #region Deductibles
        /// <summary>
        /// The deductibles come in three groups (standard, preventive and other), each with
        /// per-patient, per-family and lifetime-per-person amounts. PopulateInsurance casts each to
        /// int; for a decimal or floating source this drops the fraction, e.g. 50.75 becomes 50.
        /// </summary>
        public int stddedpatient
        {
            get;
            set;
        }



        public int stddedfam
        {
            get;
            set;
        }



        public int stddedlifeInd
        {
            get;
            set;
        }



        public int prvdedpatient
        {
            get;
            set;
        }



        public int prvdedfam
        {
            get;
            set;
        }



        public int prvdedlifeInd
        {
            get;
            set;
        }



        public int othdedpatient
        {
            get;
            set;
        }



        public int othdedfam
        {
            get;
            set;
        }



        public int othdedlifeInd
        {
            get;
            set;
        }
        #endregion

        #region Pelnero Object
        /// <summary>
        /// Holds the record PopulateInsurance received. GetCoverageData enumerates its CoverageData
        /// directly rather than any copied property.
        /// </summary>
        private IRallatoInsurance _carrier = null;
        #endregion


        public PelneroInsCarrier()
        {
        }

        public PelneroInsCarrier(IRallatoInsurance rec)
        {
            PopulateInsurance(rec);
        }

        internal void PopulateInsurance(IRallatoInsurance rec)
        {
            this._carrier = rec;

            // DBID holds the carrier id as a boxed value. GetInsuredPatientList later unboxes it
            // with an (int) cast, which requires the boxed value to be an int, and
            // GetInsuranceNote puts its text into the query.
            DBID = _carrier.ID;
            Name = _carrier.Name;
            // A non-blank group is appended to the display name in parentheses with no space, e.g.
            // "Acme" and "G12" give "Acme(G12)". This combined name also feeds the search string.
            if (string.IsNullOrWhiteSpace(_carrier.Group) == false)
                Name += "(" + _carrier.Group + ")";
            Address = new AddressData(_carrier.Address_Line1, _carrier.Address_Line2, _carrier.City, _carrier.State, _carrier.Zip);
            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(_carrier.Phone) == false)
            {
                // The single carrier phone is stored as PhoneType.Home. A non-blank extension is
                // appended as " x" plus the extension, e.g. "555-0100" and "12" give "555-0100
                // x12".
                PhoneData PhNumber = new PhoneData(PhoneType.Home, _carrier.Phone);
                if (string.IsNullOrWhiteSpace(_carrier.PhoneExt) == false)
                    PhNumber.Number += " x" + _carrier.PhoneExt;
                PhoneNumbers.Add(PhNumber);
            }

            GroupNum = _carrier.GroupNum;
            LocalNum = _carrier.LocalNum;
            PayorID = _carrier.PayorID;
            EmpID = _carrier.EmployerID;

            RenewMonth = _carrier.RenewalMonth;
            stddedpatient = (int)_carrier.StandardDeductiblePerPerson;
            stddedlifeInd = (int)_carrier.StandardDeductiblePerPersonLifeTime;
            stddedfam = (int)_carrier.StandardDeductiblePerFamily;

            prvdedfam = (int)_carrier.PreventiveDeductiblePerFamily;
            prvdedpatient = (int)_carrier.PreventiveDeductiblePerPerson;
            prvdedlifeInd = (int)_carrier.PreventiveDeductiblePerPersonLifeTime;

            othdedfam = (int)_carrier.OtherDeductiblePerFamily;
            othdedpatient = (int)_carrier.OtherDeductiblePerPerson;
            othdedlifeInd = (int)_carrier.OtherDeductiblePerPersonLifeTime;

            // The search text is the display name (group included), then the address search
            // string, then each phone's digits, joined with spaces and upper-cased.
            SearchNameString = string.Join(" ", Name, Address.MakeSearchString());
            foreach (PhoneData pd in PhoneNumbers)
            {
                SearchNameString = string.Join(" ", SearchNameString, pd.digits());
            }
            SearchNameString = SearchNameString.ToUpper();
        }

        /// <summary>
        /// Any exception from the loader is caught and logged, and the caller gets false. Employer
        /// here and the patient's insurance getters ignore this result.
        /// </summary>
        public bool Load(int id)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, id);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occured loading insurance carrier with id: " + id.ToString() + ": " + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets the list of PATIENTS that are insured under this carrier.
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public List<IRoloListDisplayable> GetInsuredPatientList(ContactCategory cat)
        {
            List<IRoloListDisplayable> list = new List<IRoloListDisplayable>();

            // An instance never populated or loaded has a null DBID and gets the empty list.
            // Otherwise the list comes straight from PelneroConnection, and the cat argument is
            // not applied to it.
            if (DBID == null)
                return list;

            return PelneroConnection.GetInsuredPatientList((int)DBID);
        }

        public DataTable GetCoverageData()
        {
            // Builds four columns: three text columns for the procedure range and description,
            // plus an int coverage percent. It then adds one row per coverage entry of the kept
            // record, in enumeration order.
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Beginning Proc", typeof(string)));
            table.Columns.Add(new DataColumn("Ending Proc", typeof(string)));
            table.Columns.Add(new DataColumn("Description", typeof(string)));
            table.Columns.Add(new DataColumn("Cov%", typeof(int)));

            foreach (IRallatoCovTableData covdata in _carrier.CoverageData)
            {
                DataRow newRow = table.NewRow();
                newRow[0] = covdata.BeginingProc;
                newRow[1] = covdata.EndingProc;
                newRow[2] = covdata.Name;
                newRow[3] = covdata.PercentCov;
                table.Rows.Add(newRow);
            }
            return table;
        }

        public string GetInsuranceNote()
        {
            // The dictionary is pre-keyed with note_text and passed by ref to
            // ExecuteSingleResultQuery. When that call returns true, the value under the key is
            // returned as text; otherwise the method returns an empty string.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["note_text"] = null;
            string sqlquery = "select note_text from admin.v_insurance_plan_notes where carrier_id = " + DBID.ToString();
            if (PelneroConnection.ExecuteSingleResultQuery(sqlquery, ref dict))
                return dict["note_text"].ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Always returns an object. When EmpID is not positive, the employer is left empty rather
        /// than null, unlike PelneroPatient.Employer.
        /// </summary>
        public PelneroEmployer Employer()
        {
            // The Load result is not checked, so a failed load still returns this instance, with
            // nothing beyond the console message to tell the caller.
            PelneroEmployer emp = new PelneroEmployer();
            if (EmpID > 0)
                emp.Load(EmpID);

            return emp;
        }
    }
}
