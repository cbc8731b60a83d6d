/*
 * Reports the module id as the entry assembly's name, or as the name of the module value given at
 * construction when there is no entry assembly.
 */
using System.Reflection;
using Rallato.Common;

namespace Pelnero.Tracing.EventTracking.Pelnero
{
    public class ModuleService : IModuleService
    {
        private EPelneroModule pelneroModule;

        public ModuleService(EPelneroModule module)
        {
            this.pelneroModule = module;
        }

        public string GetModuleId()
        {
            return Assembly.GetEntryAssembly()?.GetName().Name ?? this.pelneroModule.ToString();
        }
    }
}
