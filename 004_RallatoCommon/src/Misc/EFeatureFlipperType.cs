// Missing from the tree: where a feature flag is kept (names from FeatureFlipperHelperUseCase).
namespace Rallato.Common.Misc
{
    public enum EFeatureFlipperType
    {
        /// <summary>Kept in the practice database (admin stored procedures).</summary>
        Database,

        /// <summary>Kept in this workstation's settings (registry).</summary>
        Workstation
    }
}
