/*
 * Stores and loads theme records for a theme key by delegating to ThemeRecord's loaders and its
 * Insert, Update and Delete methods. The last-used theme is kept per station: its station id comes
 * from LegacyFuncs, and the record is inserted or updated so there is one per key and station.
 * SaveTheme routes records by type; temporary themes are never written. A subclass turns last-used
 * support off.
 */
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;

namespace Rallato.ThemeEngine
{
    /// <summary>
    /// SaveTheme calls SetLastUsedTheme virtually, so through this class LastUsed and Modified
    /// saves write nothing and still return true.
    /// </summary>
    public class ThemeDataAccessWithoutLastThemeSupport : ThemeDataAccess
    {
        public override ThemeRecord GetLastUsedTheme(string themeKey)
        {
            return null;
        }

        public override bool SetLastUsedTheme(ThemeRecord lastUsedTheme)
        {
            return true;
        }
    }

    public class ThemeDataAccess : IDataAccess
    {
        public virtual ThemeRecord GetLastUsedTheme(string themeKey)
        {
            byte stationId = LegacyFuncs.GetStationID(EStationIDType.oneUseStationID);
            return ThemeRecord.LoadLastUsedTheme(themeKey, stationId);
        }

        public virtual bool SetLastUsedTheme(ThemeRecord lastUsedTheme)
        {
            byte stationId = LegacyFuncs.GetStationID(EStationIDType.oneUseStationID);
            lastUsedTheme.StationId = stationId;
            // A modified type (Modified, or the theme manager's ModifiedCurrent) is kept; any other
            // type is stored as LastUsed, so each key and station has at most one such record.
            if (lastUsedTheme.ThemeType != EThemeType.Modified && lastUsedTheme.ThemeType != EThemeType.ModifiedCurrent)
            {
                lastUsedTheme.ThemeType = EThemeType.LastUsed;
            }
            bool result = false;
            // When a record already exists, its ThemeId is copied over so Update overwrites that
            // row instead of adding another.
            ThemeRecord existingLastUsedTheme = GetLastUsedTheme(lastUsedTheme.ThemeKey);
            if (existingLastUsedTheme == null)
            {
                result = lastUsedTheme.Insert();
            }
            else
            {
                lastUsedTheme.ThemeId = existingLastUsedTheme.ThemeId;
                result = UpdateTheme(lastUsedTheme);
            }
            return result;
        }

        /// <summary>
        /// LastUsed and Modified go through the upsert; Temporary returns false and writes nothing.
        /// Every other type, ModifiedCurrent included, is inserted as a new record on each call.
        /// </summary>
        public bool SaveTheme(ThemeRecord themeToSave)
        {
            bool retVal = false;
            if ((themeToSave.ThemeType == EThemeType.LastUsed) || (themeToSave.ThemeType == EThemeType.Modified))
            {
                retVal = SetLastUsedTheme(themeToSave);
            }
            else if (themeToSave.ThemeType != EThemeType.Temporary)
            {
                retVal = themeToSave.Insert();
            }

            return retVal;
        }

        public bool UpdateTheme(ThemeRecord themeToUpdate)
        {
            bool retVal = false;
            if (themeToUpdate.ThemeType != EThemeType.Temporary)
            {
                // A new connection is created for each update.
                Connection conn = (new Manager()).CreateConnection();
                retVal = themeToUpdate.Update(conn);
            }
            return retVal;
        }

        public List<ThemeRecord> LoadThemes(string themeKey)
        {
            return ThemeRecord.LoadNonTemporaryByKey(themeKey);
        }

        public ThemeRecord LoadTheme(string themeKey, string themeName, EThemeType themeType)
        {
            return ThemeRecord.LoadByKeyAndName(themeKey, themeName, themeType);
        }

        public bool DeleteTheme(string themeKey, string themeName, EThemeType themeType)
        {
            bool retVal = false;
            // Returns false when no record matches the key, name and type; otherwise returns the
            // result of Delete.
            ThemeRecord themeRecord = ThemeRecord.LoadByKeyAndName(themeKey, themeName, themeType);
            if (themeRecord != null)
            {
                retVal = themeRecord.Delete();
            }
            return retVal;
        }
    }
}
