/*
 * Maps the result row of the admin.SP_BuildAppointmentReasonInfo stored procedure to properties
 * describing an appointment reason. GetReasonInfo builds the call from an AppointmentRecord's
 * patient, provider, twenty code types, twenty code ids and tooth-numbering flag, runs it on the
 * given connection or one it creates, and returns the first row. Insert, Update and Delete all
 * throw, so instances cannot be written back through these methods.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ResultSetOnly
{
    // this function was created to reduce database overhead when building the
    // appointment detail display.  It is a combination of ApptReason (the type of
    // appointment), patient, and practice information (to override the default
    // reason settings with those of the practice or patient).
    [AdHocFilter(Filter = "GetReasonInfo", ParameterNames = new String[] {
            "_patid",  "_provid",
            "_ptype1",  "_ptype2",  "_ptype3",  "_ptype4",  "_ptype5",
            "_ptype6",  "_ptype7",  "_ptype8",  "_ptype9",  "_ptype10",
            "_ptype11", "_ptype12", "_ptype13", "_ptype14", "_ptype15",
            "_ptype16", "_ptype17", "_ptype18", "_ptype19", "_ptype20"
        })]
    public class ApptReasonInfo : Persistent
    {
        // the description of the reason
        [ColumnMapping("description")]
        public String ApptReason { get; set; }

        // the length of the appointment
        [ColumnMapping("length")]
        public Int32 ApptLength { get; set; }

        // a practice-specific default $ amount
        [ColumnMapping("amount")]
        public Int32 ApptAmount { get; set; }

        // the type of appointment
        [ColumnMapping("type")]
        public Byte ApptType { get; set; }

        // Mapped as raw bytes from the pattern column.
        [ColumnMapping("pattern")]
        public Byte[] ApptPattern { get; set; }

        // these props are for patient categories
        [ColumnMapping("contcare1")]
        public Int32 ApptCC1 { get; set; }

        [ColumnMapping("contcare2")]
        public Int32 ApptCC2 { get; set; }

        [ColumnMapping("contcare3")]
        public Int32 ApptCC3 { get; set; }

        [ColumnMapping("contcare4")]
        public Int32 ApptCC4 { get; set; }

        [ColumnMapping("contcare5")]
        public Int32 ApptCC5 { get; set; }

        #region overrides
        // not needed
        public override bool Insert(IConnection con)
        {
            // Calls made through the base Persistent type also reach this override and throw.
            throw new NotImplementedException("This function CANNOT be completed for a stored procedure!");
        }

        // not needed
        public override bool Delete(IConnection con)
        {
            throw new NotImplementedException("This function CANNOT be completed for a stored procedure!");
        }

        // not needed
        public override bool Update(IConnection con = null)
        {
            // Throws as well when called with its default null connection.
            throw new NotImplementedException("This function CANNOT be completed for a stored procedure!");
        }
        #endregion

        // rec must not be null, since every parameter is read from it; con may be null, in which
        // case a connection is created here and disposed after the query.
        public static ApptReasonInfo GetReasonInfo(AppointmentRecord rec, IConnection con)
        {
            // Records whether this method owns the connection.
            Boolean conWasNull = false;
            if (con == null)
            {
                con = (new Manager()).CreateConnection();
                conWasNull = true;
            }
            // String.Format only inserts the procedure name; the 43 placeholders match the 43
            // parameters below: 2 ids, 20 code types, 20 code ids and the tooth-numbering flag, in
            // that order.
            String query = String.Format( "CALL {0}(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", "admin.SP_BuildAppointmentReasonInfo" );
            // Each tuple pairs a procedure parameter name with the matching AppointmentRecord
            // field, for example _ptype7 takes Codetype7 and _pid7 takes Codeid7.
            SPParamTuple[] parms = new SPParamTuple[]
            {
                new SPParamTuple("_patid", rec.PatientId),          new SPParamTuple("_provid", rec.ProviderId),
                // codetype1-10
                new SPParamTuple("_ptype1", rec.Codetype1),         new SPParamTuple("_ptype2", rec.Codetype2),
                new SPParamTuple("_ptype3", rec.Codetype3),         new SPParamTuple("_ptype4", rec.Codetype4),
                new SPParamTuple("_ptype5", rec.Codetype5),         new SPParamTuple("_ptype6", rec.Codetype6),
                new SPParamTuple("_ptype7", rec.Codetype7),         new SPParamTuple("_ptype8", rec.Codetype8),
                new SPParamTuple("_ptype9", rec.Codetype9),         new SPParamTuple("_ptype10", rec.Codetype10),
                // codetype11-20
                new SPParamTuple("_ptype11", rec.Codetype11),       new SPParamTuple("_ptype12", rec.Codetype12),
                new SPParamTuple("_ptype13", rec.Codetype13),       new SPParamTuple("_ptype14", rec.Codetype14),
                new SPParamTuple("_ptype15", rec.Codetype15),       new SPParamTuple("_ptype16", rec.Codetype16),
                new SPParamTuple("_ptype17", rec.Codetype17),       new SPParamTuple("_ptype18", rec.Codetype18),
                new SPParamTuple("_ptype19", rec.Codetype19),       new SPParamTuple("_ptype20", rec.Codetype20),
                // codeid1-10
                new SPParamTuple("_pid1", rec.Codeid1),             new SPParamTuple("_pid2", rec.Codeid2),
                new SPParamTuple("_pid3", rec.Codeid3),             new SPParamTuple("_pid4", rec.Codeid4),
                new SPParamTuple("_pid5", rec.Codeid5),             new SPParamTuple("_pid6", rec.Codeid6),
                new SPParamTuple("_pid7", rec.Codeid7),             new SPParamTuple("_pid8", rec.Codeid8),
                new SPParamTuple("_pid9", rec.Codeid9),             new SPParamTuple("_pid10", rec.Codeid10),
                // codeid11-20
                new SPParamTuple("_pid11", rec.Codeid11),           new SPParamTuple("_pid12", rec.Codeid12),
                new SPParamTuple("_pid13", rec.Codeid13),           new SPParamTuple("_pid14", rec.Codeid14),
                new SPParamTuple("_pid15", rec.Codeid15),           new SPParamTuple("_pid16", rec.Codeid16),
                new SPParamTuple("_pid17", rec.Codeid17),           new SPParamTuple("_pid18", rec.Codeid18),
                new SPParamTuple("_pid19", rec.Codeid19),           new SPParamTuple("_pid20", rec.Codeid20),
                new SPParamTuple("_intlToothNum", rec.IntlToothNumbering)
            };
            // The row's columns fill the ColumnMapping properties above; contcare1 to contcare5
            // land in ApptCC1 to ApptCC5.
            var results = con.ExecuteSQLQuerySelect<ApptReasonInfo>(query, parms);
            // Only a connection created in this method is disposed; a caller's connection is left
            // open for further use.
            if (conWasNull)
            {
                ((IDisposable)con).Dispose();
            }
            // Only the first row is returned; any further rows from the procedure are dropped.
            return results[0];
        }
    }
}
