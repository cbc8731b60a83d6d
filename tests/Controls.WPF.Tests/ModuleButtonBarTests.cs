using System;
using System.IO;
using Microsoft.Win32;
using Rallato.Common;
using Rallato.Controls.WPF.PelneroModulesButtonBar;
using Xunit;

namespace Rallato.Controls.WPF.Tests
{
    /// <summary>
    /// The module button bar's buttons as its builder makes them: each starts its module's program
    /// from the suite's folder (General\ExePath, here a folder of stand-in programs that note their
    /// arguments) with the current patient.
    /// </summary>
    public class ModuleButtonBarTests : IDisposable
    {
        private const string General = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private readonly object _oldExePath = Registry.CurrentUser.OpenSubKey(General)?.GetValue("ExePath");
        private readonly string _suite = Path.Combine(Path.GetTempPath(), "buttonbar" + Guid.NewGuid().ToString("N")) + "/";

        public ModuleButtonBarTests()
        {
            Directory.CreateDirectory(_suite);
            foreach (string program in new[] { "Chart.exe", "LabTrack.exe" })
            {
                File.WriteAllText(_suite + program, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
                System.Diagnostics.Process.Start("chmod", "+x " + _suite + program).WaitForExit();
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(General))
                key.SetValue("ExePath", _suite);
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(General))
            {
                if (_oldExePath == null) key.DeleteValue("ExePath", false); else key.SetValue("ExePath", _oldExePath);
            }
            Directory.Delete(_suite, true);
        }

        private string Args(string program)
        {
            for (int i = 0; i < 100 && !File.Exists(_suite + program + ".args"); i++)
                System.Threading.Thread.Sleep(50);
            return File.ReadAllText(_suite + program + ".args").Trim();
        }

        [Fact]
        public void ButtonsStartTheirModuleWithThePatient()
        {
            int patient = 42;
            var builder = new ButtonBarButtonViewModelBuilder();
            ButtonBarButtonViewModel chart = builder.CreateHorizontalButton(EPelneroModule.Chart, () => patient);
            Assert.Equal("Chart", chart.Name);
            Assert.Equal(ButtonOrientation.Horizontal, chart.Orientation);
            Assert.Equal(100, chart.Width);
            chart.Command.Execute(null);
            Assert.Equal("/ID42", Args("Chart.exe"));

            ButtonBarButtonViewModel lab = builder.CreateVerticalButton(EPelneroModule.LabCaseManager, 80, () => patient);
            lab.Command.Execute(null);
            Assert.Equal("/s42", Args("LabTrack.exe"));
            Assert.Equal("./Resources/icon_lab.png", lab.Image.OriginalString);
        }

        [Fact]
        public void PatientButtonsWaitForAPatientAndNamesFollowTheModule()
        {
            int patient = 0;
            var builder = new ButtonBarButtonViewModelBuilder();
            ButtonBarButtonViewModel rx = builder.CreateHorizontalButton(EPelneroModule.Prescriptions, () => patient);
            Assert.False(rx.Command.CanExecute(null));
            patient = 7;
            Assert.True(rx.Command.CanExecute(null));
            Assert.True(builder.CreateHorizontalButton(EPelneroModule.Chart, () => 0).Command.CanExecute(null));
            Assert.Equal("Treatment Planner", builder.CreateHorizontalButton(EPelneroModule.TxPlanner, () => 0).Name);
            Assert.Equal("Health History", builder.CreateHorizontalButton(EPelneroModule.HealthHistory, () => 0).Name);
            Assert.Equal("./Resources/Warning.png", builder.CreateHorizontalButton(EPelneroModule.QuickLabels, () => 0).Image.OriginalString);
        }
    }
}
