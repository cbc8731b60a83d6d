/*
 * Environment checks read through RegFuncs. IsServerMachine is true when the General Install Type
 * setting contains server in any case, and false when the setting is empty or missing.
 */
using Rallato.Shared.Nondb;
namespace Rallato.SocketService;

public class SharedHelper
{
    public virtual bool IsInTutorMode()
    {
        return RegFuncs.InTutorMode();
    }

    public virtual bool IsServerMachine()
    {
        var installType = RegFuncs.GetAppSettingsString("General", "Install Type", "");
        var isServerMachine = installType?.ToLowerInvariant().Contains("server") ?? false;
        if (isServerMachine)
        {
            return true;
        }

        return false;
    }
}
