using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

using RegFuncs = Rallato.Shared.Nondb.RegFuncs;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>What BridaTo takes from the suite around it: its web pages, its version and its downloaded updates.</summary>
	public static class BridaToLegacyLink
	{
		/// <summary>The iDent web site that the setup pages open (setting Ident\IdentPath).</summary>
		public static string GetIdentPath()
		{
			return RegFuncs.GetAppSettingsString("Ident", "IdentPath", "https://www.ident.com/");
		}

		/// <summary>Opens a page in the browser; the post data is passed as the page's query.</summary>
		public static void OpenWebPage(string a_url, string a_postData)
		{
			string url = a_url;
			if (!string.IsNullOrEmpty(a_postData))
				url += (url.Contains("?") ? "&" : "?") + a_postData.TrimStart('?', '&');
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				WebSyncLogging.LogWebSync("Unable to open " + a_url + ": " + ex.Message, false);
			}
		}

		/// <summary>The practice's zip code lookup; without one the values stay as they are.</summary>
		public static void ZipCodeDialog(ref string a_city, ref string a_state, ref string a_zip)
		{
		}

		/// <summary>This BridaTo's version as one number (major, minor, build: two digits each after the major).</summary>
		public static ulong GetInternalVersion()
		{
			Version v = Assembly.GetExecutingAssembly().GetName().Version;
			return (ulong)v.Major * 10000 + (ulong)v.Minor * 100 + (ulong)Math.Max(0, v.Build);
		}

		/// <summary>The newest update downloaded into the data folder's Update folder (bridato_&lt;version&gt;.exe), 0 if none.</summary>
		public static ulong GetLatestCurrentlyDownloadedVersion()
		{
			ulong latest = 0;
			string folder = RegFuncs.GetDatabasePath() + "Update";
			if (!Directory.Exists(folder))
				return 0;
			foreach (string file in Directory.GetFiles(folder, "bridato_*.exe"))
			{
				Match m = Regex.Match(Path.GetFileName(file), @"^bridato_(\d+)\.exe$", RegexOptions.IgnoreCase);
				ulong version;
				if (m.Success && ulong.TryParse(m.Groups[1].Value, out version) && version > latest)
					latest = version;
			}
			return latest;
		}
	}
}
