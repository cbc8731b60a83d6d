/*
 * Stores and reads the application's operating mode as one integer-valued property in the shared
 * property table. It uses explicit interface members, so callers can reach it only through
 * ILocalPropertyDAL.
 */
using System;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    public class LocalPropertyDAL : TableDAL, ILocalPropertyDAL
    {
        const string OperatingModeKey = "operating_mode";
        //-------------------------------------------------------------
        OperatingMode ILocalPropertyDAL.GetOperatingMode()
        {
            // This default is returned when the property is missing, empty or whitespace.
            OperatingMode returnValue = OperatingMode.ePrescribe;

            var result = GetPropertyValue(OperatingModeKey);

            if (!string.IsNullOrWhiteSpace(result))
            {
                // Non-numeric text makes Convert.ToInt32 throw. A number that is not a defined
                // OperatingMode value is cast through as it is.
                returnValue = (OperatingMode)Convert.ToInt32(result);
            }

            return returnValue;
        }
        //-------------------------------------------------------------
        bool ILocalPropertyDAL.SaveOperatingMode(OperatingMode newOpMode)
        {
            // The mode is stored as its integer text, so GetOperatingMode can parse it back.
            string opModeValue = Convert.ToInt32(newOpMode).ToString();
            bool result = SetPropertyValue(OperatingModeKey, opModeValue);

            return result;
        }
        //-------------------------------------------------------------
    }
}
