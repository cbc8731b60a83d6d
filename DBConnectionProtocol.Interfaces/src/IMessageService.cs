using System.Windows.Forms;

namespace DBConnectionProtocol.Interfaces
{
    public interface IMessageService
    {
        void ShowErrorMessage(string message);
        void ShowInfoMessage(string message);
        /// <summary>Asks whether to try OpenSSL again after access was denied; Retry means try again.</summary>
        DialogResult ShowSslUacWarning();
    }
}
