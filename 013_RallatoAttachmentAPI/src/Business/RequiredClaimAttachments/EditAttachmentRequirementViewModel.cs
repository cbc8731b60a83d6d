/*
 * Wraps one RequiredAttachment together with the parent add-or-edit view model, exposing IsValid
 * and IsChanged flags that a view can bind to. ValidateAttachment recomputes both flags from the
 * attachment. Each setter raises PropertyChanged only when the value really changes.
 */
using Pelnero.Common.Entities;
using System.ComponentModel;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class EditAttachmentRequirementViewModel : INotifyPropertyChanged
    {
        private bool _isChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool DeletedEnabled { get; set; } = true;

        public EditAttachmentRequirementViewModel(RequiredAttachment attachment, IAddOrEditAttachmentRequirmentViewModel viewModel)
        {
            Attachment = attachment;
            Data = viewModel;
        }

        /// <summary>
        /// Starts as valid until ValidateAttachment is first called.
        /// </summary>
        private bool _isValid = true;

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                if (value != _isValid)
                {
                    _isValid = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsValid)));
                }
            }
        }

        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                if (value != _isChanged)
                {
                    _isChanged = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChanged)));
                }
            }

        }

        public RequiredAttachment Attachment { get; private set; }

        public IAddOrEditAttachmentRequirmentViewModel Data { get; private set; }


        internal void ValidateAttachment()
        {
            // Valid requires both a non-blank Description and a non-blank ADA code, and
            // whitespace-only text counts as blank. IsChanged mirrors the attachment's own flag.
            IsValid = !string.IsNullOrWhiteSpace(Attachment.Description) && !string.IsNullOrWhiteSpace(Attachment.AdaCode);
            IsChanged = Attachment.IsChanged;
        }
    }
}
