/*
 * Lists the five hives that CertRegistryHelper maps onto RegistryHive values.
 */
namespace CertValidator
{
    internal enum ERegistryHive
    {
        LocalMachine = 0,
        CurrentUser = 1,
        Classes = 2,
        Users = 3,
        CurrentConfig = 4
    }
}
