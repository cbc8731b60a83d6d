/*
 * Contract for the bindable state behind the required-attachment management screen: the full and
 * filtered requirement lists, the current selection, flags that enable edit and delete, a
 * dental/medical toggle, and commands to add, edit, delete and import requirements. Through
 * INotifyPropertyChanged, implementations tell bound views when any of these change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelnero.Common.Entities;

namespace Rallato.AttachmentAPI.Business
{
    public interface IManageRequiredAttachmentsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// List<RequiredAttachment> of all required attachments.
        /// </summary>
        List<RequiredAttachment> Attachments { get; set; }

        List<RequiredAttachment> FilteredAttachments { get; }

        /// <summary>
        /// List<object> containing List<RequiredAttachment> elements that are selected.
        /// </summary>
        List<object> SelectedAttachments { get; set; }

        bool EditEnabled { get; }
        bool DeleteEnabled { get; }

        bool ShowDental { get; set; }
        bool ShowMedical { get; set; }

        bool ShowRequirementImport { get; }
        
        void AddRequirement();

        void EditRequirement();

        void DeleteRequirements();

        void ImportRequirements();
    }
}
