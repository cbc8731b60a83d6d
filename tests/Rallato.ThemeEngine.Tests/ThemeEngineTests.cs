using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Rallato.Common.Interfaces.Settings;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.ThemeEngine;
using Xunit;

namespace Rallato.ThemeEngine.Tests
{
    /// <summary>
    /// A theme as the theme dialogs (161, 090) define theirs: JSON data, engine fields ignored.
    /// </summary>
    [DataContract]
    public class ListTheme : IThemeEngineTheme
    {
        [IgnoreDataMember] public int ThemeId { get; set; }
        [IgnoreDataMember] public string DisplayName { get; set; }
        [IgnoreDataMember] public string ThemeName { get; set; }
        [IgnoreDataMember] public EThemeType ThemeType { get; set; }
        [DataMember] public string Providers { get; set; }

        public bool DataIsEqual(IThemeEngineTheme other) { return (other as ListTheme)?.Providers == Providers; }
        public IThemeEngineTheme UpdateSerializeBytes(string savedData)
        {
            var t = (ListTheme)ConvertThemeRecordToThemeBase(savedData);
            t.ThemeName = ThemeName; t.ThemeType = ThemeType; t.ThemeId = ThemeId;
            return t;
        }
        public IThemeEngineTheme ConvertThemeRecordToThemeBase(string data)
        {
            return (ListTheme)new DataContractJsonSerializer(typeof(ListTheme)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(data)));
        }
        public IThemeEngineTheme GetDefaultTheme()
        {
            return new ListTheme { ThemeName = "Default", DisplayName = "Default", ThemeType = EThemeType.DefaultTheme, Providers = "ALL" };
        }
    }

    /// <summary>
    /// Themes in the practice database stand-in (db/setup.sh must have run), each test under a key of its own.
    /// </summary>
    public class ThemeEngineTests : IDisposable
    {
        private readonly string _key = "Test" + Guid.NewGuid().ToString("N").Substring(0, 20);

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.theme WHERE themekey = ?", new[] { new SPParamTuple("@k", _key) });
        }

        private ThemeManager NewManager()
        {
            var manager = new ThemeManager(new ThemeDataAccess(), _key);
            manager.GetThemes<ListTheme>();
            return manager;
        }

        [Fact]
        public void ThemesAreSavedRenamedDeletedAndTheLastUsedIsRemembered()
        {
            ThemeManager manager = NewManager();
            Assert.True(new SaveThemeDialog(manager, new ListTheme { Providers = "HYG1" }).SaveTheme("Hygiene"));
            Assert.True(new SaveThemeDialog(manager, new ListTheme { Providers = "DR1,DR2" }).SaveTheme("Doctors"));

            manager = NewManager();
            Assert.Equal(new[] { "Doctors", "Hygiene" }, manager.EditableThemes.Where(t => t.ThemeType == EThemeType.StandardTheme).Select(t => t.ThemeName).OrderBy(n => n));
            Assert.Single(manager.AvailableThemes, t => t.ThemeName == "Doctors");
            Assert.Equal("Doctors", manager.GetLastTheme().ThemeName);
            Assert.Equal("DR1,DR2", ((ListTheme)manager.GetLastTheme()).Providers);

            var manage = new ManageThemesDialog(manager);
            Assert.True(manage.RenameTheme(manager.GetThemeByName("Hygiene"), "Hygienists"));
            Assert.True(manage.DeleteTheme(manager.GetThemeByName("Doctors")));

            manager = NewManager();
            Assert.Equal(new[] { "Hygienists" }, manager.EditableThemes.Where(t => t.ThemeType == EThemeType.StandardTheme).Select(t => t.ThemeName));
            Assert.DoesNotContain(manager.AvailableThemes, t => t.ThemeName == "Doctors");
            Assert.Equal("HYG1", ((ListTheme)manager.GetThemeByName("hygienists")).Providers);
        }

        [Fact]
        public void RefusedNamesAndMissingThemesChangeNothing()
        {
            ThemeManager manager = NewManager();
            Assert.False(manager.IsNameValid("Mine " + ThemeManager.MODIFIED_STRING));
            Assert.False(manager.IsNameValid(""));
            var data = new ThemeDataAccess();
            Assert.False(data.DeleteTheme(_key, "Nowhere", EThemeType.StandardTheme));
            Assert.False(manager.RemoveTheme(new ListTheme { ThemeName = "Nowhere", ThemeType = EThemeType.StandardTheme }));
            Assert.False(data.SaveTheme(manager.ConvertTheme(new ListTheme { ThemeName = "Scratch", ThemeType = EThemeType.Temporary, Providers = "X" }, _key)));
            Assert.Empty(data.LoadThemes(_key));
        }

        [Fact]
        public void ChangedSettingsUnderASavedNameAreAModifiedThemeAndReplaceItsRow()
        {
            ThemeManager manager = NewManager();
            new SaveThemeDialog(manager, new ListTheme { Providers = "A" }).SaveTheme("Front desk");
            manager = NewManager();
            IThemeEngineTheme saved = manager.GetThemeByName("Front desk");

            var changed = new ListTheme { ThemeName = "Front desk", ThemeType = EThemeType.StandardTheme, ThemeId = saved.ThemeId, Providers = "B" };
            Assert.False(manager.ThemeIsAModifiedTheme(saved));
            Assert.True(manager.ThemeIsAModifiedTheme(changed));

            // Stored as the workstation's last-used theme, it comes back marked as modified.
            manager.SaveTheme(changed, true, false);
            manager = NewManager();
            Assert.Contains(manager.AvailableThemes, t => t.DisplayName == "Front desk [Modified]" && ((ListTheme)t).Providers == "B");
            Assert.Equal("A", ((ListTheme)manager.GetThemeByName("Front desk")).Providers);

            // Saved over the theme, the row keeps its id and takes the new settings.
            manager.SaveTheme(changed, false, true);
            var rows = new ThemeDataAccess().LoadThemes(_key);
            Assert.Single(rows);
            Assert.Equal(saved.ThemeId, rows[0].ThemeId);
            Assert.Contains("\"B\"", rows[0].DataString);
        }
    }
}
