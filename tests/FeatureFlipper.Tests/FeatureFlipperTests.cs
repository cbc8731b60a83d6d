using FeatuerFlipperHelper;
using FeatureFlipper.Controllers;
using FeatureFlipper.Interfaces;
using Microsoft.Win32;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace FeatureFlipper.Tests
{
    /// <summary>
    /// Database flags in the stand-in database (db/setup.sh must have run); workstation flags in the registry.
    /// </summary>
    public class FeatureFlipperTests
    {
        static void SetDefault(string feature, int? defaultEnabled)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                var name = new[] { new SPParamTuple("@f", feature) };
                con.ExecuteSQLNonQuery("DELETE FROM admin.featureflipper WHERE featurename = ?", name);
                if (defaultEnabled.HasValue)
                    con.ExecuteSQLNonQuery("INSERT INTO admin.featureflipper (featurename, defaultenabled) VALUES (?, ?)",
                        new[] { name[0], new SPParamTuple("@d", (short)defaultEnabled.Value) });
            }
        }

        [Fact]
        public void DatabaseFeatureIsSetAndReadThroughTheStoredProcedures()
        {
            SetDefault("TestFlagOn", 1);
            SetDefault("TestFlagTwo", 2);
            try
            {
                Assert.True(FeatureFlipperHelper.IsFeatureEnabled("TestFlagOn"));
                Assert.False(FeatureFlipperHelper.IsFeatureEnabled("TestFlagTwo"));
                Assert.False(FeatureFlipperHelper.IsFeatureEnabled("TestFlagUnknown"));
                new FeatureFlipperDao().SetDbFeature("TestFlagTwo", 1);
                Assert.True(FeatureFlipperHelper.IsFeatureEnabled("TestFlagTwo"));
                new FeatureFlipperDao().SetDbFeature("TestFlagTwo", 2);
                Assert.False(FeatureFlipperHelper.IsFeatureEnabled("TestFlagTwo"));
            }
            finally
            {
                SetDefault("TestFlagOn", null);
                SetDefault("TestFlagTwo", null);
            }
        }

        [Fact]
        public void WorkstationFeatureIsEnabledAndDisabledInTheRegistry()
        {
            const string path = @"Software\Pelnero Dental Systems, Inc.\Pelnero\Features";
            bool keyExisted = Registry.CurrentUser.OpenSubKey(path) != null;
            IFeatureFlipperController controller = FeatureFlipperController.Make();
            try
            {
                Assert.False(controller.IsWorkstationFeatureEnabled("TestWsFlag"));
                controller.SetWorkstationFeature("TestWsFlag", true);
                Assert.True(controller.IsWorkstationFeatureEnabled("TestWsFlag"));
                controller.SetWorkstationFeature("TestWsFlag", false);
                Assert.False(controller.IsWorkstationFeatureEnabled("TestWsFlag"));
            }
            finally
            {
                if (keyExisted)
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
                        key.DeleteValue("TestWsFlag", false);
                else
                    Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }
    }
}
