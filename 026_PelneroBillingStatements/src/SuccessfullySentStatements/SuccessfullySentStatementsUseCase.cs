/*
 * Each Execute builds a new presenter around the stored view and forwards the report date to it,
 * so the use case holds no state beyond that view.
 */
using System;

namespace Pelnero.BillingStatements.SuccessfullySentStatements
{
    public class SuccessfullySentStatementsUseCase
    {
        private readonly ISuccessfullySentStatementsView successfullySentStatementsView;

        public SuccessfullySentStatementsUseCase(ISuccessfullySentStatementsView successfullySentStatementsView)
        {
            this.successfullySentStatementsView = successfullySentStatementsView;
        }

        public virtual void Execute(DateTime reportDate)
        {
            var presenter = new SuccessfullySentStatementsPresenter(successfullySentStatementsView);
            presenter.Present(reportDate);
        }
    }
}
