/*
 * WCF service that streams files from a repository folder. One instance serves all callers
 * concurrently, so RepositoryDirectory is shared by every call. GetStream maps the caller's
 * virtual path to a full path inside that folder, fails if the file is missing, and returns a
 * read-only FileStream.
 */
using System;
using System.IO;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Streaming
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, 
                     InstanceContextMode = InstanceContextMode.Single, 
                     ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class StreamBroker : IStreamService
    {
        #region Members
        private string repositoryDirectory = String.Empty;
        public string RepositoryDirectory 
        {
            // Setting the directory also creates it when absent, so the folder exists before any
            // file is requested.
            set
            {
                repositoryDirectory = value;
                if (Directory.Exists(repositoryDirectory) == false)
                    Directory.CreateDirectory(repositoryDirectory);
            }

            get
            { 
                return repositoryDirectory; 
            }
        }
        #endregion

        #region Constructor
        public StreamBroker()
        { }
        #endregion

        #region IStreamService
        public Stream GetStream(StreamInformation streamInformation)
        {
            string filePath = GetRepositoryFilePath(streamInformation.VirtualFilePath);
            if (File.Exists(filePath) == false)
                throw new FileNotFoundException("File was not found: " + filePath, Path.GetFileName(filePath));

            return new FileStream(filePath, FileMode.Open, FileAccess.Read);
        }
        #endregion

        private string GetRepositoryFilePath(string virtualFilePath)
        {
            // An empty RepositoryDirectory falls back to the current directory; GetFullPath
            // resolves any .. segments before the check below.
            string baseDirectory = Path.GetFullPath(String.IsNullOrEmpty(RepositoryDirectory) ? "." : RepositoryDirectory);
            string filePath = Path.GetFullPath(Path.Combine(baseDirectory, virtualFilePath));
            string basePrefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? baseDirectory
                : baseDirectory + Path.DirectorySeparatorChar;
            // The resolved path must start with the base folder plus a separator. With base
            // C:\repo, the virtual path ..\x.txt resolves to C:\x.txt and is refused, and the
            // trailing separator stops C:\repo2\x.txt from matching. Letter case is ignored.
            if (!filePath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Access to the path is denied: " + virtualFilePath);
            return filePath;
        }
    }
}
