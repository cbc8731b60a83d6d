using System;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep.Consents;
using Rallato.PORep.Signature;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

/// <summary>Treatment consents over the practice database stand-in (db/setup.sh must have run).</summary>
public class ConsentSavingTests
{
    private static void Sql(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection()) con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
    }

    // A new treatment consent signed by the patient is saved as the signing control saves it, and
    // the case's consent list then shows it as patient-signed with its form's name.
    [Fact]
    public void SavedPatientSignedConsentIsListedForItsCase()
    {
        int caseId = 7100000 + new Random().Next(90000);
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault) VALUES (?, ?, 'Consent case', false)", caseId, caseId);
        ConsentFormRecord form = new ConsentFormRecord { Name = "Extraction " + caseId, Text = "I agree.", Active = true, ConsentType = EConsentType.TreatmentCaseConsent };
        Assert.True(form.Insert());
        try
        {
            TxCase txCase = new TxCase(new TxCaseRecord(caseId));
            ElectronicTxConsent consent = ElectronicTxConsent.CreateNewConsent(EConsentType.TreatmentCaseConsent, txCase, form.ConsentFormId);
            consent.PatientSignature = new SignatureRecord { SignerName = "Pat", SignedDate = DateTime.Today, DataType = ESignatureDataType.InkStrokes, Width = 2, Height = 2, Data = new byte[] { 1, 2, 3 } };
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open(true);
                Assert.Equal(Rallato.POAssist.EDBResult.Success, consent.DbAdd(con).Result);
                con.Commit();
                con.Close();
            }
            Assert.True(consent.IsValid);

            ElectronicConsent listed = Assert.Single(new TxCase(new TxCaseRecord(caseId)).ElectronicConsents);
            Assert.True(listed.PatientSigned);
            Assert.False(listed.HasBothSignatures);
            Assert.Equal("Extraction " + caseId, listed.FormName);
        }
        finally
        {
            Sql("DELETE FROM admin.signature WHERE signatureid IN (SELECT patsignatureid FROM admin.signedconsent WHERE ownerobjectid = ?)", caseId);
            Sql("DELETE FROM admin.signedconsent WHERE ownerobjectid = ?", caseId);
            Sql("DELETE FROM admin.consent WHERE consentformid = ?", form.ConsentFormId);
            Sql("DELETE FROM admin.txcase WHERE txcaseid = ?", caseId);
        }
    }

    // A consent signed with the mouse in the signing control is saved as ink that 222's consent
    // report draws into its signature picture (Print... on a signed consent).
    [Fact]
    public void MouseSignedConsentPrintsWithItsSignature()
    {
        int caseId = 7300000 + new Random().Next(90000);
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault) VALUES (?, ?, 'Signed case', false)", caseId, caseId);
        ConsentFormRecord form = new ConsentFormRecord { Name = "Crown " + caseId, Text = "I agree.", Active = true, ConsentType = EConsentType.TreatmentCaseConsent };
        Assert.True(form.Insert());
        try
        {
            ElectronicTxConsent consent = ElectronicTxConsent.CreateNewConsent(EConsentType.TreatmentCaseConsent, new TxCase(new TxCaseRecord(caseId)), form.ConsentFormId);
            using (var control = new Rallato.ElectronicConsent.Controls.SignedConsentControl())
            {
                control.CreateControl();
                control.Consent = consent;
                var box = (Rallato.ESignControl.ESignControl)control.Controls.Find("eSignControlPat", true)[0];
                Mouse(box, "OnMouseDown", 10, 10);
                Mouse(box, "OnMouseMove", 60, 30);
                Mouse(box, "OnMouseUp", 60, 30);
                control.Controls.Find("tbPatName", true)[0].Text = "Pat Signer";
                Assert.True(control.SaveForm());
            }
            var saved = new ElectronicConsent(new SignedConsentRecord(consent.ConsentRecord.SignedConsentId));
            var row = new Rallato.RptArchitect.SignedConsent.SignedConsentReport(saved).ConsentDataset.Tables["ReportData"].Rows[0];
            using (var picture = new System.Drawing.Bitmap(new System.IO.MemoryStream((byte[])row["PatSignature"])))
                Assert.True(picture.GetPixel(35, 20).GetBrightness() < 0.5f);
        }
        finally
        {
            Sql("DELETE FROM admin.signature WHERE signatureid IN (SELECT patsignatureid FROM admin.signedconsent WHERE ownerobjectid = ?)", caseId);
            Sql("DELETE FROM admin.signedconsent WHERE ownerobjectid = ?", caseId);
            Sql("DELETE FROM admin.consent WHERE consentformid = ?", form.ConsentFormId);
            Sql("DELETE FROM admin.txcase WHERE txcaseid = ?", caseId);
        }
    }

    // A new consent form saved, edited and saved again in the same dialog stays one active form,
    // which takes the second save's text (the second save is not refused as a duplicate name).
    [Fact]
    public void NewFormSavedTwiceInItsDialogKeepsTheSecondText()
    {
        string name = "Twice " + new Random().Next(100000, 999999);
        int step = 0, boxes = 0;
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += delegate
        {
            var open = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList();
            var box = open.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null) { boxes++; box.Close(); return; }
            var form = open.OfType<Rallato.ElectronicConsent.ConsentForm>().FirstOrDefault();
            if (form == null) return;
            var editor = (Rallato.Controls.Core.Text.RichTextEditor)form.Controls.Find("richTextEditor", true)[0];
            var button = (System.Windows.Forms.Button)form.Controls.Find(step < 2 ? "btnSave" : "btnClose", true)[0];
            if (step == 0) form.Controls.Find("FormName", true)[0].Text = name;
            if (step < 3) editor.Rtf = step == 0 ? "First text" : "Second text";
            if (step++ < 3) form.BeginInvoke((Action)button.PerformClick);
        };
        timer.Start();
        try
        {
            Assert.NotNull(Rallato.ElectronicConsent.ConsentForm.CreateConsent());
            timer.Stop();
            Assert.Equal(0, boxes);
            ConsentFormRecord saved = Assert.Single(ConsentFormRecord.LoadFormByName(name));
            Assert.True(saved.Active);
            Assert.Contains("Second text", saved.Text);
        }
        finally
        {
            timer.Dispose();
            Sql("DELETE FROM admin.consent WHERE name = ?", name);
        }
    }

    private static void Mouse(System.Windows.Forms.Control control, string handler, int x, int y)
    {
        typeof(System.Windows.Forms.Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(control, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0) });
    }

    // The case's consent picker offers the active treatment consent forms, and the signing control builds (its image list is a resource).
    [Fact]
    public void ActiveTreatmentFormIsOfferedInTheCasePicker()
    {
        int caseId = 7200000 + new Random().Next(90000);
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault) VALUES (?, ?, 'Picker case', false)", caseId, caseId);
        ConsentFormRecord form = new ConsentFormRecord { Name = "Implant " + caseId, Text = "I agree.", Active = true, ConsentType = EConsentType.TreatmentCaseConsent };
        Assert.True(form.Insert());
        try
        {
            var picker = new Rallato.ElectronicConsent.ESelectConsentUserControl();
            picker.EConsentList = new TxCase(new TxCaseRecord(caseId)).ElectronicConsents;
            var combo = (System.Windows.Forms.ComboBox)picker.Controls.Find("consentComboBox", true)[0];
            Assert.Contains(combo.Items.Cast<object>(), i => i.ToString() == "Implant " + caseId);
            using (new Rallato.ElectronicConsent.Controls.SignedConsentControl()) { }
        }
        finally
        {
            Sql("DELETE FROM admin.consent WHERE consentformid = ?", form.ConsentFormId);
            Sql("DELETE FROM admin.txcase WHERE txcaseid = ?", caseId);
        }
    }
}
