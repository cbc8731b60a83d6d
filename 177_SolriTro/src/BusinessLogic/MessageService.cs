/*
 * Shows the application's message boxes, each titled with the default caption unless a warning
 * supplies its own. Every method picks its MessageBoxOptions from the current UI culture.
 * Right-to-left cultures get right-aligned, RTL-reading text, and all others get
 * DefaultDesktopOnly.
 */
using SolriTro.Interfaces;
using System.Threading;
using System.Windows.Forms;

namespace SolriTro.BusinessLogic
{
  public class MessageService : IMessageService
  {
    private readonly string Caption;

    public MessageService()
    {
      Caption = "SolriTro";
    }

    public bool AskRetry(string messageText)
    {
      // The options are computed on each call, so a change to the thread's UI culture takes effect
      // with the next message.
      var messageBoxOptions = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? MessageBoxOptions.RightAlign |
                                                                                             MessageBoxOptions.RtlReading : MessageBoxOptions.DefaultDesktopOnly;
      var dialogResult = MessageBox.Show(messageText,
                                         Caption,
                                         MessageBoxButtons.RetryCancel,
                                         MessageBoxIcon.Warning,
                                         MessageBoxDefaultButton.Button1,
                                         messageBoxOptions);

      // Any result other than Cancel counts as a request to retry; with RetryCancel buttons, that
      // means only Retry returns true.
      return dialogResult != DialogResult.Cancel;
    }

    public void ShowError(string error)
    {
      var messageBoxOptions = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? MessageBoxOptions.RightAlign |
                                                                                             MessageBoxOptions.RtlReading : MessageBoxOptions.DefaultDesktopOnly;
      MessageBox.Show(error,
                      Caption,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error,
                      MessageBoxDefaultButton.Button1,
                      messageBoxOptions);
    }

    public void ShowWarning(string messageText, string caption)
    {
      var messageBoxOptions = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? MessageBoxOptions.RightAlign |
                                                                                             MessageBoxOptions.RtlReading : MessageBoxOptions.DefaultDesktopOnly;
      // A null, empty or whitespace caption falls back to the default; for example, passing ""
      // titles the box with the Caption set in the constructor.
      var messageBoxCaption = string.IsNullOrWhiteSpace(caption) ? Caption : caption;

      MessageBox.Show(messageText,
                      messageBoxCaption,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning,
                      MessageBoxDefaultButton.Button1,
                      messageBoxOptions);
    }
  }
}
