using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Rallato.Common.TxPresenter;
using Rallato.Controls.Tx;
using Rallato.Controls.TxPresenter;
using Rallato.POAssist;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;
using Xunit;

/// <summary>The explorer bar's three jobs, on a window of its own as the Treatment Planner hosts it.</summary>
public class TxExplorerBarTests
{
    private static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    private static TreeNode CaseNode(TreeView tree, string description)
    {
        return tree.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith(description));
    }

    private static Form Show(TxExplorerBar bar)
    {
        Form form = new Form { Width = 600, Height = 800 };
        bar.Dock = DockStyle.Fill;
        form.Controls.Add(bar);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static void OpenGroup(TxExplorerBar bar, string text)
    {
        UltraExplorerBar explorer = Find<UltraExplorerBar>(bar, "ultraExplorerBar1");
        explorer.PerformGroupClick(explorer.Groups.Single(g => g.Text == text));
        Application.DoEvents();
    }

    // The case tree lists the patient's cases with their procedures; selecting a procedure makes its
    // case current and reports a procedure selection in a new case, selecting the case node next
    // reports the case without a case change.
    [Fact]
    public void SelectingAProcedureMakesItsCaseCurrent()
    {
        using (TxData data = new TxData())
        using (TxExplorerBar bar = new TxExplorerBar())
        using (Show(bar))
        {
            bar.SelectedPatient = new Patient(data.PatientId);
            TreeView tree = Find<TxCaseSetup>(bar, "txCaseSetup1").Tree;
            Assert.Equal(2, tree.Nodes.Count);
            TreeNode implant = CaseNode(tree, "Implant case");
            Assert.Equal("Implant case [Created]", implant.Text);
            Assert.Equal("1: D2740 19", implant.Nodes.Cast<TreeNode>().Single().Text);

            TxSelectionEventArgs seen = null;
            bar.AfterSelection_ChangedHandler += (s, e) => seen = e;
            tree.SelectedNode = implant.Nodes[0];
            Assert.Equal(data.ImplantCaseId, bar.CurrentCase.CaseId);
            Assert.True(seen.ProcedureSelected);
            Assert.True(seen.NewCaseNodeSelected);

            tree.SelectedNode = implant;
            Assert.True(seen.TxCaseSelected);
            Assert.False(seen.ProcedureSelected);
            Assert.False(seen.NewCaseNodeSelected);
            Assert.True(bar.CaseSetupIsSelectedTxGroup);
        }
    }

    // Asking for a pre-treatment estimate marks the selected procedure for the insurance the
    // patient has (primary only here) and stores it; the secondary status stays.
    [Fact]
    public void PreTreatmentEstimateIsSetForThePatientsInsurance()
    {
        using (TxData data = new TxData(primaryInsurance: true))
        using (TxExplorerBar bar = new TxExplorerBar())
        using (Show(bar))
        {
            bar.SelectedPatient = new Patient(data.PatientId);
            TreeView tree = Find<TxCaseSetup>(bar, "txCaseSetup1").Tree;
            tree.SelectedNode = CaseNode(tree, "Implant case").Nodes[0];
            bar.SetSelectedPreAuthStatuses(Rallato.Common.Progress.EPreAuthStatus.Needed);
            Assert.Equal((int)Rallato.Common.Progress.EPreAuthStatus.Needed, System.Convert.ToInt32(TxData.Scalar("SELECT authstatus FROM admin.fullproclog WHERE procid = ?", data.PatientId + 2)));
            Assert.Equal(0, System.Convert.ToInt32(TxData.Scalar("SELECT authstatus2 FROM admin.fullproclog WHERE procid = ?", data.PatientId + 2)));
        }
    }

    // The case status panel sets the selected case's status with the user's comment: the case and
    // its history are stored, and the panel shows the history once it is shown again.
    [Fact]
    public void CaseStatusPanelStoresTheNewStatus()
    {
        using (TxData data = new TxData())
        using (TxExplorerBar bar = new TxExplorerBar())
        using (Show(bar))
        {
            bar.SelectedPatient = new Patient(data.PatientId);
            TreeView tree = Find<TxCaseSetup>(bar, "txCaseSetup1").Tree;
            tree.SelectedNode = CaseNode(tree, "Implant case");
            OpenGroup(bar, "Case Status History");
            Assert.False(bar.CaseSetupIsSelectedTxGroup);

            ComboBox status = Find<ComboBox>(bar, "CSStatusCombo");
            status.SelectedIndex = (int)ECaseStatus.Printed;
            Find<Control>(bar, "caseStatusCommentEB").Text = "Given to the patient";
            Find<Button>(bar, "UpdateBtn").PerformClick();

            Assert.Equal(2, System.Convert.ToInt32(TxData.Scalar("SELECT status FROM admin.txcase WHERE txcaseid = ?", data.ImplantCaseId)));
            Assert.Equal("Given to the patient", TxData.Scalar("SELECT comment FROM admin.txcasestatus WHERE caseid = ? AND status = 2", data.ImplantCaseId));
            Assert.Equal(0, status.SelectedIndex);

            tree.SelectedNode = CaseNode(tree, "Crown case");
            tree.SelectedNode = CaseNode(tree, "Implant case");
            Assert.StartsWith("Printed (", Find<Control>(bar, "currentStatusLbl").Text);
        }
    }

    // The settings panel lists the estimate expiry ranges and stores the chosen one (options
    // TxPlanner DEFCASEEXPDATEINDEX) and the automatic "Proposed" status (setting TxPlanner Proposed).
    [Fact]
    public void SettingsPanelStoresTheDefaults()
    {
        string proposed = RegFuncs.GetInfString("TxPlanner", "Proposed", "0");
        int expiry = OptionsRecord.GetOptionsValue("TxPlanner", "DEFCASEEXPDATEINDEX", 1);
        using (TxData data = new TxData())
        using (TxExplorerBar bar = new TxExplorerBar())
        using (Show(bar))
        {
            try
            {
                bar.SelectedPatient = new Patient(data.PatientId);
                OpenGroup(bar, "Settings");
                ComboBox expires = Find<ComboBox>(bar, "EstExpireComboBox");
                Assert.Equal(7, expires.Items.Count);
                Assert.Equal("1 year from current date", expires.Items[0]);
                expires.SelectedIndex = 2;
                Assert.Equal((int)EFutureDateRange.OneMonthFromCurrentDate, OptionsRecord.GetOptionsValue("TxPlanner", "DEFCASEEXPDATEINDEX", 0));

                CheckBox proposedCheck = Find<CheckBox>(bar, "ProposedUltraChk");
                proposedCheck.Checked = !proposedCheck.Checked;
                Assert.Equal(proposedCheck.Checked ? "1" : "0", RegFuncs.GetInfString("TxPlanner", "Proposed", null));
            }
            finally
            {
                RegFuncs.WriteInfString("TxPlanner", "Proposed", proposed);
                OptionsRecord.SetOptionsValue("TxPlanner", "DEFCASEEXPDATEINDEX", expiry);
            }
        }
    }
}
