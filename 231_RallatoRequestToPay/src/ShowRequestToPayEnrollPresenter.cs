/*
 * Shows the enrollment prompt. It builds a fresh RequestToPayEnrollmentViewModel, with the
 * enrollment window as invoker and the given command factory, and hands it to that same window.
 * The send-by-text use case calls it when the guarantor is not enrolled.
 */
using Brivino.Gui.Mvvm;

namespace Rallato.RequestToPay
{
    public class ShowRequestToPayEnrollPresenter
    {
        private readonly IRequestToPayEnrollmentWindow requestToPayEnrollmentWindow;
        private readonly ICommandFactory commandFactory;

        public ShowRequestToPayEnrollPresenter(IRequestToPayEnrollmentWindow requestToPayEnrollmentWindow, ICommandFactory commandFactory)
        {
            this.requestToPayEnrollmentWindow = requestToPayEnrollmentWindow;
            this.commandFactory = commandFactory;
        }
        public void Present()
        {
            requestToPayEnrollmentWindow.View(new RequestToPayEnrollmentViewModel(requestToPayEnrollmentWindow, commandFactory));
        }
    }
}
