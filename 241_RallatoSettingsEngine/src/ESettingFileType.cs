namespace Rallato.SettingsEngine
{
    /// <summary>
    /// Kinds of setting file; LayoutIncludeToolBarChanges is a layout that also carries toolbar
    /// changes.
    /// </summary>
    public enum ESettingFileType
    {
        Undefined = 0,
        Startup = 1,
        Layout = 2,
        ReservedLayout = 3,
        SharedResource = 4,
        LayoutIncludeToolBarChanges = 5,
        // A user's own settings file: kept per user, as the startup files are.
        User = Startup

    }
}
