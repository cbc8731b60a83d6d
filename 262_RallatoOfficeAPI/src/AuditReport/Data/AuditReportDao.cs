/*
 * Gives the audit report screens a database connection opened when the object is built, the
 * server's current time, and a conversion from DateTime to the Rallato integer date. It also reads
 * a flag from the FEATURES settings that says whether external staff should be listed.
 */
namespace Rallato.Office.API.AuditReport.Data
{
    using System;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.PORep;
    using Rallato.Shared.Nondb;

    public class AuditReportDao :
        IAuditReportDao
    {
        private readonly IConnection _connection;

        public AuditReportDao()
        {
            this._connection = Manager.GetNewConnection();
        }

        public bool ShowExternalStaffMembers
        {
            get
            {
                // Only a stored value of exactly 1 turns the flag on; a missing entry falls back
                // to 0 and so reads as false.
                if (RegFuncs.ReadInfInt("FEATURES", "ExternalUserEnabled", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public IConnection Connection
        {
            get { return this._connection; }            
        }

        public int ConvertToDTXDATE(DateTime date)
        {
            return RALLATODateConverter.ToRallatoDate(date);
        }

        public DateTime GetServerDate()
        {
            return this._connection.GetServerTime();
        }
    }
}
