using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// One row of admin.p_sp_getallfeatures: a feature flag, its default and its override (read only).
    /// </summary>
    public class FeatureFlipperOverrideItem : PersistData
    {
        [ColumnMapping("FeatureName")]
        public string FeatureName { get; set; }

        [ColumnMapping("IsDefaultEnabled")]
        public bool IsDefaultEnabled { get; set; }

        [ColumnMapping("IsOverrideEnabled")]
        public bool IsOverrideEnabled { get; set; }

        [ColumnMapping("IsOverrideUsed")]
        public bool IsOverrideUsed { get; set; }
    }
}
