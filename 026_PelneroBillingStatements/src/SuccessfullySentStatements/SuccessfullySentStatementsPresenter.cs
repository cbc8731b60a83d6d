/*
 * Builds a view model that carries the report date and a reference to the view, then hands it to
 * that same view's View method to display; nothing but the view is kept between calls.
 */
using System;

namespace Pelnero.BillingStatements.SuccessfullySentStatements
{
    public class SuccessfullySentStatementsPresenter
    {
        private readonly ISuccessfullySentStatementsView successfullySentStatementsView;

        public SuccessfullySentStatementsPresenter(ISuccessfullySentStatementsView successfullySentStatementsView)
        {
            this.successfullySentStatementsView = successfullySentStatementsView;
        }

        public void Present(DateTime reportDate)
        {
            var model = new SuccessfullySentStatementsViewModel(successfullySentStatementsView)
            {
                ReportDate = reportDate
            };

            successfullySentStatementsView.View(model);
        }
    }
}
