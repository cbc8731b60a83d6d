using System;
using System.Linq;
using System.Threading;
using Brivino.Core;
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao.ClaimStatus;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Claims;
using Xunit;

namespace interop.Tests
{
    /// <summary>
    /// 278's claims wrappers as the native modules call them, through 077's claims container (IocContainerClaimsApi)
    /// and InsuranceMain, on ClaimsApi.Tests' claim (practice database, data-services and e-claims stand-ins).
    /// </summary>
    public class ClaimsWrapperTests : IClassFixture<ClaimsFixture>
    {
        private readonly ClaimsFixture db;

        public ClaimsWrapperTests(ClaimsFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void SendEClaimForComparisonPostsTheClaimToTheComparisonStack()
        {
            Assert.Equal(1, new ProcessEClaimsWrapper().SendEClaimForComparison(db.ClaimId));
            Thread.Sleep(300);
            Assert.Contains(db.Requests, r => r.Contains("compared " + db.ClaimGuid + ": "));
        }

        [Fact]
        public void ClaimStatusNoteWrappersSaveTheNoteAndAnswerInTheirOwnConventions()
        {
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            // 077's ClaimStatusListControllerFactory also binds 087's WPF list and message views, which Mono can't
            // load; the controller is made as it binds it, without them (the note saves use no view).
            ClaimStatusListController.Factory = new Make(() => new ClaimStatusListController(new ClaimStatusListUseCase(new ClaimStatusDao(), new ConnectionDao(), null, null, null)));
            var wrapper = new SaveClaimStatusNoteAndLinkWrapper();

            Assert.Equal(1, wrapper.SaveClaimStatusNoteAndLinkForThreading(db.ClaimId, (int)EClaimSentStatus.eAccepted, "Accepted by phone"));
            Assert.Equal(0, wrapper.SaveClaimStatusNoteAndLink(db.ClaimId, (int)EClaimSentStatus.Paid, "Paid by check"));
            var notes = new ClaimStatusDao().Load(db.ClaimId, new ConnectionDao().Get());
            Assert.Contains(notes, s => s.Note == "Accepted by phone" && s.NoteStatus == EClaimSentStatus.eAccepted);
            Assert.Contains(notes, s => s.Note == "Paid by check" && s.NoteStatus == EClaimSentStatus.Paid);

            Assert.Equal(1, wrapper.SavePartialPaidStatusChange(db.ClaimId, 7));
            Assert.Equal(0, wrapper.SavePartialPaidStatusChange(db.ClaimId, 1));
            Assert.True(Convert.ToBoolean(db.Scalar("SELECT partialpaidflag FROM admin.claim WHERE claimid = ?", db.ClaimId)));
        }

        [Fact]
        public void InsuranceAlertDetailsFlagThePatientsInsurance()
        {
            var wrap = new LaunchDentalInsuranceBenefitsCoverageFormWrap();
            Assert.Equal(1, wrap.GetInsuranceAlertDetails(db.ClaimId, 1) & 1);
            Assert.Equal(0, wrap.GetInsuranceAlertDetails(db.ClaimId + 500000, 1));
        }

        private class Make : IFactory<IClaimStatusListController>
        {
            private readonly Func<IClaimStatusListController> make;
            public Make(Func<IClaimStatusListController> make) { this.make = make; }
            IClaimStatusListController IFactory<IClaimStatusListController>.Make() => make();
        }
    }
}
