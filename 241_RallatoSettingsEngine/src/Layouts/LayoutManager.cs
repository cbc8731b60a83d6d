/*
 * Manages named screen layouts that are stored as setting files under one key name, keeping
 * reserved layouts apart from user layouts. The actual capture and restore of UI state is
 * delegated to SettingsEngine, working with an ILayoutMananger that also owns the layouts menu.
 * Layout names come from SettingInfo.GetLayoutNames with a "<key>.Reserved." or "<key>.Layout."
 * prefix stripped, and file paths come from SettingInfo.GetCustomizeFileName. Saving, deleting and
 * renaming act on the user layout file and then push the refreshed user list to the menu. The
 * startup layout is copied to a "<key>.backup" file before each save, and applying startup falls
 * back to that copy when Helpers.DockManangerNode.LastDockNodeWasValid comes back false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;

using Brivino.Logging;

namespace Rallato.SettingsEngine.Layouts
{
    public class LayoutManager
    {
        internal static readonly ILog log = Logging.MakeLogger<LayoutManager>();

        /// <summary>
        /// Caption for every message box this class shows.
        /// </summary>
        private const string PELNERO_DENTAL_SYSTEMS = "Pelnero Dental Systems";
        internal const string RESERVED_STARTUP = "Startup";

        /// <summary>
        /// Key that prefixes every layout name and file; it is fixed at construction and shared by
        /// all lookups, saves and applies.
        /// </summary>
        private readonly string _layoutKeyName;

        /// <summary>
        /// Receives applied settings, menu refreshes and FinalizeLayout calls; it must be non-null,
        /// since the constructor calls it at once.
        /// </summary>
        private readonly ILayoutMananger _applyGuy;
        
        public LayoutManager(ILayoutMananger applyGuy, String baseFileName)
        {
            _applyGuy = applyGuy;
            _layoutKeyName = baseFileName;
            // The menu is filled from user layouts only, so reserved layouts never appear in it.
            _applyGuy.RefreshMenuItems(GetUserLayouts().ToArray());
        }

        #region Protect reserved layouts

        /// <summary>
        /// Compares ignoring case against a reserved list rebuilt on each call, so "evening"
        /// matches a reserved "Evening"; null returns false.
        /// </summary>
        public bool IsReservedLayout(string checkMeOut)
        {
            bool rv = false;
            if (checkMeOut != null)
            {
                List<string> reservedLayouts = GetReservedLayouts();
                foreach (string name in reservedLayouts)
                {
                    if (string.Compare(name, checkMeOut, true) == 0)
                    {
                        rv = true;
                        break;
                    }
                }
            }

            return rv;
        }

        internal List<string> GetReservedLayouts()
        {
            List<string> reservedLayouts = new List<string>();
            // Items that lack the reserved prefix parse to an empty string and are dropped;
            // duplicates are kept.
            List<string> customizations = SettingInfo.GetLayoutNames(_layoutKeyName, false, true);

            foreach (string item in customizations)
            {
                string layoutItem = ParseOutViewLayoutItem(item, true);
                if (!string.IsNullOrEmpty(layoutItem))
                {
                    reservedLayouts.Add(layoutItem);
                }
            }

            return reservedLayouts;
        }


        /// <summary>
        /// Any exception is logged and the names gathered so far are returned, so a failure gives a
        /// partial or empty list rather than an error.
        /// </summary>
        internal List<string> GetUserLayouts()
        {

            List<string> customLayouts = new List<string>();

            try
            {
                List<string> customLayoutsArr = SettingInfo.GetLayoutNames(_layoutKeyName, true, false);

                foreach (string item in customLayoutsArr)
                {
                    string layoutItem = ParseOutViewLayoutItem(item, false);
                    // Duplicates are removed with a case-sensitive Contains.
                    if (!string.IsNullOrEmpty(layoutItem) && !customLayouts.Contains(layoutItem))
                    {
                        customLayouts.Add(layoutItem);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in layout manager : ", ex);
            }

            return customLayouts;
        }

        /// <summary>
        /// Reserved names come first in their listed order, followed by each user name not already
        /// present.
        /// </summary>
        internal List<string> GetAllLayouts()
        {
            List<string> all = GetReservedLayouts();

            foreach (string layout in GetUserLayouts())
            {
                if (!all.Contains(layout))
                {
                    all.Add(layout);
                }
            }

            return all;
        }

        private string GetLayoutFileName(string layoutName, ESettingFileType eType)
        {
            // return fullfilename
            return new SettingInfo(eType).GetCustomizeFileName(_layoutKeyName, layoutName, true);
        }

        public bool IsUserLayoutNameInUse(string layoutName)
        {
            return File.Exists(GetLayoutFileName(layoutName, ESettingFileType.Layout));
        }

        /// <summary>
        /// The reserved-layout file is checked before the user file; either one existing counts as
        /// in use.
        /// </summary>
        public bool IsLayoutNameInUse(string layoutName)
        {
            if (File.Exists(GetLayoutFileName(layoutName, ESettingFileType.ReservedLayout)))
            {
                return true;
            }

            return IsUserLayoutNameInUse(layoutName);
        }

        /// <summary>
        /// Only letters, digits and spaces pass, so "Day 2" is valid and "Day_2" is not; null and
        /// "" both return true, which leaves callers to check for emptiness.
        /// </summary>
        public static bool IsValidLayoutName(String checkMeOut)
        {
            if (checkMeOut != null)
            {
                foreach (char letter in checkMeOut)
                {
                    if (!char.IsLetterOrDigit(letter))
                        if (letter != ' ')
                            return false;
                }
            }

            return true;
        }
        #endregion

        #region Layout Manager Functions

        /// <summary>
        /// Returns true when no file exists, and returns false only for an invalid name or a failed
        /// delete; the menu is refreshed only after an actual delete.
        /// </summary>
        internal bool DeleteLayout(string layout)
        {
            if (!IsValidLayoutName(layout))
            {
                return false;
            }

            bool deleted = true;
            string fName = GetLayoutFileName(layout, ESettingFileType.Layout);

            try
            {
                if (File.Exists(fName))
                {
                    File.Delete(fName);
                    _applyGuy.RefreshMenuItems(GetUserLayouts().ToArray());
                }
            }
            catch (Exception ex)
            {
                log.Error("Error unable to delete customization file :", ex);
                deleted = false;
            }

            return deleted;
        }

        /// <summary>
        /// Only the new name is validated, and the call returns true without doing anything when
        /// the old file is missing or both names map to the same path.
        /// </summary>
        internal bool RenameLayout(string oldLayout, string newLayout)
        {
            if (!IsValidLayoutName(newLayout))
            {
                MessageBox.Show("A layout name may only contain alphanumeric characters: A-Z, a-z, 0-9 and SPACE",
                    PELNERO_DENTAL_SYSTEMS);
                return false;
            }

            bool renamed = true;
            string oldFName = GetLayoutFileName(oldLayout, ESettingFileType.Layout);
            try
            {
                if (File.Exists(oldFName))
                {
                    string newFName = GetLayoutFileName(newLayout, ESettingFileType.Layout);
                    if (oldFName != newFName)
                    {
                        // The target is deleted first because File.Move throws when the
                        // destination exists, so renaming onto an existing user layout replaces
                        // it.
                        if (File.Exists(newFName))
                        {
                            File.Delete(newFName);
                        }

                        File.Move(oldFName, newFName);
                        _applyGuy.RefreshMenuItems(GetUserLayouts().ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error unable to rename customization file :", ex);
                renamed = false;
            }

            return renamed;
        }

        public void SaveAsNewLayout()
        {
            SaveLayoutForm.Launch(this);
        }

        /// <summary>
        /// Order: name characters, then reserved names (an exact, case-sensitive Contains), then
        /// the write, then an optional menu refresh; the write's result is returned either way.
        /// </summary>
        internal bool SaveCurrentLayout(string layout, bool refreshMenu, bool saveToolBarChanges)
        {
            if (!IsValidLayoutName(layout))
            {
                MessageBox.Show("A layout name may only contain alphanumeric characters: A-Z, a-z, 0-9 and SPACE",
                    PELNERO_DENTAL_SYSTEMS);
                return false;
            }

            if (GetReservedLayouts().Contains(layout))
            {
                MessageBox.Show("This layout name is reserved and may not be used.",
                    PELNERO_DENTAL_SYSTEMS);
                return false;
            }

            // The toolbar flag only selects which setting file type SettingsEngine writes.
            var eType = saveToolBarChanges ? ESettingFileType.LayoutIncludeToolBarChanges : ESettingFileType.Layout;


            bool result = SettingsEngine.GenerateSettingFile(_applyGuy, _layoutKeyName,
                    eType, layout);

            if (refreshMenu)
            {
                _applyGuy.RefreshMenuItems(GetUserLayouts().ToArray());
            }

            return result;
        }

        public bool SaveCurrentLayout(string layoutName, string userId, bool refreshMenu)
        {
            return SaveCurrentLayout(layoutName, refreshMenu, false);
        }

        public bool SaveAsStartupLayout()
        {
            // Back up the startup layout to facilitate reset to previous layout.
            try
            {
                var startup = new SettingInfo(ESettingFileType.Startup);
                // The current file convention, where GenerateSettingFile writes the startup file.
                string startupFullPath = startup.GetCustomizeFileName(_layoutKeyName, string.Empty, false);
                // The backup lives under the key name plus ".backup", which is the key
                // ApplyStartupLayout falls back to.
                string backupFullPath = startup.GetCustomizeFileName(this._layoutKeyName + ".backup", string.Empty, false);

                if (File.Exists(startupFullPath))
                {
                    // File.Copy without overwrite throws if the target exists, so the old backup
                    // is removed first.
                    if (File.Exists(backupFullPath))
                    {
                        File.Delete(backupFullPath);
                    }

                    File.Copy(startupFullPath, backupFullPath);
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to create cust backup file: ", ex);
            }

            // Runs even when the backup failed, because the catch above only logs.
            return SettingsEngine.GenerateSettingFile(_applyGuy,
                    _layoutKeyName, ESettingFileType.Startup, string.Empty);
        }

        /// <summary>
        /// A null layout passes IsValidLayoutName but then fails IsNullOrEmpty, so it returns false
        /// without a message.
        /// </summary>
        internal bool ApplyLayout(string layout, ESettingFileType eCustType, bool showMessageIfFileMissing)
        {
            if (!IsValidLayoutName(layout))
            {
                return false;
            }

            bool applied = false;

            if (!String.IsNullOrEmpty(layout))
            {
                // Either a reserved or a user file with this name allows the apply; eCustType
                // decides how SettingsEngine reads it.
                if (IsLayoutNameInUse(layout))
                    applied = SettingsEngine.ApplySettingFile(_applyGuy, _layoutKeyName, eCustType, layout);
                else if (showMessageIfFileMissing)
                    MessageBox.Show("Customizations could not be applied because the customization file is missing.", PELNERO_DENTAL_SYSTEMS);
            }

            if (applied)
            {
                // Layout finalization runs only after a successful apply.
                this._applyGuy.FinalizeLayout();
            }

            return applied;
        }

        public bool ApplyUserLayout(string layoutName)
        {
            // Reserved names are refused here even if a user file of that name exists.
            return (!IsReservedLayout(layoutName) && ApplyLayout(layoutName, ESettingFileType.Layout, true));
        }
        public bool ApplyReservedLayout(string layoutName)
        {
            return (IsReservedLayout(layoutName) && ApplyLayout(layoutName, ESettingFileType.ReservedLayout, true));
        }
        public bool ApplyStartupLayout()
        {
            // The flag is set to true before applying so that a false left over from an earlier
            // call is not mistaken for a failure in this one.
            Helpers.DockManangerNode.LastDockNodeWasValid = true;
            bool res = SettingsEngine.ApplySettingFile(_applyGuy, _layoutKeyName, ESettingFileType.Startup,
                    string.Empty);
            // When the flag came back false, the startup settings are applied again from the
            // ".backup" key, and that second result is what gets returned.
            if (!Helpers.DockManangerNode.LastDockNodeWasValid)
                res = SettingsEngine.ApplySettingFile(_applyGuy, _layoutKeyName + ".backup", ESettingFileType.Startup,
                      string.Empty);
            // The flag is reset so the next caller starts clean.
            Helpers.DockManangerNode.LastDockNodeWasValid = true;
            return (res);
        }

        public void ManageCustomLayouts()
        {
            ManageLayoutsForm.Launch(this);
        }

        /// <summary>
        /// For the key "Main", "Main.Layout.Evening" gives "Evening", and any text before the
        /// prefix is discarded as well. If the prefix is absent, IndexOf gives -1, Substring(-1)
        /// throws, and the empty catch leaves "", which callers then skip.
        /// </summary>
        private string ParseOutViewLayoutItem(String checkMeOut, bool isReserved)
        {
            string rv = string.Empty;

            try
            {
                string sPrefix;

                if (isReserved)
                    sPrefix = _layoutKeyName + ".Reserved.";
                else
                    sPrefix = _layoutKeyName + ".Layout.";

                int index = checkMeOut.IndexOf(sPrefix);
                if (index != -1)
                    index += sPrefix.Length;

                rv = checkMeOut.Substring(index);
            } 
            catch { }

            return rv;
        }
        #endregion
    }
}
