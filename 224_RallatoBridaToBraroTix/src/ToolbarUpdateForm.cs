using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Asks iDent whether a newer BridaTo is available and, when one is, asks the user whether to receive it.
	/// The service answers &lt;update&gt;&lt;version/&gt;&lt;url/&gt;&lt;/update&gt; for a newer version, nothing otherwise.
	/// </summary>
	public class ToolbarUpdateForm : Form
	{
		private const string Software = "BridaTo";

		private readonly Label m_lblMessage = new Label();
		private readonly Button m_btnDownload = new Button();
		private readonly Button m_btnLater = new Button();
		private string m_errorString = string.Empty;
		private string m_availableVersion = string.Empty;
		private string m_downloadUrl = string.Empty;

		public ToolbarUpdateForm()
		{
			Text = "BridaTo Update";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(360, 110);
			m_lblMessage.SetBounds(12, 12, 336, 50);
			m_btnDownload.SetBounds(180, 72, 80, 25);
			m_btnDownload.Text = "&Download";
			m_btnDownload.DialogResult = DialogResult.Yes;
			m_btnLater.SetBounds(268, 72, 80, 25);
			m_btnLater.Text = "&Later";
			m_btnLater.DialogResult = DialogResult.No;
			Controls.AddRange(new Control[] { m_lblMessage, m_btnDownload, m_btnLater });
			AcceptButton = m_btnDownload;
			CancelButton = m_btnLater;
		}

		public string ErrorString { get { return m_errorString; } }

		public string AvailableVersion { get { return m_availableVersion; } }

		/// <summary>True once the user chose to receive the update.</summary>
		public bool Download { get { return DialogResult == DialogResult.Yes; } }

		public string GenerateDownloadUrl()
		{
			return m_downloadUrl;
		}

		public bool IsUpdateAvailable()
		{
			m_errorString = string.Empty;
			string username, password;
			if (!UserFuncs.GetUserInfo(out username, out password))
			{
				m_errorString = "Unable to find Username and/or Password";
				return false;
			}
			string reply;
			using (IdentServices.IdentServices service = new IdentServices.IdentServices())
			{
				reply = service.checkAvailableUpdates(username, password, Software, BridaToLegacyLink.GetInternalVersion().ToString());
			}
			if (string.IsNullOrEmpty(reply))
				return false;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(reply);
				XmlNode version = doc.SelectSingleNode("//version");
				XmlNode url = doc.SelectSingleNode("//url");
				if (version == null || url == null || version.InnerText.Trim().Length == 0)
					return false;
				m_availableVersion = version.InnerText.Trim();
				m_downloadUrl = url.InnerText.Trim();
			}
			catch (XmlException)
			{
				// Not XML: the service's error text.
				m_errorString = reply;
				return false;
			}
			m_lblMessage.Text = "BridaTo version " + m_availableVersion + " is available.\r\nWould you like to receive it now?";
			return true;
		}
	}
}
