namespace SetStandardPermissions.Classes.Enums
{
    /// <summary>
    /// Process exit codes; each failing step reports its own.
    /// </summary>
    public enum ReturnCodes
    {
        Success = 0,
        GeneralError = 1,
        RegistryError = 2,
        ExePathError = 3,
        CommonPathError = 4,
        SmartImageError = 5,
        UpdaterServiceFolderError = 6,
        ServerFilesFolderError = 7,
        DbCopyForBackupError = 8,
        InheritError = 9
    }

    public enum ProductType
    {
        Generic,
        Pelnero
    }

    public enum PelneroFolderType
    {
        PelneroProgramFolder,
        PelneroCommonFolder,
        SmartImageFolder,
        UpdaterServiceFolder,
        ServerFilesFolder,
        AdminGroupFolder
    }

    /// <summary>
    /// Windows privilege names, passed by name to LookupPrivilegeValue.
    /// </summary>
    public enum PrivilegeName
    {
        SeRestorePrivilege,
        SeTakeOwnershipPrivilege
    }
}
