using System.Collections.Generic;
using System.Linq;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Entities;
using ClaimsApi.Business;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using ClaimsManager.Core;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories;
using Rallato.AccountAPI.Payments.Batch;
using Rallato.Common.Claims;
using Rallato.Common.Forms;
using Xunit;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The claims jobs through 077's claims container (IocContainerClaimsApi, as 278's wrappers and the claims manager
    /// run it) and the Document Center receipt container, on ClaimsApi.Tests' claim in the practice database stand-in.
    /// </summary>
    public class ClaimsFactoryTests : IClassFixture<ClaimsFixture>
    {
        private readonly ClaimsFixture db;

        public ClaimsFactoryTests(ClaimsFixture db)
        {
            this.db = db;
            IocContainerClaimsApi.Initialize();
        }

        [Fact]
        public void FillClaimDtoBuildsTheClaimAndSkipsAnUnknownAttachType()
        {
            var dto = FillClaimDtoController.Factory.Make().Execute(new List<IClaimAndAttachmentId>
            {
                new ClaimAndAttachmentId(db.ClaimId, EClaimAttachType.ClaimOnly, "ECSFORM"),
                new ClaimAndAttachmentId(db.ClaimId, (EClaimAttachType)99, "ECSFORM"),
            });
            var claim = (PelneroClaimDto)Assert.Single(dto.Claims);
            Assert.Equal(db.ClaimId, claim.PelneroClaimId);
            Assert.Equal("MO998877", claim.ClaimSubscriberId);
        }

        [Fact]
        public void ClaimsManagerLoaderListsTheClaimsProcedures()
        {
            var loader = ClaimsManagerLoaderController.Factory.Make();
            Assert.Equal(new[] { "D0120", "D2150" }, loader.LoadProcedureData(db.ClaimId, EClaimInsType.PrimaryDentalClaim).Select(p => p.ProcedureCode).OrderBy(c => c));
            Assert.Empty(loader.LoadProcedureData(db.ClaimId + 500000, EClaimInsType.PrimaryDentalClaim));
        }

        private class Messages : IMessageProvider
        {
            public readonly List<string> Shown = new List<string>();
            public System.Windows.Forms.DialogResult Show(MessageDetails details) { Shown.Add(details.Text); return System.Windows.Forms.DialogResult.OK; }
        }

        [Fact]
        public void DocumentCenterReceiptsAreFiledUnderTheCarrierWhileTheBatchWindowIsOpen()
        {
            int Filed() => System.Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM admin.docattach WHERE attachtoentityid = ? AND attachtotype = 4", db.ClaimId));
            var messages = new Messages();
            InsuranceDocumentCenterReceiptPrinter.MessageProvider = messages;
            var ioc = new IocContainerDocumentCenterReceipt();
            ioc.Initialize();
            try
            {
                Assert.IsType<DocumentCenterReceiptControllerFactory>(PrintReceiptController.Factory);
                var receipt = new CreditCardReceipt(PosProvider.Worldpay) { DataId = new InsurancePayDataId { CarrierId = db.ClaimId }, LastFour = "1111" };
                var entity = new Dictionary<string, string> { { "EntityName", "Delta Dental" }, { "EntityNameIdentifier", "Carrier" } };
                void Print() => PrintReceiptController.Factory.Make().Execute(receipt, PrintReceiptOption.MerchantOnly, entity);
                // Without the "Patient Insurance" document type nothing is filed (logged), and the user is told as before.
                bool ownType = db.Scalar("SELECT dcdoctypeid FROM admin.doccat WHERE name = 'Patient Insurance'") == null;
                if (ownType)
                {
                    Print();
                    Assert.Equal(0, Filed());
                    db.Sql("INSERT INTO admin.doccat (name, isreserved) VALUES ('Patient Insurance', false)");
                }
                Print();
                Assert.Equal(1, Filed());
                Assert.Equal("1111", BatchInsurancePaymentViewModel.Last4OfCreditCard);
                Assert.Equal("Receipt sent to Document Center", messages.Shown.Last());
                db.Sql("DELETE FROM admin.document WHERE docid IN (SELECT docid FROM admin.docattach WHERE attachtoentityid = ? AND attachtotype = 4)", db.ClaimId);
                db.Sql("DELETE FROM admin.docattach WHERE attachtoentityid = ? AND attachtotype = 4", db.ClaimId);
                if (ownType)
                    db.Sql("DELETE FROM admin.doccat WHERE name = 'Patient Insurance'");
            }
            finally
            {
                ioc.Cleanup();
            }
            Assert.IsNotType<DocumentCenterReceiptControllerFactory>(PrintReceiptController.Factory);
        }
    }
}
