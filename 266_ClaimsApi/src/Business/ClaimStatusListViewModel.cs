/*
 * WPF view model for a claim's status list. It holds the status rows, the add-note form fields and
 * the sent date, reports sent-date errors through IDataErrorInfo and raises PropertyChanged for
 * bound controls. User actions get a controller from ClaimStatusListController.Factory, or from
 * ClaimStatusNoteEditorController.Factory for edits. On success they update the local Statuses
 * list directly instead of reloading, then notify both Statuses and StatusesToView. The presenter
 * fills it through the property setters, using InitialSentDate so that loading the stored date
 * does not trigger a save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;
using Brivino.Core;


namespace ClaimsApi.Business
{

    public class ClaimStatusListViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public SaveClaimStatusUseCase saveClaimStatusUseCase;
        private ClaimStatusInfoViewingData selectedStatus;
        private List<ClaimStatusInfoViewingData> statuses;
        private List<String> providerStaffList = new List<string>();
        public DateTime claimProcDate;
        /// <summary>
        /// SavePartialPaidCheckChange ignores calls while this is true, and it starts true.
        /// </summary>
        public bool isInitial = true;
        private ManualClaimStatus addNewStatus = ManualClaimStatus.Sent;
        private String addNewProvider;
        private String addNote = String.Empty;
        private bool isPartialPaidFlag;
        private bool isPartialPaidCheckBoxEnabled;
        private DateTime? sentDate;
        /// <summary>
        /// Built on the first read of BlackoutAllInvalidSentDates and kept afterwards, so later
        /// ClaimProcDate changes do not alter it.
        /// </summary>
        private List<CalendarDateRange> blackCalendarDateRanges;

        public ClaimStatusListViewModel()
        {
            Statuses = new List<ClaimStatusInfoViewingData>();
        }

        public int ClaimId { get; set; }

        public ManualClaimStatus AddNewStatus
        {
            get { return addNewStatus; }
            set { if (addNewStatus != value)
                {
                    addNewStatus = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public String AddNewProvider
        {
            get { return addNewProvider; }
            set { if (addNewProvider != value)
                {
                    addNewProvider = value;
                    NotifyPropertyChanged();

                }
            }
        }

        public ClaimStatusInfoViewingData SelectedStatus
        {
            get { return selectedStatus; }
            set
            {
                // Null and the already selected row are ignored, so this setter cannot clear the
                // selection. CanEdit and CanNotEdit are raised too because they derive from it.
                if (value != null && !ReferenceEquals(selectedStatus, value))
                {
                    selectedStatus = value;
                    NotifyPropertyChanged("SelectedStatus");
                    NotifyPropertyChanged("CanEdit");
                    NotifyPropertyChanged("CanNotEdit");
                }
            }
        }

        public List<ClaimStatusInfoViewingData> StatusesToView
        {
            get
            {
                // Returns a new copy on each read, so a binding that re-reads after a change
                // notification gets a different list instance.
                List<ClaimStatusInfoViewingData> clone = new List<ClaimStatusInfoViewingData>();
                clone.AddRange(statuses);
                return clone;
            }
        }

        public List<ClaimStatusInfoViewingData> Statuses
        {
            get { return statuses; }
            set { statuses = value; }
        }

        /// <summary>
        /// Editable when the numeric status is above 100. With no selection, both CanEdit and
        /// CanNotEdit are false.
        /// </summary>
        public bool CanEdit => SelectedStatus != null && (int)SelectedStatus.NoteStatus > 100;

        public bool CanNotEdit => SelectedStatus != null && (int)SelectedStatus.NoteStatus <= 100;

        private void NotifyPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<string> ProviderStaffList
        {
            get { return providerStaffList; }
            // Null becomes an empty list, so bound controls always get a list.
            set { providerStaffList = value ?? new List<string>(); NotifyPropertyChanged();}
        }

        public bool IsPartialPaidFlag
        {
            get
            {
                return isPartialPaidFlag;
            }
            set
            {
                // These two setters raise no PropertyChanged, so bindings see only the value
                // present when they read it.
                isPartialPaidFlag = value;
            }
        }

        public bool IsPartialPaidCheckBoxEnabled
        {
            get
            {
                return isPartialPaidCheckBoxEnabled;
            }
            set
            {
                isPartialPaidCheckBoxEnabled = value;
            }
        }

        public DateTime CreateDate { get; set; }

        public DateTime? InitialSentDate
        {
            get
            {
                return sentDate;
            }
            set
            {
                // Shares sentDate with SentDate but never saves. MinValue and null are both stored
                // as null.
                if (value.Equals(null) || value.Equals(DateTime.MinValue))
                {
                    sentDate = null;
                }
                else
                {
                    sentDate = value;
                }
            }
        }
        public DateTime? SentDate
        {
            get
            {
                return sentDate;
            }
            set
            {
                // Equal values return early, so setting the value already loaded by
                // InitialSentDate saves nothing.
                if (value.Equals(sentDate))
                    return;
                // The field is set before validation, so an invalid date stays in place and the
                // indexer reports it. Only valid dates, or null, reach the controller.
                sentDate = value;
                if (SentDateIsValid)
                {
                    ClaimStatusNoteInfoDto result;

                    result = ClaimStatusListController.Factory.Make().ChangeSentDate(ClaimId, sentDate);

                    if (result.wasSuccessful)
                    {
                        // On success the new row is built from the returned DTO, and
                        // AddStatusToList also clears the add-note form.
                        AddStatusToList((EClaimSentStatus) (short) result.NoteStatus, result.Note, result.Creator, result.LinkId);
                    }
                }
            }
        }

        public List<CalendarDateRange> BlackoutAllInvalidSentDates
        {
            get
            {
                if (blackCalendarDateRanges == null)
                {
                    blackCalendarDateRanges = new List<CalendarDateRange>();
                    // Blocks everything up to the day before the procedure date. With
                    // ClaimProcDate unset (MinValue), it blocks up to one year before today
                    // instead. Example: a procedure on day D gives a blackout from MinValue to
                    // D-1.
                    blackCalendarDateRanges.Add(new CalendarDateRange(DateTime.MinValue, ClaimProcDate.Date > DateTime.MinValue ? ClaimProcDate.AddDays(-1) : DateTime.Today.AddYears(-1)));
                    // Blocks tomorrow onward.
                    blackCalendarDateRanges.Add(new CalendarDateRange(DateTime.Today.AddDays(1),DateTime.MaxValue));
                }
                return blackCalendarDateRanges;
            }
        }

        /// <summary>
        /// Null counts as valid, which lets clearing the date be saved.
        /// </summary>
        private bool SentDateIsValid => !sentDate.HasValue || (BeginSentDateIsValid && EndSentDateIsValid);

        /// <summary>
        /// Checks only the local ClaimProcDate; ChangeSentDate repeats its own checks against the
        /// stored claim.
        /// </summary>
        private bool BeginSentDateIsValid => sentDate >= ClaimProcDate;

        private bool EndSentDateIsValid => sentDate <= DateTime.Now;

        public DateTime ClaimProcDate
        {
            get { return claimProcDate; }
            set {claimProcDate = value; }
        }

        public DateTime EndDate { get { return DateTime.Today; } }

        public String AddNote
        {
            get { return addNote; }
            set
            {
                if (addNote != value)
                {
                    addNote = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public void SaveNewNote()
        {
            var controller = ClaimStatusListController.Factory.Make();
            ClaimStatusNoteInfoDto controllerResult = null;
            try
            {
                // ManualClaimStatus is converted to EClaimSentStatus through its numeric value, so
                // the numbers of the two enums must line up. Factory.Make() is outside the try, so
                // its failures are not caught here.
                controllerResult = controller.SaveClaimStatusNote(ClaimId, (EClaimSentStatus)(short)AddNewStatus, ESentClaimType.ClaimStatus, AddNote, AddNewProvider);
            }
            catch (Exception e)
            {
                // Exceptions from the save are only written to the console; controllerResult stays
                // null and nothing is added.
                Console.WriteLine("Failed to Save new Claim Status and Note: " + e.Message + Environment.NewLine + e.StackTrace);
            }
            // A null result or a LinkId of 0 counts as failure and leaves the list untouched.
            var linkId = controllerResult?.LinkId ?? default(int);
            if (linkId != 0)
            {
                AddStatusToList((EClaimSentStatus) (short) AddNewStatus, AddNote, AddNewProvider, linkId);
            }
        }

        private void AddStatusToList(EClaimSentStatus addNewStatus, string note, string creator, int linkId)
        {
            // The row is given no ClaimStatusDate, so it keeps default(DateTime).
            Statuses.Add(new ClaimStatusInfoViewingData
            {
                NoteStatus = addNewStatus,
                Note = note,
                Creator = creator,
                LinkId = linkId
            });

            // Comparing y to x sorts descending, putting newer ClaimStatusDate values first.
            Statuses.Sort((x, y) => y.ClaimStatusDate.CompareTo(x.ClaimStatusDate));

            ClearAddNewNoteFields();

            // List<T> raises no collection events, so both property names are notified by hand.
            NotifyPropertyChanged("Statuses");
            NotifyPropertyChanged("StatusesToView");
        }

        private void ClearAddNewNoteFields()
        {
            // Each setter raises its own PropertyChanged when the value actually changes.
            AddNewStatus = ManualClaimStatus.Sent;
            AddNote = string.Empty;
            AddNewProvider = string.Empty;
        }

        public void SavePartialPaidCheckChange(bool isPartialPaid)
        {
            if (!isInitial)
            {
                SavePPCheckChange(isPartialPaid);
            }
        }

        private void SavePPCheckChange(bool isPartialPaid)
        {
            // Goes through SavePartialPaidChange, which updates the claim and writes a note. The
            // new row is stamped with the current time so the sort puts it first.
            var result= ClaimStatusListController.Factory.Make().SavePartialPaidChange(ClaimId, isPartialPaid);
            ClaimStatusInfoViewingData viewData = new ClaimStatusInfoViewingData();
            viewData.Note = result.Note;
            viewData.NoteStatus = (EClaimSentStatus) (short) result.NoteStatus;
            viewData.ClaimStatusDate = DateTime.Now;
            Statuses.Add(viewData);
            Statuses.Sort((x, y) => y.ClaimStatusDate.CompareTo(x.ClaimStatusDate));

            NotifyPropertyChanged("Statuses");
            NotifyPropertyChanged("StatusesToView");
        }

        public void DeleteClaimStatusAndNote()
        {
            try
            {
                // The row is removed only when the controller reports that the delete succeeded.
                // Exceptions are logged to the console and the list is kept.
                if (selectedStatus != null && ClaimStatusListController.Factory.Make().DeleteClaimStatusLinkAndNote(selectedStatus.LinkId))
                {
                    Statuses.Remove(selectedStatus);
                    NotifyPropertyChanged("Statuses");
                    NotifyPropertyChanged("StatusesToView");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to Delete Claim Status and Note: " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        public void EditClaimStatusNote()
        {
           
            try
            {
                // A null SelectedStatus throws inside the try and ends up as a console message.
                // The status is cast back to ManualClaimStatus through its numeric value.
                var result = ClaimStatusNoteEditorController.Factory.Make()
                    .Execute(new ClaimStatusNoteEditDto
                    {
                         Note = SelectedStatus.Note,
                         NoteStatus = (ManualClaimStatus)SelectedStatus.NoteStatus,
                         NoteId = SelectedStatus.NoteId,
                         LinkId = SelectedStatus.LinkId
                    });
                // A null Note in the result leaves the row unchanged.
                if (result.Note == null) return;
                SelectedStatus.Note = result.Note;
                NotifyPropertyChanged("Statuses");
                NotifyPropertyChanged("StatusesToView");
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to Edit Claim Note: " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        public string this[String name]
        {
            get
            {
                if (name == "SentDate")
                {
                    // Only SentDate is validated. A date before ClaimProcDate gets the
                    // procedure-date message first; otherwise a date after now gets the
                    // future-date message. A null or valid date has no error.
                    return (SentDate.HasValue && !SentDateIsValid)
                        ? (BeginSentDateIsValid == false
                            ? "Sent Date can not be before the procedure dates."
                            : (EndSentDateIsValid == false ? "Sent Date can not be a future date." : null))
                        : null;
                }
                return null;
            }
        }

        public string Error { get; }
    }
}
