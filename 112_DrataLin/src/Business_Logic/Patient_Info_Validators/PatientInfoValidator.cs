/*
 * Checks a patient's bridge ID, names and birth date in a fixed order and returns at the first
 * failure: 1 when all pass, -3 for a missing, over-long or unparseable value, -2 for a disallowed
 * character. The bridge ID is checked by BridgeIDValidator, and its code is passed back unchanged.
 * ValidateExistingBridgeID is separate from Execute and counts the Patients rows that have the
 * same bridge ID.
 */
using System;
using System.Text.RegularExpressions;
using DrataLin.DataAccess;
using System.Data;
using DrataLin.InformationObjects;
using DrataLin.Interfaces;

namespace DrataLin.Business_Logic.Patient_Info_Validators
{
    public class PatientInfoValidator : ICommand<int>
    {
        public String BridgeID { get; set; }

        public String NameFirst { get; set; }

        public String NameLast { get; set; }

        public String NameMiddle { get; set; }

        public String DateBirth { get; set; }
        public int Execute()
        {
            int BridgeIDValidationResult = new BridgeIDValidator
            {
                BridgeID = BridgeID
            }.Execute();

            // Not valid
            if (BridgeIDValidationResult != 1)
            {
                // Returns BridgeIDValidator's own code, -3 or -2, so callers see the same codes
                // for the ID as for the other fields.
                return BridgeIDValidationResult;
            }

            if (!ValidateName(NameFirst) || !ValidateName(NameLast))
            {
                return -3;
            }

            // Runs after the name check has ruled out null names, since Regex.IsMatch throws on a
            // null input.
            Boolean isContainsSymbolsFirstName = Regex.IsMatch(NameFirst, "[^a-zA-Z0-9-_ ]");
            Boolean isContainsSymbolsLastName = Regex.IsMatch(NameLast, "[^a-zA-Z0-9-_ ]");

            if (isContainsSymbolsFirstName || isContainsSymbolsLastName)
            {
                return -2;
            }

            // NameMiddle is allowed to be null.
            if (NameMiddle != null)
            {
                // Check the length
                if (NameMiddle.Length > 450)
                {
                    return -3;
                }

                Boolean isContainsSymbolsMiddleName = Regex.IsMatch(NameMiddle, "[^a-zA-Z0-9-_ ]");

                if (isContainsSymbolsMiddleName)
                {
                    return -2;
                }
            }

            // DateBirth is allowed to be null
            if (DateBirth != null)
            {
                DateTime dateResult;

                // Parsing follows the current culture's date formats; any text it cannot read as a
                // date fails with -3.
                if (!DateTime.TryParse(DateBirth, out dateResult))
                {
                    return -3;
                }
            }
            
            return 1;
        }

        /// <summary>
        /// Rejects null, empty and over-long names; a 450-character name passes and a 451-character
        /// name fails.
        /// </summary>
        private Boolean ValidateName(String Name)
        {
            if (string.IsNullOrEmpty(Name))
            {
                return false;
            }
            
            // 1 and 450 are constants
            if (Name.Length < 1 || Name.Length > 450)
            {
                return false;
            }
            
            return true;
        }

        public Int32 ValidateExistingBridgeID()
        {
            const String CommandText = "SELECT COUNT(*) as BridgeIDCount from Patients WHERE BridgeId=@bridgeId";

            Int32 Result = -1;

            using (var dataAdapter = DataAccessLayer.GetDbDataAdapter(CommandText))
            using (var dataSet = new DataSet())
            {
                DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "bridgeId", BridgeID);
                
                dataAdapter.Fill(dataSet);
                
                // COUNT(*) yields one row, so the result is the number of matching patients; -1
                // remains only when no row comes back.
                if (dataSet.Tables[0].Rows.Count != 0)
                {
                    Result = Convert.ToInt32(dataSet.Tables[0].Rows[0][0]);
                }
            }

            return Result;
        }
    }
}
