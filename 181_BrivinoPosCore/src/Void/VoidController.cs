/*
 * Logs the call, runs the void use case and collapses its TransactionResultType into a
 * ProcessVoidResult. Approved maps to Success, and every other result, including Error, maps to
 * Cancelled. The static Factory holds an IFactory for IVoidController.
 */
using Brivino.Core;
using Brivino.Logging;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Void
{
    public class VoidController : IVoidController
    {
        private readonly VoidUseCase voidUseCase;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(VoidController));

        public static IFactory<IVoidController> Factory { get; set; }

        public VoidController(VoidUseCase voidUseCase)
        {
            this.voidUseCase = voidUseCase;
        }

        public ProcessVoidResult Execute(CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId)
        {
            log.Info("Void Controller Executing");
            var result = voidUseCase.Execute(creditCardReceipt, payments, adjustmentTypeId);

            if (result == TransactionResultType.Approved)
            {
                return ProcessVoidResult.Success;
            }

            return ProcessVoidResult.Cancelled;
        }
    }
}
