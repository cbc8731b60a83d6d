using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;
using Brivino.Pos.Moneris.Core.Settings;
using Xunit;

namespace Brivino.Pos.Moneris.Gui.WinForms.Tests
{
    /// <summary>The views as their presenters show them (Xvfb): each window closes itself once shown.</summary>
    public class ViewTests
    {
        private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        [Fact]
        public void TheConnectedDeviceViewShowsThePadItWasGiven()
        {
            BrivinoProductFactory.Instance = new ProductFactory("Pelnero", "Support", "555-0100");
            var view = new ManageConnectedDeviceView();
            var shown = new Dictionary<string, string>();
            view.Shown += (s, e) =>
            {
                shown["serial"] = Find<TextBox>(view, "textBoxSerialNumber").Text;
                shown["ecr"] = Find<TextBox>(view, "textBoxEcrId").Text;
                shown["port"] = Convert.ToString(Find<ComboBox>(view, "comboBoxComPorts").SelectedValue);
                shown["detected"] = Find<Label>(view, "labelComPortDetected").Visible.ToString();
                view.BeginInvoke(new Action(view.Close));
            };
            new ManageConnectedDevicePresenter(view).Present(new ManageConnectedDeviceModel
            {
                SerialNumber = "12345678", EcrId = "66000001", ComPort = "/dev/pts/7",
                AvailableComPorts = new[] { new ComPort { Port = "COM1", Description = "" }, new ComPort { Port = "/dev/pts/7", Description = "Ingenico Telium 2 (COM7)" } },
            });
            Assert.Equal("12345678", shown["serial"]);
            Assert.Equal("66000001", shown["ecr"]);
            Assert.Equal("/dev/pts/7", shown["port"]);
            Assert.Equal("True", shown["detected"]);
        }

        [Fact]
        public void TheMerchantSettingsViewShowsTheStoreAndItsPinPads()
        {
            var view = new MonerisMerchantSettingsView();
            var form = new Form { Width = 700, Height = 500 };
            form.Controls.Add(view);
            var model = new MonerisSettingsModel
            {
                StoreId = "monca00392", ApiToken = "qYdISUhHiOdfTr1CLNpN",
                EcrIdAndSerialNumberPairs = new List<SerialNumberEcrIdPair> { new SerialNumberEcrIdPair { SerialNumber = "12345678", EcrId = "66000001" } },
            };
            var presenter = new MonerisSettingsPresenter();
            presenter.Present(new Invoker(), model);
            view.Bind(presenter.GetViewModel());
            int rows = -1;
            string store = null;
            form.Shown += (s, e) =>
            {
                store = Find<TextBox>(view, "textBoxStoreId").Text;
                rows = Find<DataGridView>(view, "dataGridViewSerialNumberAndEcrIds").Rows.Count;
                form.BeginInvoke(new Action(form.Close));
            };
            Application.Run(form);
            Assert.Equal("monca00392", store);
            Assert.Equal(1, rows);
        }

        private class Invoker : IInvoker
        {
            public void ExecuteOrInvoke(Action method) => method();
        }
    }
}
