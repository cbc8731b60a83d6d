using System.Security;
using System.Text;

namespace Rallato.Shared.Nondb
{
	/// <summary>The suite's text formatting for display and for XML.</summary>
	public static class FormatFuncs
	{
		/// <summary>A phone number as the suite shows it: (999)999-9999 for ten digits, 999-9999 for seven; other text stays as typed.</summary>
		public static string Phone(string a_phone)
		{
			if (string.IsNullOrEmpty(a_phone))
				return a_phone;
			StringBuilder d = new StringBuilder();
			foreach (char c in a_phone)
				if (char.IsDigit(c)) d.Append(c);
			string s = d.ToString();
			if (s.Length == 10)
				return "(" + s.Substring(0, 3) + ")" + s.Substring(3, 3) + "-" + s.Substring(6);
			if (s.Length == 7)
				return s.Substring(0, 3) + "-" + s.Substring(3);
			return a_phone;
		}

		/// <summary>Text with XML's special characters escaped.</summary>
		public static string EscapeXML(string a_text)
		{
			return a_text == null ? string.Empty : SecurityElement.Escape(a_text);
		}
	}
}
