/*
 * Byte-valued reasons why a requested booking clashes with the provider, operatory, practice
 * hours, insurance or patient, numbered 0 to 32 without gaps. Most members carry a Description
 * attribute that holds the message text. Some of these texts are composite format strings that
 * need values formatted into them.
 */
using System;
using System.ComponentModel;

namespace Rallato.Common.Appointment
{
	public enum EApptRscFlags : byte
	{
        /// <summary>
        /// Texts that report one conflict start with the " ∙ " bullet. EventTimeBlocksPresent,
        /// EventOpNotAvailable, REASON_REQ and OPROLE_CLOSED have no bullet.
        /// </summary>
        [Description(" ∙ Provider unavailable at requested time.")]
		ProvNotAvailableAtTime = 0,
        [Description(" ∙ Provider unavailable at requested day.")]
		ProvNotAvailableOnDay = 1,
        [Description(" ∙ Provider is already scheduled for requested time.")]
		ProvHasAnotherBooking = 2,
        [Description(" ∙ Provider is already doubled scheduled for requested time. Another scheduling is not permitted!")]
		ProvOverBooked = 3,
        [Description(" ∙ Provider Alias is scheduled for requested time.")]
		ProvAliasBooked = 4,
        [Description(" ∙ Practice is not open at requested time.")]
		PracticeClosed = 5,
        [Description(" ∙ Operatory is not open at requested time.")]
		OpOutsideHours = 6,
        [Description(" ∙ Appointment Type does NOT match this Time Block.")]
        TimeBlockProdTypeNotEqualApptType = 7,
        [Description(" ∙ Provider has a time block in another Operatory.")]
        ProvHasTimeBlockInAnotherOp = 8,
        [Description(" ∙ This is another Provider's Time Block.")]
        AnotherProviderTimeBlockArea = 9,
        [Description(" ∙ Operatory is already scheduled for requested time!")]
        OpNotAvailable = 10,
        /// <summary>
        /// {0} is a composite format item, so show this text only after formatting a value into it,
        /// or the braces appear literally.
        /// </summary>
        [Description("This {0} is being scheduled where there are one or more time blocks.")]
        EventTimeBlocksPresent = 11,
        [Description("The Event will not be scheduled for one or more operatories because of scheduling conflicts.  A log file has been created for the operatories that cannot be scheduled.")]
        EventOpNotAvailable = 12,
        [Description(" ∙ Provider does not participate in one of the patient's insurance plans. The patient's services may not be covered.")]
		NonParticipatingProvider = 13,
        /// <summary>
        /// Takes two format items, {0} and {1}, so formatting it with only one argument throws a
        /// FormatException.
        /// </summary>
        [Description(" ∙ Patient’s {0} insurance plan has a waiting period ending on {1}.")]
		WaitingPeriodInEffect = 14,
        [Description(" ∙ The Continuing Care {0} is not due until {1}.")]
		ContinuingCareScheduledTooSoon = 15,
		[Description(" ∙ A missing tooth clause may apply to this patient.")]
		MissingToothClause = 16,

		// The names that Rallato.PORep's record classes use.
		ParticipationInvalid = 17,
		/// <summary>
		/// Like ParticipationInvalid above, this member and the rest through OutSchedule (28) have
		/// no Description attribute, so a lookup of that attribute finds nothing for them.
		/// </summary>
		IncorrectProvType = 18,
		OutFromWrkSchd = 19,
		OutFromOpSchd = 20,
		OutFromProvSchd = 21,
		OutFromResource = 22,
		MiscNotAvail = 23,
		OpLocked = 24,
		OpInMaintainance = 25,
		OpDayClosed = 26,
		PersonalAppt = 27,
		OutSchedule = 28,
		// The appointment book's scheduling checks (100's ScheduleHelper).
		[Description(" ∙ Patient is already scheduled for requested time.")]
		PatientDoubleBooked = 29,
		[Description(" ∙ Patient's insurance policy expires before the appointment date.")]
		PolicyExpires = 30,
		// The server's refusals of a save (codes 52303 and 52304), as 278's EditAppointmentWrapper shows them.
		[Description("A reason is required for this {0}.")]
		REASON_REQ = 31,
		/// <summary>
		/// The underlying type is byte, so new members must stay within 0 to 255; 33 is the next
		/// free value.
		/// </summary>
		[Description("The operatory is closed at the requested time.")]
		OPROLE_CLOSED = 32
	}
}
