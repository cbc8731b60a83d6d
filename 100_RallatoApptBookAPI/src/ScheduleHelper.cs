/*
 * Decides whether an appointment may be booked by collecting resource flags and then prompting the
 * operator. ValidateAppointment starts with the flags returned by the record's own Validate and
 * adds waiting-period and continuing-care flags, storing their detail rows in a dictionary shared
 * with the message builders. When an original appointment is given with the same date or provider,
 * some insurance flags are removed. ShowMessaging then turns the list into error, warning and
 * insurance-warning text. Three static lists decide which category a flag belongs to and the order
 * in which flags are shown. The dictionary must be filled before the messages are built, because
 * the insurance text reads its rows by flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.ApptBook.API.Dao;
using Rallato.ApptBook.API.Models;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Forms;
using Rallato.Common.Helpers;
using Rallato.PORep;
using Rallato.Persist.Common;
using System.Diagnostics.CodeAnalysis;
namespace Rallato.ApptBook.API
{
    public class ScheduleHelper
    {
        /// <summary>
        /// Caption used for every dialog that DisplayMessage shows.
        /// </summary>
        private const string MessageCaptionText = "Appointment Book";
        /// <summary>
        /// Used only by DisplayMessage to show dialogs and read the operator's answer.
        /// </summary>
        private readonly IMessageProvider _messageProvider;
        private readonly IConnection _connection;
        /// <summary>
        /// Used only by ValidateCCDue to read the care types and a patient's pending entries.
        /// </summary>
        private readonly IContinuingCarePendingDao continuingCarePendingDao;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleHelper"/> class.
        /// </summary>
        /// <param name="messageProvider">message provider.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="continuingCarePendingDao">continuingCarePendingDao object.</param>
        /// <exception cref="System.ArgumentNullException">connection</exception>
        public ScheduleHelper(IMessageProvider messageProvider, IConnection connection, IContinuingCarePendingDao continuingCarePendingDao)
        {
            _messageProvider = messageProvider;
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.continuingCarePendingDao = continuingCarePendingDao;
        }

        /// <summary>
        /// Validates the appointment, returning true if there are no errors, and the operator hasn't cancelled scheduling in the event of a warning.
        /// </summary>
        /// <param name="appointmentRecord">The appointment record.</param>
        /// <param name="usePerfectDay">Whether or not to respect perfect day while validating. True to validate perfect day, false to ignore perfect day.</param>
        /// <param name="silent">Indicates whether the message provider should stay silent if there were warnings... errors still make validation fail. True to not prompt, false to prompt.</param>
        /// <param name="useInsuranceWarnings">True to include insurance warnings, false to exclude insurance warnings.</param>
        /// <param name="ccIds">The cc ids.</param>
        /// <param name="originalAppt">The original appointment.</param>
        /// <returns>True if the appointment may be scheduled; otherwise false.</returns>
        public bool ValidateAppointment(AppointmentRecord appointmentRecord, bool usePerfectDay, bool silent, bool useInsuranceWarnings, List<int> ccIds = null, AppointmentRecord originalAppt = null)
        {
            if (appointmentRecord == null)
            {
                throw new ArgumentNullException(nameof(appointmentRecord));
            }

            // Any exception from validation, the query or a dialog is caught here, logged to the
            // console and returned as false, so a failure blocks scheduling.
            try
            {
                // Detail rows keyed by flag; each row is a two-item list holding a label or type
                // name and a formatted date.
                Dictionary<EApptRscFlags, List<List<string>>> dict = new Dictionary<EApptRscFlags, List<List<string>>>();
                // The two checks below and CleanUpInsWarnings all modify this same list in place.
                List<EApptRscFlags> eApptRscFlags = appointmentRecord.Validate(_connection, usePerfectDay);

                PatientWaitingPeriodNotMet(appointmentRecord, _connection, eApptRscFlags, dict);
                ValidateCCDue(appointmentRecord, useInsuranceWarnings, ccIds, dict, eApptRscFlags);

                // Runs after both checks so that it can also remove flags they have just added.
                CleanUpInsWarnings(eApptRscFlags, appointmentRecord, originalAppt);

                return ShowMessaging(eApptRscFlags, silent, useInsuranceWarnings, dict);
            }
            catch (Exception e)
            {
                Console.WriteLine($"[E]Failed to validate appointment: {e.Message}");
                return false;
            }
        }

        private void CleanUpInsWarnings(List<EApptRscFlags> rscFlags, AppointmentRecord appointmentRecord, AppointmentRecord originalAppt)
        {
            // With no original appointment, nothing is removed.
            if (originalAppt != null)
            {
                // On the same date, the waiting-period, continuing-care and policy-expiry flags
                // are removed. List.Remove deletes a single occurrence and ignores absent flags.
                // Their dictionary rows remain, but they are no longer shown because messages are
                // built only from flags still in the list.
                if (originalAppt.ApptDate == appointmentRecord.ApptDate)
                {
                    rscFlags.Remove(EApptRscFlags.WaitingPeriodInEffect);
                    rscFlags.Remove(EApptRscFlags.ContinuingCareScheduledTooSoon);
                    rscFlags.Remove(EApptRscFlags.PolicyExpires);
                }

                // Provider ids are compared ignoring case, so ids that differ only in letter case
                // count as the same provider.
                if (string.Compare(originalAppt.ProviderId, appointmentRecord.ProviderId, true) == 0)
                {
                    rscFlags.Remove(EApptRscFlags.ParticipationInvalid);
                }
            }
        }

        private void ValidateCCDue(AppointmentRecord appointmentRecord, bool useInsuranceWarnings, List<int> ccIds, Dictionary<EApptRscFlags, List<List<string>>> dict, List<EApptRscFlags> rscFlags)
        {
            if (useInsuranceWarnings)
            {
                // This check runs only with insurance warnings on, a non-null ccIds and a nonzero
                // patient id; otherwise no dictionary entry is created for this flag.
                if (ccIds != null && appointmentRecord.PatientId != 0)
                {
                    // The entry is reset on each call, even if no type ends up flagged.
                    dict[EApptRscFlags.ContinuingCareScheduledTooSoon] = new List<List<string>>();
                    List<ContinuingCareType> continuingCareTypes = continuingCarePendingDao.GetContinuingCareTypes(_connection);
                    List<ContinuingCarePend> continuingCares = continuingCarePendingDao.GetContinuingCareForPatient(_connection, appointmentRecord.PatientId);
                    foreach (int typeid in ccIds)
                    {
                        // Only the first pending entry of each requested type is compared.
                        ContinuingCarePend continuingCare = continuingCares.FirstOrDefault(c => c.CCTypeId == typeid);
                        // A type is flagged when the appointment date falls before its due date.
                        // Dates on or before the fixed 1990 cutoff are never flagged. Example:
                        // with a due date on the 20th and an appointment on the 10th of the same
                        // month, a row holding the type name and the due date is added.
                        if (continuingCare != null && (appointmentRecord.ApptDate < continuingCare.DueDate && appointmentRecord.ApptDate > new DateTime(1990, 1, 1)))
                        {
                            ContinuingCareType continuingCareType = continuingCareTypes.FirstOrDefault(t => t.TypeId == typeid);
                            dict[EApptRscFlags.ContinuingCareScheduledTooSoon].Add(new List<string>() { continuingCareType.Name, continuingCare.DueDate.ToString(RegionSpecificStringGetter.GetDateFormat()) });
                            // Several types can add rows, but the flag itself is added to the list
                            // only once.
                            if (!rscFlags.Contains(EApptRscFlags.ContinuingCareScheduledTooSoon))
                            {
                                rscFlags.Add(EApptRscFlags.ContinuingCareScheduledTooSoon);
                            }
                        }
                    }
                }
            }
        }

        private void PatientWaitingPeriodNotMet(AppointmentRecord appointmentRecord, IConnection connection, List<EApptRscFlags> rscFlags, Dictionary<EApptRscFlags, List<List<string>>> flagData)
        {
            // The entry is created first so that the insurance message can index this flag even
            // when no row is added.
            flagData[EApptRscFlags.WaitingPeriodInEffect] = new List<List<string>>();
            string query = @"
SELECT 
pri.waitingperiodmonths as priwait, 
sec.waitingperiodmonths as secwait, 
priDetail.benefitbegindate as pribegin,
secDetail.benefitbegindate as secbegin
FROM admin.patient
LEFT JOIN admin.insured priInsured ON priInsured.insuredid = patient.priminsuredid
LEFT JOIN admin.insured secInsured ON secInsured.insuredid = patient.secinsuredid
LEFT JOIN admin.inscarrier pri ON priInsured.insplanid = pri.insid
LEFT JOIN admin.inscarrier sec ON secInsured.insplanid = sec.insid
LEFT JOIN admin.ins_patientplandetails priDetail ON priDetail.insuredId = priInsured.insuredId AND priDetail.patientid = patient.patid
LEFT JOIN admin.ins_patientplandetails secDetail ON secDetail.insuredId = secInsured.insuredId AND secDetail.patientid = patient.patid
WHERE patient.patid = ?";
            // The single ? placeholder is bound by position to the patient id, and only the first
            // returned row is read.
            var data = connection.ExecuteSQLQuerySelect(query, new[] { new SPParamTuple("@patid", appointmentRecord.PatientId) });
            if (data != null && data.Count > 0)
            {
                List<object> res = (List<object>)data[0];
                // Columns follow the select order: primary and secondary wait in months, then
                // primary and secondary benefit begin dates. A NULL month count becomes 0, and a
                // NULL begin date skips that plan.
                int primaryWaitingPeriod = (res[0] != DBNull.Value) ? Convert.ToInt32(res[0]) : 0;
                int secondaryWaitingPeriod = (res[1] != DBNull.Value) ? Convert.ToInt32(res[1]) : 0;
                DateTime? primaryBenefitBegin = (res[2] == DBNull.Value) ? (DateTime?)null : (DateTime)res[2];
                DateTime? secondaryBenefitBegin = (res[3] == DBNull.Value) ? (DateTime?)null : (DateTime)res[3];

                if (primaryBenefitBegin != null)
                {
                    if (primaryWaitingPeriod > 0)
                    {
                        // The wait ends on the begin date plus the month count; AddMonths clamps
                        // to the month's last day, so the 31st plus one month can end on the 30th.
                        // Example: a 6-month wait that begins on the 1st ends on the 1st six
                        // months later, and an earlier appointment adds the row "primary" with
                        // that end date.
                        if (primaryBenefitBegin.Value.AddMonths(primaryWaitingPeriod) > appointmentRecord.ApptDate)
                        {
                            DateTime waitingPeriodDate = primaryBenefitBegin.Value.AddMonths(primaryWaitingPeriod);
                            flagData[EApptRscFlags.WaitingPeriodInEffect].Add(new List<string>() { "primary", waitingPeriodDate.ToString(RegionSpecificStringGetter.GetDateFormat()) });
                            rscFlags.Add(EApptRscFlags.WaitingPeriodInEffect);
                        }
                    }
                }

                if (secondaryBenefitBegin != null)
                {
                    if (secondaryWaitingPeriod > 0)
                    {
                        if (secondaryBenefitBegin.Value.AddMonths(secondaryWaitingPeriod) > appointmentRecord.ApptDate)
                        {
                            DateTime waitingPeriodDate = secondaryBenefitBegin.Value.AddMonths(secondaryWaitingPeriod);
                            flagData[EApptRscFlags.WaitingPeriodInEffect].Add(new List<string>() { "secondary", waitingPeriodDate.ToString(RegionSpecificStringGetter.GetDateFormat()) });
                            // The primary plan may already have added the flag, so a secondary row
                            // is recorded without adding the flag twice.
                            if (!rscFlags.Contains(EApptRscFlags.WaitingPeriodInEffect))
                            {
                                rscFlags.Add(EApptRscFlags.WaitingPeriodInEffect);
                            }
                        }
                    }
                }
            }
        }

        private bool ShowMessaging(List<EApptRscFlags> rscFlags, bool silent, bool useInsuranceWarnings, Dictionary<EApptRscFlags, List<List<string>>> dictionary)
        {
            // Stays true when there are no flags, or when no flag is in any of the three category
            // lists.
            bool result = true;

            if (rscFlags.Count != 0)
            {
                string errorMessages = BuildErrorMessages(rscFlags);
                string warningMessages = BuildWarningMessages(rscFlags);
                string insWarningMessages = BuildInsWarningMessages(rscFlags, dictionary);
                bool hasErrors = !string.IsNullOrWhiteSpace(errorMessages);
                bool hasWarnings = !string.IsNullOrWhiteSpace(warningMessages);
                bool hasInsWarnings = !string.IsNullOrWhiteSpace(insWarningMessages);

                /* No matter what, we cannot continue if there are errors */
                if (silent)
                {
                    // Silent mode ignores both warning kinds, and only errors fail.
                    result = !hasErrors;
                }
                else
                {
                    if (hasErrors)
                    {
                        // DisplayMessage returns false for an OK-only dialog, so any error always
                        // ends validation as failed.
                        return DisplayMessage(true, errorMessages);
                    }

                    // Insurance warnings are shown first, and only when enabled; answering No
                    // skips the general warnings and fails.
                    if (hasInsWarnings && useInsuranceWarnings)
                    {
                        result = DisplayMessage(false, insWarningMessages);
                    }

                    if (result && hasWarnings)
                    {
                        result = DisplayMessage(false, warningMessages);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only a Yes answer returns true. Error dialogs offer just OK, and warning dialogs get a
        /// continue question appended to the text.
        /// </summary>
        private bool DisplayMessage(bool hasErrors, string message)
        {
            MessageDetails messageDetails = new MessageDetails
            {
                Icon = hasErrors ? MessageBoxIcon.Error : MessageBoxIcon.Warning,
                Title = MessageCaptionText,
                Buttons = hasErrors ? MessageBoxButtons.OK : MessageBoxButtons.YesNo,
                Text = message + (hasErrors ? string.Empty : Environment.NewLine + "Do you want to continue?")
            };

            return _messageProvider.Show(messageDetails) == DialogResult.Yes;
        }

        private string BuildInsWarningMessages(List<EApptRscFlags> rscFlags, Dictionary<EApptRscFlags, List<List<string>>> dictionary)
        {
            string insMessage = string.Empty;
            // Intersect keeps the InsWarnings order and drops duplicates, so each flag yields one
            // block however often it occurs in rscFlags.
            List<EApptRscFlags> intersection = InsWarnings.Intersect(rscFlags).ToList();
            if (intersection.Count > 0)
            {
                string details = intersection.Select(flag =>
                {
                    EApptRscFlags eApptRsc = flag;
                    switch (eApptRsc)
                    {
                        case EApptRscFlags.WaitingPeriodInEffect:
                        case EApptRscFlags.ContinuingCareScheduledTooSoon:
                            // Each row fills the flag's string value as a format with {0} and {1},
                            // and rows are joined by newlines; primary and secondary waiting
                            // periods give two lines.
                            return dictionary[flag].Select(list => string.Format(flag.StringValue(), list[0], list[1])).Aggregate((i, j) => i + Environment.NewLine + j);
                        default:
                            return flag.StringValue();
                    }
                }).ToList().Aggregate((i, j) => i + Environment.NewLine + j);
                insMessage = $"The following insurance warning(s) were detected scheduling appointment:{Environment.NewLine + details + Environment.NewLine}";
            }

            return insMessage;
        }

        private string BuildWarningMessages(List<EApptRscFlags> rscFlags)
        {
            string warningMessage = string.Empty;
            // Warnings are listed in WarningOrder, one per line.
            List<EApptRscFlags> intersection = WarningOrder.Intersect(rscFlags).ToList();
            if (intersection.Count != 0)
            {
                string details = intersection.Select(flag => EnumHelper.StringValue(flag)).ToList().Aggregate((i, j) => i + Environment.NewLine + j);
                warningMessage = $"The following warning(s) were detected scheduling appointment:{Environment.NewLine + details + Environment.NewLine}";
            }

            return warningMessage;
        }

        private string BuildErrorMessages(List<EApptRscFlags> rscFlags)
        {
            string errorMessage = string.Empty;
            // Errors are listed in ErrorOrder, and a non-empty result makes ShowMessaging fail.
            List<EApptRscFlags> intersection = ErrorOrder.Intersect(rscFlags).ToList();
            if (intersection.Count != 0)
            {
                string details = intersection.Select(flag => EnumHelper.StringValue(flag)).ToList().Aggregate((i, j) => i + Environment.NewLine + j);
                errorMessage = $"The following error(s) were detected scheduling appointment:{Environment.NewLine + details + Environment.NewLine}";
            }

            return errorMessage;
        }

        /// <summary>
        /// These three lists decide the category and display order of flags; a flag in none of them
        /// is never shown and never blocks.
        /// </summary>
        private static readonly List<EApptRscFlags> ErrorOrder = new List<EApptRscFlags>()
        {
            EApptRscFlags.IncorrectProvType,
            EApptRscFlags.OpNotAvailable
        };

        private static readonly List<EApptRscFlags> WarningOrder = new List<EApptRscFlags>()
        {
            EApptRscFlags.PracticeClosed,
            EApptRscFlags.OutFromOpSchd,
            EApptRscFlags.OutFromProvSchd,
            EApptRscFlags.ProvHasAnotherBooking,
            EApptRscFlags.PatientDoubleBooked,
            EApptRscFlags.ProvNotAvailableAtTime,
            EApptRscFlags.OpOutsideHours,
            EApptRscFlags.AnotherProviderTimeBlockArea,
            EApptRscFlags.TimeBlockProdTypeNotEqualApptType
        };

        /// <summary>
        /// The first two flags are shown with their plain text, and the last two use the dictionary
        /// rows.
        /// </summary>
        private static readonly List<EApptRscFlags> InsWarnings = new List<EApptRscFlags>()
        {
            EApptRscFlags.ParticipationInvalid,
            EApptRscFlags.PolicyExpires,
            EApptRscFlags.WaitingPeriodInEffect,
            EApptRscFlags.ContinuingCareScheduledTooSoon
        };
    }
}
