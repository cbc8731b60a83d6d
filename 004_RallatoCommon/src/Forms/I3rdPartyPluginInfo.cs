/*
 * Describes a loadable plugin: assembly name and folder, class name, GUID, title, state,
 * dockability and the modules it targets.
 */
using Rallato.Common.PartnerComponents;
using System.Collections.Generic;

namespace Rallato.Common.Forms
{
    public interface I3rdPartyPluginInfo : IInstanceHandler
    {
        string AssemblyName { get; }
        string AssemblyDirectory { get; }
        string ClassName { get; }
        string GUID { get; }
        string Title { get; }
        EPartnerComponentState ComponentState { get; }
        bool Dockable { get; }
        List<EPelneroModule> Modules { get; }
    }
}
