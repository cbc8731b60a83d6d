using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace UpdateManager.Core.Logging.Writers
{
	public class PlainTextFileLogger : ILogWriter
	{
		private readonly ReaderWriterLock _locker = new ReaderWriterLock();

		public PlainTextFileLogger(string location, string name)
		{
			if (string.IsNullOrWhiteSpace(location) || string.IsNullOrWhiteSpace(name))
				return;

			Name = "PlainTextFileLogger";
			FullFileName = Path.Combine(location, name);
			TrimDownFileSizeToLimit();
		}

		public string FullFileName { get; }

		public void Dispose() { }

		public string Name { get; }

		public void WriteLog(string value)
		{
			try
			{
				_locker.AcquireWriterLock(int.MaxValue);

				File.AppendAllText(FullFileName, $"{DateTime.Now} {value} {Environment.NewLine}");
			}
			finally
			{
				_locker.ReleaseWriterLock();
			}
		}

		private void TrimDownFileSizeToLimit()
		{
			const int bytesLimit = 100 * 1024;

			try
			{
				_locker.AcquireWriterLock(int.MaxValue);

				var fileLenght = new FileInfo(FullFileName);
				if (fileLenght.Length > bytesLimit)
				{
					using (var totempMemoryStream = new MemoryStream(bytesLimit))
					{
						using (var file = new FileStream(FullFileName, FileMode.Open, FileAccess.ReadWrite))
						{
							//Move the position of forcus file to the total size - expected size
							file.Seek(-bytesLimit, SeekOrigin.End);
							//Copy the lastest bytes to the memory stream
							file.CopyTo(totempMemoryStream);
							//Set back the the whole file with the size equal to bytesSize
							file.SetLength(bytesLimit);
							//Sets the positon of file handle to the first byte of file
							file.Position = 0;
							//Sets the position of memory stream to the first byte
							totempMemoryStream.Position = 0;
							//Copies the lastest bytes set from memory to file
							totempMemoryStream.CopyTo(file);
						}
					}

					var textTodelete = File.ReadAllLines(FullFileName).Skip(1); // remove first line
					File.WriteAllLines(FullFileName, textTodelete);
				}
			}
			catch { }
			finally
			{
				_locker.ReleaseWriterLock();
			}
		}
	}
}
