/*
 * Declares the appointment contract: its stored columns, the patient, provider, staff and note
 * objects it resolves, XML conversion, saving and status updates. Patient builds implementations
 * of it from v_Appointment rows.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Appointment;
using Rallato.Common.Referral;

namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoAppointment
    {
        /// <summary>
        /// This member, Appt_broken, Patient_guid, Broken_date, Create_date and the three Origin
        /// members are get-only; all the others have setters.
        /// </summary>
        DateTime Modified_Time_Stamp { get; }
        int Appointment_id { get; set; }
        DateTime Appointment_date { get; set; }
        string Operatory_id { get; set; }
        string Provider_id { get; set; }
        string Additional_provider_id { get; set; }
        string Staff_id { get; set; }
        bool Appt_broken { get; }
        int Patient_id { get; set; }
        string Patient_guid { get; }
        string Patient_name { get; set; }
        string Patient_phone { get; set; }
        decimal Amount { get; set; }
        DateTime Broken_date { get; }
        EApptScheduleFlags ApptScheduleType { get; set; }
        short Length { get; set; }
        string Reason { get; set; }
        byte Start_hour { get; set; }
        byte Start_minute { get; set; }
        byte Status_id { get; set; }
        string Time_Pattern { get; set; }
        byte ProductionType { get; set; }
        int NewPatient_AddressID { get; set; }
        bool Auto_update_cc { get; set; }
        bool Amount_Set { get; set; }
        EApptRefferalType Ref_by_type { get; set; }
        int Ref_id { get; set; }
        bool Lab_case_appt { get; set; }
        DateTime Create_date { get; }
        string Created_by_user { get; set; }
        bool OnPinboard { get; set; }
        DateTime Origin_Date { get; }
        byte Origin_TimeHr { get; }
        byte Origin_TimeMin { get; }
        List<ApptFollowupReason> FollowupList { get; set; }
        List<ApptProcedureInfo> Procedures { get; set; }
        NewPatientInfo NewPatientInfo { get; set; }
        // Provide for creation of dynamic elements
        IRallatoPatient Patient { get; }
        IRallatoProvider Provider { get; }
        IRallatoStaff Staff { get; }
        IRallatoNote Note { get; }
        string ToXML();
        IRallatoAppointment FromXML(string xml);
        /// <summary>
        /// Save takes an optional note that defaults to null; Save and UpdateStatus both report
        /// their outcome as a bool.
        /// </summary>
        bool Save(string note = null);
        bool UpdateStatus(byte _status_id);
    }
}
