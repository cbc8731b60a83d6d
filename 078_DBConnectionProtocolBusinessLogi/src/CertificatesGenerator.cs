/*
 * Regenerates the engine's certificate and private key with OpenSSL and checks whether the current
 * pair is usable. All file paths are built lazily from the engine directory, which the registry
 * provider reads once per instance from the service's image path. GenerateNewCertificates stops
 * the service and renames the current pair aside as backups. It then runs openssl req to write a
 * new self-signed certificate and key, and accepts the result only if both files exist, their
 * moduli match and both were written within the last minute. On failure the backups are moved
 * back; either way the service is started again and leftover backups are deleted.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Windows.Forms;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class CertificatesGenerator
    {
        #region Constants

        /// <summary>
        /// Passed to openssl as -days: 365 * 4 = 1460 days, with leap days ignored.
        /// </summary>
        private const int NUMBER_OF_DAYS_TO_EXPIRE = 365 * 4; //Four year by default
        private const string CERTIFICATE_ISSUER_ORGANIZATION = "/CN=Pelnero Connection Certificate/O=WelveNex, Inc.";
        private const string PUBLIC_KEY_FILE_NAME = "ctsrvr.pem";
        private const string PRIVATE_KEY_FILE_NAME = "ctsrvr.key";
        /// <summary>
        /// Backups sit next to the originals under the same name with _backup appended.
        /// </summary>
        private const string PUBLIC_KEY_BACKUP_FILE_NAME = PUBLIC_KEY_FILE_NAME + "_backup";
        private const string PRIVATE_KEY_BACKUP_FILE_NAME = PRIVATE_KEY_FILE_NAME + "_backup";
        private const string OPENSSL_CONFIG_FILE_NAME = "openssl.cnf";
        /// <summary>
        /// Placeholders are config path, key output, day count, certificate output and subject, in
        /// that order; -x509 makes req emit a self-signed certificate instead of a request, and
        /// -nodes leaves the new 2048-bit RSA private key unencrypted.
        /// </summary>
        private const string OPENSSL_COMMANDLINE_PARAMS = "req -x509 -config \"{0}\" -newkey rsa:2048 -nodes -keyout \"{1}\" -days {2} -out \"{3}\" -subj \"{4}\"";
        /// <summary>
        /// Both modulus commands print only a Modulus= line; equal values show that the certificate
        /// carries the public half of that private key.
        /// </summary>
        private const string OPENSSL_GET_PRIVATE_KEY_MODULUS_COMMAND = "rsa -modulus -noout -in \"{0}\"";
        private const string OPENSSL_GET_PUBLIC_KEY_MODULUS_COMMAND = "x509 -modulus -noout -in \"{0}\"";
        private const string OPENSSL_EXECUTABLE_NAME = "openssl.exe";
        private const string PELNERO_ACE_SERVICE_NAME = "PelneroACEServer";
        #endregion

        #region Variables

        private readonly IRegistrySettingsProvider registrySettingsProvider;
        private readonly IMessageService messageService;
        private readonly IFileHelper fileHelper;
        private readonly IServicesHelper servicesHelper;
        private readonly ILaunchApplicationHelper launchApplicationHelper;
        private readonly ICertificatesHelper certificatesHelper;
        /// <summary>
        /// Backing fields for the lazy path properties below; null means not computed yet.
        /// </summary>
        private string openSslExecutablePath;
        private string aceEnginePath;
        private string openSslConfigFilePath;
        private string privateKeyFilePath;
        private string publicKeyFilePath;
        private string privateKeyBackupFilePath;
        private string publicKeyBackupFilePath;

        #endregion

        #region Computed Properties

        /// <summary>
        /// First access reads the engine directory from the registry; the default provider ends the
        /// process rather than return an empty path.
        /// </summary>
        public string AceEnginePath => aceEnginePath ?? (aceEnginePath = registrySettingsProvider.GetAceEnginePath());

        /// <summary>
        /// Each path joins the cached engine directory with a fixed file name and is computed once
        /// per instance, so a later registry change is not seen by the same object.
        /// </summary>
        private string OpenSslExecutablePath => openSslExecutablePath ?? (openSslExecutablePath = Path.Combine(AceEnginePath, OPENSSL_EXECUTABLE_NAME));
        
        private string OpenSslConfigFilePath => openSslConfigFilePath ?? (openSslConfigFilePath = Path.Combine(AceEnginePath, OPENSSL_CONFIG_FILE_NAME));

        private string PrivateKeyFilePath => privateKeyFilePath ?? (privateKeyFilePath = Path.Combine(AceEnginePath, PRIVATE_KEY_FILE_NAME));

        private string PublicKeyFilePath => publicKeyFilePath ?? (publicKeyFilePath = Path.Combine(AceEnginePath, PUBLIC_KEY_FILE_NAME));

        private string PrivateKeyBackupFilePath => privateKeyBackupFilePath ?? (privateKeyBackupFilePath = Path.Combine(AceEnginePath, PRIVATE_KEY_BACKUP_FILE_NAME));

        private string PublicKeyBackupFilePath => publicKeyBackupFilePath ?? (publicKeyBackupFilePath = Path.Combine(AceEnginePath, PUBLIC_KEY_BACKUP_FILE_NAME));

        #endregion

        #region Constructors

        /// <summary>
        /// Wires the concrete helpers; the registry provider made here creates its own message
        /// service, separate from the one passed in.
        /// </summary>
        public CertificatesGenerator()
            : this(new RegistrySettingsProvider(), new MessageService(), new FileHelper(), new ServicesHelper(), new LaunchApplicationHelper(), new CertificatesHelper())
        {
        }

        // Constructor with dependency injection
        public CertificatesGenerator(IRegistrySettingsProvider registrySettingsProvider, IMessageService messageService, IFileHelper fileHelper, IServicesHelper servicesHelper, ILaunchApplicationHelper launchApplicationHelper, ICertificatesHelper certificatesHelper)
        {
            this.registrySettingsProvider = registrySettingsProvider;
            this.messageService = messageService;
            this.launchApplicationHelper = launchApplicationHelper;
            this.fileHelper = fileHelper;
            this.servicesHelper = servicesHelper;
            this.certificatesHelper = certificatesHelper;
        }
        #endregion

        #region Certificates Operations
        
        public void GenerateNewCertificates()
        {
            // Clears leftovers from an earlier run first, because File.Move in
            // BackUpCertificateFiles fails when the backup name already exists.
            RemoveBackupCertificates();
            
            servicesHelper.StopService(PELNERO_ACE_SERVICE_NAME);

            // The return value is not used; if the originals are missing, nothing is renamed and
            // generation still goes ahead.
            BackUpCertificateFiles();

            string commandLine = string.Format(OPENSSL_COMMANDLINE_PARAMS, OpenSslConfigFilePath, PrivateKeyFilePath,
                                               NUMBER_OF_DAYS_TO_EXPIRE, PublicKeyFilePath, CERTIFICATE_ISSUER_ORGANIZATION);


            // Blocks until openssl exits; the launch result is not checked, so success is judged
            // only by inspecting the written files.
            launchApplicationHelper.LaunchApplication(OpenSslExecutablePath, commandLine, true, true);

            // A refused, cancelled or failed launch leaves the files absent or old, which this
            // check reports as failure.
            if (!IsCertsGeneratedCorrectly())
            {
                messageService.ShowErrorMessage("Issues occurred while generating certificates. Attempting to restore previous certificates.");

                // Restores only when both backups exist; otherwise whatever openssl left stays in
                // place.
                RestoreBackUpCertificateFiles();
            }
            else
            {
                messageService.ShowInfoMessage("Certificates were successfully updated.");
            }

            // Runs on both branches, so the service is restarted even after a failed generation.
            servicesHelper.StartService(PELNERO_ACE_SERVICE_NAME);

            // After a successful restore the backup names no longer exist and these deletions do
            // nothing; otherwise the old pair is discarded here.
            RemoveBackupCertificates();
        }

        /// <summary>
        /// Valid means both files exist and the moduli openssl reports for them match; the expiry
        /// date is not considered.
        /// </summary>
        public bool IsCurrentCertificatesValid()
        {
            // Short-circuits so openssl is not run when either file is missing.
            bool isCertificatesValid = fileHelper.IsFileExist(PublicKeyFilePath) && fileHelper.IsFileExist(PrivateKeyFilePath);

            if (isCertificatesValid)
            {
                isCertificatesValid = IsPemMatchesKey();
            }

            return isCertificatesValid;
        }

        /// <summary>
        /// Reads the expiry of the certificate file; false means the file could not be read or its
        /// date could not be parsed.
        /// </summary>
        public bool GetCertificateExpirationDate(out DateTime expirationDate)
        {
            return certificatesHelper.GetExpirationDate(this.PublicKeyFilePath, out expirationDate);
        }
        #endregion
        #region Business Logic

        /// <summary>
        /// Uses &amp; rather than &amp;&amp; so the key backup is deleted even when deleting the
        /// certificate backup fails; true only if both calls succeed, which includes backups that
        /// never existed.
        /// </summary>
        private bool RemoveBackupCertificates()
        {
            return fileHelper.DeleteFile(PublicKeyBackupFilePath) & fileHelper.DeleteFile(PrivateKeyBackupFilePath);
        }

        /// <summary>
        /// Adds a freshness check to the validity check, so that an old pair left in place by a
        /// failed openssl run is not accepted.
        /// </summary>
        private bool IsCertsGeneratedCorrectly()
        {
            bool certsGeneratedCorrectly = IsCurrentCertificatesValid();

            // Sampled after the openssl modulus checks have run, so their running time counts
            // against the one-minute window.
            DateTime processStarted = DateTime.UtcNow;

            DateTime publicKeyLastWriteDate;

            if (fileHelper.TryGetFileLastWriteDate(PublicKeyFilePath, out publicKeyLastWriteDate))
            {
                // Math.Abs makes the window symmetric: a file written 30 seconds earlier gives 0.5
                // minutes and passes, while one written 90 seconds earlier gives 1.5 and fails.
                certsGeneratedCorrectly &= Math.Abs(processStarted.Subtract(publicKeyLastWriteDate).TotalMinutes) < 1; //generated not more than one minute ago
            }
            else
            {
                // Reached only if reading the file information throws; a missing file instead
                // reports a placeholder time centuries in the past, which fails the window.
                certsGeneratedCorrectly = false;
            }

            DateTime privateKeyLastWriteDate;

            if (fileHelper.TryGetFileLastWriteDate(PrivateKeyFilePath, out privateKeyLastWriteDate))
            {
                certsGeneratedCorrectly &= Math.Abs(processStarted.Subtract(privateKeyLastWriteDate).TotalMinutes) < 1; //generated not more than one minute ago
            }
            else
            {
                certsGeneratedCorrectly = false;
            }



            return certsGeneratedCorrectly;
        }
        
        /// <summary>
        /// Uses &amp; so the key is moved even if moving the certificate fails; true only when both
        /// moves succeed.
        /// </summary>
        private bool BackUpCertificateFiles()
        {
            bool isBackUpCompleted = fileHelper.RenameFile(PublicKeyFilePath, PublicKeyBackupFilePath) &
                   fileHelper.RenameFile(PrivateKeyFilePath, PrivateKeyBackupFilePath);
            return isBackUpCompleted;
        }

        /// <summary>
        /// Deletes the current files first because File.Move does not overwrite an existing target,
        /// then renames each backup back to its original name.
        /// </summary>
        private void RestoreBackUpCertificateFiles()
        {
            if (fileHelper.IsFileExist(PublicKeyBackupFilePath) && fileHelper.IsFileExist(PrivateKeyBackupFilePath))
            {
                fileHelper.DeleteFile(PublicKeyFilePath);
                fileHelper.DeleteFile(PrivateKeyFilePath);

                fileHelper.RenameFile(PublicKeyBackupFilePath, PublicKeyFilePath);
                fileHelper.RenameFile(PrivateKeyBackupFilePath, PrivateKeyFilePath);
            }
        }

        /// <summary>
        /// True only when the private-key modulus is non-empty and equal to the certificate's; any
        /// exception from the openssl calls or the parsing yields false.
        /// </summary>
        private bool IsPemMatchesKey()
        {
            bool result = false;

            try
            {
                string privateKeyMD5 = GetKeyModulusMD5Value(KeyType.Private);

                string publicKeyMD5 = GetKeyModulusMD5Value(KeyType.Public);

                // The strings compared are modulus hex strings that have already been upper-cased.
                // No output (OpenSSL not run, e.g. refused by the signature check) is a failure too.
                return !string.IsNullOrEmpty(privateKeyMD5) && string.Compare(privateKeyMD5, publicKeyMD5, false, CultureInfo.InvariantCulture) == 0;
            }
            catch 
            {
            }

            return result;
        }

        /// <summary>
        /// Runs openssl against the key or the certificate and returns its output with the Modulus=
        /// prefix removed and upper-cased.
        /// </summary>
        private string GetKeyModulusMD5Value(KeyType keyType)
        {
            string commandLine;

            if (keyType == KeyType.Private)
            {
                commandLine = string.Format(OPENSSL_GET_PRIVATE_KEY_MODULUS_COMMAND, PrivateKeyFilePath);
            }
            else
            {
                commandLine = string.Format(OPENSSL_GET_PUBLIC_KEY_MODULUS_COMMAND, PublicKeyFilePath);
            }

            string resultOfFunction;

            // The return value is ignored; when the launch is refused or fails, the out value
            // stays empty or whitespace and is returned unchanged.
            launchApplicationHelper.TryGetLaunchApplicationOutput(OpenSslExecutablePath, commandLine, out resultOfFunction, true, true );

            if (!string.IsNullOrWhiteSpace(resultOfFunction))
            {
                // Cuts the 8-character prefix, so "Modulus=ab12" becomes "AB12"; any line break
                // after it is kept on both sides alike, and output shorter than the prefix throws
                // into the catch in IsPemMatchesKey.
                resultOfFunction = resultOfFunction.Substring("Modulus=".Length).ToUpperInvariant();
            }

            return resultOfFunction;
        }
        #endregion
        /// <summary>
        /// Selects which openssl command GetKeyModulusMD5Value builds and which file it reads.
        /// </summary>
        enum KeyType
        {
            Private,
            Public
        }
    }
}
