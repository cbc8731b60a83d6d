/*
 * Narrows server-supplied update lists to the items that apply to the installed product version.
 * The local and service filters walk their list backwards and remove items in place. Each asks
 * IsInstalledVersionLower and IsInstalledVersionGreater to compare the installed version with an
 * item's minimum and maximum. The local filter then returns a copy sorted by install order. A
 * version bound of "0", or one that VersionIsValid rejects, places no limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    public class UpdatesListFilterer : IUpdatesListFilterer
    {
        private readonly ISettingsProvider SettingsProvider;
        private readonly ILogger Logger;
        private readonly IFileSystemHelper FileSystemHelper;

        public UpdatesListFilterer(IIocContainer container)
        {
            SettingsProvider = container.ResolveSettingsProvider();
            Logger = container.ResolveDefaultLogger();
            FileSystemHelper = container.ResolveFileSystemHelper();
        }

        /// <summary>
        /// Returns a new list of the items flagged NonCspAvailable; the input list is left as it
        /// was.
        /// </summary>
        public List<ServiceUpdateItems> ApplyNonCspUpdateListFilter(List<ServiceUpdateItems> serverUpdateItemsList)
        {
            return serverUpdateItemsList.Where(sui => sui.NonCspAvailable).ToList();
        }

        /// <summary>
        /// Removes items from the caller's own list, counting down so that RemoveAt never shifts an
        /// index still to be visited. Items coded "Test" are always removed. Items whose code is in
        /// localUpdateItemsList are kept without any version check.
        /// </summary>
        public List<LocalUpdateItem> ApplyLocalUpdateListFilter(List<LocalUpdateItem> serverUpdateItemsList, List<string> localUpdateItemsList)
        {
            var updatesListCount = serverUpdateItemsList.Count;
            while (updatesListCount-- > 0)
            {
                var currentPackageCode = serverUpdateItemsList[updatesListCount].PKGCODE;

                var localUpdateAlreadyInstalled = localUpdateItemsList.Contains(currentPackageCode);
                var currentItemIsTest = false;
                var currentInstalledVersionIsLower = false;
                var currentInstalledVersionIsHigher = false;

                if (currentPackageCode == "Test")
                {
                    currentItemIsTest = true;
                }
                else
                {
                    if (!localUpdateAlreadyInstalled)
                    {
                        var requiredVersion = serverUpdateItemsList[updatesListCount].REQPMVER;
                        currentInstalledVersionIsLower = IsInstalledVersionLower(requiredVersion);

                        var maxVersion = serverUpdateItemsList[updatesListCount].MAXVER;
                        currentInstalledVersionIsHigher = IsInstalledVersionGreater(maxVersion);
                    }
                }

                // Example: installed 21.1.0 compares as lower than a REQPMVER of 21.2, so the item
                // is removed.
                if (currentItemIsTest || currentInstalledVersionIsLower || currentInstalledVersionIsHigher)
                {
                    serverUpdateItemsList.RemoveAt(updatesListCount);
                }
            }

            return SortUpdateList(serverUpdateItemsList);
        }

        public List<ServiceUpdateItems> ApplyServiceUpdateListFilter(List<ServiceUpdateItems> serverUpdateItemsList)
        {
            Logger.LogThis("Filtering list of Service Update Items to display.");
            var updatesListCount = serverUpdateItemsList.Count;
            while (updatesListCount-- > 0)
            {
                Logger.LogThis("Evaluating " + serverUpdateItemsList[updatesListCount].DisplayName);

                var requiredVersion = serverUpdateItemsList[updatesListCount].REQPMVER;
                var maxVersion = serverUpdateItemsList[updatesListCount].MAXVER;
                var currentInstalledVersionIsLower = IsInstalledVersionLower(requiredVersion);
                // The maximum is checked only when the minimum passes, which also skips its log
                // line. Unlike the local filter, this one exempts no item as installed or test.
                var currentInstalledVersionIsHigher = !currentInstalledVersionIsLower && IsInstalledVersionGreater(maxVersion);
                if (currentInstalledVersionIsLower || currentInstalledVersionIsHigher)
                {
                    serverUpdateItemsList.RemoveAt(updatesListCount);
                }
            }

            return serverUpdateItemsList;
        }

        /// <summary>
        /// Bounds and InstallVer are parsed as System.Version, so InstallVer must parse whenever a
        /// bound is set.
        /// </summary>
        private bool IsInstalledVersionLower(string requiredVersion)
        {
            var versionTooLow = false;
            if (this.FileSystemHelper.VersionIsValid(requiredVersion) && requiredVersion != "0")
            {
                var installedVersion = new Version(SettingsProvider.InstallVer);

                if (installedVersion.CompareTo(new Version(requiredVersion)) < 0)
                {
                    versionTooLow = true;
                    Logger.LogThis("Current version is lower than requiredVersion, removing from list.");
                }
            }
            else
            {
                Logger.LogThis("Defaulted to include update in list.");
            }
            return versionTooLow;
        }

        /// <summary>
        /// System.Version treats unset components as lower than 0. So installed 21.2.0 is greater
        /// than a MAXVER of 21.2, and the item is removed.
        /// </summary>
        private bool IsInstalledVersionGreater(string maxVersion)
        {
            var versionTooHigh = false;
            if (this.FileSystemHelper.VersionIsValid(maxVersion) && maxVersion != "0")
            {
                var installedVersion = new Version(SettingsProvider.InstallVer);

                if (installedVersion.CompareTo(new Version(maxVersion)) > 0)
                {
                    versionTooHigh = true;
                    Logger.LogThis("Current version is greater than maxVersion, removing from list.");
                }
            }
            else
            {
                Logger.LogThis("Defaulted to include update in list.");
            }
            return versionTooHigh;
        }

        /// <summary>
        /// OrderBy is stable, so items with equal InstallOrder keep their relative order. The
        /// logged count covers only items not yet installed, and nothing is logged when it is zero.
        /// </summary>
        private List<LocalUpdateItem> SortUpdateList(List<LocalUpdateItem> updatesList)
        {
            updatesList = updatesList.OrderBy(x => x.InstallOrder).ToList();
            var numberUpdates = updatesList.Count(x => x.Installed == false);

            if (numberUpdates > 0)
            {
                Logger.LogThis("Sorting list of updates to display.");
                Logger.LogThis($"There is a list of {numberUpdates} update(s) to be installed.");
            }

            return updatesList;
        }
    }
}
