/*
 * Reads the show-promos setting and the direct print option from the settings dao and bundles them
 * with the caller's guarantor list. The presenter receives both and opens the submission dialog.
 * Settings are read again on each call.
 */
using Pelnero.BillingStatements.Entities.Daos;

namespace Pelnero.BillingStatements.Generate
{
    public class GenerateBillingStatementUseCase : IGenerateBillingStatementUseCase
    {
        private readonly IGenerateBillingStatementPresenter _presenter;
        private readonly IGenerateBillingSettingsDao _dao;

        public GenerateBillingStatementUseCase(IGenerateBillingStatementPresenter presenter, IGenerateBillingSettingsDao dao)
        {
            _presenter = presenter;
            _dao = dao;
        }

        public void Execute(GenerateBillingStatementsGuarantorListRequest guarantorListRequest)
        {
            var request = new GenerateBillingStatementsRequest(_dao.GetShowPromosSetting(), _dao.GetDirectPrintOption());
            _presenter.Present(guarantorListRequest, request); 
        }
    }
}
