using ClaimsApi.Business;
using ClaimsManager.Core;
using Pelnero.Common.Main.Factories.ClaimsApi;
using SubmitClaimsForComparison;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// The claims container: 278's e-claims and claim status wrappers, InsuranceMain's claim status list and the
    /// claims manager run it before their entrances. It assigns the claims factories of this part once per
    /// process, after logging is set up.
    /// </summary>
    public static class IocContainerClaimsApi
    {
        private static bool initialized;

        public static void Initialize()
        {
            if (!initialized)
            {
                IocContainer.InitializeLogging();
                PostClaimsController.Factory = new PostClaimsControllerFactory();
                FillClaimDtoController.Factory = new FillClaimDtoControllerFactory();
                ClaimsSubmissionDataController.Factory = new ClaimsSubmissionDataControllerFactory();
                SubmitClaimsForComparisonController.Factory = new SubmitClaimsForComparisonControllerFactory();
                ClaimStatusListController.Factory = new ClaimStatusListControllerFactory();
                ClaimStatusNoteEditorController.Factory = new ClaimStatusNoteEditorControllerFactory();
                ClaimsManagerController.Factory = new ClaimsManagerControllerFactory();
                ClaimsManagerLoaderController.Factory = new ClaimsManagerLoaderControllerFactory();
                initialized = true;
            }
        }
    }
}
