/*
 * State and commands behind the preview window. The presenter fills Content, Format and
 * DocumentName; Save, Preview and Print are exposed as commands. Preview and Print receive the
 * display control as command parameter, and all three stay disabled until IsContentSetup holds.
 */
using Rallato.Common.Documents;
using Rallato.Controls.WPF.MVVM;
using Rallato.Controls.WPF.MVVM.Generic;
using Document.Presentation.Core;
using System.IO;
using System.Windows.Input;

namespace Document.Presentation.ViewModels
{
    public class UnfiledPreviewViewModel
    {
        private readonly IUnfiledPreviewDao _dao;

        public UnfiledPreviewViewModel(IUnfiledPreviewDao dao)
        {
            _dao = dao;
        }

        public Stream Content { get; set; }
        public EDocumentFormat Format { get; set; }
        public string DocumentName { get; set; }

        /// <summary>
        /// Each read of these properties builds a new RelayCommand around the private handlers
        /// below.
        /// </summary>
        public ICommand SaveCommand => new RelayCommand(SaveExecuted, CanSaveExecute);
        public ICommand PreviewCommand => new RelayCommand<IPreviewDocument>(PreviewExecuted, CanPreviewExecute);
        public ICommand PrintCommand => new RelayCommand<IPrintDocument>(PrintExecuted, CanPrintExecute);

        private bool CanPreviewExecute(IPreviewDocument previewDocument)
        {
            return previewDocument != null && IsContentSetup();
        }

        private void PreviewExecuted(IPreviewDocument previewDocument)
        {
            if (previewDocument != null)
            {
                previewDocument.Preview(Content, Format);
            }
        }
        private bool CanPrintExecute(IPrintDocument printDocument)
        {
            return printDocument != null && IsContentSetup();
        }

        private void PrintExecuted(IPrintDocument printDocument)
        {
            if (printDocument != null)
            {
                // Only the format is passed; the control prints the page it is currently showing.
                printDocument.Print(Format);
            }
        }

        private bool CanSaveExecute()
        {
            return IsContentSetup();
        }

        private void SaveExecuted()
        {
            // The DAO rewinds Content before writing, so saving still works after Preview has read
            // the stream.
            this._dao?.Save(Content, Format, DocumentName);
        }

        /// <summary>
        /// EDocumentFormat.Undefined counts as "no content", even when a stream is present.
        /// </summary>
        private bool IsContentSetup()
        {
            return Content != null && Format != EDocumentFormat.Undefined;
        }
    }
}
