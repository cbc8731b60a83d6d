/*
 * Provider data source that can also reload its cached provider list on demand.
 */
namespace Rallato.Common.Controls.Core
{
    public interface IProviderDataProviderWithRefresh : IProviderDataProvider
    {
        void RefreshCache();
    }
}
