using System.Collections.Generic;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.TaxDiscounts.DataSource;
using Rallato.AccountAPI.TaxDiscounts.Presenters;
using Rallato.AccountAPI.TaxDiscounts.Views;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.AccountAPI.TaxDiscounts
{
    /// <summary>
    /// Central location for logic to show and operate the Define Screen
    /// </summary>
    public static class TaxDiscountController
    {
        /// <summary>
        /// Logic for loading and displaying the Definition Screen in Ledger
        /// </summary>
        /// <param name="parentHandle">The Parent Handle for the window requesting the screen</param>
        /// <param name="patientId">Id of the patient the procedures belong to</param>
        /// <param name="selectedProcedureIds">Selected Procedure in Ledger</param>
        /// <param name="isTreatmentPlannerContext">Indicates where the definition request is coming from</param>
        /// <param name="isFamilyView">true if FamilyView needs to be refreshed</param>
        /// <returns>Integer value of dialog result.</returns>
        public static int LaunchTaxDiscountDialog(nint parentHandle, int patientId, IEnumerable<int> selectedProcedureIds,
            bool isTreatmentPlannerContext, bool isFamilyView)
        {
            // Wraps the caller's native window handle so the dialog can be shown modally over a
            // window that may not be a managed Form.
            var launcher = new System.Windows.Forms.NativeWindow();
            launcher.AssignHandle(parentHandle);
            
            // The form is disposed when the using block ends, after the modal Launch call has
            // returned.
            using (var view = new TaxDiscountForm())
            {
                var patient = new Patient(patientId);

                var dao = new TaxDiscountDao();

                var defaultPaymentOptions = new DefaultPaymentOptionsManager();
                // The procedures are loaded once here and the same set is handed to whichever
                // presenter is chosen below.
                IEnumerable<ITaxDiscountProcedure> procedures = dao.LoadProcedures(selectedProcedureIds);
                TaxDiscountPresenter presenter;

                // The treatment planner context always uses the TxPlannerTaxPresenter with
                // IsFamilyContext forced off, so isFamilyView only takes effect when launched from
                // the ledger.
                if (isTreatmentPlannerContext)
                {
                    presenter = new TxPlannerTaxPresenter(view, patient, defaultPaymentOptions,
                        OptionsProvider.Default, dao, dao.AsFamilyMembersProvider(patient), procedures)
                    {
                        IsFamilyContext = false
                    };
                }
                else
                {
                    presenter = new TaxDiscountPresenter(view, patient, defaultPaymentOptions,
                        OptionsProvider.Default, dao, dao.AsFamilyMembersProvider(patient), procedures)
                    {
                        IsFamilyContext = isFamilyView
                    };
                }

                // Converts the presenter's result to 1 when Launch returned true and to 0
                // otherwise, so a false or null result both count as not confirmed for the caller.
                return presenter.Launch(true, launcher) == true ? 1 : 0;
            }
        }
        
    }
}
