/*
 * Gates the Practice Optimizer launch behind a permission check: Execute asks the permissions use
 * case about EPermission.SendEBilling and only then passes the start page on to
 * LaunchPracticeOptimizerUseCase.
 */
namespace Pelnero.BillingStatements.PracticeOptimizer
{
    using Rallato.Common.Security;
    using Brivino.Core;
    public class LaunchPracticeOptimizerController
    {
        private readonly LaunchPracticeOptimizerUseCase launchPracticeOptimizerUseCase;
        private readonly IPermissionsUseCase permissionsUseCase;
        public static IFactory<LaunchPracticeOptimizerController> Factory { get; set; }

        public LaunchPracticeOptimizerController(LaunchPracticeOptimizerUseCase launchPracticeOptimizerUseCase, IPermissionsUseCase permissionsUseCase)
        {
            this.launchPracticeOptimizerUseCase = launchPracticeOptimizerUseCase;
            this.permissionsUseCase = permissionsUseCase;
        }

        public void Execute(string startPage)
        {
            // When the check fails nothing further happens here and no sign-on request is made.
            if (this.permissionsUseCase.CheckPermissions(EPermission.SendEBilling))
            {
                this.launchPracticeOptimizerUseCase.Execute(startPage);
            }
        }
    }
}
