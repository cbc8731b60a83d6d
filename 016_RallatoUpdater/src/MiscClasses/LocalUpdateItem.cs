/*
 * Holds one update package entry, either read with its stored values or built from a service item,
 * and normalizes its order, size text and install type in the constructor. Downloaded and
 * Installed are the only mutable values, and each write to them sets FileSectionNeedsRewrite. The
 * derived properties classify the entry by severity and install type, and GetImageKey maps the
 * severity to an icon name.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Rallato.Updater.MiscClasses
{
	public class LocalUpdateItem
	{
		#region PRIVATE FIELDS

		// String constants to store the values in XML file
		private const string SEVERITY_CRITICAL = "Critical";
		private const string SEVERITY_REQUIRED = "Required";
		private const string SEVERITY_OPTIONAL = "Optional";

		private const string INSTALL_TYPE_HOTFIX = "HotFix";
		private const string INSTALL_TYPE_MINOR = "Minor";
		private const string INSTALL_TYPE_MAJOR = "Major";

		private bool dnloaded;
		private bool installed;

		#endregion

		#region PUBLIC PROPERTIES

		public string PKGCODE { get; }
		public string MAXVER { get; }
		public string REQPMVER { get; }
		public string InstallFolder { get; }
		public string DisplayName { get; }
		public int InstallOrder { get; }
		public string DL_URL { get; }
		public string NOTEURL { get; }
		public string LEARNMOREURL { get; }
		public string PatchSize { get; }
		public bool RestartPatcher { get; }
		public string Severity { get; }

		public bool Downloaded
		{
			get { return dnloaded; }
			set { dnloaded = value; FileSectionNeedsRewrite = true; }
		}

		public bool Installed
		{
			get { return installed; }
			set { installed = value; FileSectionNeedsRewrite = true; }
		}

		public bool ServerReq { get; }
		public bool NonCspAvailable { get; }
		public bool ProcCodeUpdate { get; }
		public bool AutoInstall { get; }
		public string InstallType { get; }
		public string SnapshotRequired { get; }

		public bool FileSectionNeedsRewrite { get; private set; }

		#region Derived Properties

		/// <summary>
		/// The severity checks use ==, so they are case-sensitive, unlike the case-insensitive
		/// install-type checks below.
		/// </summary>
		public bool IsCriticalUpdate
		{
			get { return Severity == SEVERITY_CRITICAL; }
		}

		public bool IsRequiredUpdate
		{
			get { return Severity == SEVERITY_REQUIRED; }
		}

		public bool IsOptionalUpdate
		{
			get { return Severity == SEVERITY_OPTIONAL; }
		}

		public bool IsHotFixUpdate
		{
			get { return string.Compare(InstallType, INSTALL_TYPE_HOTFIX, StringComparison.InvariantCultureIgnoreCase) == 0; }
		}

		public bool IsMajorUpdate
		{
			get { return string.Compare(InstallType, INSTALL_TYPE_MAJOR, StringComparison.InvariantCultureIgnoreCase) == 0; }
		}

		public bool IsMinorUpdate
		{
			get { return string.Compare(InstallType, INSTALL_TYPE_MINOR, StringComparison.InvariantCultureIgnoreCase) == 0; }
		}

		#endregion

		#endregion

		#region CONSTRUCTORS

		public LocalUpdateItem(
			string pkg, string mxv, string rqv, string ifd,
			string dspn, string iord, string dlurl, string nurl,
			string miurl, string psz, bool rpch, string sev,
			bool dnld, bool inst, bool srq, bool ncspa, bool pcu, bool ai, string snap, string it)
		{
			PKGCODE = pkg;
			MAXVER = mxv;
			REQPMVER = rqv;
			InstallFolder = ifd;
			DisplayName = dspn;
			// Throws FormatException when iord isn't an integer.
			InstallOrder = int.Parse(iord);
			DL_URL = dlurl;
			NOTEURL = nurl;
			LEARNMOREURL = miurl;
			RestartPatcher = rpch;
			Severity = sev;

			dnloaded = dnld;
			installed = inst;
			NonCspAvailable = ncspa;
			ProcCodeUpdate = pcu;
			AutoInstall = ai;
			ServerReq = srq;
			// Spaces are removed, so "A, B" becomes "A,B".
			SnapshotRequired = snap.Replace(" ", string.Empty);

			// A size with no letters is treated as a byte count and formatted; text that contains
			// letters is kept as given.
			if (!Regex.IsMatch(psz, @"[a-zA-Z]"))
			{
				long.TryParse(psz, NumberStyles.Number, CultureInfo.InvariantCulture, out var value);
				// For example, 1572864 bytes gives "1.50 MB", while 2147483648 bytes reaches the
				// 1073741824-byte threshold and gives "2.00 GB".
				var gVal = (value / 1024d / 1024d / 1024d).ToString("#,#.#0' GB'");
				var mVal = (value / 1024d / 1024d).ToString("#,#.#0' MB'");
				PatchSize = value >= 1073741824 ? gVal : mVal;
			}
			else
				PatchSize = psz;

			InstallType = it;
			// Matching is case-insensitive and keeps the given casing, so "minor" stays "minor";
			// any other value, null included, becomes "Major".
			if (!IsHotFixUpdate && !IsMinorUpdate && !IsMajorUpdate)
			{
				InstallType = INSTALL_TYPE_MAJOR;
			}

			// The constructor writes the backing fields directly, so only later setter calls raise
			// this flag.
			FileSectionNeedsRewrite = false;
		}

		/// <summary>
		/// A service item starts as neither downloaded nor installed, and its DisplayName also
		/// fills InstallFolder.
		/// </summary>
		public LocalUpdateItem(ServiceUpdateItems sui)
			: this(sui.PKGCODE, sui.MAXVER, sui.REQPMVER, sui.DisplayName, sui.DisplayName, sui.InstallOrder.ToString(), sui.URL, sui.NOTEURL,
			sui.LEARNMOREURL, sui.PatchSize, sui.RestartPatcher, sui.Severity, false, false, sui.ServerReq, sui.NonCspAvailable, sui.ProcCodeUpdate,
			sui.AutoInstall, sui.SnapshotRequired, sui.InstallType)
		{
		}

		#endregion

		#region Methods

		#region Requested by service

		public string GetImageKey()
		{
			// Returns an empty string when Severity matches none of the three values.
			var imgKey = string.Empty;
			if (IsCriticalUpdate)
			{
				imgKey = "DL_Critical.png";
			}
			else if (IsRequiredUpdate)
			{
				imgKey = "DL_Required.png";
			}
			else if (IsOptionalUpdate)
			{
				imgKey = "DL_Optional.png";
			}

			return imgKey;
		}

		#endregion
		#endregion
	}
}
