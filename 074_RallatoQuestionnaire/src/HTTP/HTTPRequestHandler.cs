using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web;
using Rallato.Common.Questionaire;
using Rallato.Questionnaire.Conversions;
using Rallato.Questionnaire.Questions;

namespace Rallato.Questionnaire.HTTP
{
	/// <summary>
	/// Serves the cached response sets to the embedded browser (written for the part: it was not in the tree).
	/// A page starts with the practice's details (PracticeInfo: address, phone, website, e-mail) unless the set
	/// hides its header.
	/// "html/&lt;key&gt;" is the form as a page (its name, then each question's text with its answer box: Yes/No
	/// for yes/no questions, none for text, lines and breaks), "admin/&lt;key&gt;" the same read-only, "pdf/&lt;key&gt;" the page as a PDF through
	/// HTMLToPDF (the page options posted as JSON).
	/// </summary>
	public class HTTPRequestHandler : IHTTPRequestHandler
	{
		private static HTTPRequestHandler _instance;
		private readonly Dictionary<int, object> _cache = new Dictionary<int, object>();
		private int _nextKey = 1;

		private HTTPRequestHandler(HTTPManager manager)
		{
			Manager = manager;
		}

		public static HTTPRequestHandler GetInstance(HTTPManager manager)
		{
			if (_instance == null)
				_instance = new HTTPRequestHandler(manager);
			return _instance;
		}

		public HTTPManager Manager { get; }

		private static PracticeInfo _practiceInfo;

		/// <summary>The practice details that head the pages are read again on the next page (after setup changed them).</summary>
		public static void ReInitializeStaticData()
		{
			_practiceInfo = null;
		}

		public int AddCachedReference(object obj)
		{
			lock (_cache)
			{
				int key = _nextKey++;
				_cache[key] = obj;
				return key;
			}
		}

		public bool RemoveCachedReference(int cacheKey)
		{
			lock (_cache)
				return _cache.Remove(cacheKey);
		}

		public string BuildHTMLUrl(int cachedKey, bool isBlank, bool readOnly, string overrideStyle = null)
		{
			string url = "html/" + cachedKey + "?blank=" + (isBlank ? "1" : "0") + "&readonly=" + (readOnly ? "1" : "0");
			if (!string.IsNullOrEmpty(overrideStyle))
				url += "&style=" + HttpUtility.UrlEncode(overrideStyle);
			return url;
		}

		public string BuildAdminHTMLUrl(int cachedKey)
		{
			return "admin/" + cachedKey;
		}

		public string BuildPDFUrl(int cachedKey)
		{
			return "pdf/" + cachedKey;
		}

		public bool WriteHTMLData(HttpListenerRequest request, HttpListenerResponse response)
		{
			string[] parts = request.Url.AbsolutePath.Trim('/').Split('/');
			if (parts.Length != 2 || !int.TryParse(parts[1], out int key))
				return false;
			ResponseSet responseSet;
			lock (_cache)
			{
				_cache.TryGetValue(key, out object cached);
				responseSet = cached as ResponseSet;
			}
			if (responseSet == null)
				return false;
			switch (parts[0])
			{
				case "html":
					Write(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(
						BuildPage(responseSet, request.QueryString["readonly"] == "1")));
					return true;
				case "admin":
					Write(response, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(BuildPage(responseSet, true)));
					return true;
				case "pdf":
					HTMLToPDF.HTMLToPDFObject pdfObject = QuestionnaireToJSON.ReadPDFObject(request.InputStream);
					int length = 0;
					using (HTMLToPDF converter = HTMLToPDF.GetInstance())
					{
						if (!converter.Convert(pdfObject, out byte[] pdf, ref length) || pdf == null)
							return false;
						Write(response, "application/pdf", pdf);
					}
					return true;
			}
			return false;
		}

		/// <summary>The form as a plain page: its name, then each question in order.</summary>
		public static string BuildPage(ResponseSet responseSet, bool readOnly)
		{
			var html = new StringBuilder();
			html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>")
				.Append(HttpUtility.HtmlEncode(responseSet.QuestionnaireName)).Append("</title></head><body>");
			if (responseSet.ShowHeader)
			{
				PracticeInfo practice = _practiceInfo ?? (_practiceInfo = new PracticeInfo());
				html.Append("<div class=\"practice\">");
				foreach (string line in new[] { practice.Doctor, practice.Street1, practice.Street2,
					(practice.City + " " + practice.State + " " + practice.Zip).Trim(), practice.Phone, practice.Website, practice.Email })
				{
					if (!string.IsNullOrWhiteSpace(line))
						html.Append("<div>").Append(HttpUtility.HtmlEncode(line)).Append("</div>");
				}
				html.Append("</div>");
			}
			html.Append("<h1>").Append(HttpUtility.HtmlEncode(responseSet.QuestionnaireName)).Append("</h1>");
			int index = 0;
			foreach (Question question in responseSet.Questions)
			{
				index++;
				html.Append("<div class=\"q ").Append(question.Type).Append("\"><label>")
					.Append(HttpUtility.HtmlEncode(question.QuestionText)).Append("</label>");
				string disabled = readOnly ? " disabled" : "";
				switch (question.Type)
				{
					case EQResponseType.Undefined:
					case EQResponseType.BlankLine:
					case EQResponseType.Separator:
					case EQResponseType.BodyText:
					case EQResponseType.HeaderText:
					case EQResponseType.SubHeaderText:
					case EQResponseType.CondensedText:
					case EQResponseType.PageBreak:
					case EQResponseType.SignatureAndDate:
						break;
					case EQResponseType.YesNo:
					case EQResponseType.Confirmation:
					case EQResponseType.HealthHistoryYesNo:
						foreach (string answer in new[] { "Yes", "No" })
							html.Append(" <label><input type=\"radio\" name=\"q").Append(index).Append("\" value=\"")
								.Append(answer).Append("\"").Append(Answer(question) == answer ? " checked" : "").Append(disabled).Append(">").Append(answer).Append("</label>");
						break;
					default:
						html.Append(" <input name=\"q").Append(index).Append("\" value=\"")
							.Append(HttpUtility.HtmlAttributeEncode(Answer(question) ?? "")).Append("\"").Append(disabled).Append(">");
						break;
				}
				html.Append("</div>");
			}
			html.Append("</body></html>");
			return html.ToString();
		}

		/// <summary>The question's answer (its default until answered) as the page shows it: Yes/No, text, number, amount or date.</summary>
		private static string Answer(Question question)
		{
			switch (question)
			{
				case QuestionYesNo yesNo: return yesNo.ResponseOrDefault == 1 ? "Yes" : yesNo.ResponseOrDefault == 0 ? "No" : null;
				case QuestionConfirm confirm: return confirm.ResponseOrDefault?.Value == true ? "Yes" : null;
				case QuestionSimple simple: return simple.ResponseOrDefault?.Value;
				case QuestionNumber number: return number.ResponseOrDefault?.Value.ToString();
				case QuestionAmount amount: return amount.ResponseOrDefault?.Value.ToString("0.00");
				case QuestionDate date: return date.ResponseOrDefault?.Value.ToShortDateString();
			}
			return question.DefaultResponse;
		}

		private static void Write(HttpListenerResponse response, string contentType, byte[] body)
		{
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}
	}
}
