using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.SettingsEngine.Themes;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;
using Xunit;

[Serializable]
[XMLDocument("Theme")]
public class ColorTheme : ITheme, ICloneable
{
    [XMLSingleNode("ThemeName")] public string ThemeName { get; set; } = "";
    [XMLSingleNode("ThemeType")] public EThemeType ThemeType { get; set; }
    [XMLSingleNode("Back")] public string Back { get; set; } = "White";
    public object Clone() => MemberwiseClone();
    public override string ToString() => ThemeName;
}

// A module's settings manager: the theme its window is drawn with.
public class ModuleColors : ISettingsManager
{
    public ITheme CurrentTheme { get; set; }
    public ITheme GetDefaultTheme() => new ColorTheme { ThemeName = "Standard", ThemeType = EThemeType.DefaultOption };
    public string GetDefaultThemeName() => "Standard";
}

// A module's theme dialog, as the modules derive it.
public class ColorsForm : ThemeFormBase
{
    public readonly TextBox Back = new TextBox();

    public ColorsForm(string key, ModuleColors colors) : base(key, typeof(ColorTheme), colors, EThemeManagerFlavor.ModuleColorScheme)
    {
        Controls.Add(Back);
        Back.TextChanged += (s, e) => SetThemeModifiedBit();
        DoExtraContructionStuff();
    }

    protected override void ApplyThemeToDialog(ITheme theme) { Back.Text = ((ColorTheme)theme).Back; }
    protected override void GetThemeFromDialog(ref ITheme theme) { ((ColorTheme)theme).Back = Back.Text; }
    public ComboBox Themes => themeComboBox;
}

public class ThemeTests : IDisposable
{
    private readonly string key = "T" + Guid.NewGuid().ToString("N");
    private readonly string cust = RegFuncs.GetDatabasePath() + "Cust";

    public ThemeTests()
    {
        Directory.CreateDirectory(cust);
        // The practice's reserved themes ship as a file.
        File.WriteAllText(Path.Combine(cust, "Reserved." + key + ".theme"), new XLMGenerator().ListToXML(typeof(ColorTheme),
            new List<ITheme> { new ColorTheme { ThemeName = "Front Desk", ThemeType = EThemeType.Reserved, Back = "Beige" } }));
    }

    public void Dispose()
    {
        foreach (string file in Directory.GetFiles(cust, "*." + key + ".theme*"))
            File.Delete(file);
    }

    private ThemeManager NewManager() => new ThemeManager(key, typeof(ColorTheme), EThemeManagerFlavor.ModuleColorScheme);

    // Job: save the current settings as a shared theme, read with the reserved ones from the Cust folder.
    [Fact]
    public void SavedSharedThemeIsReadBackWithTheReservedOnes()
    {
        using (ThemeManager manager = NewManager())
        using (ThemeManager reread = NewManager())
        {
            manager.TemporaryTheme = new ColorTheme { ThemeName = "working", ThemeType = EThemeType.Temporary, Back = "LightBlue" };
            Assert.True(manager.SaveTemporaryTheme("Blue", EThemeType.Shared));
            manager.EndEditMode();

            Assert.Equal(new[] { "Front Desk:Reserved:Beige", "Blue:Shared:LightBlue" },
                reread.Themes.Cast<ColorTheme>().Select(t => t.ThemeName + ":" + t.ThemeType + ":" + t.Back));
        }
    }

    // Names in use (any case), reserved names and the working-copy markers are refused.
    [Fact]
    public void TakenReservedAndMarkedNamesAreRefused()
    {
        using (ThemeManager manager = NewManager())
        {
            manager.TemporaryTheme = new ColorTheme { ThemeName = "a", ThemeType = EThemeType.Temporary };
            Assert.True(manager.SaveTemporaryTheme("Blue", EThemeType.Shared));
            manager.TemporaryTheme = new ColorTheme { ThemeName = "b", ThemeType = EThemeType.Temporary };

            Assert.False(manager.SaveTemporaryTheme("blue", EThemeType.Shared));
            Assert.False(manager.SaveTemporaryTheme("front desk", EThemeType.Shared));
            Assert.False(manager.SaveTemporaryTheme("Green[Modified]", EThemeType.Shared));
            Assert.Equal(EThemeType.Temporary, manager.TemporaryTheme.ThemeType);
            Assert.Equal("Blue 1", manager.NextUniqueName("Blue"));
            manager.EndEditMode();
        }
    }

    // Job: lock the shared theme file while one editor has it.
    [Fact]
    public void SharedThemeFileIsLockedWhileOneEditorHasIt()
    {
        using (ThemeManager editor = NewManager())
        using (ThemeManager other = NewManager())
        {
            Assert.False(other.IsLocked);
            editor.TryEnterEditMode();
            Assert.True(other.IsLocked);
            editor.EndEditMode();
            Assert.False(other.IsLocked);
        }
    }

    [Fact]
    public void LockSuspensionDoesNotNest()
    {
        using (var locker = new FileLocker(Path.Combine(cust, "Shared." + key + ".theme")))
        {
            Assert.True(locker.Lock());
            Assert.True(locker.WriteAllText("x"));
            Assert.True(locker.IsLocked);
            locker.SuspendLock();
            Assert.Throws<Exception>(() => locker.SuspendLock());
        }
    }

    // Another editor takes the lock file while this one has it released for a write.
    [Fact]
    public void LockTakenElsewhereDuringAWriteIsNotReportedAsHeld()
    {
        string file = Path.Combine(cust, "Shared." + key + ".theme");
        using (var locker = new FileLocker(file))
        {
            Assert.True(locker.Lock());
            locker.SuspendLock();
            using (File.Open(file + ".locked", FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                locker.ResumeLock();
            Assert.False(locker.IsLocked);
        }
    }

    // Job: apply a theme from the dialog, then revert it on cancel.
    [Fact]
    public void DialogAppliesThemesAndCancelRevertsToTheOriginal()
    {
        using (ThemeManager manager = NewManager())
        {
            manager.TemporaryTheme = new ColorTheme { ThemeName = "w", ThemeType = EThemeType.Temporary, Back = "LightBlue" };
            manager.SaveTemporaryTheme("Blue", EThemeType.Shared);
            manager.EndEditMode();
        }
        var colors = new ModuleColors { CurrentTheme = new ColorTheme { ThemeName = "Standard", ThemeType = EThemeType.DefaultOption } };
        using (var dialog = new ColorsForm(key, colors))
        {
            dialog.Show();
            dialog.Themes.SelectedItem = dialog.Themes.Items.Cast<ITheme>().Single(t => t.ThemeName == "Blue");
            Assert.Equal("LightBlue", dialog.Back.Text);
            Assert.Equal("Blue", colors.CurrentTheme.ThemeName);
            dialog.Back.Text = "Navy";
            Assert.Equal("Blue[Modified]", colors.CurrentTheme.ThemeName);
            Assert.Equal(EThemeType.Temporary, colors.CurrentTheme.ThemeType);

            dialog.DialogResult = DialogResult.Cancel;
            dialog.Close();
            Assert.Equal("Standard", colors.CurrentTheme.ThemeName);
            Assert.Equal("White", ((ColorTheme)colors.CurrentTheme).Back);
        }
    }
}
