/*
 * Names registry hives; members take default values 0 to 4.
 */
using Microsoft.Win32;

namespace CertValidator
{
  internal enum ERegistryHive
  {
    LocalMachine,
    CurrentUser,
    Classes,
    Users,
    CurrentConfig,
  }
}
