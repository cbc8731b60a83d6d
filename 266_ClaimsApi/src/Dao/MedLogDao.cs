/*
 * Holds the CPT code, modifiers, place of service, anesthesia minutes and units for one procedure
 * as fields exposed through read-only properties. Callers must call LoadMedLogDao before reading
 * the properties. Each load first resets every field, then fills them from the first row in
 * admin.medlog that matches the procedure's ID and patient ID. When no row matches, the properties
 * read as empty strings and zeros, not as values left from the previous procedure.
 */
using ClaimsApi.Dao_Interfaces;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dao
{
    public class MedLogDao : IMedLogDao
    {
        /// <summary>
        /// The WHERE clause is added in QueryDatabase. The trailing space keeps the two parts of
        /// the query apart.
        /// </summary>
        private string SQLQuery = "SELECT amacptcode, modifiers1, Modifiers2, Modifiers3, ServicePlace, anestMinutes, NumOfUnits FROM admin.medlog ";
        private string amaCptCode = string.Empty;
        private string modifiers1 = string.Empty;
        private string modifiers2 = string.Empty;
        private string modifiers3 = string.Empty;
        private string servicePlace = string.Empty;
        private short anestMinutes = 0;
        private byte numOfUnits = 0;

        public MedLogDao()
        {
        }

        public void LoadMedLogDao(IClaimProcedureContainer proc, IConnection connection)
        {
            // Clearing first keeps values from an earlier procedure from showing through when this
            // one has no row.
            ClearData();
            FillClassVariables(QueryDatabase(proc, connection));
        }

        private void ClearData()
        {
            amaCptCode = string.Empty;
            modifiers1 = string.Empty;
            modifiers2 = string.Empty;
            modifiers3 = string.Empty;
            servicePlace = string.Empty;
            anestMinutes = 0;
            numOfUnits = 0;
        }

        private List<object> QueryDatabase(IClaimProcedureContainer proc, IConnection connection)
        {
            // Matches on both the procedure's ID and its patient ID.
            string WhereClause = string.Format("WHERE procid = {0} AND patid = {1}", proc.ProcedureId, proc.PatientId);
            return connection.ExecuteSQLQuerySelect(SQLQuery + WhereClause);
        }

        private void FillClassVariables(List<object> results)
        {
            // The null-conditional check makes a null result behave like an empty one, so the
            // fields stay at their cleared defaults.
            if (results?.Count > 0)
            {
                var result = (List<object>)results[0];
                amaCptCode = Convert.ToString(result[0]).Trim();
                modifiers1 = Convert.ToString(result[1]).Trim();
                modifiers2 = Convert.ToString(result[2]).Trim();
                modifiers3 = Convert.ToString(result[3]).Trim();
                servicePlace = Convert.ToString(result[4]).Trim();
                anestMinutes = Convert.ToInt16(result[5]);
                // A unit count outside 0 to 255 makes Convert.ToByte throw an OverflowException.
                numOfUnits = Convert.ToByte(result[6]);
            }
        }

        public string AmaCptCode 
        {
            get
            {
                return amaCptCode;
            }
        }

        public string Modifiers1 
        {
            get
            {
                return modifiers1;
            }
        }

        public string Modifiers2
        {
            get
            {
                return modifiers2;
            }
        }

        public string Modifiers3
        {
            get
            {
                return modifiers3;
            }
        }

        public string ServicePlace
        {
            get
            {
                return servicePlace;
            }
        }

        public short AnestMinutes
        {
            get
            {
                return anestMinutes;
            }
        }

        public byte NumOfUnits
        {
            get
            {
                return numOfUnits;
            }
        }
    }
}
