using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Controls.Core.Text;
using Rallato.Controls.Welvavel;
using Xunit;

namespace Rallato.Rx.Tests
{
    /// <summary>The patient's prescriptions as the modules open them (RxPatView.LaunchRxPatView), under Xvfb.</summary>
    public class PrescriptionTests
    {
        private static string[] Rows(Form view)
        {
            int drug = RxTestData.Field<OLVColumn>(view, "DrugNameCol").Index;
            return RxTestData.Field<WelvavelControl>(view, "RxListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[drug].Text).ToArray();
        }

        private static void Click(Form form, string button)
        {
            RxTestData.Field<Button>(form, button).PerformClick();
        }

        [Fact]
        public void ListShowsThePatientsPrescriptionsAndNewAddsOneForThePrescriber()
        {
            using (var data = new RxTestData())
            {
                data.AddPrescription("Amoxicillin", "Amoxicillin 500 mg", 1);
                // A medication prescribed through ePrescribe is listed with them.
                data.Scalar("INSERT INTO admin.erxmedicine (medguid, patid, provid1, prescripdate, medname, status, daw) VALUES (?, ?, ?, '2026-02-01', 'Chlorhexidine', 1, false) RETURNING 1", Guid.NewGuid().ToString(), data.PatId, data.ProvId);
                string[] before = null, after = null;
                string patient = null;
                int result = 0;
                RxTestData.Drive(() => result = RxPatView.LaunchRxPatView(data.PatId),
                    (typeof(RxPatView), view =>
                    {
                        before = Rows(view);
                        patient = RxTestData.Field<Label>(view, "PatNameLbl").Text;
                        Click(view, "NewBtn");          // the new prescription dialog runs inside
                        after = Rows(view);
                        view.Close();
                    }),
                    (typeof(PatPrescription), rx =>
                    {
                        var prescriber = RxTestData.Field<ComboBox>(rx, "PrescriberCB");
                        Assert.Equal(data.ProvId, ((Rallato.POAssist.Provider)prescriber.SelectedItem).ProviderId);   // the patient's primary provider
                        RxTestData.Field<ComboBox>(rx, "DescriptionCB").Text = "Ibuprofen 600 mg";
                        RxTestData.Field<TextBox>(rx, "DrugNameTB").Text = "Ibuprofen";
                        RxTestData.Field<TextBox>(rx, "DispTB").Text = "20 tablets";
                        RxTestData.Field<TextBox>(rx, "RefillsTB").Text = "2";
                        RxTestData.Field<RichTextEditor>(rx, "SigTB").Text = "One every 6 hours";
                        Click(rx, "OkBtn");
                    }));
                Assert.Equal(1, result);
                Assert.Equal("Ann M Lee", patient);
                Assert.Equal(new[] { "Amoxicillin", "Chlorhexidine" }, before);
                Assert.Equal(new[] { "Amoxicillin", "Chlorhexidine", "Ibuprofen" }, after.OrderBy(r => r).ToArray());
                Assert.Equal(data.ProvId + "|2|20 tablets|False|False", data.Scalar("SELECT provid || '|' || refills || '|' || dispense || '|' || istemplate || '|' || isstandard FROM admin.rxrec WHERE patid = ? AND drugname = 'Ibuprofen'", data.PatId).ToString().Replace("false", "False"));
            }
        }

        [Fact]
        public void RefillOfAViewedPrescriptionAddsANewOneAndLeavesTheOld()
        {
            using (var data = new RxTestData())
            {
                int old = data.AddPrescription("Amoxicillin", "Amoxicillin 500 mg", 1);
                string shown = null;
                bool editable = true;
                int rows = 0;
                RxTestData.Drive(() => RxPatView.LaunchRxPatView(data.PatId),
                    (typeof(RxPatView), view =>
                    {
                        RxTestData.Field<WelvavelControl>(view, "RxListView").SelectedIndex = 0;
                        Application.RaiseIdle(EventArgs.Empty);   // the buttons follow the selection when idle
                        Click(view, "ViewBtn");
                        rows = Rows(view).Length;
                        view.Close();
                    }),
                    (typeof(PatPrescription), rx =>
                    {
                        shown = RxTestData.Field<TextBox>(rx, "DrugNameTB").Text;
                        editable = RxTestData.Field<TextBox>(rx, "DrugNameTB").Enabled;
                        Click(rx, "RefillBtn");
                        Click(rx, "OkBtn");
                    }));
                Assert.Equal("Amoxicillin", shown);
                Assert.False(editable);
                Assert.Equal(2, rows);
                Assert.Equal(2L, Convert.ToInt64(data.Scalar("SELECT count(*) FROM admin.rxrec WHERE patid = ? AND drugname = 'Amoxicillin' AND refills = 1", data.PatId)));
                Assert.Equal(DateTime.Today, Convert.ToDateTime(data.Scalar("SELECT max(rxdate) FROM admin.rxrec WHERE patid = ? AND rxid <> ?", data.PatId, old)).Date);
            }
        }

        [Fact]
        public void NoPrescriptionIsSavedForAnArchivedPatient()
        {
            using (var data = new RxTestData(status: 4))
            {
                string refused = null, problem = null;
                RxTestData.Drive(() => PatPrescription.Launch(null, data.PatId, PatPrescription.DlgType.NewPatRx),
                    (typeof(PatPrescription), rx =>
                    {
                        RxTestData.Field<ComboBox>(rx, "DescriptionCB").Text = "Ibuprofen 600 mg";
                        RxTestData.Field<TextBox>(rx, "DrugNameTB").Text = "Ibuprofen";
                        Click(rx, "OkBtn");
                        Assert.True(rx.Visible);   // the dialog stays open for a correction
                        Click(rx, "CancelBtn");
                    }),
                    (typeof(MessageBox), box => refused = RxTestData.Answer(box, "OK")),
                    (typeof(MessageBox), box => problem = RxTestData.Answer(box, "OK")));
                Assert.Equal("A prescription cannot be created for an archived patient", refused);
                Assert.Equal("There was a problem saving this prescription.", problem);
                Assert.Equal(0L, Convert.ToInt64(data.Scalar("SELECT count(*) FROM admin.rxrec WHERE patid = ?", data.PatId)));
            }
        }

        [Fact]
        public void StandardPrescriptionIsAddedListedAndDeletedInTheSetup()
        {
            using (var data = new RxTestData())
            {
                string drug = "Test " + data.PatId + " Naproxen";
                bool listed = false, listedAfterDelete = true;
                string warning = null;
                RxTestData.Drive(() => new PrescriptionSetupDlg().ShowDialog(),
                    (typeof(PrescriptionSetupDlg), setup =>
                    {
                        Click(setup, "NewBtn");
                        var list = RxTestData.Field<WelvavelControl>(setup, "welvavelControl1");
                        var template = list.Objects.Cast<Rallato.PORep.Rx.RxRecord>().FirstOrDefault(r => r.DrugName == drug);
                        listed = template != null;
                        list.SelectedObject = template;
                        Application.RaiseIdle(EventArgs.Empty);
                        Click(setup, "DeleteBtn");
                        listedAfterDelete = RxTestData.Field<WelvavelControl>(setup, "welvavelControl1").Objects.Cast<Rallato.PORep.Rx.RxRecord>().Any(r => r.DrugName == drug);
                        Click(setup, "CloseBtn");
                    }),
                    (typeof(PatPrescription), rx =>
                    {
                        Assert.Equal("New Standard Prescription", rx.Text);
                        RxTestData.Field<ComboBox>(rx, "DescriptionCB").Text = drug + " 250 mg";
                        RxTestData.Field<TextBox>(rx, "DrugNameTB").Text = drug;
                        RxTestData.Field<TextBox>(rx, "DispTB").Text = "14 tablets";
                        Click(rx, "OkBtn");
                    }),
                    (typeof(MessageBox), box => warning = RxTestData.Answer(box, "OK")));
                Assert.True(listed);
                Assert.Equal("You are about to delete a prescription template.", warning);
                Assert.False(listedAfterDelete);
                Assert.Equal(0L, Convert.ToInt64(data.Scalar("SELECT count(*) FROM admin.rxrec WHERE drugname = ?", drug)));
            }
        }
    }
}
