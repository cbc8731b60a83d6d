/*
 * Lists five registry roots by name; nothing here maps them to keys.
 */
namespace CertValidator
{
    internal enum ERegistryHive
    {
        LocalMachine,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig
    }
}
