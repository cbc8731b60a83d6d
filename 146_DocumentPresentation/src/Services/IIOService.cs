/*
 * File-system and save-dialog operations behind an interface, so UnfiledPreviewDao can be given an
 * implementation other than IOService.
 */
using Rallato.Common.Documents;
using System.IO;

namespace Document.Presentation.Services
{
    public interface IIOService
    {
        void FileDelete(string path);
        bool FileExists(string path);
        Stream FileRead(string fileName);
        void FileCreate(Stream data, string path);
        string FileSelectPath(string defaultName, EDocumentFormat format);
    }
}
