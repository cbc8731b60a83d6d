/*
 * Handles appointment history for callers outside managed code. One method opens the history
 * viewer for an appointment id. Two methods write history records through static ApptHistRecord
 * calls. Both write methods pass their arguments straight through and return 0 once the call
 * completes. Nothing here catches exceptions, so an error from the record layer reaches the caller
 * only as an exception, never as a nonzero code.
 */
using System;
using Rallato.ApptBook.API.HelperForms;
using Rallato.PORep;
using Rallato.Persist.Core;


public class AppointmentHistoryDlgWrap
	{
		public void LaunchAppointmentHistoryDlg(int apptid)
		{
            // Opens the history view for the given appointment id; the caller gets no value back.
            ApptHistInfoViewFrm.Launch(apptid);
		}

        public int CreateAppointmentHistoryRecRallato(int _apptid, string _userid)
        {
            ApptHistRecord ahr = new ApptHistRecord();
            // Writes history for the appointment and user through the static call; any exception
            // from it propagates uncaught.
            ApptHistRecord._CreateApptHistoryRallato(_apptid, _userid);
            return 0;
        }

        /// <summary>
        /// Dates arrive as strings and the time as separate hour and minute bytes; all of them are
        /// forwarded unchanged, in the same order, to _CreateApptHistoryEx.
        /// </summary>
        public int CreateAppointmentHistoryRecEx(int _parentapptid,
                                                   int _patid,
                                                   string _userid,
                                                   string _provid,
                                                   string _opid,
                                                   string _staffid,
                                                   string _apptreason,
                                                   Int16 _apptlen,
                                                   byte _status,
                                                   byte _schedflag,
                                                   byte _appttype,
                                                   string _apptdate,
                                                   byte _timehr,
                                                   byte _timemin,
                                                   byte _labcaseappt,
                                                   string _createddate,
                                                   string _createduserid,
                                                   string _note )
        {
            ApptHistRecord ahr = new ApptHistRecord();
            ApptHistRecord._CreateApptHistoryEx(_parentapptid,
                                               _patid,
                                               _userid,
                                               _provid,
                                               _opid,
                                               _staffid,
                                               _apptreason,
                                               _apptlen,
                                               _status,
                                               _schedflag,
                                               _appttype,
                                               _apptdate,
                                               _timehr,
                                               _timemin,
                                               _labcaseappt,
                                               _createddate,
                                               _createduserid,
                                               _note
                                               );
            // 0 is returned whenever the static call comes back without throwing.
            return 0;
        }

	}
