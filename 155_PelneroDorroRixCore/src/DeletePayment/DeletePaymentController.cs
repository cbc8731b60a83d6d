/*
 * Gates payment deletion behind the DeletePayment permission. Execute checks the permission first
 * and passes the payment to the delete use case only when that check passes.
 */
using Pelnero.Common.Entities;
using Brivino.Core;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.Core.DeletePayment {
    public class DeletePaymentController : IDeletePaymentController {
        private readonly DeletePaymentUseCase deletePaymentUseCase;
        private readonly IPermissionsService permissionsService;

        public static IFactory<IDeletePaymentController> Factory { get; set; }

        public DeletePaymentController(DeletePaymentUseCase deletePaymentUseCase, IPermissionsService permissionsService) {
            this.deletePaymentUseCase = deletePaymentUseCase;
            this.permissionsService = permissionsService;
        }

        public ProcessDeleteResult Execute(DorroRixment payment) {
            // When the check fails, the use case is never called and ProcessDeleteResult.Error
            // comes back, so callers see a denied deletion as an ordinary error.
            return (permissionsService.CheckPermissions(EPermission.DeletePayment)) ? deletePaymentUseCase.Execute(payment) : ProcessDeleteResult.Error;
        }
    }
}
