using Brivino.Gui.Mvvm;

namespace Rallato.RequestToPay
{
    /// <summary>
    /// The enrolment prompt (055's RequestToPayEnrollmentWidow).
    /// </summary>
    public interface IRequestToPayEnrollmentWindow : IView<RequestToPayEnrollmentViewModel>
    {
    }
}
