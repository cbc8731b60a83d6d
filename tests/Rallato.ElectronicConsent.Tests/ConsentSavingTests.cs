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
