/*
 * Answers ledger questions for a guarantor or patient by running count queries against
 * admin.FullProcLog, admin.Claim and admin.Insured and turning non-zero counts into
 * EPendingLedgerItems flags or a bool. Each public method has an overload without a connection
 * that passes null. When the connection is null, the worker opens its own through a new Manager
 * and disposes it at the end; a connection supplied by the caller is left open. Results from
 * several queries are combined with bitwise OR, so one call can report procedures and payments
 * together.
 */
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common;
using Rallato.Common.Patient;

namespace Rallato.PORep.FamilyFile
{
    public static class FamilyEdit
    {
        public static EPendingLedgerItems PendingGuarLedgerItems(EPatientEditFlavor editFlavor, int guarId)
        {
            return PendingGuarLedgerItems(editFlavor, guarId, null);
        }

        /// <summary>
        /// Starts with no flags set. Request rows for the guarantor set PendingLedgerProcedures,
        /// and Diag rows outside the FullLog class set PendingLedgerPayment. For the PaymentManager
        /// and ChattyCathy flavors, rows in any of the four claim statuses also set
        /// PendingLedgerPayment. Example: one Request row and one ClaimSent row under
        /// PaymentManager give PendingLedgerProcedures | PendingLedgerPayment; the same rows under
        /// another flavor give only PendingLedgerProcedures.
        /// </summary>
        public static EPendingLedgerItems PendingGuarLedgerItems(EPatientEditFlavor editFlavor, int guarId, Persist.Core.Connection con)
        {
            // disposeConnection records whether this method created the connection, so only a
            // connection it opened is disposed at the end.
            bool disposeConnection = false;
            if (con == null)
            {
                Persist.Core.Manager manager = new Persist.Core.Manager();
                con = manager.CreateConnection();
                disposeConnection = true;
            }
            EPendingLedgerItems returnValue = 0;

            // Ids and status codes are integers converted to text and concatenated into the SQL;
            // no parameters are bound.
            string sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE guarId = " + guarId.ToString() +
                " AND ChartStatus = " + ((int)PORecordStatus.Request).ToString();
            // Plain assignment works here because returnValue is still 0; every later check uses
            // OR so that earlier flags are kept.
            if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
            {
                returnValue = EPendingLedgerItems.PendingLedgerProcedures;
            }
            sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
            "WHERE guarId = " + guarId.ToString() +
            " AND ChartStatus = " + ((int)PORecordStatus.Diag).ToString() +
            " AND procLogClass <> " + ((int)ProcLogClass.FullLog).ToString();
            if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
            {
                returnValue |= EPendingLedgerItems.PendingLedgerPayment;
            }
            if (editFlavor == EPatientEditFlavor.PaymentManager || editFlavor == EPatientEditFlavor.ChattyCathy)
            {
                sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE guarId = " + guarId.ToString() +
                " AND ChartStatus in (" +
                ((int)PORecordStatus.ClaimSent).ToString() + ", " +
                ((int)PORecordStatus.ClaimFiled).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete2).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete1).ToString() + ")";
                if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
                {
                    returnValue |= EPendingLedgerItems.PendingLedgerPayment;
                }
            }
            if (disposeConnection)
            {
                con.Dispose();
            }
            return returnValue;
        }

        public static EPendingLedgerItems PendingPatLedgerItems(EPatientEditFlavor editFlavor, int patId, int guarId)
        {
            return PendingPatLedgerItems(editFlavor, patId, guarId, null);
        }

        /// <summary>
        /// Follows the same scheme as PendingGuarLedgerItems but is keyed by patient instead of
        /// guarantor. It adds one Diag check on the guarantor's rows and, for the payment flavors,
        /// two claim-status checks on the patient's rows.
        /// </summary>
        public static EPendingLedgerItems PendingPatLedgerItems(EPatientEditFlavor editFlavor, int patId, int guarId, Persist.Core.Connection con)
        {
            bool disposeConnection = false;
            if (con == null)
            {
                Persist.Core.Manager manager = new Persist.Core.Manager();
                con = manager.CreateConnection();
                disposeConnection = true;
            }
            EPendingLedgerItems returnValue = 0;

            string sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE patId = " + patId.ToString() +
                " AND ChartStatus = " + ((int)PORecordStatus.Request).ToString();
            if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
            {
                returnValue = EPendingLedgerItems.PendingLedgerProcedures;
            }
            sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
            "WHERE patId = " + patId.ToString() +
            " AND ChartStatus = " + ((int)PORecordStatus.Diag).ToString() +
            " AND procLogClass <> " + ((int)ProcLogClass.FullLog).ToString();
            if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
            {
                returnValue |= EPendingLedgerItems.PendingLedgerPayment;
            }
            // This block runs only when flag 4 is not already set. Its result is ORed in, so
            // flag 1 is kept when it matches.
            if (((int)returnValue & 4) != 4)
            {
                // Filters on guarId and on procCodeId equal to the patient id, and counts Diag
                // rows outside the FullLog class.
                sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE guarId = " + guarId.ToString() +
                " AND procCodeId = " + patId.ToString() +
                " AND ChartStatus = " + ((int)PORecordStatus.Diag).ToString() +
                " AND procLogClass <> " + ((int)ProcLogClass.FullLog).ToString();
                if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
                {
                    returnValue |= EPendingLedgerItems.PendingLedgerPayment;
                }
            }
            // Both queries in this block set the same flag; the second also counts ClaimSent rows.
            if (editFlavor == EPatientEditFlavor.PaymentManager || editFlavor == EPatientEditFlavor.ChattyCathy)
            {
                sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE patid = " + patId.ToString() +
                " AND ChartStatus in (" +
                ((int)PORecordStatus.ClaimFiled).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete2).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete1).ToString() + ")";
                if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
                {
                    returnValue |= EPendingLedgerItems.PendingLedgerPayment;
                }
                sqlQuery = "SELECT count(*) FROM admin.FullProcLog " +
                "WHERE patid = " + patId.ToString() +
                " AND ChartStatus in (" +
                ((int)PORecordStatus.ClaimSent).ToString() + ", " +
                ((int)PORecordStatus.ClaimFiled).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete2).ToString() + ", " +
                ((int)PORecordStatus.ClaimIncomplete1).ToString() + ")";
                if ((int)con.ExecuteSQLScalarQuery(sqlQuery) > 0)
                {
                    returnValue |= EPendingLedgerItems.PendingLedgerPayment;
                }
            }
            if (disposeConnection)
            {
                con.Dispose();
            }
            return returnValue;
        }

        public static EPendingLedgerItems HasUnPaidClaim(EPatientEditFlavor editFlavor, int patId)
        {
            return HasUnPaidClaim(editFlavor, patId, null);
        }

        /// <summary>
        /// Loads the patient to find its guarantor, then counts that guarantor's claims whose
        /// status is not Registered and where the patient is either the claim's patient or its
        /// insured party. Any such claim yields PendingLedgerClaims; otherwise the result is 0.
        /// </summary>
        public static EPendingLedgerItems HasUnPaidClaim(EPatientEditFlavor editFlavor, int patId, Persist.Core.Connection con)
        {
            bool disposeConnection = false;
            if (con == null)
            {
                Persist.Core.Manager manager = new Persist.Core.Manager();
                con = manager.CreateConnection();
                disposeConnection = true;
            }
            // PatientRecord is loaded on the same connection, so a caller's connection serves both
            // the load and the count.
            PatientRecord editPatientRec = new PatientRecord(patId, con);
            string sqlQuery = "SELECT count(*) FROM admin.Claim " +
                            "WHERE GuarId = " + editPatientRec.GuarantorId.ToString() +
                            " AND Status <> " + (short)eClmStatus.Registered +
                            " AND ( patId = " + patId.ToString() + " OR insPartyId = " + patId.ToString() + ")";
            EPendingLedgerItems returnValue = 0;
            if ((int)(con.ExecuteSQLScalarQuery(sqlQuery)) > 0)
            {
                returnValue = EPendingLedgerItems.PendingLedgerClaims;
            }
            if (disposeConnection)
            {
                con.Dispose();
            }
            return returnValue;
        }

        /// <summary>
        /// Builds an IN clause with a leading space from the ids. Example: [3, 5, 9] gives " IN(3,
        /// 5, 9)". An empty list would give " IN()", which HasInsurance avoids by checking the
        /// count first.
        /// </summary>
        public static string CreateInString(List<int> insuredIds)
        {
            return " IN(" + string.Join(", ", insuredIds) + ")";
        }

        public static bool HasInsurance(List<int> insuredIds)
        {
            return HasInsurance(insuredIds, null);
        }

        /// <summary>
        /// Returns true when at least one admin.Insured row has an insuredId in the list. A null or
        /// empty list returns false without opening a connection.
        /// </summary>
        public static bool HasInsurance(List<int> insuredIds, Persist.Core.Connection con)
        {
            bool rtn = false;
            bool disposeConnection = false;
            if (insuredIds != null && insuredIds.Count > 0)
            {
                if (con == null)
                {
                    Persist.Core.Manager manager = new Persist.Core.Manager();
                    con = manager.CreateConnection();
                    disposeConnection = true;

                }
                string sqlQuery = "SELECT count(*) FROM admin.Insured WHERE insuredId " + FamilyEdit.CreateInString(insuredIds);
                if ((int)(con.ExecuteSQLScalarQuery(sqlQuery)) > 0)
                {
                    rtn = true;
                }
                if (disposeConnection)
                {
                    con.Dispose();
                }
            }
            return rtn;
        }



    }
}
