using System;
using System.Linq;
using System.Windows.Forms;
using Brivino.Gui.Mvvm;
using Rallato.Common.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace FeatureFlipperOverride.Tests
{
    /// <summary>
    /// The utility's view model over its real DAO and the stand-in database (db/setup.sh must have run);
    /// no WPF type is loaded, and the native run-permission check in front of the window is not passed.
    /// </summary>
    public class FeatureFlipperOverrideTests : IDisposable
    {
        class Invoker : IInvoker
        {
            public void ExecuteOrInvoke(Action method) { method(); }
        }

        class Answer : IMessageProvider
        {
            public DialogResult Result;
            public int Shown;
            public DialogResult Show(MessageDetails details) { Shown++; return Result; }
        }

        static object Override(string feature)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery("SELECT overrideenabled FROM admin.featureflipper WHERE featurename = ?", new SPParamTuple("@f", feature));
        }

        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        public FeatureFlipperOverrideTests()
        {
            Dispose();
            Sql("INSERT INTO admin.featureflipper (featurename, defaultenabled, overrideenabled) VALUES ('ZzOvrA', 1, NULL), ('ZzOvrB', 0, 1)");
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.featureflipper WHERE featurename LIKE 'ZzOvr%'");
        }

        [Fact]
        public void ListsFeaturesAndWritesEnableDisableAndReset()
        {
            var vm = new FeatureFlipperOverrideViewModel(new Invoker(), new FeatureFlipperOverrideDao(), new Answer());
            var a = vm.FeatureList.Single(f => f.FeatureName == "ZzOvrA");
            var b = vm.FeatureList.Single(f => f.FeatureName == "ZzOvrB");
            Assert.True(a.IsDefaultEnabled && !a.IsOverrideUsed);
            Assert.True(b.IsOverrideUsed && b.IsOverrideEnabled && !b.IsDefaultEnabled);

            a.IsOverrideUsed = true;
            Assert.Equal(0, Convert.ToInt32(Override("ZzOvrA")));
            a.IsOverrideEnabled = true;
            Assert.Equal(1, Convert.ToInt32(Override("ZzOvrA")));
            a.IsOverrideUsed = false;
            Assert.Equal(DBNull.Value, Override("ZzOvrA") ?? DBNull.Value);

            vm.FilterText = "zzovrb ";
            Assert.True(a.IsFilteredOut);
            Assert.False(b.IsFilteredOut);
        }

        [Fact]
        public void ResetAllAnsweredNoKeepsOverridesAndYesResetsThem()
        {
            var answer = new Answer { Result = DialogResult.No };
            var vm = new FeatureFlipperOverrideViewModel(new Invoker(), new FeatureFlipperOverrideDao(), answer);
            vm.ResetAll();
            Assert.Equal(1, Convert.ToInt32(Override("ZzOvrB")));

            answer.Result = DialogResult.Yes;
            vm.ResetAll();
            Assert.Equal(2, answer.Shown);
            Assert.Equal(DBNull.Value, Override("ZzOvrB") ?? DBNull.Value);
            Assert.False(vm.FeatureList.Single(f => f.FeatureName == "ZzOvrB").IsOverrideUsed);
        }
    }
}
