/*
 * Static Execute builds a controller through the settable Factory and returns the use case's Send
 * result for the command string unchanged; the instance method Send does the same without the
 * factory.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements
{
    public class ElectronicBillingStatementsController
    {
        public static IFactory<ElectronicBillingStatementsController> Factory { get; set; }

        private readonly ElectronicBillingStatementsUseCase electronicBillingStatementsUseCase;

        public ElectronicBillingStatementsController(ElectronicBillingStatementsUseCase electronicBillingStatementsUseCase)
        {
            this.electronicBillingStatementsUseCase = electronicBillingStatementsUseCase;
        }

        public bool Send(string commands)
        {
            return electronicBillingStatementsUseCase.Send(commands);
        }

        /// <summary>
        /// Factory must be assigned before this call, since Make supplies the instance used.
        /// </summary>
        public static bool Execute(string commands)
        {
            return Factory.Make().Send(commands);
        }
    }
}
