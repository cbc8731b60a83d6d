using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Settings;
using Pelnero.Common.Main.Factories;
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Main;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.WorldpaySettings;
using Xunit;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The Worldpay settings panel's factories as the QuickBill container (278's LaunchQuickBillSettings) assigns
    /// them; the settings live in admin.options of the stand-in database (db/setup.sh).
    /// </summary>
    public class WorldpaySettingsFactoryTests
    {
        const string Account = "7731";

        static void Clean()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionkey = ?", new SPParamTuple("@p", Account));
        }

        [Fact]
        public void ReloadThroughTheContainersFactoryReadsTheSavedCredentials()
        {
            Clean();
            try
            {
                IocContainerQuickBill.Initialize();
                var id = new QuickBillDataId { AccountId = Account, Password = "secret" };
                new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())),
                    new OptionsDao(new DBOptionsProviderService()))
                    .SaveGlobalWorldpaySettings(id, new GlobalWorldpaySettings { AccountId = "1001", AccountToken = "TOKEN-77", AcceptorId = "3928907" });

                var reloaded = ReloadWorldpaySettingsController.Factory.Make().Reload(id);
                Assert.Equal(new[] { "1001", "TOKEN-77", "3928907" }, new[] { reloaded.AccountId, reloaded.AccountToken, reloaded.AcceptorId });
                Assert.True(string.IsNullOrEmpty(ReloadWorldpaySettingsController.Factory.Make().Reload(new QuickBillDataId { AccountId = "0" }).AccountToken));
            }
            finally
            {
                Clean();
            }
        }

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static string Option(string section, string key)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLQuerySelect("SELECT optionvalue FROM admin.options WHERE optionsection = ? AND optionkey = ?", new SPParamTuple("@s", section), new SPParamTuple("@k", key)).FirstOrDefault() as string;
        }

        /// <summary>
        /// Mono has no Windows service manager (ServiceController), which triPOS's install and running checks ask: here the
        /// local triPOS service counts as installed and running, the rest is 077's graph.
        /// </summary>
        class InstalledTriPos : TriPosDirectService, ITriPosService
        {
            public InstalledTriPos(ITriPosSettingsService settings) : base(settings) { }
            public new bool IsInstalled() => true;
            public override bool IsTriPosRunning() => true;
        }

        class MonoSettingsControllerFactory : SettingsControllerFactory
        {
            protected override void Configure() { base.Configure(); Kernel.Rebind<ITriPosService>().To<InstalledTriPos>(); }
        }

        class MonoEnableDorroRixControllerFactory : EnableDorroRixControllerFactory
        {
            protected override void Configure() { base.Configure(); Kernel.Rebind<ITriPosService>().To<InstalledTriPos>(); }
        }

        class MonoSignatureFactory : GetSignatureFromDeviceControllerFactory
        {
            protected override void Configure() { base.Configure(); Kernel.Rebind<ITriPosService>().To<InstalledTriPos>(); }
        }

        class MonoManageDeviceFactory : ManageConnectedDeviceControllerWorldpayFactory
        {
            protected override void Configure() { base.Configure(); Kernel.Rebind<ITriPosService>().To<InstalledTriPos>(); }
        }

        const int TriPosPort = 47844;   // in the range .ci/run keeps from outgoing connections

        /// <summary>The merchant's Worldpay account (admin.options) and the triPOS.config that App.config names, pointing at the test's stand-in.</summary>
        static void Merchant()
        {
            string config = Path.Combine(Environment.CurrentDirectory, "CardPaymentFactoryTests", "triPOS.config");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, $"<tripos><developerKey>k</developerKey><developerSecret>s</developerSecret><port>{TriPosPort}</port></tripos>");
            new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())), new OptionsDao(new DBOptionsProviderService()))
                .SaveGlobalWorldpaySettings(new Rallato.Common.DorroRixDataId(false), new GlobalWorldpaySettings { AccountId = "1001", AccountToken = "0A1B2C3D4E5F6789", AcceptorId = "3928907" });
        }

        /// <summary>The factories as IocContainer.Initialize sets them, for the tests after.</summary>
        static void Initial()
        {
            SettingsController.Factory = new SettingsControllerFactory();
            Pelnero.DorroRix.Core.EnableDorroRix.EnableDorroRixController.Factory = new EnableDorroRixControllerFactory();
            Brivino.Pos.Worldpay.Core.ConnectedDevices.ManageConnectedDeviceController.Factory = new ManageConnectedDeviceControllerWorldpayFactory();
        }

        static void CleanMerchant() => Sql("DELETE FROM admin.options WHERE (optionsection, optionkey) IN (('PaymentMerchantCredentials', 'DorroRix'), ('LocalWorldPaySettings', ?))", Environment.MachineName);

        static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Plays the user in the DorroRix settings window (130's SettingsView): Save with no payment type ticked (the mistake
        /// its check catches: the window stays open and marks the list), then tick F-Card, pick it for agreements and Save.
        /// </summary>
        static List<string> AnswerSettings(Timer timer)
        {
            var seen = new List<string>();
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "SettingsView");
                if (form == null || seen.Count > 0) return;
                var save = All(form).OfType<Button>().Single(b => b.Name == "buttonSave");
                save.PerformClick();
                seen.Add("refused:" + (All(form).Single(c => c.Name == "paymentTypesPanel").BackColor == Color.LightPink) + ":" + form.Visible);
                var list = (ListView)All(form).Single(c => c.Name == "paymentTypeListBox");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "F-Card").Checked = true;
                var combo = (ComboBox)All(form).Single(c => c.Name == "paymentAgreeementPaymentTypeComboBox");
                combo.SelectedItem = combo.Items.Cast<object>().Single(i => i.ToString() == "F-Card");
                save.PerformClick();
                seen.Add("saved:" + form.Visible);
            };
            timer.Start();
            return seen;
        }

        static void CleanDorroRix()
        {
            Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid IN (236, 237)");
            Sql("DELETE FROM admin.options WHERE optionsection IN ('DorroRixGlobalSettings', 'DorroRix') OR (optionsection, optionkey) = ('TerminalSettings', ?)", Environment.MachineName);
        }

        [Fact]
        public void DorroRixSettingsRefuseNoPaymentTypeAndSaveTheTickedOnes()
        {
            CleanDorroRix();
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 236, 'F-Cash'), (6, 237, 'F-Card')");
            using (var timer = new Timer { Interval = 300 })
                try
                {
                    IocContainer.Initialize();
                    SettingsController.Factory = new MonoSettingsControllerFactory();
                    var seen = AnswerSettings(timer);
                    DorroRix.LaunchSettings();
                    Assert.Equal(new[] { "refused:True:True", "saved:False" }, seen);
                    var saved = Option("DorroRixGlobalSettings", "DorroRix");
                    Assert.Contains("\"PaymentTypeIDs\":[237]", saved);
                    Assert.Contains("\"PaymentAgreementPaymentType\":237", saved);
                }
                finally
                {
                    CleanDorroRix();
                    Initial();
                }
        }

        [Fact]
        public void DorroRixIsEnabledOnlyForARegisteredPracticeThroughItsSettings()
        {
            CleanDorroRix();
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 236, 'F-Cash'), (6, 237, 'F-Card')");
            Sql("UPDATE admin.rsc SET title = 'Practice', id1 = 'SN-077-F' WHERE rscid = '-PR-'");
            var messages = new List<string>();
            using (var timer = new Timer { Interval = 300 })
            using (var registration = new ProductRegistrationStandIn.RegistrationStandIn(8797))
                try
                {
                    IocContainer.Initialize();
                    Pelnero.DorroRix.Core.EnableDorroRix.EnableDorroRixController.Factory = new MonoEnableDorroRixControllerFactory();
                    timer.Tick += (s, e) =>
                    {
                        var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                        if (box == null) return;
                        messages.Add(box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string);
                        All(box).OfType<Button>().First().PerformClick();
                    };
                    var seen = AnswerSettings(timer);
                    // The practice is not registered: the program says so, and neither opens the settings nor activates.
                    DorroRix.EnableDorroRix();
                    Assert.Empty(seen);
                    Assert.False(DorroRix.IsDorroRixActivated());

                    registration.Register("SN-077-F", "Worldpay - DorroRix");
                    DorroRix.EnableDorroRix();
                    Assert.Equal(new[] { "refused:True:True", "saved:False" }, seen);
                    Assert.True(DorroRix.IsDorroRixActivated());
                    Assert.Contains("\"PaymentTypeIDs\":[237]", Option("DorroRixGlobalSettings", "DorroRix"));
                }
                finally
                {
                    CleanDorroRix();
                    Sql("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'");
                    Initial();
                }
            Assert.StartsWith("You have not been registered for DorroRix.", Assert.Single(messages));
        }

        [Fact]
        public void SignatureIsTakenFromThePadOnTheStationsLaneWithTheMerchantsHeader()
        {
            const int Lane = 77, Port = TriPosPort;
            var id = new Rallato.Common.DorroRixDataId(false);
            using (var triPos = new TriPosStandIn.PaymentStandIn(Port))
                try
                {
                    IocContainer.Initialize();
                    Merchant();
                    new LocalWorldpaySettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper()).Save(new LocalWorldpaySettings { LaneId = Lane });
                    // The station's terminal: a serial lane in triPOS.
                    new System.Net.WebClient().UploadString($"http://127.0.0.1:{Port}/api/v1/configuration/lanes/serial", $"{{\"laneId\":{Lane},\"driver\":\"IngenicoUpp\",\"serial\":{{\"comPort\":\"COM3\"}}}}");
                    var controller = new MonoSignatureFactory();
                    // The mistake its check reports: the lane's terminal has no signature pad.
                    Assert.Throws<Brivino.Pos.Worldpay.Core.Signatures.GetLaneSignatureUseCaseException>(() => controller.Make().Execute(id));
                    short[] points = { 10, 10, 60, 40, -1, -1, 70, 10, 90, 40 };
                    triPos.SetSignature(Lane, points.SelectMany(BitConverter.GetBytes).ToArray());
                    var signature = controller.Make().Execute(id);
                    Assert.Equal((byte)'B', signature.Data[0]);
                }
                finally
                {
                    CleanMerchant();
                }
        }

        [Fact]
        public void ConnectedDeviceIsManagedFromTheSettingsAndNotSavedWithoutItsComPort()
        {
            var seen = new List<string>();
            using (var timer = new Timer { Interval = 300 })
            using (new TriPosStandIn.PaymentStandIn(TriPosPort))
                try
                {
                    IocContainer.Initialize();
                    Merchant();
                    SettingsController.Factory = new MonoSettingsControllerFactory();
                    Brivino.Pos.Worldpay.Core.ConnectedDevices.ManageConnectedDeviceController.Factory = new MonoManageDeviceFactory();
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                            if (form.GetType().Name == "SettingsView" && seen.Count == 0)
                            {
                                seen.Add("settings");
                                // Out of the tick, so that the timer answers the device window too.
                                form.BeginInvoke(new Action(() =>
                                {
                                    All(form).OfType<Button>().Single(b => b.Text == "&Manage Device...").PerformClick();
                                    All(form).OfType<Button>().Single(b => b.Name == "buttonCancel").PerformClick();
                                }));
                            }
                            else if (form.GetType().Name == "ManageConnectedDeviceView" && seen.Count == 1)
                            {
                                seen.Add(string.Join(",", All(form).OfType<ComboBox>().Select(c => c.Text)));
                                All(form).OfType<TextBox>().First().Text = "Front desk";
                                // The mistake its check catches: no COM port chosen.
                                All(form).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                                seen.Add("after save:" + form.Visible);
                                All(form).OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                            }
                            else if (form.GetType().Name == "MessageBoxForm")
                            {
                                // Not expected: recorded, so that the test fails instead of waiting.
                                seen.Add(form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form) as string);
                                All(form).OfType<Button>().First().PerformClick();
                            }
                    };
                    timer.Start();
                    DorroRix.LaunchSettings();
                    Assert.Equal(new[] { "settings", "IngenicoUpp,", "after save:True" }, seen);
                }
                finally
                {
                    CleanMerchant();
                    Initial();
                }
        }

        /// <summary>
        /// 062's WPF window, which 077's PaymentSettingsControllerFactory binds and which does not load under Mono
        /// (PresentationFramework): the test records what it is shown.
        /// </summary>
        class PaymentSettingsWindow : Rallato.PaymentSettings.IPaymentSettingsView
        {
            public Rallato.PaymentSettings.PaymentSettingsViewModel Model;
            public int Tab;
            public void View(Rallato.PaymentSettings.PaymentSettingsViewModel vm, int tab) { Model = vm; Tab = tab; }
            public void View(Rallato.PaymentSettings.PaymentSettingsViewModel vm) { }
            public void ViewModeless(Rallato.PaymentSettings.PaymentSettingsViewModel vm) { }
            public void CloseView() { }
            public void ExecuteOrInvoke(Action method) => method();
        }

        [Fact]
        public void PaymentSettingsShowThePelneroPayTabWhereItsFeatureIsOn()
        {
            const string Feature = "DorroRixSettingsEnabled";
            var window = new PaymentSettingsWindow();
            // The rest of the graph as 077's factory binds it.
            var controller = new Rallato.PaymentSettings.PaymentSettingsController(new Rallato.PaymentSettings.PaymentSettingsUseCase(window,
                new Rallato.Common.Mvvm.CommandFactoryWpf(), new Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao(), new Pelnero.Common.DataAccess.FeatureFlipperDao()));
            try
            {
                controller.Execute(1);
                Assert.False(window.Model.ShowDorroRixTab);
                FeatuerFlipperHelper.FeatureFlipperHelper.EnableFeature(Feature);
                controller.Execute(1);
                Assert.True(window.Model.ShowDorroRixTab);
                Assert.Equal("Pelnero Pay", window.Model.GetTabName(window.Tab));
            }
            finally
            {
                Sql("DELETE FROM admin.featureflipper WHERE featurename = ?", Feature);
            }
        }
    }
}
