/*
 * Names five registry hives, each with an explicit fixed value from zero through four.
 */
namespace CertValidator
{
    /// <summary>
    /// Registry hives.
    /// </summary>
    internal enum ERegistryHive
    {
        LocalMachine = 0,
        CurrentUser = 1,
        Classes = 2,
        Users = 3,
        CurrentConfig = 4,
    }
}
