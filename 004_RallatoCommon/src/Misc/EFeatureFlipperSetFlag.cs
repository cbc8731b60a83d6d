// Missing from the tree: the setEnabled value of admin.p_sp_featureflipperdbset (094's use case passes 1, 0 and 2).
namespace Rallato.Common.Misc
{
    public enum EFeatureFlipperSetFlag : short
    {
        /// <summary>Override the feature off.</summary>
        Disable = 0,

        /// <summary>Override the feature on.</summary>
        Enable = 1,

        /// <summary>Drop the override: the feature's default applies again.</summary>
        Reset = 2
    }
}
