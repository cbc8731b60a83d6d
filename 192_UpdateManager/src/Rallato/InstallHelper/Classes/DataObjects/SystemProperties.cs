namespace Rallato.InstallHelper.Classes.DataObjects;

/// <summary>
/// System properties the server is running on.
/// </summary>
public class SystemProperties
{
    private string compName;

    /// <summary>
    /// Gets or sets the server's computer name (converted to uppercase).
    /// </summary>
    public string ComputerName
    {
        get
        {
            return this.compName?.ToUpperInvariant();
        }

        set
        {
            this.compName = value?.Length > 100 ? value.Substring(0, 100) : value;
        }
    }

    private string installType;

    /// <summary>
    /// The actual install type property
    /// </summary>
    public string GeneratedAsInstallType
    {
        get
        {
            return this.installType;
        }

        set
        {
            this.installType = value?.Length > 20 ? value.Substring(0, 20) : value;
        }
    }

    private string installVersion;

    /// <summary>
    /// The installed version.
    /// </summary>
    public string InstalledVersion
    {
        get
        {
            return this.installVersion;
        }

        set
        {
            this.installVersion = value?.Length > 20 ? value.Substring(0, 20) : value;
        }
    }

    /// <summary>
    /// Server's OS information.
    /// </summary>
    public OperatingSystemInfo OperationSystemInfo { get; set; }

    /// <summary>
    /// Server's processor information.
    /// </summary>
    public ProcessorInfo ProcessorInfo { get; set; }

    /// <summary>
    /// Server's network information.
    /// </summary>
    public NetworkInfo NetworkInfo { get; set; }

    /// <summary>
    /// Server's hard drive information.
    /// </summary>
    public RallatoDriveInfo ProgramDriveInfo { get; set; }

    /// <summary>
    /// Server's hard drive information.
    /// </summary>
    public RallatoDriveInfo DataDriveInfo { get; set; }

    /// <summary>
    /// Server's hard drive information.
    /// </summary>
    public RallatoDriveInfo SystemDriveInfo { get; set; }

    /// <summary>
    /// Get a value stating if the server OS is a 64-bit OS.
    /// </summary>
    public bool Is64BitOperatingSystem { get; set; }
}
