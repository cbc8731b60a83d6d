using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ClaimsApi;
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using ClaimsManager.Entities;
using Pelnero.Common.Services.Url;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Claims;
using Rallato.Common.Forms;
using Rallato.Common.Reports;
using SubmitClaimsForComparison;
using Xunit;

/// <summary>
/// The claim jobs as their hosts join them (077's factories, 278's ProcessEClaimsWrapper, 010's socket service),
/// on the fixture's claim: 266 posting the batch's electronic claims, 266's CLAIM_STATUS handler, 208's comparison,
/// 085's status descriptions.
/// </summary>
public class ClaimsJobTests : IClassFixture<ClaimsFixture>
{
    private readonly ClaimsFixture db;

    public ClaimsJobTests(ClaimsFixture db)
    {
        this.db = db;
    }

    /// <summary>The user's part in 087's pre-submission window: Send with what it shows.</summary>
    private class UserPressesSend : IValidateClaimsView
    {
        public readonly List<ValidationState> Shown = new List<ValidationState>();

        public List<ValidatedClaim> View(ValidateClaimsViewModel vm)
        {
            Shown.AddRange(vm.ValidatePelneroClaims.Select(c => c.TheValidationState));
            return vm.GetValidatedClaims();
        }
    }

    private class Messages : IMessageProvider
    {
        public DialogResult Show(MessageDetails details) => DialogResult.OK;
    }

    private class Results : IDisplaySubmitClaimsResponseShortView
    {
        public void Show(DisplaySubmitClaimsResponseViewModel viewModel) { }
    }

    private bool PostElectronicDentalClaims(UserPressesSend user)
    {
        // As 077's PostClaimsControllerFactory binds it.
        var useCase = new PostClaimUseCase(new ClaimsDataServicesDao(new UrlService(), new HttpRequestDao()), new ClaimStatusDao(),
            new FillClaimDtoUseCase(), new ValidateClaimsUseCase(user), new SelectedClaimsUseCase(new ReportClaimsDao()),
            new Rallato.Shared.Legacy.PermissionsUseCase(), new ConnectionDao(), new Messages(),
            new DisplaySubmitClaimResultShortUseCase(new Results()), new GenericPacifierDao());
        return new PostClaimsController(useCase).Execute((int)ReportClaimOptionEnums.keAllElecDental);
    }

    private short SentStatus() => Convert.ToInt16(db.Scalar("SELECT sentclaimstatus FROM admin.claim WHERE claimid = ?", db.ClaimId));

    [Fact]
    public void PostsTheBatchedClaimOnceItsProviderSpecialtyIsDefinedAndRejectsItBefore()
    {
        int Posts() => db.Requests.Count(r => r.Contains("POST //v1/etransapi/claims") && r.Contains(" 200 "));
        int posted = Posts();
        db.Sql("DELETE FROM admin.fulldef WHERE deftype = 25 AND defid = 66");
        var user = new UserPressesSend();
        Assert.False(PostElectronicDentalClaims(user));
        Assert.Equal(ValidationState.Rejected, user.Shown.Single());
        Assert.Equal((short)EClaimSentStatus.eRejected, SentStatus());
        Assert.Equal(posted, Posts());

        db.Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (25, 66, '1223G0001X')");
        db.Sql("UPDATE admin.reports SET rptstatus = 5 WHERE rptid = ?", db.ClaimId);
        Assert.True(PostElectronicDentalClaims(user = new UserPressesSend()));
        Assert.NotEqual(ValidationState.Rejected, user.Shown.Single());
        Assert.Equal((short)EClaimSentStatus.eSent, SentStatus());
        Assert.Equal(4, Convert.ToInt32(db.Scalar("SELECT rptstatus FROM admin.reports WHERE rptid = ?", db.ClaimId)));
        Thread.Sleep(300);
        Assert.Equal(posted + 1, Posts());
    }

    [Fact]
    public void BuildsTheClaimWithItsNonElectronicAttachmentThrough013sBroker()
    {
        db.Sql("INSERT INTO admin.eattach (targettype, targetid, attachmentsource, attachmentkey, description, x12id, nonelectronictype, controlnumber, acquireddate, createdate, orientation) " +
            "VALUES (1, ?, 'BD11DFB7-F2C7-4AB0-B21F-6495315E055A', 'perio', 'Perio charting', 13, ?, 'FX-9', '2026-12-10', '2026-12-13', 1)", db.ClaimId, (int)ENonElectronicTransmissonCode.ByFax);
        try
        {
            var dto = new FillClaimDtoUseCase().Execute(new List<IClaimAndAttachmentId> { new ClaimAndAttachmentId(db.ClaimId, EClaimAttachType.ClaimAndAttachment, "ECSFORM") });
            var attachment = Assert.Single(((PelneroClaimDto)dto.Claims.Single()).ClaimAttachments);
            Assert.Equal("FX", attachment.AttachmentTransmissionCd);
            Assert.Equal("FX-9", attachment.AttachmentControlNbr);
        }
        finally
        {
            db.Sql("DELETE FROM admin.eattach WHERE targetid = ?", db.ClaimId);
        }
    }

    [Fact]
    public void RejectsTheClaimForAMissingPlanCityEvenWithoutAGroupPlanName()
    {
        var dto = (PelneroClaimDto)new FillClaimDtoUseCase().Execute(new List<IClaimAndAttachmentId> { new ClaimAndAttachmentId(db.ClaimId, EClaimAttachType.ClaimAndAttachment, "ECSFORM") }).Claims.Single();
        dto.Payer.GrpPlanName = "";
        Assert.Equal(ValidationState.Warning, new ValidatePelneroClaim(dto).TheValidationState);
        dto.Payer.PayerAddress.CityName = "";
        var claim = new ValidatePelneroClaim(dto);
        Assert.Equal(ValidationState.Rejected, claim.TheValidationState);
        Assert.False(claim.SubmitClaim);
    }

    [Fact]
    public void LoadsEveryAdjustmentRowOfTheClaim()
    {
        db.Sql("INSERT INTO admin.claimadjreason (claimid, claimadjgroup, claimadjreason, claimadjamount, itemizedflag) VALUES (?, '0', '45', 20, 0), (?, '4', '2', 15.5, 0)", db.ClaimId, db.ClaimId);
        try
        {
            var adjustments = new Claim2Dao().LoadAdjustments(db.ClaimId, new ConnectionDao().Get());
            Assert.Equal(new[] { "45", "2" }, adjustments.Select(a => a.Item2));
            Assert.Equal(15.5m, adjustments[1].Item3);
        }
        finally
        {
            db.Sql("DELETE FROM admin.claimadjreason WHERE claimid = ?", db.ClaimId);
        }
    }

    [Fact]
    public void SavesAndAcknowledgesAKnownClaimStatusAndLeavesAnUnknownOneUnacknowledged()
    {
        string Message(string status, string ack) =>
            "{\"serviceDataType\":\"CLAIM_STATUS\",\"acknowledgeUrls\":[\"http://127.0.0.1:8852/ds/ack/" + ack + "\"],\"data\":[{\"practiceManagementSystemClaimId\":\"" +
            db.ClaimGuid + "\",\"claimStatus\":\"" + status + "\",\"claimStatusDetail\":\"by Delta\",\"claimStatusDate\":1796000000000,\"amountPaid\":120.5,\"paymentDate\":\"20261210\",\"etransClaimId\":\"E77\"}]}";

        new ClaimStatusPlugin().Execute(Message("Teleported", "bad"), null);
        new ClaimStatusPlugin().Execute(Message("Paid", "good"), null);
        Thread.Sleep(300);

        Assert.Equal((short)EClaimSentStatus.Paid, SentStatus());
        string note = (string)db.Scalar("SELECT n.note FROM admin.claimstatusnotelink l JOIN admin.largenote n ON n.noteid = l.noteid WHERE l.claimid = ? AND l.notestatus = ? AND l.type = 1", db.ClaimId, (int)EClaimSentStatus.Paid);
        Assert.StartsWith("by Delta Paid 120.50 on ", note);
        Assert.Equal("E77", (string)db.Scalar("SELECT n.note FROM admin.claimstatusnotelink l JOIN admin.largenote n ON n.noteid = l.noteid WHERE l.claimid = ? AND l.type = 4", db.ClaimId));
        Assert.Contains(db.Requests, r => r.Contains("/ds/ack/good"));
        Assert.DoesNotContain(db.Requests, r => r.Contains("/ds/ack/bad"));
    }

    [Fact]
    public void MarksTheClaimPartiallyPaidOnceAndListsTheNote()
    {
        // 087's claim status list (ClaimStatusList) through 077's ClaimStatusListControllerFactory's use case.
        var useCase = new ClaimStatusListUseCase(new ClaimStatusDao(), new ConnectionDao(), null, null, null);
        Assert.True(useCase.SavePartialPaidChangeToClaimAndToClaimStatusNoteAndLink(db.ClaimId, true).wasSuccessful);
        Assert.False(useCase.SavePartialPaidChangeToClaimAndToClaimStatusNoteAndLink(db.ClaimId, true).wasSuccessful);
        Assert.True(Convert.ToBoolean(db.Scalar("SELECT partialpaidflag FROM admin.claim WHERE claimid = ?", db.ClaimId)));
        Assert.Contains(new ClaimStatusDao().Load(db.ClaimId, new ConnectionDao().Get()),
            s => s.Note == "Claim marked partially paid" && s.NoteStatus == EClaimSentStatus.PartiallyPaid);
    }

    [Fact]
    public void SendsTheClaimToTheComparisonStack()
    {
        // As 077's SubmitClaimsForComparisonControllerFactory binds it (278's SendEClaimForComparison).
        var controller = new SubmitClaimsForComparisonController(new PostClaimsForComparisonUseCase(
            new ClaimsDataServicesDao(new UrlService(), new HttpRequestForComparisonDao()), new FillClaimDtoUseCase(), new ConnectionDao()));
        Assert.True(controller.ExecuteForComparison(db.ClaimId));
        Thread.Sleep(300);
        Assert.Contains(db.Requests, r => r.Contains("compared " + db.ClaimGuid + ": "));
    }

    [Fact]
    public void DescribesOnlyTheElectronicClaimStatuses()
    {
        var claim = new ClaimModel();
        Assert.Equal("eAccepted", claim.StatusDescriptionFromInt((int)EClaimSentStatus.eAccepted));
        Assert.Equal(string.Empty, claim.StatusDescriptionFromInt((int)EClaimSentStatus.Printed));
        Assert.Equal(string.Empty, claim.StatusDescriptionFromInt((int)EClaimSentStatus.LegacyNotes));
    }
}
