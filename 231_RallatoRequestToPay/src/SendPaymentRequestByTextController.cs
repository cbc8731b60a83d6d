/*
 * Entry point for texting a payment request to a guarantor. Execute runs the use case only when
 * the current user holds the SendRequestToPay permission; otherwise it does nothing and shows
 * nothing. Instances are meant to come from the static, externally settable Factory.
 */
using Rallato.Common.Security;
using Brivino.Core;

namespace Rallato.RequestToPay
{
    public class SendPaymentRequestByTextController
    {
        private readonly SendPaymentRequestByTextUseCase sendPaymentRequestByTextUseCase;

        public static IFactory<SendPaymentRequestByTextController> Factory { get; set; }
        public IPermissionsUseCase permissionsUseCase { get; }

        public SendPaymentRequestByTextController(SendPaymentRequestByTextUseCase sendPaymentRequestByTextUseCase, IPermissionsUseCase permissionsUseCase)
        {
            this.sendPaymentRequestByTextUseCase = sendPaymentRequestByTextUseCase;
            this.permissionsUseCase = permissionsUseCase;
        }

        /// <summary>
        /// guarId is passed through unchanged; the use case decides between the request dialog and
        /// the enrollment prompt.
        /// </summary>
        public void Execute(int guarId)
        {
           if (permissionsUseCase.CheckPermissions(EPermission.SendRequestToPay))
                sendPaymentRequestByTextUseCase.Execute(guarId);
        }
    }
}
