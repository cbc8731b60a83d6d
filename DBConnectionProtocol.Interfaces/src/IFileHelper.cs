using System;

namespace DBConnectionProtocol.Interfaces
{
    public interface IFileHelper
    {
        bool DeleteFile(string fileName);
        bool RenameFile(string originalName, string newName);
        bool IsFileExist(string filePath);
        bool TryGetFileLastWriteDate(string filePath, out DateTime creationDateTime);
    }
}
