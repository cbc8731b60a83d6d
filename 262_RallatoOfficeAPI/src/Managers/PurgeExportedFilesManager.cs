/*
 * A recurring task that deletes old export files. PurgeExportedFilesData holds a count, a time
 * unit and which kinds of file to purge, and travels as XML bytes. GetRunSettingsString starts
 * from defaults, applies the last saved settings if they can be read, shows the form, then
 * serializes the result and builds its description. ProcessTask rebuilds the settings, or keeps
 * the defaults when none are given. GetAsOfDate then turns them into a cutoff date, and files
 * created before that date are deleted from the exports folder and its installs subfolder. The
 * _logger field is shared by ProcessTask and the helpers it calls.
 */
namespace Rallato.Office.API.Managers
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using Rallato.Common;
	using Rallato.Common.PartnerComponents;
	using Rallato.Common.RecurringTasks;
	using Rallato.Office.API.Forms;
	using Rallato.Shared.Nondb;
	using Brivino.Core;

	public class PurgeExportedFilesData
	{
		/// <summary>
		/// The fields are public so that XmlSerializer writes and reads them directly.
		/// </summary>
		public int PurgeExportNumeric;
		public ExportFilter PurgeExportFilter;
		public ExportType PurgeExportType;

		public PurgeExportedFilesData()
		{
			PurgeExportNumeric = 1;
			PurgeExportFilter = ExportFilter.Months;
			PurgeExportType = ExportType.All;
		}

		public PurgeExportedFilesData(PurgeExportedFilesData pd)
		{
			this.PurgeExportNumeric = pd.PurgeExportNumeric;
			this.PurgeExportFilter = pd.PurgeExportFilter;
			this.PurgeExportType = pd.PurgeExportType;
		}

		/// <summary>
		/// theData is replaced only when deserialization succeeds, so the caller's object, usually
		/// the defaults, survives a failure. A null buffer makes the MemoryStream constructor
		/// throw, which returns false.
		/// </summary>
		public static bool Reconstitute(byte[] serializeData, ref PurgeExportedFilesData theData)
		{
			bool res = false;

			try
			{
				using (MemoryStream stream = new MemoryStream(serializeData))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(PurgeExportedFilesData));

					theData = (PurgeExportedFilesData)serializer.Deserialize(stream);
					res = true;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error Reconstituting Purge Exported Files: " + ex.Message);
				return false;
			}

			return res;
		}

		public string BuildLineDescription()
		{
			string lineDesc = string.Empty;

			switch (this.PurgeExportType)
			{
				case ExportType.Letters:
					lineDesc += "Purge letter data ";
					break;
				case ExportType.Reports:
					lineDesc += "Purge logs ";
					break;
				case ExportType.All:
				default:
					lineDesc += "Purge all export data ";
					break;
			}

			lineDesc += "older  than ";
			lineDesc += this.PurgeExportNumeric.ToString() + " ";

			// Any filter other than days, weeks or months, Years included, is described as days.
			// For example, Reports with 2 weeks ends in "2 Week(s) ago" once the trailing ", " is
			// cut.
			switch (this.PurgeExportFilter)
			{
				case ExportFilter.Days:
					lineDesc += "Day(s) ago, ";
					break;
				case ExportFilter.Weeks:
					lineDesc += "Week(s) ago, ";
					break;
				case ExportFilter.Months:
					lineDesc += "Month(s) ago, ";
					break;
				default:
					lineDesc += "Day(s) ago, ";
					break;
			}

			if (lineDesc.EndsWith(", "))
			{
				lineDesc = lineDesc.Substring(0, lineDesc.Length - 2);
			}

			return lineDesc;
		}

		/// <summary>
		/// Same output shape as the report settings; the returned buffer holds only the written
		/// XML bytes.
		/// </summary>
		public static byte[] SerializePurgeExportedFileData(PurgeExportedFilesData theData)
		{
			byte[] m_buf = null;

			try
			{
				XmlSerializer serializer = new XmlSerializer(theData.GetType());

				MemoryStream stream = new MemoryStream();
				XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

				if (writer.Settings != null)
				{
					writer.Settings.OmitXmlDeclaration = true;
					writer.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
				}

				serializer.Serialize(writer, theData, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
				// Flush moves the writer's buffered text into the stream before ToArray copies it;
				// copying earlier could miss the tail of the XML.
				writer.Flush();
				m_buf = stream.ToArray();
				writer.Close();
			}
			catch (Exception ey)
			{
				Console.WriteLine("There was an error generating the settings XML string : " + ey.Message);
			}

			return m_buf;
		}

		/// <summary>
		/// Counts back from local midnight today. For example, 2 weeks gives 14 days earlier and 1
		/// month gives the same day last month. An unknown filter falls back to one day.
		/// </summary>
		public static DateTime GetAsOfDate(PurgeExportedFilesData theData)
		{
			DateTime asOfDate = System.DateTime.Now.Date;

			switch (theData.PurgeExportFilter)
			{
				case ExportFilter.Days:
					asOfDate = asOfDate.AddDays(-theData.PurgeExportNumeric);
					break;
				case ExportFilter.Weeks:
					asOfDate = asOfDate.AddDays(-(7 * theData.PurgeExportNumeric));
					break;
				case ExportFilter.Months:
					asOfDate = asOfDate.AddMonths(-theData.PurgeExportNumeric);
					break;
				case ExportFilter.Years:
					asOfDate = asOfDate.AddYears(-theData.PurgeExportNumeric);
					break;
				default:
					asOfDate = asOfDate.AddDays(-1);
					break;
			}

			return asOfDate;
		}

	}

	public class PurgeExportedFilesManager : IRecurringTaskRegisterable, IRecurringTaskManager
	{
		/// <summary>
		/// Set at the start of ProcessTask and cleared at its end. CreatePurgeExportedFiles and
		/// PurgeFiles log through it, so they must run only inside ProcessTask.
		/// </summary>
		StandardizedLogHandler _logger;

		#region IRecurringTaskRegisterable Implementation

		public string Title { get { return ("Purge Exported Files"); } }

		public string GUID { get { return ("5752DF8D-903E-4E51-83AE-566B3D45F4C7"); } }

		public Bitmap IconImage { get { return (Properties.Resources.PurgeExports); } }

		public string Description { get { return ("Purges the Exported Files"); } }

		public string Category { get { return ("Purge and Reset"); } }

		public decimal Version { get { return 1; } }

		public short Priority { get { return 3; } }

		public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
		{
			bool res = false;
			settingsData = null;
			lineDescription = string.Empty;

			try
			{
				// The result of Reconstitute is ignored on purpose: when there are no saved bytes,
				// or they cannot be read, the form opens with the defaults of one month and all
				// types.
				PurgeExportedFilesData theData = new PurgeExportedFilesData();
				PurgeExportedFilesData.Reconstitute(lastSettingsData, ref theData);

				theData = PurgeExportedFilesForm.Launch(theData);

				// A null result from the form leaves settingsData null and the method returns
				// false.
				if (theData != null)
				{
					settingsData = PurgeExportedFilesData.SerializePurgeExportedFileData(theData);
					lineDescription = theData.BuildLineDescription();

					if (settingsData != null)
					{
						res = true;
					}
				}

			}
			catch (Exception ey)
			{
				Console.WriteLine("Error in GetRunSettingsString for PurgeExportedFiles: " + ey.Message);
			}

			return res;
		}

		public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
		{
			bool res = false;
			_logger = new StandardizedLogHandler(addLogEntryCallback);

			try
			{

				PurgeExportedFilesData theData = new PurgeExportedFilesData();
				// Without settings bytes the task runs on the defaults: all export types older
				// than one month.
				if (settingsData != null)
				{
					if (!PurgeExportedFilesData.Reconstitute(settingsData, ref theData))
					{
						_logger.LogError("Error Reconstituting PurgeExportedFiles Data");
						return false;
					}
				}

				this.CreatePurgeExportedFiles(theData);

				res = true;
			}
			catch (Exception ex)
			{
				_logger.LogExceptionError("Unexpected exception caught", ex);
			}

			_logger = null;
			return res;
		}

		/// <summary>
		/// No permission check: any user may run this task.
		/// </summary>
		public bool CheckUserRights() { return (true); }

		#endregion

		/// <summary>
		/// These relative paths are joined to the common path by plain concatenation, so that path
		/// must end with a separator.
		/// </summary>
		private const string DEBUG_PATH = "Doc\\Exports\\";
		private const string INSTALLER_PATH = DEBUG_PATH + "Installs\\";
		private bool CreatePurgeExportedFiles(PurgeExportedFilesData theData)
		{
			bool res = true;
			DateTime asOfDate = PurgeExportedFilesData.GetAsOfDate(theData);

			string installDir = RegFuncs.GetCommonPath();
			string installerDir = installDir + INSTALLER_PATH;
			string debugDir = installDir + DEBUG_PATH;

			try
			{
				// Both folder checks always run, so both errors can be logged. Either missing
				// folder stops all deletion.
				if (!System.IO.Directory.Exists(installDir))
				{
					_logger.LogError("Error: Common Folder not found");
					res = false;
				}

				if (!System.IO.Directory.Exists(debugDir))
				{
					_logger.LogError("Error: Exports Folder not found");
					res = false;
				}
			}
			catch (Exception ex)
			{
				res = false;
				_logger.LogExceptionError("Unexpected Exception Encountered", ex);
			}

			if (res)
			{
				// Letters purges *.out files; Reports purges logs and other text output from both
				// folders; All does both.
				if ((theData.PurgeExportType == ExportType.All) || (theData.PurgeExportType == ExportType.Letters))
				{
					// in the debug\exports directory
					res = PurgeFiles(asOfDate, debugDir, "*.out");
				}

				if ((theData.PurgeExportType == ExportType.All) || (theData.PurgeExportType == ExportType.Reports))
				{
					// in the debug\exports directory

					res = (PurgeFiles(asOfDate, debugDir, "*.log") && res);
					// Calling PurgeFiles before && means every pattern still runs after an earlier
					// failure, while any failure still leaves res false.
					res = (PurgeFiles(asOfDate, debugDir, "*.txt") && res);
					res = (PurgeFiles(asOfDate, debugDir, "*.err") && res);
					res = (PurgeFiles(asOfDate, debugDir, "*.html") && res);

					res = (PurgeFiles(asOfDate, installerDir, "*.log") && res);
					res = (PurgeFiles(asOfDate, installerDir, "*.html") && res);
				}
			}
			return res;
		}

		/// <summary>
		/// A missing folder is logged and counts as success. The first file that cannot be deleted
		/// stops the loop and returns false, leaving the rest of that folder untouched.
		/// </summary>
		private bool PurgeFiles(DateTime purgeOlderDate, string folder, string extension)
		{
			bool res = true;

			if (System.IO.Directory.Exists(folder))
			{
				string[] outFiles = System.IO.Directory.GetFiles(folder, extension);

				foreach (string fileName in outFiles)
				{
					FileInfo fi = new FileInfo(fileName);
					try
					{
						// Only files created strictly before the cutoff midnight are deleted, so a
						// file created on the cutoff day is kept.
						if (fi.CreationTime.CompareTo(purgeOlderDate) < 0)
						{
							// we need to remove the read-only in case it was saved to be readonly
							fi.Attributes = System.IO.FileAttributes.Normal;
							fi.Delete();
							_logger.LogInfo(string.Format("File Deleted: {0}  - Create Date: {1}", fi.FullName, fi.CreationTime.ToString()));
						}
					}
					catch (Exception e)
					{
						_logger.LogInfo("Unable to delete file: " + fi.FullName + " - " + e.Message);
						res = false;
						break;
					}
				}
			}
			else
			{
				_logger.LogInfo("Folder does not exist: " + folder);
			}
			return res;
		}
	}	
}
