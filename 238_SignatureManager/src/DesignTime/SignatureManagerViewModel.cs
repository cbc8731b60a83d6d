namespace SignatureManager.DesignTime
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    using Rallato.Common;
    using Rallato.Controls.WPF.Shared.ViewModels;

    using SignatureManager.Entities;
    using SignatureManager.ViewModels;

    /// <summary>
    /// Plain property bag: no change notification is raised, so values are meant to be set once in
    /// the constructor.
    /// </summary>
    public class SignatureManagerViewModel : ISignatureManagerViewModel
    {
        public SignatureManagerViewModel()
        {
            // Not loading, with both range ends set to today, so the view shows a one-day range
            // with rows instead of a loading state.
            this.IsLoading = false;
            this.DateFrom = DateTime.Today;
            this.DateTo = DateTime.Today;
            this.IsFiltered = true;
            // The nine rows cover all three statuses, the inactive-patient and inactive-provider
            // flags, and rows with no NoteEntryDate. An unset DateTime is DateTime.MinValue, which
            // ListReport prints as "N/A". CheckboxIsEnabled is set only on Unsigned rows.
            this.ListData = new ObservableCollection<SignatureManagerListData>
                                {
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, NoteEntryDate = DateTime.Today, PatientName = "John Shepard", Status = ClinicalNoteStatus.Missing, ProviderName="DDS1", PatientIsInactive = true },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, PatientName = "Lara Croft", Status = ClinicalNoteStatus.Signed, ProviderName = "DDS2", ProviderIsInactive = true },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, NoteEntryDate = DateTime.Today, PatientName = "Ezio Auditore", Status = ClinicalNoteStatus.Missing, ProviderName="DDS3" },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, NoteEntryDate = DateTime.Today, PatientName = "Alan Wake", Status = ClinicalNoteStatus.Missing, ProviderName="DDS4" },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, PatientName = "Niko Bellic", Status = ClinicalNoteStatus.Unsigned, ProviderName="DDS1", CheckboxIsEnabled = true },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, PatientName = "Evie Frye", Status = ClinicalNoteStatus.Signed, ProviderName = "DDS2", ProviderIsInactive = true },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, NoteEntryDate = DateTime.Today, PatientName = "jacob Frye", Status = ClinicalNoteStatus.Missing, ProviderName="DDS3" },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, PatientName = "Max Rockatanskye", Status = ClinicalNoteStatus.Unsigned, ProviderName="DDS1", CheckboxIsEnabled = true },
                                    new SignatureManagerListData { AppointmentDate = DateTime.Today, PatientName = "Max Rockatansky", Status = ClinicalNoteStatus.Unsigned, ProviderName = "DDS2", CheckboxIsEnabled = true, ProviderIsInactive = true },
                                };
        }

        public ObservableCollection<ICommand> ActiveFilters { get; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public ObservableCollection<SignatureManagerListData> ListData { get; set; }

        public bool IsLoading { get; set; }

        public bool IsFiltered { get; set; }
    }

    /// <summary>
    /// Design-time statuses filter that lists Signed, Missing and Unsigned, each selected. The enum
    /// value itself is the item's value and its name is the label, the same pairing SetupFilters
    /// uses at run time.
    /// </summary>
    public class StatusesFiltersViewModel : SignatureManager.ViewModels.StatusesFiltersViewModel
    {
        public StatusesFiltersViewModel()
        {
            this.Filters.Add(new FilterItemViewModel(ClinicalNoteStatus.Signed.ToString(), true, ClinicalNoteStatus.Signed));
            this.Filters.Add(new FilterItemViewModel(ClinicalNoteStatus.Missing.ToString(), true, ClinicalNoteStatus.Missing));
            this.Filters.Add(new FilterItemViewModel(ClinicalNoteStatus.Unsigned.ToString(), true, ClinicalNoteStatus.Unsigned));
        }
    }
}
