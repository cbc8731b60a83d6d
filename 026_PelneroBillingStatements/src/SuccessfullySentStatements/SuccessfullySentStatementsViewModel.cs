/*
 * Backs a view whose single command closes that view and opens submission history for the day of
 * ReportDate.
 */
using System;
using System.Windows.Input;
using Pelnero.BillingStatements.History;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.SuccessfullySentStatements
{
   
    public class SuccessfullySentStatementsViewModel:BaseViewModel
    {
        

        public SuccessfullySentStatementsViewModel(IInvoker invoker):base(invoker)
        {
            
        }

        private ICommand viewReportCommand;

        public DateTime ReportDate { get; set; }

        public ICommand ViewReportCommand
        {
            get { return viewReportCommand ?? (viewReportCommand = CommandFactory.Make<IClosable>(ViewReport)); }
        }

        private void ViewReport(IClosable view)
        {
            // The view closes before history opens, and only the date part of ReportDate is
            // passed, so any time of day is dropped.
            view.CloseView();
            SubmissionHistoryController.Factory.Make().ExecuteForDate(ReportDate.Date);
        }
    }
}
