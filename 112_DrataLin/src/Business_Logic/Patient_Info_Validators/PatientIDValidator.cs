/*
 * Accepts a patient ID only when it is non-empty text that parses as a float between 0 and
 * int.MaxValue inclusive; any other input yields false.
 */
using System;
using DrataLin.DataAccess;
using DrataLin.Interfaces;

namespace DrataLin.Business_Logic.Patient_Info_Validators
{
    public class PatientIDValidator : ICommand<Boolean>
    {
        public String PatientID { get; set; }

        public Boolean Execute()
        {
            if (string.IsNullOrEmpty(PatientID))
            {
                return false;
            }

            float externalIDValue;

            if (!float.TryParse(PatientID, out externalIDValue))
            {
                return false;
            }

            // Negative values and values above int.MaxValue fail, so "-1" returns false and "42"
            // returns true.
            if (externalIDValue < 0 || externalIDValue > int.MaxValue)
            {
                return false;
            }
            
            return true;
        }
    }
}
