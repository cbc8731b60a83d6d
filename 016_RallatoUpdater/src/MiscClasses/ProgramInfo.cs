/*
 * Describes one program for an install step as XML elements, with extension methods that choose
 * its arguments by silent mode.
 */
using System.Xml.Serialization;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater.MiscClasses
{
	public class ProgramInfo : IExecutable
	{
		[XmlElement]
		public string ProgramFileName { get; set; }
		[XmlElement]
		public string ProgramFolder { get; set; }
		[XmlElement]
		public string Parameters { get; set; }
		[XmlElement]
		public string SilentModeParameters { get; set; }
		[XmlElement]
		public bool WaitForCompletion { get; set; }

		// Added for updates so we can save changes to loaded data back to file
		[XmlElement]
		public string OriginatingFilelocation { get; set; }
		/// <summary>
		/// XmlSerializer calls ShouldSerializeOriginatingFilelocation, so the path is written only
		/// when SaveOrig is true; SaveOrig itself is never serialized.
		/// </summary>
		public bool ShouldSerializeOriginatingFilelocation()
		{
			return SaveOrig;
		}
		[XmlIgnore]
		public bool SaveOrig { get; set; }
	}

	public static class ProgramInfoExtensions
	{
		public static string GetParameters(this ProgramInfo programInfo, bool isSilentMode)
		{
			if (isSilentMode)
			{
				return programInfo.SilentModeParameters;
			}

			return programInfo.Parameters;
		}

		public static bool CanExecuteInstruction(this ProgramInfo programInfo, bool isSilentMode)
		{
			// Outside silent mode this is always true; in silent mode it is true only when
			// SilentModeParameters is not null, which includes an empty string.
			return !isSilentMode || programInfo.SilentModeParameters != null;
		}
	}
}
