// DialogLauncher names the namespace Rallato.Common.Shared, from which it uses no type; no part
// defines it, so it stays empty here.
namespace Rallato.Common.Shared
{
}
