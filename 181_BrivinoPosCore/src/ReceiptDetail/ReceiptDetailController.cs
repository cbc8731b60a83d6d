/*
 * Opens the void/refund receipt detail only for users who hold both the EditPayment and
 * AddAdjustment permissions, then hands the request to the receipt detail use case.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;
using CreditCardTransactionType = Brivino.Pos.Entities.CreditCardTransactionType;

namespace Brivino.Pos.Core.ReceiptDetail {
    public class ReceiptDetailController : IReceiptDetailController {
        private readonly ReceiptDetailUseCase receiptDetailUseCase;
        private readonly IPermissionsService permissionsService;

        public static IFactory<IReceiptDetailController> Factory { get; set; }

        public ReceiptDetailController(ReceiptDetailUseCase receiptDetailUseCase, IPermissionsService permissionsService) {
            this.receiptDetailUseCase = receiptDetailUseCase;
            this.permissionsService = permissionsService;
        }

        public ViewReceiptResult Execute(CreditCardTransactionType creditCardTransactionType, IDataId dataId) {
            // Either permission missing returns Cancel before anything is loaded.
            if (!permissionsService.CheckPermissions(EPermission.EditPayment) 
                || !permissionsService.CheckPermissions(EPermission.AddAdjustment)) {
                return ViewReceiptResult.Cancel;
            }
            // Only Refund passes through unchanged. Every other transaction type is sent on as
            // Void, so the use case and presenter never see a third type.
            var type = creditCardTransactionType == CreditCardTransactionType.Refund ? CreditCardTransactionType.Refund : CreditCardTransactionType.Void;
            return receiptDetailUseCase.ExecuteReceiptView(type, dataId);
        }
    }
}
