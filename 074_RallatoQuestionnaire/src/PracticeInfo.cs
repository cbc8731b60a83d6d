/*
 * PracticeInfo holds the practice header data (address, contacts and style) that is serialized
 * with data-contract member names for a questionnaire form. A new instance is filled from the
 * cached practice record plus the web address, email and style settings in QFormProperties. The
 * copy constructor and Clear overwrite every field. Static helpers list the style theme folders
 * under the template path, caching the result, and map an unknown style name to a default.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Rallato.POAssist;
using Rallato.Shared.Nondb;
using System.Runtime.Serialization.Json;

namespace Rallato.Questionnaire
{
	//This is for the practice information in the [PracticeInfo] section of 
	//the [Form] tag in the QFO
	//It doesn't actually represent a "Section" like in the QForm. Although -- it could..
	[DataContract]
	public class PracticeInfo
	{
		#region Fields

		//the moved elements from QForm
		string _Style;

		static string[] _StyleNames;
		static string _BasePath;

		#endregion
		#region Constructor

		/// <summary>
		/// Website, Email and Style come from QFormProperties, whose getters fall back to an empty
		/// string, an empty string and "Style 1" respectively.
		/// </summary>
		public PracticeInfo()
		{
			Doctor = RallatoSysCache.Practice.Title;
			Phone = RallatoSysCache.Practice.Phone;
			Street1 = RallatoSysCache.Practice.Street;
			Street2 = RallatoSysCache.Practice.Street2;
			City = RallatoSysCache.Practice.City;
			State = RallatoSysCache.Practice.State;
			Zip = RallatoSysCache.Practice.ZipCode;

			QFormProperties qFP = new QFormProperties();
			Website = qFP.WebAddress;
			Email = qFP.Email;
			Style = qFP.Style;
		}

		/// <summary>
		/// Copies all ten fields, so the new instance does not change when the defaults are edited
		/// afterwards.
		/// </summary>
		public PracticeInfo(PracticeInfo defaultPracticeInfo)
		{
			Doctor = defaultPracticeInfo.Doctor;
			Phone = defaultPracticeInfo.Phone;
			Street1 = defaultPracticeInfo.Street1;
			Street2 = defaultPracticeInfo.Street2;
			City = defaultPracticeInfo.City;
			State = defaultPracticeInfo.State;
			Zip = defaultPracticeInfo.Zip;
			Website = defaultPracticeInfo.Website;
			Email = defaultPracticeInfo.Email;
			Style = defaultPracticeInfo.Style;
		}

		public void Clear()
		{
			// Style is set to "NoHeader" instead of null, while every other field is nulled.
			Style = "NoHeader"; //not exactly clear, but some value
			Doctor = null;
			Phone = null;
			Street1 = null;
			Street2 = null;
			City = null;
			State = null;
			Zip = null;
			Website = null;
			Email = null;
		}
		#endregion
		#region Properties

		[DataMember(Name = "style")]
		public string Style 
		{
			get
			{ 
				return _Style;	
			}
			set
			{
				_Style = value;
			}			
		}

		/// <summary>
		/// The getter always reports true, and the setter discards any incoming value.
		/// </summary>
		[DataMember(Name = "includePracticeInfo")]
		public bool IncludePracticeInfo { get { return true; } set { } }
		

		[DataMember(Name = "doctor")] public string Doctor { get; set; }
		[DataMember(Name = "website")] public string Website { get; set; }
		[DataMember(Name = "email")] public string Email { get; set; }
		[DataMember(Name = "phone")] public string Phone { get; set; }
		[DataMember(Name = "street1")] public string Street1 { get; set; }
		[DataMember(Name = "street2")] public string Street2 { get; set; }
		[DataMember(Name = "city")] public string City { get; set; }
		[DataMember(Name = "state")] public string State { get; set; }
		[DataMember(Name = "zip")] public string Zip { get; set; }
	

		#endregion

		/// <summary>
		/// The theme folder names are computed once and kept in a static field. Each full directory
		/// path is reduced to its last segment, and the names are sorted.
		/// </summary>
		public static string[] GetStyleNames()
		{
			if (_StyleNames == null)
			{
				string[] stylePath = null;
				string path = Path.Combine(BasePath, @"styles/themes");
				try
				{
					stylePath = System.IO.Directory.GetDirectories(path);
					for (int i = 0; i < stylePath.Length; i++)
						stylePath[i] = Path.GetFileName(stylePath[i]);
					Array.Sort(stylePath);
				}
				catch (Exception e)
				{
					Console.WriteLine("Error  Unable to get styles in path: " + path + " " + e.Message);
				}

				// When listing fails, stylePath is still null, so the cache stays null and the
				// next call tries the directory again.
				_StyleNames = stylePath;
			}
			//I guess if there is no style names path, these will just return nulls
			return _StyleNames;
		}

		static bool StartsWith(string s)
		{
			return s.StartsWith("Style 1");
		}
		/// <summary>
		/// If the style is among the folder names it is returned unchanged; otherwise the first
		/// name beginning with "Style 1" is used. For example, "Ocean" with folders ["Style 1
		/// Blue", "Style 2"] gives "Style 1 Blue". If no folder matches, Array.Find returns null.
		/// When the folder list is unavailable, the input is returned, or an empty string for null.
		/// </summary>
		public static string MatchStyleOrDefault(string style)
		{
			string defaultString = style ?? string.Empty;
			string[] styleNames = GetStyleNames();
			if (styleNames != null)
			{
				if (!styleNames.Contains(style))
				{
					defaultString = Array.Find(styleNames, StartsWith);
				}
			}
			return defaultString;
		}

		/// <summary>
		/// Built lazily on first use from the common path, matching the template path that
		/// HTTPManager computes.
		/// </summary>
		static string BasePath
		{
			get 
			{
				if (_BasePath == null)
				{
					_BasePath = Path.Combine(RegFuncs.GetCommonPath(), @"Templates/Questionnaire");
				}
				return _BasePath;			
			}
		}
	}
}
