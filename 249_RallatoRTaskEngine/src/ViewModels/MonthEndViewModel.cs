/*
 * Backs the month-end close screen. It loads the last closed month and the existing recurring
 * tasks, offers the month after the last close as the default, and validates the selected month.
 * Any option whose template already has an active recurring task is marked with a leading
 * asterisk. CloseMonth turns the chosen options into entries on a temporary task queue through an
 * IMonthEndBroker, stopping at the first failure. It then closes the view and runs that queue,
 * reporting failures through the message provider.
 */
using Rallato.Common.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.RecurringTask;
using Rallato.RTask.Engine.Commands;
using Rallato.RTask.Engine.Data;
using Rallato.RTask.Engine.Managers;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Input;

namespace Rallato.RTask.Engine.ViewModels
{
    public class MonthEndViewModel : IMonthEndVM, INotifyPropertyChanged
    {
        private readonly IViewWpf<IMonthEndVM> view;
        private readonly IMessageProvider messageProvider;
        /// <summary>
        /// Falls back to a new connection when none is passed, and is used only while the
        /// constructor loads tasks and the closeout month.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// Holds both the selected month and year as the first day of that month. It starts at
        /// default(DateTime), year 1 month 1, until SetDefaultSelections assigns them.
        /// </summary>
        private DateTime selectedDate;
        /// <summary>
        /// A snapshot of all recurring task records taken in the constructor and never reloaded.
        /// The asterisk texts and the default check states are read from it.
        /// </summary>
        private List<RecurringTaskRecord> scheduledTasks;
        private bool eventPurge;
        public DateTime? LastMonthClosed { get; private set; }
        /// <summary>
        /// Builds a new list of 1 to 12 on each read.
        /// </summary>
        public List<int> Months { get { return Enumerable.Range(1, 12).ToList(); } }
        public List<int> Years { get; private set; }
        public int SelectedMonth
        {
            get { return selectedDate.Month; }
            set
            {
                // Changing the month keeps the current year and resets the day to 1, then raises
                // change events for every value that depends on the month.
                if (value == selectedDate.Month) return;
                selectedDate = new DateTime(SelectedYear, value, 1);
                OnPropertyChanged(nameof(SelectedMonth));
                OnPropertyChanged(nameof(IsInvalid));
                OnPropertyChanged(nameof(ErrorMessage));
                OnPropertyChanged(nameof(ResetInsuranceBenefitsText));
            }
        } 
        public int SelectedYear
        {
            get { return selectedDate.Year; }
            set
            {
                // Keeps the current month. The insurance text depends only on the month, so it is
                // not refreshed here.
                if (value == selectedDate.Year) return;
                selectedDate = new DateTime(value, SelectedMonth, 1);
                OnPropertyChanged(nameof(SelectedYear));
                OnPropertyChanged(nameof(IsInvalid));
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }
        /// <summary>
        /// The comparison is against the first of this month, so the current month and any later
        /// one count as future; only past months can be closed.
        /// </summary>
        private bool SelectedDateIsFuturistic { get { return selectedDate >= new DateTime(DateTime.Today.Year, DateTime.Today.Month,1); } }
        /// <summary>
        /// With no closeout record nothing counts as closed; otherwise the last closed month and
        /// every earlier one do.
        /// </summary>
        private bool SelectedDateIsAlreadyClosed { get { return (LastMonthClosed.HasValue ? selectedDate <= LastMonthClosed.Value : false); } }
        public bool IsInvalid { get { return SelectedDateIsAlreadyClosed || SelectedDateIsFuturistic; } }
        public string ErrorMessage
        {
            get
            {
                // The future check comes first, so a month that is both future and already closed
                // reports the future message.
                if (SelectedDateIsFuturistic)
                    return "A month cannot be closed in the future.";
                if (SelectedDateIsAlreadyClosed)
                    return "The month has already been closed.";
                return string.Empty;
            }
        }
        public string PerioToHistoryText { get { return GetScheduleTaskText("Move Perio Exams to History", PERIO_TO_HISTORY_GUID); } }
        public bool PerioToHistory { get; set; }
        public string ClinicalNotesToHistoryText { get { return GetScheduleTaskText("Move Clinical Notes to History", CLINICAL_NOTES_TO_HISTORY_GUID); } }
        public bool ClinicalNotesToHistory { get; set; }
        /// <summary>
        /// Names the month after the selected one, matching the reset date CloseMonth uses; for
        /// example, selecting December gives "Reset Insurance Benefits for January".
        /// </summary>
        public string ResetInsuranceBenefitsText { get { return GetScheduleTaskText($"Reset Insurance Benefits for {selectedDate.AddMonths(1):MMMM}", RESET_INS_BENEFITS_GUID); } }
        public bool ResetInsuranceBenefits { get; set; }
        /// <summary>
        /// Marked when either appointment purge template has an active task, although CloseMonth
        /// queues only APPT_PURGE_GUID.
        /// </summary>
        public string EventPurgeText { get { return GetScheduleTaskText("Appointment/Event Purge", APPT_PURGE_GUID, UNS_APPT_PURGE_GUID); } }
        /// <summary>
        /// Unlike the other options, EventPurge starts false and is not set from existing tasks.
        /// </summary>
        public bool EventPurge { get { return eventPurge; } set{ if (value == eventPurge) return; eventPurge = value; OnPropertyChanged(nameof(EventPurge)); } }
        public DateTime EventPurgeCutoffDate { get; set; }
        public ICommand CloseMonthCommand { get; private set; }

        /// <summary>
        /// Template identifiers, compared against RecurringTaskRecord.TemplateGUID and passed to
        /// the broker to look up templates.
        /// </summary>
        public const string PERIO_TO_HISTORY_GUID = "0C1D324D-6ACB-4D3A-B33F-B2C14AFCF477";
        public const string CLINICAL_NOTES_TO_HISTORY_GUID = "05B38F0E-D496-4DF0-B33F-A307C119C7C2";
        public const string RESET_INS_BENEFITS_GUID = "CF7D7CEC-3556-4F01-8D39-C9998F6A76A8";
        public const string APPT_PURGE_GUID = "6CD66888-0A83-4795-B8D3-A3B1AABCD00A";
        public const string UNS_APPT_PURGE_GUID = "6DD6A945-0635-41A4-9629-408599C15874";
        /// <summary>
        /// Used only in CloseMonth, where its template is queued first and unconditionally.
        /// </summary>
        public const string CLOSE_TRANSACTIONS_GUID = "A7DE044C-2356-472D-B312-9DA51AA8D184";

        public MonthEndViewModel(IConnection conn, IViewWpf<IMonthEndVM> view, IMessageProvider messageProvider)
        {
            this.connection = conn ?? Manager.GetNewConnection();
            scheduledTasks = connection.GetEntities<RecurringTaskRecord>();
            CloseMonthCommand = new CloseMonthCommand(this);
            // LastMonthClosed must be loaded before the year list and the defaults, because both
            // are derived from it.
            LoadLastCloseoutMonth();
            LoadAvailableYearsSelection();
            SetDefaultSelections();
            // The view and message provider are assigned last, since none of the earlier calls use
            // them.
            this.view = view;
            this.messageProvider = messageProvider;
        }

        private void LoadLastCloseoutMonth()
        {
            // Only the first closeout record is read; with none, LastMonthClosed stays null.
            var record = connection.GetEntities<CloseoutMonth>().FirstOrDefault();
            if (record != null)
                LastMonthClosed = new DateTime(record.Yr, record.Mon, 1);
        }

        private void LoadAvailableYearsSelection()
        {
            var curYear = DateTime.Today.Year;
            // Years run up to this year, starting from the year of the month after the last close,
            // or five years back when nothing is closed. A last close in December starts the list
            // at the next year, which leaves it empty if that year has not yet arrived.
            var minYear = LastMonthClosed.HasValue ? LastMonthClosed.Value.AddMonths(1).Year : (curYear - 5);
            Years = Enumerable.Range(minYear, curYear - minYear + 1).ToList();
        }

        private void SetDefaultSelections()
        {

            // Defaults to the month after the last close, or to last month when nothing is closed.
            // For example, a last close in December defaults to January of the following year.
            var monthToClose = LastMonthClosed.HasValue ? LastMonthClosed.Value.AddMonths(1) : DateTime.Today.AddMonths(-1);
            // Month is set before year. The month setter keeps selectedDate's year, still year 1
            // at this point, and the year setter then keeps the chosen month.
            SelectedMonth = monthToClose.Month;
            SelectedYear = monthToClose.Year;
            EventPurgeCutoffDate = DateTime.Today.AddYears(-2);
            // Each option starts checked only when no active recurring task already uses its
            // template.
            PerioToHistory = !IsTaskScheduled(PERIO_TO_HISTORY_GUID);
            ClinicalNotesToHistory = !IsTaskScheduled(CLINICAL_NOTES_TO_HISTORY_GUID);
            ResetInsuranceBenefits = !IsTaskScheduled(RESET_INS_BENEFITS_GUID);
        }

        private bool IsTaskScheduled(string guid)
        {
            // Uses an exact, case-sensitive string match, and suspended tasks do not count as
            // scheduled.
            return scheduledTasks.Any(t => t.TemplateGUID == guid && (!t.TaskIsSuspended));
        }

        private string GetScheduleTaskText(string text, params string[] guids)
        {
            // Prefixes "*" when at least one of the given templates is scheduled; with only the
            // second purge GUID active, for example, the text becomes "*Appointment/Event Purge".
            return guids.Where(guid => IsTaskScheduled(guid)).Count() < 1 ? text : $"*{text}";
        }

        private bool AddMonthEndTemplateToTempQueue(IMonthEndBroker broker, string guid, DateTime meDate)
        {
            var retVal = false;
            try
            {

                // A template that does not implement IMonthEndRTask leaves the result false, which
                // CloseMonth treats as a failure.
                var taskTemplate = broker.GetTaskTemplateByGUID(guid).GetTaskTemplateInstance();
                if (taskTemplate is Rallato.Common.RecurringTasks.IMonthEndRTask monthEndTask)
                {
                    // The task builds its own settings and description for the given date, and a
                    // false return means nothing is queued.
                    retVal = monthEndTask.GetMonthEndRunSettingsString(meDate, out var draftSettings, out var taskDescription);
                    if (retVal)
                    {
                        broker.AddTaskTemplateToTemporaryQueue(taskDescription, draftSettings, guid);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception from the lookup, the settings or the queuing is logged and yields
                // false instead of propagating.
                log.Error($"An unhandled exception occured adding task[{guid}]: {exc.Message}");
            }
            return retVal;
        }

        public void CloseMonth()
        {
            // Each later step runs only while every earlier one succeeded, so the first failure
            // stops further queuing. Entries already added to the temporary queue are not removed
            // here.
            bool ry = true;
            var closeMonth = new DateTime(SelectedYear, SelectedMonth, 1);
            var broker = GetBroker();
            ry = AddMonthEndTemplateToTempQueue(broker, CLOSE_TRANSACTIONS_GUID, closeMonth);
            if (ry && PerioToHistory)
                ry = AddMonthEndTemplateToTempQueue(broker, PERIO_TO_HISTORY_GUID, closeMonth);
            if (ry && ClinicalNotesToHistory)
                ry = AddMonthEndTemplateToTempQueue(broker, CLINICAL_NOTES_TO_HISTORY_GUID, closeMonth);
            if (ry && ResetInsuranceBenefits)
            {
                // Insurance benefits reset as of the month after the closed one; for example,
                // closing December resets as of January 1 of the next year.
                var resetInsAsOfDate = closeMonth.AddMonths(1);
                ry = AddMonthEndTemplateToTempQueue(broker, RESET_INS_BENEFITS_GUID, resetInsAsOfDate);
            }

            if (ry && EventPurge)
                ry = AddMonthEndTemplateToTempQueue(broker, APPT_PURGE_GUID, EventPurgeCutoffDate);

            if (ry)
            {
                // The view closes before the queued tasks run, so a run failure is reported after
                // the window is gone.
                view.Close();
                if (!broker.RunTempQueueTasksNow())
                {
                    messageProvider.Show(new MessageDetails
                    {
                        Buttons = MessageBoxButtons.OK,
                        Text = "Error running month end tasks.",
                        Icon = MessageBoxIcon.Error
                    });
                }
            }
            else
            {
                messageProvider.Show(new MessageDetails
                {
                    Buttons = MessageBoxButtons.OK,
                    Text = "Error adding month end items to queue.",
                    Icon = MessageBoxIcon.Error
                });
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply a different IMonthEndBroker. A new broker is created on
        /// every CloseMonth call.
        /// </summary>
        protected virtual IMonthEndBroker GetBroker()
        {
            return new RecurringTaskBroker();
        }

        private static ILog log = Brivino.Logging.Logging.MakeLogger<MonthEndViewModel>();
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
