/*
 * Contract for the add-or-edit requirement dialog's state: the requirements being edited and the
 * selected one, the payor choice and its list, the procedures, enable flags for add, payor
 * selection and OK, the dialog result, and commands.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public interface IAddOrEditAttachmentRequirmentViewModel
    {
        List<RequiredAttachment> Requirements { get; set; }
        RequiredAttachment Selected { get; set; }

        DialogResult DialogResult { get; set; }

        string PayorDescription { get; }
        Payor SelectedPayor { get; set; }
        List<Payor> Payors { get; }
        List<object> Procedures { get; }

        bool AddEnabled { get; }
        bool SelectPayorEnabled { get; }
        /// <summary>
        /// The handler type is nested in the concrete AddOrEditAttachmentRequirmentViewModel class,
        /// so this interface depends on that class.
        /// </summary>
        event AddOrEditAttachmentRequirmentViewModel.RequirementHandler RequirementsChanged;

        void AddRequirement();
        void DeleteRequirement();

        List<string> GetRequirementList();

        void SelectPayor();

        string Title { get; }
        bool OkEnabled { get; }
        void UpdateOkEnabled();
    }
}
