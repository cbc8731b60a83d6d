using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Report.Common.Services
{
    /// <summary>
    /// Provides a base class for theme, ex. FilterScreenTheme
    /// </summary>
    public abstract class ReportThemeBase : IThemeEngineTheme, ICloneable, IBasedOnTheme, IActiveTheme
    {
        /// <summary>
        /// With no arguments a theme is the Default type, named by the default resource string.
        /// </summary>
        public ReportThemeBase()
            : this(
                Properties.Resources.ThemeDefault,
                Properties.Resources.ThemeDefault,
                EThemeType.DefaultTheme
            )
        { }

        public ReportThemeBase(
            string name,
            string displayName,
            EThemeType type
         )
        {
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;
        }

        /// <summary>
        /// Gets or sets name representing this theme, unique key
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public string ThemeName { get; set; }

        /// <summary>
        /// Gets or sets theme type
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public EThemeType ThemeType { get; set; }

        /// <summary>
        /// Gets or sets unique id representing this theme, key for saving
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public int ThemeId { get; set; }

        /// <summary>
        /// Gets or sets display name
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets if this theme is modified from defaults
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public bool IsModified => ThemeType == EThemeType.Modified;

        /// <summary>
        /// Gets or sets theme the current theme is based on
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public IThemeEngineTheme BasedOn { get; set; }

        /// <summary>
        /// Returns base data of inherited object
        /// </summary>
        /// <param name="savedData">saved theme data</param>
        /// <returns>theme built from the data, carrying this theme's identity</returns>
        public IThemeEngineTheme UpdateSerializeBytes(string savedData)
        {
            var result = JsonHelper.FromString(GetType(), savedData) as IThemeEngineTheme;
            result.ThemeName = ThemeName;
            result.ThemeType = ThemeType;
            result.ThemeId = ThemeId;
            result.DisplayName = DisplayName;

            return result;
        }

        /// <summary>
        /// Converts given theme record to an actual theme
        /// </summary>
        /// <param name="themeRecord">saved theme record as Json string</param>
        /// <returns>converted theme</returns>
        public IThemeEngineTheme ConvertThemeRecordToThemeBase(string themeRecord)
        {
            return JsonHelper.FromString(GetType(), themeRecord) as IThemeEngineTheme;
        }

        /// <summary>
        /// Check if all of the data in the given theme are same with this one
        /// </summary>
        /// <param name="otherGuy">other theme</param>
        /// <returns>true or false</returns>
        public virtual bool DataIsEqual(IThemeEngineTheme otherGuy)
        {
            string data1 = JsonHelper.ToJson(this);
            string data2 = JsonHelper.ToJson(otherGuy);

            return string.Equals(data1, data2, StringComparison.Ordinal);
        }

        /// <summary>
        /// Gets the display name
        /// </summary>
        /// <returns>display name of object</returns>
        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Clones the theme
        /// </summary>
        /// <returns>cloned one</returns>
        public virtual object Clone()
        {
            string data = JsonHelper.ToJson(this);
            return UpdateSerializeBytes(data);
        }

        /// <summary>
        /// Returns the default settings for the theme
        /// </summary>
        /// <returns>new default one</returns>
        public abstract IThemeEngineTheme GetDefaultTheme();

        public virtual void OnSave() { }

        public virtual void OnLoad() { }

        public virtual void OnDelete() { }

        public virtual void OnModify() { }

    }
}
