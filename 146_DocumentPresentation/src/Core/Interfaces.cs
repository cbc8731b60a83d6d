/*
 * Contracts for the preview flow: a view that shows the view model, storage that reads and saves
 * streams, and the preview and print abilities WebBasedControl hands to the view model's commands.
 */
using Rallato.Common.Documents;
using Document.Presentation.ViewModels;
using System.IO;

namespace Document.Presentation.Core
{
    public interface IUnfiledPreviewView
    {
        void View(UnfiledPreviewViewModel vm);
    }

    public interface IUnfiledPreviewDao
    {
        void Save(Stream data, EDocumentFormat Format, string defaultName);
        Stream Read(string filePath);
    }

    public interface IPreviewDocument
    {
        void Preview(Stream stream, EDocumentFormat format);
    }

    public interface IPrintDocument
    {
        void Print(EDocumentFormat format);
    }
}
