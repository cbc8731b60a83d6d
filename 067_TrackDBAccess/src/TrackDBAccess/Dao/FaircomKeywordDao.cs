using Rallato.Persist.Common;
using System.Collections.Generic;
using TrackDBAccess.Interfaces;

namespace TrackDBAccess.Dao
{
    public class FaircomKeywordDao : IFaircomKeywordDao
    {
        /// <summary>
        /// Keywords are user stored procedures, functions and non-system tables, uppercased to
        /// match uppercased statements.
        /// </summary>
        public List<string> LoadKeyWords(IConnection connection)
        {
            var returnValue = new List<string>();

            // get keyword list from Faircom
            var keywords = (List<object>)connection.ExecuteSQLQuerySelect("SELECT UCASE(proc_name) AS keyword FROM admin.sysprocedures WHERE proc_type = 'stored' OR proc_type = 'udf' UNION ALL " +
                                                            "SELECT UCASE(tbl) AS keyword FROM admin.systables WHERE tbltype <> 'S' ORDER BY KEYWORD", null);

            keywords.ForEach( r => { 
                // append . to keywords so as not to accidentally parse statement "X" as keyword "x" if "x" is a valid keyword
                // note: prefix match may have issues for some statements
                returnValue.Add("."+r.ToString());
            });

            return returnValue;
        }
    }
}
