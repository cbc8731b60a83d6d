using Rallato.Common.Progress;

namespace Rallato.POAssist
{
    /// <summary>Which users a provider pick list offers: primary and/or secondary providers, inactive ones too or not.</summary>
    public class UsersFilter
    {
        public bool PrimaryProviders { get; set; }

        public bool SecondaryProviders { get; set; }

        public bool IncludeInactived { get; set; }

        /// <summary>The users cache's filter for these choices.</summary>
        public EUserFilter UserFilter
        {
            get
            {
                EUserFilter filter = EUserFilter.None;
                if (PrimaryProviders)
                    filter |= EUserFilter.Primary;
                if (SecondaryProviders)
                    filter |= EUserFilter.Secondary;
                if (IncludeInactived)
                    filter |= EUserFilter.Inactive;
                return filter;
            }
        }
    }
}
