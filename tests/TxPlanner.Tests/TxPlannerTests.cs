using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Controls.Tx;
using Rallato.Controls.TxPresenter;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.Shared.Nondb;
using Rallato.TxPlanner;
using Xunit;

/// <summary>
/// The Treatment Planner's window (TxPlannerForm, as its Main creates it) on a patient of its own: a
/// default case "Crown case" with a crown planned on tooth 3 at 900, whose code costs 1200 in the
/// fee schedules 1..10. Menu commands go through the window's own tool-click handler.
/// </summary>
public class TxPlannerTests : IDisposable
{
    private const int PatId = 917253, CaseId = 917253, Code = 917253;
    private readonly TxPlannerForm _form;

    public TxPlannerTests()
    {
        Cleanup();
        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, mi, status) VALUES (?, ?, ?, ?, ?, ?)", PatId, PatId, "Planner", "Pia", "T", (short)1);
        Sql("INSERT INTO admin.v_patient (patient_id, status, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, ?, ?)", PatId, (short)1, 0, 0);
        Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, ?, ?)", Code, "D2750", "Crown - porcelain fused to metal");
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault, status, priority) VALUES (?, ?, ?, ?, ?, ?)", CaseId, PatId, "Crown case", true, (short)1, (short)0);
        Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, createdate, txcaseid, txcaseindex, chartstatus, amt, toothrangestart, authstatus, authstatus2) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            PatId, PatId, PatId, Code, DateTime.Today, DateTime.Today, CaseId, (short)1, (short)'i', 900m, 3, (short)0, (short)0);
        for (short schedule = 1; schedule <= 10; schedule++)
            Sql("INSERT INTO admin.feeschedule (proccodeid, feeschedcategoryid, amt, useofficefee) VALUES (?, ?, ?, ?)", Code, schedule, 1200m, false);
        RallatoSysCache.Refresh();
        _form = new TxPlannerForm();
        _form.SetStartupPatient(PatId);
        _form.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        _form.Close();
        _form.Dispose();
        Cleanup();
    }

    private static void Cleanup()
    {
        Sql("DELETE FROM admin.feeschedule WHERE proccodeid = ?", Code);
        Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.txcasestatus WHERE caseid = ?", CaseId);
        Sql("DELETE FROM admin.txcase WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Code);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
    }

    private static void Sql(string sql, params object[] values)
    {
        using (Connection connection = Manager.GetNewConnection())
            connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
    }

    private static T Get<T>(object owner, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        FieldInfo field = owner.GetType().GetField(name, flags);
        return (T)(field != null ? field.GetValue(owner) : owner.GetType().GetProperty(name, flags).GetValue(owner));
    }

    /// <summary>Clicks the menu or toolbar command of that key, while a timer hands each open window to onWindow.</summary>
    private void Click(string key, Action<Form> onWindow = null)
    {
        var manager = Get<UltraToolbarsManager>(_form, "ultraToolbarsManager1");
        MethodInfo handler = typeof(TxPlannerForm).GetMethod("ultraToolbarsManager1_ToolClick", BindingFlags.Instance | BindingFlags.NonPublic);
        using (var timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != _form).ToArray()) onWindow?.Invoke(form); };
            timer.Start();
            handler.Invoke(_form, new object[] { manager, new ToolClickEventArgs(manager.Tools[key], null) });
        }
        Application.DoEvents();
    }

    /// <summary>Selects the case's first procedure in the explorer bar's case tree.</summary>
    private void SelectCrown()
    {
        TreeView tree = ((TxCaseSetup)Get<TxExplorerBar>(_form, "txExplorerBar1").Controls.Find("txCaseSetup1", true).Single()).Tree;
        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("Crown case")).Nodes[0];
        Application.DoEvents();
    }

    private string CaseDetail
    {
        get { return Get<string>(Get<PanelBControl>(_form, "webBrowser1"), "CaseDetailHtml"); }
    }

    [Fact]
    public void SelectingAPlannedProcedureShowsItsCaseDetail()
    {
        SelectCrown();
        Assert.Equal(CaseId, Get<TxExplorerBar>(_form, "txExplorerBar1").CurrentCase.CaseId);
        Assert.Contains("D2750", CaseDetail);
        Assert.Contains("Planner, Pia", _form.Text);
    }

    // Job: the tooth chart, handed the case filter's mouth once, paints the procedures of the case chosen.
    [Fact]
    public void TheToothChartPaintsTheChosenCasesProcedure()
    {
        SelectCrown();
        var mouth = (Rallato.POAssist.Progress.Mouth.ChartMouthFilter)Get<Rallato.Chart.Engine2D.Rallato2DTeethControl>(_form, "_rallato2DTeethControl1").Mouth;
        Assert.NotEmpty(mouth[Rallato.Common.Mouth.EToothPosition.Position3].PaintCodes);
    }

    [Fact]
    public void CaseDetailWithPatientChartShowsTheToothChart()
    {
        Click("View_Layout_View Case Detail with Patient Chart");
        Assert.True(Get<Control>(_form, "_rallato2DTeethControl1").Visible);
        Assert.False(Get<Control>(_form, "progressNotes1").Visible);
        Assert.True(Get<Panel>(_form, "panelB").Visible);
    }

    [Fact]
    public void ProgressNotesBesideTheCaseListThePatientsProcedures()
    {
        Click("View_Layout_View Case Detail with Progress Notes");
        Control notes = Get<Control>(_form, "progressNotes1");
        Assert.True(notes.Visible);
        Assert.False(Get<Control>(_form, "_rallato2DTeethControl1").Visible);
        Assert.Contains(Get<ListView>(notes, "List").Items.Cast<ListViewItem>(), row => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(c => c.Text == "D2750"));
    }

    [Fact]
    public void ProcedureInformationColumnsChangeTheCaseDetail()
    {
        SelectCrown();
        int amounts = CaseDetail.Split(new[] { "900.00" }, StringSplitOptions.None).Length;
        bool feeShown = TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Fee;
        try
        {
            Click("View_Procedure Information", form =>
            {
                if (form is ProcedureInfoDialog dlg && dlg.DialogResult == DialogResult.None)
                {
                    Get<UltraCheckEditor>(dlg, "FeeChk").Checked = false;
                    typeof(ProcedureInfoDialog).GetMethod("OKBtn_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
                }
            });
            Assert.False(TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Fee);
            Assert.Equal(amounts - 1, CaseDetail.Split(new[] { "900.00" }, StringSplitOptions.None).Length);
        }
        finally
        {
            TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_Fee = feeShown;
        }
    }

    [Fact]
    public void UpdateTreatmentPlanFeesTakesTheFeeScheduleAmount()
    {
        Click("Edit_Update Treatment Plan Fees. . .", form =>
        {
            if (form.Text == "Update Treatment Plan Fees" && form.DialogResult == DialogResult.None)
                form.DialogResult = DialogResult.OK;
        });
        using (Connection connection = Manager.GetNewConnection())
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT amt FROM admin.fullproclog WHERE procid = ?";
                var id = command.CreateParameter();
                id.ParameterName = "@p0";
                id.Value = PatId;
                command.Parameters.Add(id);
                Assert.Equal(1200m, Convert.ToDecimal(command.ExecuteScalar()));
            }
        }
        SelectCrown();
        Assert.Contains("1,200.00", CaseDetail);
    }

    /// <summary>The lab program (setting VALDETIA\ExePath) is a script here that writes down what it is started with.</summary>
    [Fact]
    public void NewLabCasePrescriptionStartsTheLabProgramForThePatient()
    {
        string folder = Path.Combine(Path.GetTempPath(), "txplanner-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string script = Path.Combine(folder, "valdetia.sh"), output = Path.Combine(folder, "args.txt");
        File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > " + output + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
        RegFuncs.WriteAppSettings("VALDETIA", "ExePath", script);
        try
        {
            Click("New VALDETIA Lab Case Prescription");
            for (int i = 0; i < 50 && !File.Exists(output); i++)
                System.Threading.Thread.Sleep(100);
            Assert.StartsWith("/NEW /PATID" + PatId + " /APPTID0 /PROVID", File.ReadAllText(output));
        }
        finally
        {
            RegFuncs.DeleteRegistryObject("VALDETIA", "ExePath");
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void PrescriptionsOpenForThePatientFromTheModuleBar()
    {
        int opened = 0;
        Click("SwitchToRxMenuItem", form =>
        {
            if (form.GetType().FullName == "Rallato.Rx.RxPatView" && form.Visible)
            {
                opened = Get<int>(form, "PatId");
                form.Close();
            }
            else if (form.GetType().Name == "MessageBoxForm" && form.Visible)
            {
                form.DialogResult = DialogResult.OK;
            }
        });
        Assert.Equal(PatId, opened);
    }
}
