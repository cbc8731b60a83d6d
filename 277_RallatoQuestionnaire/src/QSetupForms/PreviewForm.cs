using System.Windows.Forms;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// Shows a response set (a blank form in setup) as its page from the local questionnaire server. Written for the
	/// part: it was not in the tree.
	/// </summary>
	public class PreviewForm : Form
	{
		private readonly HTTPManager _httpManager;
		private readonly ResponseSet _responseSet;
		private readonly WebBrowser _browser = new WebBrowser { Dock = DockStyle.Fill };
		private int _cachedKey;

		public PreviewForm(HTTPManager httpManager, ResponseSet responseSet)
		{
			_httpManager = httpManager;
			_responseSet = responseSet;
			Text = "Preview - " + responseSet.QuestionnaireName;
			StartPosition = FormStartPosition.CenterParent;
			Size = new System.Drawing.Size(800, 700);
			Controls.Add(_browser);
			Load += (s, e) => _cachedKey = _httpManager.ShowHTML(_responseSet, _browser, _cachedKey, true);
			FormClosed += (s, e) => _httpManager.RemoveCache(_cachedKey);
		}
	}
}
