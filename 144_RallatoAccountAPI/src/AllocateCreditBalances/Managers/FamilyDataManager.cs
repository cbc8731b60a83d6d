using System.Collections.Generic;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.Persist;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    /// <summary>
    /// Loads the family records of a patient and finds family members by patient id or display name.
    /// </summary>
    public class FamilyDataManager
	{
		private EntityCollection<SelectPatientRecord> _familyRecords = EntityCollection<SelectPatientRecord>.EmptyCollection();

		public FamilyDataManager(int patId)
		{
			this.FillFamilyRecords(patId);
		}

		/// <summary>
		///  This method determines if we are looking at a guarantor and, if so, displays all his dependents.  If the
		///  selected patient is not a guarantor, then only the family that the patient belongs to is displayed.
		/// </summary>
		/// <param name="patId">The patId that we wish to fill the records for</param>
		private void FillFamilyRecords(int patId)
		{
			var patRecordToBeSelected = SelectPatientRecord.LoadByPatientId(patId);
			if (patRecordToBeSelected.Count > 0)
			{
				// Loading by the patient's guarantor gives the whole family even when the given
				// patient is a dependant.
				var guarantorId = patRecordToBeSelected[0].GuarantorId;
				this._familyRecords = SelectPatientRecord.LoadByFamily(guarantorId);
			}
		}

		/// <summary>
		/// This method retrieves the family member names and puts them into an array
		/// </summary>
		/// <returns>string array of family member names</returns>
		public List<string> GetFamilyMembers()
		{
			List<string> members = new List<string>();
			foreach (var familyMember in this._familyRecords)
			{
			    members.Add(this.CreateFamilyMemberString(familyMember));
			}
			return members;
		}

		/// <summary>
		/// This method creates a formatted string for each family member
		/// </summary>
		/// <param name="familyMember">The Family memebr record</param>
		/// <returns>Formatted string of a family member</returns>
		public string CreateFamilyMemberString(SelectPatientRecord familyMember)
		{
			string headOfHousehold = string.Empty;
			if (familyMember.IsHeadOfHouse)
				headOfHousehold = "* ";

			string preferredNameString = string.Empty;
			if (familyMember.PreferredName.Length > 0)
			{
				preferredNameString = string.Concat("(", familyMember.PreferredName, ")");
			}

			string chartNumber = string.Empty;
			if (familyMember.ChartNumber.Length > 0)
			{
				chartNumber = string.Concat("[", familyMember.ChartNumber, "]");
			}
			// The output must stay the same as what GetPatRecordByNameString expects, since name
			// lookup compares against this exact string.
			return string.Format("{0}, {1} {2}{3}{4}", familyMember.LastName, familyMember.FirstName, headOfHousehold, preferredNameString, chartNumber);
		}

		/// <summary>
		/// Retrieves the chart number that is associated with a patId
		/// </summary>
		/// <param name="patId">patId which we wish to retrieve chart number for</param>
		/// <returns>chart number that the patId is using</returns>
		public string GetChartNumber(int patId)
		{
			string retVal = string.Empty;
			// No break, so if an id occurs twice the last record's chart number wins; an unknown
			// id gives an empty string.
			for (int i = 0; i < this._familyRecords.Count; i++)
			{
				if (this._familyRecords[i].PatientId == patId)
				{
					retVal = this._familyRecords[i].ChartNumber;
				}
			}

			return retVal;
		}

		/// <summary>
		/// finds and returns a SelectPatientRecord object with the given patId
		/// </summary>
		/// <param name="patId">The requested patid.</param>
		public SelectPatientRecord GetPatRecordByPatId(int patId)
		{
			SelectPatientRecord retPatRecord = null;

			foreach (SelectPatientRecord patRecord in this._familyRecords)
            {
                if (patRecord.PatientId == patId)
    			{
    				retPatRecord = patRecord;
    				break;
    			}
            }

			return retPatRecord;
		}

		/// <summary>
		/// finds and returns a SelectPatientRecord object using the string for name given
		/// </summary>
		/// <param name="nameString">The string used to find the patRecord</param>
		public SelectPatientRecord GetPatRecordByNameString(string nameString)
		{
			SelectPatientRecord retPatRecord = null;

			foreach (SelectPatientRecord patRecord in this._familyRecords)
            {
                if (IsNameOfPatient(nameString, patRecord))
				{
					retPatRecord = patRecord;
					break;
				}
            }

			return retPatRecord;
		}

		/// <summary>
		/// Returns bool indicating whether or not the nameString given is the name of the record given
		/// </summary>
		/// <param name="nameString">name string to check</param>
		/// <param name="patRecord">record to check</param>
		/// <returns>true if match, false otherwise</returns>
		private bool IsNameOfPatient(string nameString, SelectPatientRecord patRecord)
		{
			bool retVal = false;
			string famMemberString = this.CreateFamilyMemberString(patRecord);
			// Ordinal, case-sensitive-by-culture comparison; any difference in spacing or marks
			// fails the match.
			if (string.Compare(nameString, famMemberString) == 0)
			{
				retVal = true;
			}

			return retVal;
		}
	}
}
