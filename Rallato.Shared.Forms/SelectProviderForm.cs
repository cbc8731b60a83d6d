using Rallato.Controls;
using Rallato.POAssist;
using Rallato.Shared.Forms.SelectProvider;

namespace Rallato.Shared.Forms
{
    /// <summary>Picks one provider from those a users filter names (the provider/staff picker).</summary>
    public static class SelectProviderForm
    {
        public enum EProvSelectResult
        {
            UserSelectOK,
            SelectAll,
            Cancel
        }

        /// <summary>Shows the providers that the filter names with the given one selected; prov becomes the one picked.</summary>
        public static EProvSelectResult Launch(ref Provider prov, UsersFilter filter, EProvListMultiSelect multiSelect)
        {
            string picked = SelectProviderStaffForm.Launch(filter.UserFilter & ~Rallato.Common.Progress.EUserFilter.Inactive, filter.IncludeInactived, prov == null ? null : prov.ProviderId);
            if (picked == null)
                return EProvSelectResult.Cancel;
            prov = new Provider(picked);
            return EProvSelectResult.UserSelectOK;
        }
    }
}
