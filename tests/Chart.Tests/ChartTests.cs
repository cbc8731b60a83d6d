using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Chart;
using Rallato.Common.Broker;
using Rallato.Common.Mouth;
using Rallato.Controls.ClinicalNotes;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.Shared.Settings.Chart;
using Xunit;

/// <summary>
/// The chart window (ChartForm, as ChartMain starts it through the module start) on a patient of its
/// own, of provider DRT243, with the codes D2740 (a crown, on a tooth) and D0150 (an exam, on the
/// mouth). Menu and toolbar commands go through the window's own tool-click handler.
/// </summary>
public class ChartTests : IDisposable
{
    private const int PatId = 924301, CodeId = 924301;
    private const string Prov = "DRT243";
    private readonly ChartForm _form;

    private readonly string _autoLaunch, _exePath;

    public ChartTests()
    {
        Cleanup();
        Sql("INSERT INTO admin.rsc (rscid, rsctype, lastname, firstname) VALUES (?, ?, ?, ?)", Prov, (short)1, "Toothe", "Tam");
        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status) VALUES (?, ?, ?, ?, ?)", PatId, PatId, "Charted", "Cal", (short)1);
        Sql("INSERT INTO admin.v_patient (patient_id, provider_id, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, ?, ?)", PatId, Prov, 0, 0);
        Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, treatmentarea, paintid) VALUES (?, ?, ?, ?, ?), (?, ?, ?, ?, ?)",
            CodeId, "D2740", "Crown - porcelain", (short)0, (short)1, CodeId + 1, "D0150", "Comprehensive exam", (short)2, (short)0);
        RallatoSysCache.Refresh();
        // The workstation's option not to ask for a patient when the chart opens; the patient is chosen here.
        _autoLaunch = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("General", "AutoLaunchSelectPatient", "");
        _exePath = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("General", "EXEPATH", "");
        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "AutoLaunchSelectPatient", 0);
        _form = new ChartForm();
        _form.Show();
        Application.DoEvents();
        _form.SetStartupPatient(PatId);
        Application.DoEvents();
    }

    public void Dispose()
    {
        // Closing a window that is not modal disposes it.
        _form.Close();
        Cleanup();
        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "AutoLaunchSelectPatient", _autoLaunch);
        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "EXEPATH", _exePath);
    }

    private static void Cleanup()
    {
        // The chart saves its startup layout on closing; each test starts from the default one.
        string cust = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Pelnero", "Cust");
        if (System.IO.Directory.Exists(cust))
            foreach (string file in System.IO.Directory.GetFiles(cust, "Chart.*Startup"))
                System.IO.File.Delete(file);
        Sql("DELETE FROM admin.clinicalnote WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.fullproclog WHERE patid IN (?, ?)", PatId, PatId + 1);
        Sql("DELETE FROM admin.hhlinkpat_item WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.hhitem WHERE itemid = ?", PatId);
        Sql("DELETE FROM admin.proccode WHERE proccodeid IN (?, ?)", CodeId, CodeId + 1);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
        Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", PatId, PatId + 1);
        Sql("DELETE FROM admin.rsc WHERE rscid = ?", Prov);
    }

    private static void Sql(string sql, params object[] values)
    {
        using (Connection connection = Manager.GetNewConnection())
            connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
    }

    private static object Scalar(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
            return con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
    }

    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    private T Get<T>(string name)
    {
        FieldInfo field = typeof(ChartForm).GetField(name, Any);
        return (T)(field != null ? field.GetValue(_form) : typeof(ChartForm).GetProperty(name, Any).GetValue(_form));
    }

    /// <summary>Clicks the tool of that key as the toolbar does: a state button changes its check first.</summary>
    private void Click(string key)
    {
        var manager = Get<UltraToolbarsManager>("ToolbarsManager");
        ToolBase tool = manager.Tools[key];
        if (tool is StateButtonTool state)
            state.Checked = !state.Checked;
        typeof(ChartForm).GetMethod("UltraToolbarsManager_ToolClick", Any).Invoke(_form, new object[] { manager, new ToolClickEventArgs(tool, null) });
        Application.DoEvents();
    }

    /// <summary>Selects teeth on the chart engine shown and types the procedure codes, as the user does before a charting state.</summary>
    private void ChooseTeethAndCodes(EToothPosition[] teeth, params string[] codes)
    {
        object manager = Get<object>("_chartingEngineManager");
        var engine = (Rallato.Chart.IChartEngine)manager.GetType().GetProperty("ChartingEngine").GetValue(manager);
        engine.SelectedToothPositions = teeth;
        typeof(ChartForm).GetProperty("CachedProcCodes", Any).SetValue(_form, codes);
    }

    [Fact]
    public void ChartingAPlannedCrownOnAToothPostsItAndListsIt()
    {
        ChooseTeethAndCodes(new[] { EToothPosition.Position3 }, "D2740");
        Click("TreatmentPlanStateButton");

        Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.fullproclog WHERE patid = ? AND proccodeid = ? AND toothrangestart = 3 AND chartstatus = ? AND provid = ?", PatId, CodeId, (int)'i', Prov)));
        var notes = Get<Rallato.Controls.ProgressNotes.ProgressNotes>("ProgressNotes");
        Assert.Contains(notes.ListedProcedures, p => p.AdaCode == "D2740" && p.ToothNumber == 3);
        // View > Treatment Plan unchecked: the progress notes list again without the planned work.
        Click("TreatmentPlanMenuItem");
        Assert.DoesNotContain(notes.ListedProcedures, p => p.AdaCode == "D2740");
        Click("TreatmentPlanMenuItem");
        // The state goes back to "none" after posting, as auto charting is off.
        Assert.True(((StateButtonTool)Get<UltraToolbarsManager>("ToolbarsManager").Tools["ToggleStateButton"]).Checked);
    }

    // Job: the chart's layout (241's layout manager) is saved on closing and applied at the next start, its display theme with it.
    [Fact]
    public void TheStartupLayoutBringsBackTheChartsDisplayTheme()
    {
        var layouts = Get<Rallato.SettingsEngine.Layouts.LayoutManager>("m_layoutManager");
        XMLDisplayTheme before = ChartAppearance.TheInstance.CurrentTheme;
        try
        {
            ChartAppearance.TheInstance.CurrentTheme = new XMLDisplayTheme { TreatmentPlanColor = Color.Lime, ShowGingivaLines = false };
            Assert.True(layouts.SaveAsStartupLayout());
            ChartAppearance.TheInstance.CurrentTheme = new XMLDisplayTheme();
            Assert.True(layouts.ApplyStartupLayout());
            Assert.Equal(Color.Lime, ChartAppearance.TheInstance.CurrentTheme.TreatmentPlanColor);
            Assert.False(ChartAppearance.TheInstance.CurrentTheme.ShowGingivaLines);
        }
        finally
        {
            ChartAppearance.TheInstance.CurrentTheme = before;
        }
    }

    // Job: closing the chart writes its startup layout; the next chart applies it and lists the patient's procedures,
    // also when that layout holds the Treatment Cases pane closed (nothing then reads the patient's cases).
    [Fact]
    public void AChartStartedFromTheStartupLayoutListsTheProgressNotes()
    {
        ChooseTeethAndCodes(new[] { EToothPosition.Position3 }, "D2740");
        Click("TreatmentPlanStateButton");
        Get<Infragistics.Win.UltraWinDock.UltraDockManager>("DockManager").PaneFromKey("PresenterPane").Close();
        _form.Close();
        using (var again = new ChartForm())
        {
            again.Show();
            Application.DoEvents();
            again.SetStartupPatient(PatId);
            Application.DoEvents();
            var notes = (Rallato.Controls.ProgressNotes.ProgressNotes)typeof(ChartForm).GetField("ProgressNotes", Any).GetValue(again);
            Assert.Contains(notes.ListedProcedures, p => p.AdaCode == "D2740" && p.ToothNumber == 3);
        }
    }

    // Job: Select Pat picks another patient in the same window; the notes list and the chart paints that patient's work.
    [Fact]
    public void APatientChosenInTheChartHasTheirProceduresListedAndPainted()
    {
        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status) VALUES (?, ?, ?, ?, ?)", PatId + 1, PatId + 1, "Chosenlater", "Cy", (short)1);
        Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, provid, history, amt, createdate, toothrangestart, toothrangeend, chartstatus, proclogclass) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            PatId + 1, PatId + 1, PatId + 1, DateTime.Today, CodeId, Prov, false, 900m, DateTime.Today, 14, 14, (short)'i', (short)0);
        var picker = new Timer { Interval = 300 };
        picker.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Text == "Select Patient").ToList())
            {
                f.Controls.OfType<TextBox>().Single().Text = "Chosenlater";
                f.DialogResult = DialogResult.OK;
            }
        };
        using (picker)
        {
            picker.Start();
            Click("SelectPatMenuItem");
        }

        Assert.Contains(Get<Rallato.Controls.ProgressNotes.ProgressNotes>("ProgressNotes").ListedProcedures, p => p.AdaCode == "D2740" && p.ToothNumber == 14);
        Assert.NotEmpty(Get<Rallato.POAssist.Progress.ProgressFilter>("m_chartPaintFilter").MouthFilter[EToothPosition.Position14].PaintCodes);
    }

    // Job: File > Refresh lists and paints a procedure written for the patient meanwhile (from another window).
    [Fact]
    public void RefreshListsAndPaintsAProcedureWrittenMeanwhile()
    {
        Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, provid, history, amt, createdate, toothrangestart, toothrangeend, chartstatus, proclogclass) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            PatId, PatId, PatId, DateTime.Today, CodeId, Prov, false, 900m, DateTime.Today, 14, 14, (short)'i', (short)0);
        Click("RefreshMenuItem");

        Assert.Contains(Get<Rallato.Controls.ProgressNotes.ProgressNotes>("ProgressNotes").ListedProcedures, p => p.AdaCode == "D2740" && p.ToothNumber == 14);
        object manager = Get<object>("_chartingEngineManager");
        var mouth = (Rallato.POAssist.Progress.Mouth.ChartMouthFilter)((Rallato.Chart.IChartEngine)manager.GetType().GetProperty("ChartingEngine").GetValue(manager)).Mouth;
        Assert.NotEmpty(mouth[EToothPosition.Position14].PaintCodes);
    }

    // Job: View > Progress Notes > By Date asks for the days to show; the notes, the check marks, the title and
    // (Paint by Selected View) the 2D chart follow them. Unchecked shows every day again; Cancel changes nothing.
    [Fact]
    public void ByDateListsAndPaintsOnlyTheChosenDays()
    {
        int[] teeth = { 3, 14, 19 };
        for (int i = 0; i < 3; i++)
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, provid, history, amt, createdate, toothrangestart, toothrangeend, chartstatus, proclogclass) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                PatId + i, PatId, PatId, DateTime.Today.AddDays(10 * i - 20), CodeId, Prov, false, 900m, DateTime.Today, teeth[i], teeth[i], (short)'i', (short)0);
        Click("RefreshMenuItem");
        Click("PaintBySelectViewMenuItem");
        var notes = Get<Rallato.Controls.ProgressNotes.ProgressNotes>("ProgressNotes");
        var tools = Get<UltraToolbarsManager>("ToolbarsManager").Tools;
        bool ok = true;
        var dialog = new Timer { Interval = 300 };
        dialog.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Text == "Progress Notes by Date").ToList())
            {
                var range = f.Controls.OfType<Rallato.Controls.RallatoDateRangePickerControl>().Single();
                range.FromDate = DateTime.Today.AddDays(-12);
                range.ToDate = DateTime.Today.AddDays(-8);
                f.DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
            }
        };
        using (dialog)
        {
            dialog.Start();
            Click("ViewProgNotesByDateMenuItem");
            Assert.Equal(new[] { 14 }, notes.ListedProcedures.Select(p => p.ToothNumber).ToArray());
            Assert.True(((StateButtonTool)tools["ViewProgNotesByDateMenuItem"]).Checked);
            Assert.False(((StateButtonTool)tools["ViewAllProgressNotesMenuItem"]).Checked);
            Assert.Contains(" - for the date range " + DateTime.Today.AddDays(-12).ToShortDateString() + " to " + DateTime.Today.AddDays(-8).ToShortDateString(), _form.Text);
            var mouth = (Rallato.POAssist.Progress.Mouth.ChartMouthFilter)Get<Rallato.Chart.IChartEngine>("m_teeth2dControl").Mouth;
            Assert.NotEmpty(mouth[EToothPosition.Position14].PaintCodes);
            Assert.Empty(mouth[EToothPosition.Position3].PaintCodes);

            Click("ViewProgNotesByDateMenuItem");
            Assert.Equal(teeth, notes.ListedProcedures.Select(p => p.ToothNumber).OrderBy(t => t).ToArray());
            ok = false;
            Click("ViewProgNotesByDateMenuItem");
        }
        Assert.Equal(3, notes.ListedProcedures.Count());
        Assert.False(((StateButtonTool)tools["ViewProgNotesByDateMenuItem"]).Checked);
        Assert.DoesNotContain("date range", _form.Text);
    }

    [Fact]
    public void AnUnknownCodeIsNotPosted()
    {
        ChooseTeethAndCodes(new[] { EToothPosition.Position3 }, "D9999");
        using (var closer = CloseMessageBoxes())
            Click("CompletedStateButton");
        Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.fullproclog WHERE patid = ?", PatId)));
    }

    [Fact]
    public void AClinicalNoteWrittenInTheNotesPaneIsStoredForThePatient()
    {
        Click("ViewClinNotesWindowMenuItem");
        var notes = Get<DelayedClinicalNotesControl>("clinicalNotesControl1");
        notes.NewNote();
        notes.NoteText = "Crown prep discussed; patient agrees.";
        notes.SaveCurrentNote();

        Assert.Equal("Crown prep discussed; patient agrees.", Convert.ToString(Scalar("SELECT notetext FROM admin.clinicalnote WHERE patid = ?", PatId)).Trim());
        Assert.Equal(Prov, Convert.ToString(Scalar("SELECT provid FROM admin.clinicalnote WHERE patid = ?", PatId)).Trim());
        // A second New Note is a note of its own; the first keeps its text.
        notes.NewNote();
        notes.NoteText = "Second visit.";
        notes.SaveCurrentNote();
        Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.clinicalnote WHERE patid = ? AND notetext IN ('Crown prep discussed; patient agrees.', 'Second visit.')", PatId)));
    }

    // The chart's broker hands partners the patient's procedures; a sender that is no partner plug-in
    // with a DORVEFEN grant is refused, and nothing is written.
    [Fact]
    public void ThePartnersBrokerRefusesASenderWithoutAGrant()
    {
        var broker = Get<StandardBroker>("_broker");
        IBrokerRequestResult result = broker.MakeRequest(this, "Procedure", "Add", "<Procedure><ADACode>D0150</ADACode><ChartStatus>102</ChartStatus><ProvId>" + Prov + "</ProvId></Procedure>");

        Assert.False(result.Success);
        Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.fullproclog WHERE patid = ?", PatId)));
    }

    // Past that grant, a partner asks the chart's plug-in buttons for the toolbar keys and a toolbar's
    // button keys, which it reads as XML.
    [Fact]
    public void APartnerReadsTheToolbarAndButtonKeysAsXml()
    {
        object buttons = Get<object>("_pluginButtonMan");
        MethodInfo handle = buttons.GetType().GetMethod("HandleToolbarRequest", Any);
        UltraToolbar bar = Get<UltraToolbarsManager>("ToolbarsManager").Toolbars[0];

        var toolbars = (BrokerRequestResult)handle.Invoke(buttons, new object[] { "PlugInButton", "GetToolbarKeys", new object[] { "" } });
        Assert.Contains(bar.Key, System.Xml.Linq.XElement.Parse((string)toolbars.Results[0].Data).Elements("Key").Select(k => k.Value));
        var tools = (BrokerRequestResult)handle.Invoke(buttons, new object[] { "PlugInButton", "GetButtonKeys", new object[] { bar.Key } });
        Assert.Equal(bar.Tools.Cast<ToolBase>().Select(t => t.Key), System.Xml.Linq.XElement.Parse((string)tools.Results[0].Data).Elements("Key").Select(k => k.Value));
    }

    [Fact]
    public void AVoiceCommandClearsThePatient()
    {
        var voice = new ChartVoice(new TestVoice());
        voice.InjectChartForm(_form, new TestVoice());
        voice.Voice_ClearPatient(null, "Chart", "Clear Patient");

        Assert.False(Get<Patient>("m_selectedPatient").IsValid);
    }

    [Fact]
    public void TheChartPaintsThePatientsProceduresOnTheTwoDimensionalChart()
    {
        ChooseTeethAndCodes(new[] { EToothPosition.Position3 }, "D2740");
        Click("TreatmentPlanStateButton");
        var engine = Get<Rallato.Chart.IChartEngine>("m_teeth2dControl");
        var tooth = ((Rallato.POAssist.Progress.Mouth.ChartMouthFilter)engine.Mouth)[EToothPosition.Position3];
        Assert.Contains(tooth.PaintCodes, p => p.PaintType == EPaintType.PaintArtificialCrown);
    }

    [Fact]
    public void APopUpHealthHistoryAlertShowsOverTheChart()
    {
        Sql("INSERT INTO admin.hhitem (itemid, description, hhtype, critical, popup, status) VALUES (?, ?, ?, ?, ?, ?)", PatId, "Penicillin allergy", (short)1, true, true, true);
        Sql("INSERT INTO admin.hhlinkpat_item (linkid, patid, hhitemid, critical, popup, status, reporteddate) VALUES (?, ?, ?, ?, ?, ?, ?)", PatId, PatId, PatId, true, true, true, DateTime.Today);
        Click("ClearPatMenuItem");
        using (CloseMessageBoxes())
            _form.SetStartupPatient(PatId);
        var alert = Get<Rallato.Chart.Controls.ChartAlerts.AlertForm>("_alert");
        Assert.Contains("Penicillin allergy", alert.Alerts);
    }

    // The 3D view loads 270's engine from the suite's folder (General\EXEPATH, as the install sets it)
    // and shows it in the chart's place.
    [Fact]
    public void TheThreeDimensionalChartComesFromTheSuitesFolder()
    {
        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "EXEPATH", System.IO.Path.GetDirectoryName(typeof(ChartForm).Assembly.Location) + System.IO.Path.DirectorySeparatorChar);
        using (CloseMessageBoxes())
            Click("View3DTeethMenuItem");
        object manager = Get<object>("_chartingEngineManager");
        Assert.Equal("Rallato.Chart.Engine3D.Teeth3DControl", manager.GetType().GetProperty("ChartingEngine").GetValue(manager).GetType().FullName);
        Assert.Equal(Rallato.Shared.EEngineFlavor.eRallato3DEngine, Get<Rallato.Shared.EEngineFlavor>("m_chartingEngineMode"));
    }

    // Print Patient Chart opens the report's options (222's PrintPatientChart) for the patient; OK runs
    // the chart report, whose preview Mono does not show (098).
    [Fact]
    public void PrintingThePatientChartOpensTheChartReportOptions()
    {
        ChooseTeethAndCodes(new[] { EToothPosition.Position3 }, "D2740");
        Click("TreatmentPlanStateButton");
        var seen = new System.Collections.Generic.List<string>();
        using (var timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    seen.Add(f.GetType().Name);
                    f.DialogResult = f.GetType().Name == "PrintPatientChart" ? DialogResult.OK : DialogResult.Cancel;
                }
            };
            timer.Start();
            Click("PrintProgNotesWithChartMenuItem");
        }
        Assert.Equal("PrintPatientChart", seen.FirstOrDefault());
    }

    /// <summary>Closes the dialogs that open while it lives (message boxes, the pop-up alert dialog).</summary>
    private static IDisposable CloseMessageBoxes()
    {
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.Modal)
                    f.Close();
        };
        timer.Start();
        return timer;
    }

    /// <summary>The host's voice engine as the chart sees it: it takes the commands and what is spoken.</summary>
    private sealed class TestVoice : IVoiceProvider01, IVoice
    {
        public bool VoiceIsInitialized() { return true; }
        public IVoice Voice { get { return this; } }
        public void ActivateWindow(IntPtr handle) { }
        public bool SupportVoiceProInterface01() { return false; }
        public void SendCommand(string context, IReceiveFromVoice receiver, string name, long retCode, CommandList commands) { }
        public void Speak(string text) { }
    }
}
