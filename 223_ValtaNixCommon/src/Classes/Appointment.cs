/*
 * Wraps a v_Appointment record so it can be handed out as an IRallatoAppointment. Almost every
 * property reads or writes straight through to that record, so edits stay in memory until Save or
 * UpdateStatus runs. The related Patient, Provider, Staff and Note objects are loaded lazily on
 * first access. They share one Connection that is created from a Manager on demand and kept in
 * _connection, and Save reuses it. UpdateStatus works differently: it opens its own command, calls
 * a stored procedure, and keeps the in-memory status in step with the result. ToXML and FromXML
 * round-trip the record through GenerateXML and XMLisfier.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Appointment;
using Rallato.PORep.ViewBasedClasses;
using ValtaNix.Common.Interfaces;
using Rallato.Common.Helpers;
using Rallato.Persist.Core;
using System.Data;
using ValtaNix.Common.Exceptions;
using Rallato.Common.Referral;
using Rallato.Persist.Common;

namespace ValtaNix.Common.Classes
{
    internal class Appointment : IRallatoAppointment
    {
        /// <summary>
        /// Backing record for every scalar property; it is never null after construction because a
        /// null argument is replaced with a fresh record.
        /// </summary>
        private v_Appointment _appointment;
        /// <summary>
        /// Connection shared by the related-object getters and Save; null until the first of them
        /// needs the database.
        /// </summary>
        private Connection _connection;
        /// <summary>
        /// Caches for the related objects; each stays null until its getter finds a row, so a
        /// lookup that finds nothing is tried again on the next access.
        /// </summary>
        private Patient _patient;
        private Provider _provider;
        private Staff _staff;
        private Note_Appointment _note;

        public Appointment(v_Appointment appt)
        {
            _appointment = appt;
            // A null record is replaced with new v_Appointment(0) so that no property accessor has
            // to guard against null.
            if (appt == null)
            {
                _appointment = new v_Appointment(0);
            }
        }

        #region IRallatoAppointment Members

        /// <summary>
        /// Read-only: the timestamp comes from the record and has no setter here.
        /// </summary>
        public DateTime Modified_Time_Stamp => _appointment.Modified_time_stamp;

        public int Appointment_id 
        { 
            get => _appointment.Appointment_id; 
            set => _appointment.Appointment_id = value; 
        }

        public DateTime Appointment_date 
        { 
            get => _appointment.Appointment_date; 
            set => _appointment.Appointment_date = value; 
        }

        public string Operatory_id 
        { 
            get => _appointment.Operatory_id; 
            set => _appointment.Operatory_id = value; 
        }

        public string Provider_id 
        { 
            get => _appointment.Provider_id; 
            set => _appointment.Provider_id = value; 
        }

        public int Patient_id 
        { 
            get => _appointment.Patient_id; 
            set => _appointment.Patient_id = value; 
        }

        /// <summary>
        /// Patient_guid is read-only, unlike Patient_id.
        /// </summary>
        public string Patient_guid => _appointment.Patient_guid;

        public string Patient_name 
        { 
            get => _appointment.Patient_name; 
            set => _appointment.Patient_name = value; 
        }

        public string Patient_phone 
        { 
            get => _appointment.Patient_phone; 
            set => _appointment.Patient_phone = value; 
        }

        public short Length 
        { 
            get => _appointment.Length; 
            set => _appointment.Length = value; 
        }

        public string Reason 
        { 
            get => _appointment.Reason; 
            set => _appointment.Reason = value; 
        }

        public byte Start_hour 
        { 
            get => _appointment.Start_hour; 
            set => _appointment.Start_hour = value; 
        }

        public byte Start_minute 
        { 
            get => _appointment.Start_minute; 
            set => _appointment.Start_minute = value; 
        }

        public byte Status_id 
        { 
            get => _appointment.Status_id; 
            set => _appointment.Status_id = value; 
        }

        public decimal Amount 
        { 
            get => _appointment.Amount_dec; 
            set => _appointment.Amount_dec = value; 
        }

        public bool Appt_broken 
        { 
            get => _appointment.Appt_broken_class; 
            set => _appointment.Appt_broken_class = value; 
        }

        /// <summary>
        /// Read-only, like Create_date and the Origin_* values below; only the record itself
        /// supplies them.
        /// </summary>
        public DateTime Broken_date => _appointment.Broken_date;

        public EApptScheduleFlags ApptScheduleType 
        { 
            get => _appointment.Appt_flag; 
            set => _appointment.Appt_flag = value; 
        }

        public bool Auto_update_cc 
        { 
            get => _appointment.Auto_update_cc_bool; 
            set => _appointment.Auto_update_cc_bool = value; 
        }

        public EApptRefferalType Ref_by_type 
        { 
            get => _appointment.Ref_by_type; 
            set => _appointment.Ref_by_type = value; 
        }

        public int Ref_id 
        { 
            get => _appointment.Ref_id; 
            set => _appointment.Ref_id = value; 
        }

        public bool Lab_case_appt 
        { 
            get => _appointment.Lab_case_appt; 
            set => _appointment.Lab_case_appt = value; 
        }

        public DateTime Create_date => _appointment.Create_date;

        public string Created_by_user 
        { 
            get => _appointment.Created_by_user; 
            set => _appointment.Created_by_user = value; 
        }

        public bool OnPinboard 
        { 
            get => _appointment.Pinboard_bool; 
            set => _appointment.Pinboard_bool = value; 
        }

        public string Additional_provider_id 
        { 
            get => _appointment.Additional_provider_id; 
            set => _appointment.Additional_provider_id = value; 
        }

        public string Staff_id 
        { 
            get => _appointment.Staff_id; 
            set => _appointment.Staff_id = value; 
        }

        public string Time_Pattern 
        { 
            get => _appointment.Time_Pattern; 
            set => _appointment.Time_Pattern = value; 
        }

        public byte ProductionType 
        { 
            get => _appointment.ProductionType; 
            set => _appointment.ProductionType = value; 
        }

        public int NewPatient_AddressID 
        { 
            get => _appointment.NewPatient_AddressID; 
            set => _appointment.NewPatient_AddressID = value; 
        }

        public bool Amount_Set 
        { 
            get => _appointment.AmountSet_bool; 
            set => _appointment.AmountSet_bool = value; 
        }

        /// <summary>
        /// Origin_Date, Origin_TimeHr and Origin_TimeMin map to the record's Origin_Date,
        /// Origin_Start_hour and Origin_Start_minute, with no setters.
        /// </summary>
        public DateTime Origin_Date => _appointment.Origin_Date;

        public byte Origin_TimeHr => _appointment.Origin_Start_hour;

        public byte Origin_TimeMin => _appointment.Origin_Start_minute;

        public List<ApptFollowupReason> FollowupList 
        { 
            get => _appointment.FollowupList; 
            set => _appointment.FollowupList = value; 
        }

        public List<ApptProcedureInfo> Procedures 
        { 
            get => _appointment.Procedures; 
            set => _appointment.Procedures = value; 
        }

        public NewPatientInfo NewPatientInfo 
        { 
            get => _appointment.NewPatientInfo; 
            set => _appointment.NewPatientInfo = value; 
        }

        /// <summary>
        /// Looks up the patient only when Patient_id is non-zero, using GetEntity&lt;v_Patient&gt;
        /// keyed by Patient_id. If no row is found, it returns null and retries on the next read.
        /// Once a patient is cached, changing Patient_id does not reload it, because the cache is
        /// checked first.
        /// </summary>
        public IRallatoPatient Patient
        {
            get
            {
                if ((_patient == null) && (Patient_id != 0))
                {
                    // The connection is created once and then reused by the other getters and
                    // Save.
                    if (_connection == null)
                    {
                        Manager manager = new Manager();
                        _connection = manager.CreateConnection();
                    }

                    v_Patient patientRec = _connection.GetEntity<v_Patient>(Patient_id);
                    if (patientRec != null)
                    {
                        _patient = new Patient(patientRec);
                    }
                }
                return _patient;
            }
        }

        /// <summary>
        /// Skips the lookup when Provider_id is null, empty or only whitespace; otherwise it loads
        /// a v_Provider by that id and caches it as a Provider.
        /// </summary>
        public IRallatoProvider Provider
        {
            get
            {
                if (_provider == null && !string.IsNullOrWhiteSpace(Provider_id))
                {
                    if (_connection == null)
                    {
                        Manager manager = new Manager();
                        _connection = manager.CreateConnection();
                    }

                    v_Provider providerRec = _connection.GetEntity<v_Provider>(Provider_id);
                    if (providerRec != null)
                    {
                        _provider = new Provider(providerRec);
                    }
                }
                return _provider;
            }
        }

        /// <summary>
        /// Same pattern as Provider: it looks up a v_Staff only when Staff_id has non-whitespace
        /// text, and caches the wrapper once found.
        /// </summary>
        public IRallatoStaff Staff
        {
            get
            {
                if (_staff == null && !string.IsNullOrWhiteSpace(Staff_id))
                {
                    if (_connection == null)
                    {
                        Manager manager = new Manager();
                        _connection = manager.CreateConnection();
                    }

                    v_Staff staffRec = _connection.GetEntity<v_Staff>(Staff_id);
                    if (staffRec != null)
                    {
                        _staff = new Staff(staffRec);
                    }
                }
                return _staff;
            }
        }

        /// <summary>
        /// Unlike the other getters, this one has no guard on its key. It looks up vNoteRec_Appt by
        /// Appointment_id even when that id is 0, and it returns null while no note row exists.
        /// </summary>
        public IRallatoNote Note
        {
            get
            {
                if (_note == null)
                {
                    if (_connection == null)
                    {
                        Manager manager = new Manager();
                        _connection = manager.CreateConnection();
                    }

                    vNoteRec_Appt noteRec = _connection.GetEntity<vNoteRec_Appt>(Appointment_id);
                    if (noteRec != null)
                    {
                        _note = new Note_Appointment(noteRec);
                    }
                }
                return _note;
            }
        }

        public string ToXML()
        {
            return (_appointment.GenerateXML());
        }

        /// <summary>
        /// Builds a new, separate Appointment from the parsed record and leaves this instance
        /// unchanged; if XMLisfier returns null, the constructor substitutes an empty record.
        /// </summary>
        public IRallatoAppointment FromXML(string xml)
        {
            return (new Appointment(XMLisfier.FromXML<v_Appointment>(xml)));
        }

        /// <summary>
        /// Returns true at once when the requested status equals the current one. Otherwise it
        /// rejects an appointment whose Appointment_id is 0, and it rejects status values 0 and
        /// 100. It then calls admin.sp_setappointmentstatus on a connection of its own, separate
        /// from _connection. Success returns true; every failure is reported by an exception, never
        /// by false.
        /// </summary>
        public bool UpdateStatus(byte _status_id)
        {
            if (_status_id != _appointment.Status_id)
            {
                // The previous value is kept so the catch block can restore the in-memory status
                // if the database call fails.
                byte previousStatus = _appointment.Status_id;
                _appointment.Status_id = _status_id;
                if (Appointment_id == 0)
                {
                    throw new InvalidAppointmentIDException();
                }
            
                if ((_status_id == (byte) 0) || (_status_id == (byte) 100))
                {
                    throw new InvalidAppointmentStatusIDException();
                }
                
                IDbCommand cmd = new Manager().CreateConnection().CreateCommand();
                // The connection is opened only if it arrived closed, and the finally block closes
                // it only in that case, so a connection that was already open stays open.
                ConnectionState initialState = cmd.Connection.State;
                if (initialState == ConnectionState.Closed)
                {
                    cmd.Connection.Open();
                }
                // Both arguments are integers placed into the call text; for example, appointment
                // 42 with status 3 gives call admin.sp_setappointmentstatus(42, 3).
                cmd.CommandText = string.Format("call admin.sp_setappointmentstatus({0}, {1})", Appointment_id, _status_id);

                IDataReader reader = null;
                try
                {
                    // The reader only runs the call; the status is written to the record once
                    // ExecuteReader returns without throwing.
                    using (reader = cmd.ExecuteReader())
                    {
                        _appointment.Status_id = _status_id;
                    }
                }
                catch (Exception ex)
                {
                    // The status is rolled back first, then the error codes found in the message
                    // text are mapped to DatabaseLockedException, InvalidAppointmentIDException or
                    // InvalidAppointmentStatusIDException; any other error is rethrown.
                    _appointment.Status_id = previousStatus;
                    if (ex.Message.Contains(" - 51701"))
                    {
                        throw new DatabaseLockedException();
                    }
                    if (ex.Message.Contains(" - 51601"))
                    {
                        throw new InvalidAppointmentIDException();
                    }
                    if (ex.Message.Contains(" - 51602"))
                    {
                        throw new InvalidAppointmentStatusIDException();
                    }
                    throw ex;
                }
                finally
                {
                    // Cleanup runs on both success and failure: the reader is closed, the
                    // connection is closed only if this method opened it, then the command is
                    // disposed.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (initialState == ConnectionState.Closed)
                    {
                        cmd.Connection.Close();
                    }
                     cmd.Dispose();
               }
            }

            return (true);
        }

        /// <summary>
        /// Calls the record's Insert with the optional note text and returns its result, creating
        /// the shared connection first if no getter has done so yet.
        /// </summary>
        public bool Save(string note = null)
        {
            if (_connection == null)
            {
                Manager manager = new Manager();
                _connection = manager.CreateConnection();
            }

            return (_appointment.Insert(note, _connection));
        }

        #endregion
    }
}
