using System;
using Rallato.Common.TxPresenter;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Xunit;

/// <summary>The rules of a treatment case's status change (Rallato.POAssist's TxCase) that the case status panel rests on.</summary>
public class CaseStatusRuleTests
{
    private static TxCase Case(TxData data, int caseId)
    {
        return new Patient(data.PatientId).Progress.TreatmentCases.GetCase(caseId);
    }

    [Fact]
    public void NoStatusAndCompletedCasesAreRefused()
    {
        using (TxData data = new TxData())
        {
            TxCase implant = Case(data, data.ImplantCaseId);
            string message;
            Assert.False(implant.IsStatusChangeLegal(ECaseStatus.Undefined, out message));
            Assert.NotEmpty(message);

            TxData.Sql("UPDATE admin.txcase SET status = ? WHERE txcaseid = ?", (int)ECaseStatus.Completed, data.ImplantCaseId);
            Assert.False(Case(data, data.ImplantCaseId).IsStatusChangeLegal(ECaseStatus.Accepted, out message));
            Assert.Contains("completed", message);
        }
    }

    // A case with planned procedures cannot be completed; once they are done it can.
    [Fact]
    public void CompletingNeedsEveryProcedureDone()
    {
        using (TxData data = new TxData())
        {
            string message;
            Assert.False(Case(data, data.CrownCaseId).IsStatusChangeLegal(ECaseStatus.Completed, out message));
            TxData.Sql("UPDATE admin.fullproclog SET chartstatus = ? WHERE txcaseid = ?", (int)'f', data.CrownCaseId);
            Assert.True(Case(data, data.CrownCaseId).IsStatusChangeLegal(ECaseStatus.Completed, out message));
        }
    }

    // A pre-authorization needs the patient's dental insurance of that position.
    [Fact]
    public void PreAuthorizationNeedsTheInsurance()
    {
        string message;
        using (TxData uninsured = new TxData())
            Assert.False(Case(uninsured, uninsured.CrownCaseId).IsStatusChangeLegal(ECaseStatus.PreAuthPrim, out message));
        using (TxData insured = new TxData(primaryInsurance: true))
        {
            Assert.True(Case(insured, insured.CrownCaseId).IsStatusChangeLegal(ECaseStatus.PreAuthPrim, out message));
            Assert.False(Case(insured, insured.CrownCaseId).IsStatusChangeLegal(ECaseStatus.PreAuthSec, out message));
        }
    }

    // Accepting a case of a linked set makes it the recommended case and rejects its alternates,
    // each change written to the case's history.
    [Fact]
    public void AcceptingALinkedCaseRejectsItsAlternates()
    {
        using (TxData data = new TxData())
        {
            TxData.Sql("INSERT INTO admin.txcasecase (txcaseid1, txcaseid2, txcaseid3, txcaseid4, recommendedid) VALUES (?, ?, 0, 0, 0)", data.CrownCaseId, data.ImplantCaseId);
            TxCase implant = Case(data, data.ImplantCaseId);
            Assert.NotNull(implant.AlternateCaseSet);
            Assert.Equal(EDBResult.Success, implant.ChangeCaseStatus(ECaseStatus.Accepted, "Chosen", new DateTime(2026, 2, 1)).Result);

            Assert.Equal(data.ImplantCaseId, Convert.ToInt32(TxData.Scalar("SELECT recommendedid FROM admin.txcasecase WHERE txcaseid1 = ?", data.CrownCaseId)));
            TxCase crown = Case(data, data.CrownCaseId);
            Assert.Equal(ECaseStatus.Rejected, crown.Status);
            Assert.Equal("Rejected (" + new DateTime(2026, 2, 1).ToShortDateString() + ")", crown.MostRecentHistoryStatusString);
            Assert.Equal(ECaseStatus.Accepted, Case(data, data.ImplantCaseId).Status);
        }
    }
}
