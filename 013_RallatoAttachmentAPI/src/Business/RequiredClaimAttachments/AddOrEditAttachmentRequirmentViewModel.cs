/*
 * View model for a dialog that either creates new payor-specific attachment requirements or edits
 * one existing requirement. When an edit target is given, it is copied into the Requirements list
 * as a custom record and the original is left untouched. Otherwise the list starts empty, and the
 * user picks a payor and adds requirements for it. Each add or delete calls UpdateOkEnabled, which
 * decides whether OK can be pressed. The caller reads Requirements and DialogResult once the
 * dialog closes.
 */
using Pelnero.Common.Entities;
using Rallato.AttachmentAPI.Business.Events;
using Brivino.Gui.Mvvm;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.Common.Claims;
using Rallato.AttachmentAPI.Controllers;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class AddOrEditAttachmentRequirmentViewModel : BaseViewModel, IAddOrEditAttachmentRequirmentViewModel
    {
        public delegate void RequirementHandler(object sender, RequirementEventArgs e);

        public event RequirementHandler RequirementsChanged;

        private Payor payor;
        private RequiredAttachment selected;

        public List<RequiredAttachment> Requirements { get; set; } = new List<RequiredAttachment>();
        public readonly RequiredAttachment EditTarget;
        public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

        public AddOrEditAttachmentRequirmentViewModel(Brivino.Gui.Mvvm.IInvoker invoker, RequiredAttachment editTarget, List<Payor> payors, List<object> procedures) : base(invoker)
        {
            Title = "Add Claim Requirements";
            // Payors must be assigned before CopyRequirement runs, because the copy looks up the
            // edited requirement's payor in that list.
            EditTarget = editTarget;
            Payors = payors;
            Procedures = procedures;
            CopyRequirement();
            if (EditTarget != null)
            {
                Title = "Edit Claim Requirement";
            }
        }

        private void CopyRequirement()
        {
            if (EditTarget != null)
            {
                // The copy keeps DbId only when the target is already custom; a non-custom target
                // yields a copy with DbId 0. The copy is always marked custom.
                var requirementCopy = new RequiredAttachment()
                {
                    DbId = EditTarget.IsCustom ? EditTarget.DbId : 0,
                    AdaCode = EditTarget.AdaCode,
                    Description = EditTarget.Description,
                    PayorDescription = EditTarget.PayorDescription,
                    PayorId = EditTarget.PayorId,
                    IsMedical = EditTarget.IsMedical,
                    IsCustom = true
                };
                Requirements.Add(requirementCopy);
                Selected = requirementCopy;
                // Null when no payor in the list has the target's PayorId.
                payor = Payors.FirstOrDefault(p => p.PayorId == EditTarget.PayorId);
            }
        }

        public Payor SelectedPayor
        {
            get
            {
                return payor;
            }
            set
            {
                if (payor != value)
                {
                    payor = value;
                    // PayorDescription is derived from the payor, so it is announced as changed
                    // too.
                    NotifyPropertyChanged(nameof(SelectedPayor));
                    NotifyPropertyChanged(nameof(PayorDescription));
                }
            }
        }

        public string PayorDescription
        {
            get
            {
                // Falls back to "[No Name]" when no payor is selected or its DisplayName is null.
                return payor?.DisplayName ?? "[No Name]";
            }
        }

        public void SelectPayor()
        {
            var view = new UI.SelectPayorForm();
            var viewModel = new SelectPayorViewModel(view, Payors);
            view.View(viewModel);
            // Only an OK result replaces the selection; cancelling keeps the current payor.
            if (viewModel.DialogResult == DialogResult.OK)
            {
                SelectedPayor = viewModel.SelectedPayor;
            }
        }

        public RequiredAttachment Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (value != selected)
                {
                    // Values not in Requirements are stored as null, so Selected is always a
                    // member of the list or null.
                    selected = Requirements.Contains(value) ? value : null;
                    NotifyPropertyChanged(nameof(Selected));
                }
            }
        }

        public List<Payor> Payors { get; private set; }

        public List<object> Procedures { get; private set; }

        public bool AddEnabled
        {
            get
            {
                return SelectedPayor != null;
            }
        }

        /// <summary>
        /// Payor selection is enabled only while the list is empty, which keeps added requirements
        /// on a single payor.
        /// </summary>
        public bool SelectPayorEnabled => Requirements.Count == 0;

        public string Title { get; set; }

        public bool OkEnabled { get; set; }

        public void AddRequirement()
        {
            if (SelectedPayor != null)
            {
                var newRequirement = new RequiredAttachment(true)
                {
                    PayorId = SelectedPayor.PayorId,
                    PayorDescription = SelectedPayor.Name,
                    IsMedical = SelectedPayor.IsMedical,
                    IsCustom = true
                };
                Requirements.Add(newRequirement);
                Selected = newRequirement;
                // Subscribers hear of the addition before the payor controller ensures a default
                // is selected for that payor.
                RequirementsChanged?.Invoke(this, new RequirementEventArgs(ERequirementOperation.Added, newRequirement));
                var payorController = InsurancePayorController.Factory.Make();
                payorController.EnsurePayorIdHasDefaultSelected(SelectedPayor);
                NotifyPropertyChanged(nameof(Requirements));
                NotifyPropertyChanged(nameof(SelectPayorEnabled));
            }
            UpdateOkEnabled();
        }

        public void DeleteRequirement()
        {
            var requirementToDelete = Selected;
            if (requirementToDelete != null)
            {
                var deleteId = requirementToDelete.DbId;
                // The requirement whose DbId matches the edit target's cannot be removed. For
                // example, editing a custom requirement with DbId 42 gives a copy with DbId 42,
                // and that copy stays. With no edit target the comparison is against null, so any
                // selection is removed.
                if (EditTarget?.DbId != deleteId)
                {
                    Requirements.Remove(requirementToDelete);
                    Selected = null;
                    NotifyPropertyChanged(nameof(Requirements));
                    NotifyPropertyChanged(nameof(SelectPayorEnabled));
                }
            }
            UpdateOkEnabled();
        }

        public List<string> GetRequirementList()
        {
            var requirementDescriptions = EnumHelper.GetEnumDescriptions(EAttachmentRequirement.None);
            return requirementDescriptions;
        }

        public void UpdateOkEnabled()
        {
            // OK needs at least one requirement, every one with a non-blank ADA code, and, when
            // editing, at least one changed record.
            var requirementsValid = Requirements.Count > 0;
            foreach (var requirement in Requirements)
            {
                if (string.IsNullOrWhiteSpace(requirement.AdaCode))
                {
                    requirementsValid = false;
                    break;
                }

            }
            OkEnabled = requirementsValid && AreAnyRequirementsChanged();
            NotifyPropertyChanged(nameof(OkEnabled));
        }

        private bool AreAnyRequirementsChanged()
        {
            if (EditTarget == null)
            {
                // In add mode any valid list counts as a change.
                return true;
            }
            return Requirements.Any(r => r.IsChanged);
        }
    }
}
