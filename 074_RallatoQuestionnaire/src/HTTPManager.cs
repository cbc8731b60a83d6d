/*
 * HTTPManager displays questionnaires by serving them from a local HTTP server and pointing a
 * WebBrowser control at its URLs. Each Show method swaps in a new cache entry: it drops the
 * caller's old key, caches the ResponseSet under a new key and returns that key. The caller keeps
 * the key and passes it back on the next call or to RemoveCache. The handler builds URL paths from
 * the key, and the server supplies the base URL.
 */
using Rallato.PORep.Questionaire;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using Rallato.Persist;
using System.IO;
using Rallato.Shared.Nondb;
using Rallato.Questionnaire.HTTP;
using Rallato.Questionnaire.Conversions;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
	public class HTTPManager
	{
		HTTPServer _HttpServer;
		IHTTPRequestHandler _HTTPHandler;
		string _BasePath;
		/// <summary>
		/// The port is chosen once, here, and both the handler and the server are obtained through
		/// their static factories. The handler receives this manager.
		/// </summary>
		public HTTPManager()
		{
			_BasePath = Path.Combine(RegFuncs.GetCommonPath(), @"Templates/Questionnaire");
			_HTTPHandler = HTTPRequestHandler.GetInstance(this);
			_HttpServer = HTTPServer.Instance(FindUnusedPort(), _HTTPHandler);
		}

		public string BasePath { get { return _BasePath; } }

		public int ShowHTML(ResponseSet responseSet, WebBrowser webBrowser, int cachedKey, bool readOnly = false, string overrideStyle = null)
		{

			_HTTPHandler.RemoveCachedReference(cachedKey);// in case one was set, this shouldn't happen, but just in case
			// The returned key is the only handle to the cached ResponseSet, so the caller must
			// store it to release the entry later.
			cachedKey = _HTTPHandler.AddCachedReference(responseSet);

			string url = _HttpServer.URL + _HTTPHandler.BuildHTMLUrl(cachedKey, responseSet.IsBlankForm, readOnly, overrideStyle);
			webBrowser.Navigate(url);
			return cachedKey;
		}

		public int ShowAdminQuestionHTML(ResponseSet responseSet, WebBrowser webBrowser, int cachedKey, bool readOnly = true)
		{
			_HTTPHandler.RemoveCachedReference(cachedKey);// in case one was set, this shouldn't happen, but just in case
			cachedKey = _HTTPHandler.AddCachedReference(responseSet);

			string url = _HttpServer.URL + _HTTPHandler.BuildAdminHTMLUrl(cachedKey);
			webBrowser.Navigate(url);
			return cachedKey;
		}
		public int ShowPDF(ResponseSet responseSet, WebBrowser webBrowser, HTMLToPDF.HTMLToPDFObject pdfObject, int cachedKey, string overrideStyle = null)
		{
			_HTTPHandler.RemoveCachedReference(cachedKey);//meaning either blank or a previously created PDF. New PDF or Blank always override for new data.
			cachedKey = _HTTPHandler.AddCachedReference(responseSet);

			// The PDF request carries the HTML page URL for the same cached key inside its JSON
			// body. That JSON is encoded as UTF-8 and sent as POST data to the PDF URL.
			pdfObject.URL = _HttpServer.URL + _HTTPHandler.BuildHTMLUrl(cachedKey, responseSet.IsBlankForm, false, overrideStyle);
			string url = _HttpServer.URL + _HTTPHandler.BuildPDFUrl(cachedKey);
			string json = QuestionnaireToJSON.BuildPDf(pdfObject);

			Encoding encoding = Encoding.UTF8;
			webBrowser.Navigate(url, null, 
				encoding.GetBytes(json), 
				"Content-Type: application/x-www-form-urlencoded");
			return cachedKey;
		}

		public void ShowPDFBlankForm(int formId)
		{
		}

		public void RemoveCache(int cachedKey)
		{
			_HTTPHandler.RemoveCachedReference(cachedKey);
		}
		/// <summary>
		/// Scans ports 55994 through 56099 and returns the first one with no active TCP listener.
		/// It returns 0 when every port in that range is in use.
		/// </summary>
		private int FindUnusedPort()
		{
			int start = 55994;
			int count = 56100;
			var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
			var ports = ipGlobalProperties.GetActiveTcpListeners().Select(p => p.Port).ToList();
			int portToReturn = 0;
			for (int port = start; port < count; port++)
			{
				if (!ports.Contains(port))
				{
					portToReturn = port;
					break;
				}
			}
			return portToReturn;
		}
		
	}
}
