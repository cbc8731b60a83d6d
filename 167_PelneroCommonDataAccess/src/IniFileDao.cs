using Pelnero.Common.Entities;
using Brivino.Logging;
using System;

namespace Pelnero.Common.DataAccess
{
	/// <summary>
	/// Holds one parsed INI file in memory; writes change memory only until Save is called.
	/// </summary>
	public class IniFileDao : IConfigurationDataDao
	{
		#region Properties
		private readonly ILog log = Logging.MakeLogger(typeof(IniFileDao));
		private string fileName;
		private IniParser.Model.IniData fileData;
		private IniParser.FileIniDataParser parser;
		#endregion Properties

		#region Public Methods
		public void Open(string iniFilename)
		{
			// Reparses only when the name differs (ignoring case) or nothing usable is cached, so
			// reopening the same file keeps unsaved edits.
			try
			{
				// Filename specified differs from last opened file
				if (string.IsNullOrEmpty(fileName) ||
					!string.Equals(iniFilename, fileName, StringComparison.CurrentCultureIgnoreCase) ||
					fileData is null ||
					fileData.Sections.Count == 0)
				{
					// Open file
					fileName = iniFilename;
					// Invalid lines are skipped instead of failing the whole parse.
					parser = new IniParser.FileIniDataParser(new IniParser.Parser.IniDataParser(new IniParser.Model.Configuration.IniParserConfiguration { SkipInvalidLines = true }));
					fileData = parser.ReadFile(iniFilename);
				}
			}
			catch (Exception ex)
			{
				log.Error("Unable to parse ini file " + iniFilename, ex);
				// On a parse failure the data becomes empty, so reads return defaults and later
				// writes start from an empty file; an existing file is not overwritten by Save.
				fileData = new IniParser.Model.IniData();
				if (System.IO.File.Exists(iniFilename))
				{
					fileName = null;
				}
			}
		}

		public void Save()
		{
			try
			{
				// Needs a successful Open first; a failure here is logged and swallowed.
				parser.WriteFile(fileName, fileData);
			}
			catch (Exception ex)
			{
				log.Error("Unable to save ini file " + fileName, ex);
			}
		}

		public string GetString(string section, string key, string defaultValue)
		{
			string s = fileData[section][key];

			// Blank or whitespace values count as unset and yield the default.
			if (string.IsNullOrWhiteSpace(s))
			{
				return defaultValue;
			}

			return s;
		}

		public void WriteString(string section, string key, string value)
		{
			fileData[section][key] = value;
		}
		#endregion Public Methods
	}
}
