/*
 * Writes log lines to a file through a queue. LogThis enqueues entries, and a background thread
 * started by the constructor appends them, retrying failed writes. The first LogThis call writes a
 * section header and, when the file exceeds 100 KB, keeps only the last sections by deleting the
 * file and queuing their lines again. Close signals the thread and waits for it to drain the
 * queue.
 */
using Rallato.Updater.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Rallato.Updater.MiscClasses
{
	public class Logger : ILogger
	{
		#region PRIVATE FIELDS

		private const int LOG_FILE_SIZE_LIMIT_IN_KB = 100;
		/// <summary>
		/// Sections are split at header lines, and at most this many are kept when trimming.
		/// </summary>
		private const int NUMBER_OF_SECTIONS_TO_KEEP = 20;

		private readonly string logFileDirectory;

		private bool cancelThread;
		private readonly ConcurrentQueue<LogData> logDataStack;
		private Thread logWriterThread;
		#endregion

		#region PUBLIC PROPERTIES

		public string LogFileName { get; set; }
		public bool HeaderWritten { get; private set; }
		public string ProductName { get; private set; }
		public string WSName { get; private set; }
		public string SectionHeaderSample { get; private set; } = "*** ";

		#endregion
		#region PUBLIC METHODS

		public Logger(string location, string filename, string productName, string wsName)
		{
			logDataStack = new ConcurrentQueue<LogData>();

			ProductName = productName;
			WSName = wsName;

			// With no location or file name, no writer thread starts, so queued entries are never
			// written.
			if (string.IsNullOrWhiteSpace(location) || string.IsNullOrWhiteSpace(filename))
				return;

			logFileDirectory = location.TrimEnd('\\');
			LogFileName = Path.Combine(location, filename);
			// It is a background thread, so it doesn't keep the process alive when Close is never
			// called.
			logWriterThread = new Thread(ConsumeLogDataFromStack) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
			logWriterThread.Start();
		}

		~Logger()
		{
			cancelThread = true;
			logWriterThread = null;
		}

		public void Close()
		{
			try
			{
				cancelThread = true;
				// Waits at most 10 seconds. The writer loop runs until the queue is empty, so
				// entries queued before Close are flushed unless that wait runs out.
				logWriterThread?.Join(10000);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region PRIVATE METHODS

		private void ConsumeLogDataFromStack()
		{
			if (string.IsNullOrWhiteSpace(logFileDirectory) || string.IsNullOrWhiteSpace(LogFileName))
			{
				return;
			}

			// If the folder can't be created, the thread ends at once and nothing is ever written.
			var isDirectoryExist = CreateDirectoryIfNeeded(logFileDirectory);
			if(isDirectoryExist)
			{
				while (!cancelThread || logDataStack.Count > 0)
				{
					TransferStackToLog();
				}
			}
		}

		private bool CreateDirectoryIfNeeded(string theDirectory)
		{
			try
			{
				if (!System.IO.Directory.Exists(theDirectory))
				{
					System.IO.Directory.CreateDirectory(theDirectory);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void TransferStackToLog()
		{
			while (logDataStack.TryDequeue(out var item))
			{
				// Each entry gets three append attempts with a short pause between them; after the
				// third failure it is dropped.
				for (int attempts = 0; attempts < 3; attempts++)
				{
					try
					{
						File.AppendAllText(LogFileName, item.Data + (item.AddMoreSpacing ? "\r\n\r\n" : "\r\n"));
						break;
					}
					catch (Exception)
					{
					}
					Thread.Sleep(LOG_FILE_SIZE_LIMIT_IN_KB);
				}
			}

			Thread.Sleep(LOG_FILE_SIZE_LIMIT_IN_KB);  // give the thread a chance to list more entries before collecting them
		}

		private void WriteHeader()
		{
			// Set before trimming because DoTrimLogDownToSizeIfOverLimit and the header line both
			// call LogThis, which would otherwise call WriteHeader again.
			HeaderWritten = true;
			DoTrimLogDownToSizeIfOverLimit();
			var dateTimeFormats = new DateTimeFormats();

			// Trimming above ran with the initial "*** " marker; from here on, sections are found
			// by the product-specific header text.
			LogThis("\r\n\r\n*** " + ProductName + " started " + dateTimeFormats.Regdate + " at " + dateTimeFormats.Regtime + " on " + WSName + " ***:" +
				"\r\n___________________________________________________________", false);
			// Control Phone sends in the remaining data to be logged into a new section of the log
			SectionHeaderSample = "*** " + ProductName + " started";
		}
		#endregion

		#region Logging Methods

		public void LogThis(string msg, bool addMoreSpacing = false)
		{
			if (!HeaderWritten)
			{
				WriteHeader();
			}

			logDataStack.Enqueue(new LogData(msg, addMoreSpacing));
		}

		private void DoTrimLogDownToSizeIfOverLimit()
		{
			var sectionList = new List<List<string>>();

			try
			{
				var logfile = new FileInfo(LogFileName);
				// The threshold is 100 * 1024 bytes, and the notice is queued rather than written
				// directly.
				if (logfile.Exists && logfile.Length > 100 * 1024)
				{
					LogThis($"  ** ** Log File > {LOG_FILE_SIZE_LIMIT_IN_KB}KB Limit - CHECKING / PARSING / COMPACTING LOG FILE ** **", false);
					try
					{
						GetOnlyLastLimitedSections(sectionList);
						RewriteRemainingSections(sectionList);
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void GetOnlyLastLimitedSections(List<List<string>> sectionList)
		{
			var currentSection = new List<string>();
			var fileLines = File.ReadAllLines(LogFileName);
			var lineCount = 0;
			foreach (var line in fileLines)
			{
				lineCount++;
				// For example, lines H1, a, H2, b with H1 and H2 as headers give the sections [H1,
				// a] and [H2, b]. The last line is added to the final section before it closes,
				// and the oldest sections are dropped beyond 20.
				if (line.Contains(SectionHeaderSample) || lineCount == fileLines.Length)
				{
					if (lineCount == fileLines.Length)
						currentSection.Add(line);
					if (currentSection.Count > 0)
						sectionList.Add(currentSection);
					currentSection = new List<string>();
					while (sectionList.Count > NUMBER_OF_SECTIONS_TO_KEEP)
						sectionList.RemoveAt(0);
				}
				currentSection.Add(line);
			}
		}

		private void RewriteRemainingSections(List<List<string>> sectionList)
		{
			// Deleting the file first makes the writer thread start a fresh one. The kept lines go
			// back through the queue, and no new header is written because HeaderWritten is
			// already true.
			File.Delete(LogFileName);

			foreach (var section in sectionList)
			{
				foreach (var item in section)
				{
					LogThis(item, false);
				}
			}
		}
		#endregion
	}
}
