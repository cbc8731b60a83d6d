using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using eServicesRegistrationWizard;
using eServicesRegistrationWizard.AutoReg;
using Microsoft.Win32;
using Rallato.Persist.Core;
using Xunit;

/// <summary>
/// The wizard from its first page to the registration, against the AutoReg stand-in
/// (stubs/AutoRegStandIn, started here) and the practice database stand-in.
/// </summary>
public class RegistrationWizardTests : IDisposable
{
    private const string GeneralKey = @"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General";
    private readonly string _exePath = Path.Combine(Path.GetTempPath(), "autoreg-" + Guid.NewGuid().ToString("N")) + "/";
    private readonly object _oldExePath;
    private readonly Process _service;

    public RegistrationWizardTests()
    {
        Directory.CreateDirectory(_exePath);
        using (RegistryKey k = Registry.LocalMachine.CreateSubKey(GeneralKey))
        {
            _oldExePath = k.GetValue("EXEPATH");
            k.SetValue("EXEPATH", _exePath);
        }
        string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "AutoRegStandIn", "autoreg_service.py"));
        // The wizard's service address setting, pointed at the stand-in started here.
        System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(RegistrationWizard).Assembly
            .GetType("eServicesRegistrationWizard.Properties.Settings").GetProperty("Default").GetValue(null);
        settings["eServicesRegistrationWizard_AutoReg_AutoRegControllerService"] = "http://127.0.0.1:47831/AutoEnroll/services/AutoRegController";
        _service = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" 47831") { UseShellExecute = false });
        for (int i = 0; i < 50; i++)
        {
            try { using (new TcpClient("127.0.0.1", 47831)) break; }
            catch (SocketException) { Thread.Sleep(100); }
        }
    }

    public void Dispose()
    {
        try { _service.Kill(); } catch (InvalidOperationException) { }
        using (RegistryKey k = Registry.LocalMachine.CreateSubKey(GeneralKey))
        {
            if (_oldExePath == null) k.DeleteValue("EXEPATH", false); else k.SetValue("EXEPATH", _oldExePath);
        }
        Directory.Delete(_exePath, true);
    }

    private static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    private static void Next(Form form)
    {
        Button next = Find<Button>(form, "btnNext");
        next.Enabled = true;   // what the form's key handlers do as the user types
        next.PerformClick();
        Application.DoEvents();
    }

    [Fact]
    public void SubmitRegistersQuickBillWritesItsLogonIniAndShowsTheServicesEClaimsRefusal()
    {
        using (RegistrationWizard wizard = new RegistrationWizard())
        {
            wizard.Show();
            Application.DoEvents();
            Find<TextBox>(wizard, "txtName").Text = "Pat Tester";
            Find<TextBox>(wizard, "txtCustomerID").Text = "4321";
            Next(wizard);                                   // practice information, read from the database

            foreach (string box in new[] { "txtPracticeName", "txtAddress1", "txtCity", "txtState", "txtZipCode", "txtPhone" })
                if (Find<TextBox>(wizard, box).Text == "") Find<TextBox>(wizard, box).Text = box == "txtState" ? "OR" : "x";
            Next(wizard);                                   // verification: exists() on the service, unknown practice
            foreach (DataGridViewRow row in Find<DataGridView>(wizard, "dgProviders").Rows) row.Cells[0].Value = 0;
            Next(wizard);                                   // no provider marked for eClaims

            Find<RadioButton>(wizard, "rbtnChecking").Checked = true;
            Find<TextBox>(wizard, "txtCheckingName").Text = "Practice";
            Find<TextBox>(wizard, "txtCheckingRoute").Text = "123456789";
            Find<TextBox>(wizard, "txtCheckingAccount").Text = "5550001";
            Find<RadioButton>(wizard, "rbtnAccept").Checked = true;
            Next(wizard);                                   // processPracticeAutoReg

            Assert.Equal("Registration Successful", Find<Label>(wizard, "lblQBStatus").Text);
            Assert.Equal("At least one provider with a tax id is required for eClaims.", Find<TextBox>(wizard, "txtETransError").Text);
            string ini = File.ReadAllText(Path.Combine(_exePath, "QuickBill", "QuickBill.ini"));
            Assert.Contains("UserID=" + Find<Label>(wizard, "lblQBUName").Text, ini);
            Assert.StartsWith("QB004321", Find<Label>(wizard, "lblQBUName").Text);
        }
    }

    [Fact]
    public void OnlyTheCheckedOneOfTwoProvidersSharingATaxIdIsSent()
    {
        using (Connection con = Manager.GetNewConnection())
            con.ExecuteSQLNonQuery("INSERT INTO admin.provider_view (provid, provnum, lastname, firstname, adaregistrationid, ssn, provclass, inactive) " +
                "VALUES ('TST1', 'TST1', 'One', 'Ann', '931234567', '', 0, false), ('TST2', 'TST2', 'Two', 'Bob', '931234567', '', 0, false)");
        try
        {
            using (RegistrationWizard wizard = new RegistrationWizard())
            {
                wizard.Show();
                Application.DoEvents();
                Find<TextBox>(wizard, "txtName").Text = "Pat Tester";
                Find<TextBox>(wizard, "txtCustomerID").Text = "4322";
                Next(wizard);
                foreach (string box in new[] { "txtPracticeName", "txtAddress1", "txtCity", "txtState", "txtZipCode", "txtPhone" })
                    if (Find<TextBox>(wizard, box).Text == "") Find<TextBox>(wizard, box).Text = box == "txtState" ? "OR" : "x";
                Next(wizard);
                foreach (DataGridViewRow row in Find<DataGridView>(wizard, "dgProviders").Rows)
                    row.Cells[0].Value = row.Cells["Prov_ID"].Value.ToString() == "TST1" ? 1 : 0;
                Next(wizard);
                Find<RadioButton>(wizard, "rbtnAccept").Checked = true;
                Next(wizard);                                   // existing billing, submitted

                Provider[] sent = (Provider[])typeof(RegistrationWizard).GetField("providers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
                Assert.Equal(new[] { "TST1" }, sent.Select(p => p.site_ID_Nbr));
            }
        }
        finally
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.provider_view WHERE provid IN ('TST1', 'TST2')");
        }
    }
}
