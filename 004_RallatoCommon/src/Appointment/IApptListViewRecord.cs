using System;
using System.Drawing;

namespace Rallato.Common.Appointment
{
    /// <summary>
    /// Enhanced appointment record 
    /// </summary>
    public interface IApptListViewRecord
    {
        
        #region Public Properties
        
        /// <summary>
        /// Gets the pat name.
        /// </summary>
        /// <value>The name of the pat.</value>
                string GetPatName { get; }

        /// <summary>
        /// Gets the name of the pref.
        /// </summary>
        /// <value>The name of the pref.</value>
                string GetPrefName { get; }

        /// <summary>
        /// Gets the pat pic.
        /// </summary>
        /// <value>The pat pic.</value>
                Image GetPatPic { get; }

        /// <summary>
        /// Gets the age.
        /// </summary>
        /// <value>The age.</value>
                int GetAge { get; }

        /// <summary>
        /// Gets the display age.
        /// </summary>
        /// <value>The display age.</value>
                string GetDisplayAge { get;}

        /// <summary>
        /// Gets the birthdate.
        /// </summary>
        /// <value>The birthdate.</value>
                DateTime GetBirthdate { get;}

        /// <summary>
        /// Gets the display birthdate.
        /// </summary>
        /// <value>The display birthdate.</value>
                string GetDisplayBirthdate { get;}

        /// <summary>
        /// Gets the gender.
        /// </summary>
        /// <value>The gender.</value>
                string GetGender { get;}

        /// <summary>
        /// Gets the display gender.
        /// </summary>
        /// <value>The display gender.</value>
                string GetDisplayGender { get;}

        /// <summary>
        /// Gets the appt description.
        /// </summary>
        /// <value>The appt description.</value>
                string GetApptDescription { get;}

        /// <summary>
        /// Gets the appt date.
        /// </summary>
        /// <value>The appt date.</value>
                DateTime GetApptDate { get;}

        /// <summary>
        /// Gets the appt sch date.
        /// </summary>
        /// <value>The appt sch date.</value>
                DateTime GetApptSchDate { get;}

        /// <summary>
        /// Gets the original appt details.
        /// </summary>
        /// <value>The original appt details.</value>
                string GetOriginalApptDetails { get;}

        /// <summary>
        /// Gets the appt time range.
        /// </summary>
        /// <value>The appt time range.</value>
                string GetApptTimeRange { get;}

        /// <summary>
        /// Gets the full provider.
        /// </summary>
        /// <value>The full provider.</value>
                string GetFullProvider { get;}

        /// <summary>
        /// Gets the full addl provider.
        /// </summary>
        /// <value>The full addl provider.</value>
                string GetFullAddlProvider { get;}

        /// <summary>
        /// Gets the full staff.
        /// </summary>
        /// <value>The full staff.</value>
                string GetFullStaff { get;}

        /// <summary>
        /// Gets the operatory.
        /// </summary>
        /// <value>The operatory.</value>
                string GetOperatory { get;}

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
                decimal GetAmount { get;}

        /// <summary>
        /// Gets the type of the appt.
        /// </summary>
        /// <value>The type of the appt.</value>
                string GetApptType { get;}

        /// <summary>
        /// Gets the appt schedule.
        /// </summary>
        /// <value>The appt schedule.</value>
                string GetApptSchedule { get;}

        /// <summary>
        /// Gets the appt status.
        /// </summary>
        /// <value>The appt status.</value>
                string GetApptStatus { get;}

        /// <summary>
        /// Gets the appt status abbreviation.
        /// </summary>
        /// <value>The appt status abbreviation.</value>
                string GetApptStatusAbbreviation { get;}

        /// <summary>
        /// Gets the home phone.
        /// </summary>
        /// <value>The home phone.</value>
                string GetHomePhone { get;}

        /// <summary>
        /// Gets the work phone.
        /// </summary>
        /// <value>The work phone.</value>
                string GetWorkPhone { get;}

        /// <summary>
        /// Gets the mobile phone.
        /// </summary>
        /// <value>The mobile phone.</value>
                string GetMobilePhone { get;}

        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <value>The email.</value>
                string GetEmail { get;}

        /// <summary>
        /// Gets the chart num.
        /// </summary>
        /// <value>The chart num.</value>
                string GetChartNum { get;}

        /// <summary>
        /// Gets the eligibility status.
        /// </summary>
        /// <value>The eligibility status.</value>
                string GetEligibilityStatus { get;}

        /// <summary>
        /// Gets the eligibility date.
        /// </summary>
        /// <value>The eligibility date.</value>
                DateTime GetEligibilityDate { get;}

        /// <summary>
        /// Gets the insurance.
        /// </summary>
        /// <value>The insurance.</value>
                string GetInsurance { get;}

        /// <summary>
        /// Gets the referred by.
        /// </summary>
        /// <value>The referred by.</value>
                string GetReferredBy { get;}

        /// <summary>
        /// Gets the appt id.
        /// </summary>
        /// <value>The appt id.</value>
                int GetApptId { get;}

        /// <summary>
        /// Gets the pat id.
        /// </summary>
        /// <value>The pat id.</value>
                int GetPatId { get;}

        /// <summary>
        /// Gets the guar id.
        /// </summary>
        /// <value>The guar id.</value>
                int GetGuarId { get;}

        /// <summary>
        /// Gets a value indicating whether this instance has health history.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has health history; otherwise, <c>false</c>.
        /// </value>
                bool GetHasHealthHistory { get;}

        /// <summary>
        /// Gets a value indicating whether this instance has lab case.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has lab case; otherwise, <c>false</c>.
        /// </value>
                bool GetHasLabCase { get;}

        /// <summary>
        /// Gets a value indicating whether this instance has recall.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has recall; otherwise, <c>false</c>.
        /// </value>
                bool GetHasRecall { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has a new patient appt.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has a new patient appt; otherwise, <c>false</c>.
        /// </value>
        bool IsNewPatientAppointment { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has a patient record.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has a patient record; otherwise, <c>false</c>.
        /// </value>
        bool HasPatientRecord { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has eligibility score
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has eligibility score; otherwise, <c>false</c>.
        /// </value>
        bool GetEligibility { get; }


        /// <summary>
        /// Gets or sets the appt note.
        /// </summary>
        /// <value>The appt note.</value>
        string ApptNote { get; set; }

        /// <summary>
        /// Gets the SSN.
        /// </summary>
        /// <value>The SSN.</value>
                string GetSSN { get; }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <value>The time.</value>
                string GetTime { get; }

        /// <summary>
        /// Gets the account balance.
        /// </summary>
        /// <value>The account balance.</value>
                decimal GetAccountBalance { get;}
        
        /// <summary>
        /// Gets a value indicating whether this instance is archived.
        /// </summary>
        /// <value><c>true</c> if this instance is archived; otherwise, <c>false</c>.</value>
                bool IsPatientArchived { get; }
        
        /// <summary>
        /// Gets a value indicating whether the appointment is complete.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the appointment is complete; otherwise, <c>false</c>.
        /// </value>
                bool IsApptComplete { get; }
        
        /// <summary>
        /// Gets the create date.
        /// </summary>
        /// <value>The create date.</value>
                DateTime GetCreateDate { get; }
        
        /// <summary>
        /// Gets the create user.
        /// </summary>
        /// <value>The create user.</value>
                string GetCreateUser { get; }

        /// <summary>
        /// Gets the color of the appt.
        /// </summary>
        /// <value>The color of the appt.</value>
        Color ApptColor {get;}

        #endregion

    }
}
