/*
 * Turns a path alias holding one %TOKEN% into a concrete folder path by joining the rest of the
 * alias onto a base folder. That base comes from the settings provider or from the Windows folder.
 * ResolveFolderNameFromAlias tests the general tokens in a fixed order. Only on a server install
 * does it fall through to ResolveServerFolderAlias, whose tokens map to folders beside the common
 * folder. An alias that matches nothing yields an empty string rather than an exception.
 */
using Rallato.Updater.Interfaces;
using System;
using System.IO;

namespace Rallato.Updater
{
    public class FolderNameResolver : IFolderNameResolver
    {
        private readonly ISettingsProvider SettingsProvider;
        private readonly IProductSpecificSettings ProductSettings;

        public FolderNameResolver(IIocContainer container)
        {
            ProductSettings = container.ResolveProductSpecificSettings();
            SettingsProvider = container.ResolveSettingsProvider();
        }

        /// <summary>
        /// The first token found wins, and a null alias is treated as empty. Each branch removes
        /// every occurrence of the token and trims leading backslashes, because Path.Combine
        /// returns a rooted second argument unchanged and would drop the base folder. Example:
        /// "%INSTALLPATH%\Bin" becomes Path.Combine(InstallPath, "Bin").
        /// </summary>
        public string ResolveFolderNameFromAlias(string alias)
        {
            string folderName = string.Empty;

            alias = alias ?? string.Empty;

            if (alias.Contains("%COMMONPATH%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath, alias.Replace("%COMMONPATH%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%COMMONPATHDATA%"))
            {
                folderName = Path.Combine(SettingsProvider.DATAPath, alias.Replace("%COMMONPATHDATA%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%COMMONPATHTUTOR%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath, "TutorSQL", alias.Replace("%COMMONPATHTUTOR%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%INSTALLPATH%"))
            {
                folderName = Path.Combine(SettingsProvider.InstallPath, alias.Replace("%INSTALLPATH%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%DOCPATH%"))
            {
                folderName = Path.Combine(SettingsProvider.DOCPath, alias.Replace("%DOCPATH%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%EXEPATH%"))
            {
                folderName = Path.Combine(SettingsProvider.EXEPath, alias.Replace("%EXEPATH%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%WINDIR%"))
            {
                folderName = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                    alias.Replace("%WINDIR%", "").TrimStart('\\')
                );
            }
            else if (alias.Contains("%HELPDIR%"))
            {
                folderName = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                    "Help",
                    alias.Replace("%HELPDIR%", "").TrimStart('\\')
                );
            }
            else if (alias.Contains("%UPDATERSRVC%"))
            {
                folderName = Path.Combine(SettingsProvider.EXEPath, "Updater_Service", alias.Replace("%UPDATERSRVC%", "").TrimStart('\\'));
            }
            else
            {
                // On a non-server install an unmatched alias stays empty. On a server the
                // protected tokens are tried next, and the result is still empty if none of them
                // matches.
                if (SettingsProvider.IsRallatoServer)
                {
                    folderName = ResolveServerFolderAlias(alias);
                }
            }
            return folderName;
        }

        /// <summary>
        /// Builds each base folder by replacing every case-sensitive "Common" in COMMONPath with a
        /// sibling subfolder, including any "Common" in a parent folder name. Example: COMMONPath
        /// "C:\Rallato\Common" with "%PROTECTED_SQLDATA%\x" gives "C:\Rallato\DB\PelneroSQL.DBS\x".
        /// </summary>
        private string ResolveServerFolderAlias(string alias)
        {
            string folderName = string.Empty;
            if (alias.Contains("%PROTECTED_SQLDATA%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath.Replace(@"Common", @"DB\PelneroSQL.DBS"), alias.Replace("%PROTECTED_SQLDATA%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%PROTECTED_SQLTUTOR%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath.Replace(@"Common", @"DB\TutorSQL.DBS"), alias.Replace("%PROTECTED_SQLTUTOR%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%PROTECTED_FCBIN%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath.Replace(@"Common", @"Server Files\Faircom_bin"), alias.Replace("%PROTECTED_FCBIN%", "").TrimStart('\\'));
            }
            else if (alias.Contains("%PROTECTED_DTXTOOLS%"))
            {
                folderName = Path.Combine(SettingsProvider.COMMONPath.Replace(@"Common", @"Server Files\Pelnero_tools"), alias.Replace("%PROTECTED_DTXTOOLS%", "").TrimStart('\\'));
            }

            return folderName;
        }
    }
}
