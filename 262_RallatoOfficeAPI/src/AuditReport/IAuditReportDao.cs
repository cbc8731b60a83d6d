/*
 * Declares the data access an audit report needs: connection, server date, date conversion and the
 * external-staff flag.
 */
namespace Rallato.Office.API.AuditReport
{
    using System;
    using Rallato.Persist.Common;

    public interface IAuditReportDao
    {
        bool ShowExternalStaffMembers { get; }
        IConnection Connection { get; }

        DateTime GetServerDate();

        int ConvertToDTXDATE(DateTime date);
    }
}
