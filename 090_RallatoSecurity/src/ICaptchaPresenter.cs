/*
 * Declares a modal dialog that shows text and a captcha and returns the user's DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Security
{
	public interface ICaptchaPresenter
	{
		DialogResult ShowCaptchaDialog(Size? defaultSize, string dialogTitle, string legalText, string agreeDisagreeAssertion, string captchaInstruction);
	}
}
