using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using ValtaNix;
using Xunit;

/// <summary>
/// 115's jobs as a partner host calls them, on the practice database stand-in: a guarantor (Diaz) and his
/// dependant (with GUIDs), a provider, a grant and one claim attachment.
/// </summary>
public class ValtaNixJobTests : IDisposable
{
    private readonly int id = new Random().Next(700000, 799999);
    private string Guid => "VN-" + id;
    private string Provider => "V" + (id % 1000);

    public ValtaNixJobTests()
    {
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, guarid, status, patguid, chartnum) VALUES (?, 'Diaz', 'Tomas', ?, 1, ?, ?)", id, id, Guid + "G", "CH" + id);
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, guarid, status, patguid, chartnum) VALUES (?, 'Diaz', 'Lena', ?, 1, ?, ?)", id + 1, id, Guid, "CH" + (id + 1));
        Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name) VALUES (?, ?, 'Tomas', 'Diaz'), (?, ?, 'Lena', 'Diaz')", id, Guid + "G", id + 1, Guid);
        Sql("INSERT INTO admin.rsc (rscid, rsctype) VALUES (?, 1)", Provider);
        Sql("INSERT INTO admin.systabauth (grantee, tbl, exe) VALUES (?, 'p_sp_vn_post', 'g')", "U" + id);
        Sql("INSERT INTO admin.eattach (eattachid, targettype, targetid, attachmentsource, attachmentkey, description, x12id) VALUES (?, ?, ?, 'SRC', 'k1', 'Bitewings', 16)", id, (int)ElectronicAttachmentTarget.Claim, id);
    }

    public void Dispose()
    {
        Sql("DELETE FROM admin.eattach WHERE targetid = ?", id);
        Sql("DELETE FROM admin.systabauth WHERE grantee = ?", "U" + id);
        Sql("DELETE FROM admin.rsc WHERE rscid = ?", Provider);
        Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", id, id + 1);
        Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", id, id + 1);
    }

    private static void Sql(string sql, params object[] values)
    {
        var parameters = new SPParamTuple[values.Length];
        for (int i = 0; i < values.Length; i++)
            parameters[i] = new SPParamTuple("@p" + i, values[i]);
        using (Connection con = Manager.GetNewConnection())
            con.ExecuteSQLNonQuery(sql, parameters);
    }

    [Fact]
    public void LaunchPelneroApp_starts_the_module_on_the_patient_and_nothing_for_a_module_without_exe()
    {
        string folder = Path.Combine(Path.GetTempPath(), "vn-" + id) + "/";
        Directory.CreateDirectory(folder);
        File.WriteAllText(folder + "Chart.exe", "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args\"\n");
        File.WriteAllText(folder + "apptbook.exe", "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args\"\n");
        System.Diagnostics.Process.Start("chmod", "+x " + folder + "Chart.exe " + folder + "apptbook.exe").WaitForExit();
        string old = RegFuncs.GetAppSettingsString("General", "ExePath", null);
        RegFuncs.WriteAppSettings("General", "ExePath", folder);
        try
        {
            Assert.True(Launcher.LaunchPelneroApp(EModules.CHARTING_MODULE, Guid));
            Assert.Equal("/ID" + (id + 1), WaitForArgs(folder));
            Assert.True(Launcher.LaunchPelneroApp(EModules.APPTS_MODULE, Guid));
            Assert.Equal("/OAID" + (id + 1), WaitForArgs(folder));
            Assert.False(Launcher.LaunchPelneroApp(EModules.BILLING_MODULE, Guid));
        }
        finally
        {
            if (old != null)
                RegFuncs.WriteAppSettings("General", "ExePath", old);
            else
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General", true))
                    key?.DeleteValue("ExePath", false);
            Directory.Delete(folder, true);
        }
    }

    private static string WaitForArgs(string folder)
    {
        for (int i = 0; i < 100 && !File.Exists(folder + "args"); i++)
            Thread.Sleep(50);
        Thread.Sleep(50);
        string args = File.ReadAllText(folder + "args").Trim();
        File.Delete(folder + "args");
        return args;
    }

    [Fact]
    public void SelectPatient_in_guarantor_mode_gives_the_picked_guarantor_and_empty_for_the_start_patient()
    {
        // The picker starts on the patient's account: OK picks the guarantor (another patient), returned by his GUID.
        Assert.Equal(Guid + "G", WithDialogAnswered(() => CommonForms.SelectPatient(Guid, true)));
        Assert.Equal(string.Empty, WithDialogAnswered(() => CommonForms.SelectPatient(Guid + "G", true)));
    }

    private static string WithDialogAnswered(Func<string> call)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 300 };
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
                if (f is SelectGuarantor)
                {
                    timer.Stop();
                    f.DialogResult = DialogResult.OK;
                    break;
                }
        };
        timer.Start();
        try { return call(); }
        finally { timer.Dispose(); }
    }

    [Fact]
    public void Attachments_exist_until_removed_for_their_claim()
    {
        var api = new AttachmentAPI();
        Assert.True(api.AttachmentsExist(ElectronicAttachmentTarget.Claim, id));
        Assert.False(api.AttachmentsExist(ElectronicAttachmentTarget.Claim, id + 1));
        Assert.True(api.RemoveAttachments(ElectronicAttachmentTarget.Claim, id));
        Assert.False(api.AttachmentsExist(ElectronicAttachmentTarget.Claim, id));
    }

    [Fact]
    public void SelectAttachments_opens_the_claims_attachment_window_on_its_own_thread()
    {
        string opened = null;
        var closer = new Thread(() =>
        {
            for (int i = 0; i < 200 && opened == null; i++)
            {
                Thread.Sleep(100);
                foreach (Form form in Application.OpenForms)
                {
                    opened = form.GetType().Name;
                    form.BeginInvoke(new MethodInvoker(form.Close));
                }
            }
        }) { IsBackground = true };
        closer.Start();
        Assert.True(new AttachmentAPI().SelectAttachments(ElectronicAttachmentTarget.Claim, id, Rallato.Common.Documents.EAttachmentEntityType.Patient, Guid));
        Assert.Equal("ManageAttachmentsForm", opened);
    }

    [Fact]
    public void Ids_and_user_rights_are_valid_only_when_stored()
    {
        Assert.True(HelperStuff.ValidateProviderId(Provider));
        Assert.False(HelperStuff.ValidateProviderId(Provider + "X"));
        Assert.True(HelperStuff.ValidateUserRightsToProc("p_sp_vn_post", "U" + id));
        Assert.False(HelperStuff.ValidateUserRightsToProc("p_sp_vn_post", "U" + (id + 1)));
        Assert.Equal(id + 1, HelperStuff.ConvertGuidToPatId(Guid));
        Assert.Equal(0, HelperStuff.ConvertGuidToPatId("no-such-guid"));
    }
}
