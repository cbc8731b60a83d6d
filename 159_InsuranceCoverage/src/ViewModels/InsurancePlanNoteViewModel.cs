/*
 * Edits the note on one insurance carrier. The carrier is loaded through the insurance service at
 * construction and on each Refresh, the Note property reads and writes that loaded object, and
 * Save writes it back through the same service.
 */
using Rallato.Common.Data;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.ViewModels
{
    public class InsurancePlanNoteViewModel : BaseViewModel, IInsuranceNoteViewModel
    {
        private readonly IInsuranceService _insuranceService;
        private readonly int _carrierId;
        private InsuranceCarrier _carrier;
        public InsurancePlanNoteViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, bool isEditMode) : base(invoker)
        {
            _insuranceService = insuranceService;
            _carrierId = carrierId;
            IsEditMode = isEditMode;
            // Because loading happens here, the constructor throws a DatabaseException when no
            // carrier is found for the id, so a constructed instance always holds a carrier.
            Refresh();
        }

        public bool IsDirty { get; set; }
        public bool IsValid => true;

        public string Note
        {
            get => _carrier.Note;
            set
            {
                // Assigning the text the note already has is ignored, so the dirty flag only turns
                // on for a real change.
                if (_carrier?.Note == value)
                    return;

                _carrier.Note = value;
                IsDirty = true;
                NotifyPropertyChanged(nameof(IsDirty));
            }
        }
        public bool IsEditMode { get; set; }

        public void Refresh()
        {
            _carrier = _insuranceService.LoadCarrier(_carrierId);
            if (_carrier == null)
            {
                throw new DatabaseException("Carrier could not be loaded");
            }
            NotifyPropertyChanged(nameof(Note));
            // Cleared after a reload because the note now matches stored data; no change
            // notification is raised for this reset.
            IsDirty = false;
        }

        public bool Save()
        {
            _insuranceService.SaveCarrierNote(_carrier);
            return true;
        }
    }
}
