using DrataLin.Interfaces;
using System;
using System.Text.RegularExpressions;

namespace DrataLin.Business_Logic.Patient_Info_Validators
{
    public class BridgeIDValidator : ICommand<int>
    {
        public String BridgeID { get; set; }

        public int Execute()
        {
            // Check if it's null or empty

            if (string.IsNullOrEmpty(BridgeID))
            {
                return -3;
            }

            // Check if it contains any characters outside the scope of A-Z (lower and upper cases), 0-9, hyphen, underscore and space
            Boolean isContainsSymbols = Regex.IsMatch(BridgeID, "[^a-zA-Z0-9-_ ]");

            if (isContainsSymbols)
            {
                return -2;
            }

            // Check its length
            if (BridgeID.Length > 450)
            {
                return -3;
            }

            return 1;
        }
    }
}
