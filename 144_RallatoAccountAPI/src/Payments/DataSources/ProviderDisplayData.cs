/*
 * Holds one row of the provider list in the payment split selector, built from either of two
 * provider types or as the special Split By Provider row, which IsSplitByProviderItem marks.
 */
using Rallato.POAssist;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.Payments.DataSources
{
    public class ProviderDisplayData : IProviderDisplayData
    {
        private const string InactivePrefix = "<I>";

        #region Constructors
        public ProviderDisplayData(string id, bool isInactive)
        {
            ID = id;
            IsInactive = isInactive;
        }
        #endregion Constructors

        #region IProviderDisplayData
        /// <summary>
        /// Computed on every read, so changing IsInactive changes it at once: an inactive provider
        /// with ID "ABC" shows as "&lt;I&gt;ABC", an active one as "ABC".
        /// </summary>
        public string DisplayName { get { return (IsInactive ? InactivePrefix : string.Empty) + ID; }}

        public string ID { get; set; }

        public bool IsInactive { get; set; }

        public bool IsSplitByProviderItem { get; private set; }
        #endregion

        #region Static members
        public static ProviderDisplayData FromProvider(Provider provider)
        {
            return new ProviderDisplayData(provider.ProviderId, provider.Inactive);
        }

        public static ProviderDisplayData FromProvider(ITransactionProvider provider)
        {
            return new ProviderDisplayData(provider.ProviderId, provider.IsInactive);
        }

        public static ProviderDisplayData CreateSplitByProviderItem()
        {
            // The label doubles as the ID so that DisplayName shows it; the flag, not the ID,
            // marks the row as special.
            return new ProviderDisplayData("Split By Provider", false) { IsSplitByProviderItem = true};
        }
        #endregion Static members
    }
}
