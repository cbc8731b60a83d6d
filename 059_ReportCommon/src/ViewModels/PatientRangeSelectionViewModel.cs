/*
 * Holds a start and end patient for a report range, and each typed value is trimmed and run
 * through SearchPatient. That method looks up patients through the guarantor or the patient name
 * filter with a trailing "%" appended, skips archived patients and sorts by last name, then first
 * name. It then swaps the text for the formatted name of the first match for the start or the last
 * match for the end, so the two ends bracket every match.
 */
using Rallato.Common.Patient;
using Rallato.Common.Repository;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using System;
using System.Linq;

namespace Report.Common.ViewModels
{
    public class PatientRangeSelectionViewModel : RangeSelectionViewModelBase
    {
        private readonly IUnitOfWork _unitOfWork;
        private string _startPatient;
        private string _endPatient;
        private bool _isGuarantorSelection;

        public PatientRangeSelectionViewModel(IFilterThemeService filterThemeService, IUnitOfWork unitOfWork) :
            base(filterThemeService, nameof(StartPatient), nameof(EndPatient))
        {
            // ApplyTheme runs before _unitOfWork is set, so any patient value it assigns reaches
            // SearchPatient with a null unit of work and is kept as the trimmed text.
            ApplyTheme();

            _unitOfWork = unitOfWork;
        }

        [ThemeProperty]
        public string StartPatient
        {
            get => _startPatient;
            set => SetValue(ref _startPatient, SearchPatient(value?.Trim(), false));
        }

        [ThemeProperty]
        public string EndPatient
        {
            get => _endPatient;
            set => SetValue(ref _endPatient,                 SearchPatient(value?.Trim(), true));
        }

        [ThemeProperty]
        public bool IsGuarantorSelection
        {
            get => _isGuarantorSelection;
            set => SetValue(ref _isGuarantorSelection, value);
        }

        protected override string StartRange => StartPatient;

        protected override string EndRange => EndPatient;

        public string SearchPatient(string searchString, bool isEndRange)
        {
            string range = searchString;

            if (!CanPrefillRange(searchString) || _unitOfWork == null)
            {
                return range;
            }

            // IsGuarantorSelection chooses which repository property the search text is matched
            // against.
            string propertyName = IsGuarantorSelection ? nameof(Patient.GurantorNameFilterName) : nameof(Patient.NameFilterName);

            var patientToSet = _unitOfWork.GetRepository<Patient>()
                                          .Load(propertyName, $"{searchString}%")
                                          .Where(p => p.Status != EPatientStatus.Archived)
                                          .OrderBy(p => p.LastName)
                                          .ThenBy(p => p.FirstName)
                                          ;

            // For input "smi", the start takes the first "smi%" result in last-then-first-name
            // order and the end takes the last; with no result the input is returned unchanged.
            var VarToSet = isEndRange ? patientToSet.LastOrDefault() : patientToSet.FirstOrDefault();

            if (VarToSet != null)
            {
                range = VarToSet.ToString("L, F M");
            }

            return range;
        }
    }
}
