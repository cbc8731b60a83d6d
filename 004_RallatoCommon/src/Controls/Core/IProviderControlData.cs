/*
 * Provider entry for controls: a settable id, formatted name, title, status text, inactive flag
 * and provider type.
 */
using Rallato.Common.Progress; 

namespace Rallato.Common.Controls.Core
{
    public interface IProviderControlData
    {
        string ProviderId { get; set; }
        string Name_LFM { get; }
        string Title { get; }
        string StatusString { get; }
        bool Inactive { get; }
        EProviderType Type { get; }
    }
}
