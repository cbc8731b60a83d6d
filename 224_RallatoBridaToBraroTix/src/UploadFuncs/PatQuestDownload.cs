/*
 * Downloads questionnaire response sets from the upload web service and saves each one through
 * Manager. The service returns gzip-compressed bytes, which are decompressed up to a size cap and
 * decoded as UTF-8. The resulting text is parsed by plain string searches for tags rather than by
 * an XML parser. A service-level error block ends the call with false. Otherwise each
 * QuestionnaireData block is read in order and saved either as a new patient's or an existing
 * patient's responses. The parameterless overload sets isOverride, which switches error reporting
 * to message boxes and adds count logging.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Rallato.Shared.Nondb;
using Rallato.BridaTo.BraroTix.DxConnectApi;

namespace Rallato.BridaTo.BraroTix.UploadFuncs
{
	internal class PatQuestDownload
	{
		/// <summary>
		/// Holds the most recent failure text. Each later failure overwrites it, and so does
		/// WriteError's own IO message if the log write fails.
		/// </summary>
		private string m_errorString = String.Empty;
		/// <summary>
		/// Only the parameterless DownloadQuests sets this, and nothing clears it. Once set, the
		/// instance keeps showing message boxes and logging counts on every later call.
		/// </summary>
		private bool isOverride=false;
		/// <summary>
		/// Not reset between calls, so repeated downloads on one instance add up. It is also
		/// incremented when a save returns false.
		/// </summary>
		private int m_numQuests = 0;

		public string ErrorString
		{
			get
			{ return m_errorString; }
		}

		public int NumberQuestsDownloaded
		{
			get { return m_numQuests; }
		}


		/// <summary>
		/// Uses the credentials stored in the "-PR-" web resource record, then runs the main
		/// overload in override mode.
		/// </summary>
		public bool DownloadQuests()
		{
			IdentServices.IdentServices UploadService = new IdentServices.IdentServices();
			WebRscRecord webRscRecord = new WebRscRecord("-PR-");

			isOverride = true;

			return DownloadQuests(UploadService, webRscRecord.UserId, webRscRecord.Password);
		}
		
		
		/// <summary>
		/// Returns true when there is nothing to download and after the block loop finishes, even
		/// if some blocks failed. Returns false only when the payload carries an Error block. An
		/// oversized payload throws out of this method.
		/// </summary>
		public bool DownloadQuests(IdentServices.IdentServices a_identService, string l_username, string l_password)
		{
			byte[] receiveData = null;
			WebSyncLogging.LogWebSync("Calling questionnaire download web service", false);
			receiveData = a_identService.downloadQuestionnaireResponseSets(l_username, l_password);
			WebSyncLogging.LogWebSync("Questionnaire download web service complete", false);

			// A null response is treated as an empty download, not a failure, so the caller still
			// sees true.
			if (receiveData == null)
			{
				if(isOverride)
				{
				    WebSyncLogging.LogWebSync("0 questionnaire(s) downloaded", false);
					WebSyncLogging.LogWebSync("Questionnaire download failed", false);
				}
				return true;
			}


			MemoryStream dataStream = new MemoryStream();
			dataStream.Write(receiveData, 0, receiveData.Length);
			dataStream.Position = 0;
			// leaveOpen is true, so closing the gzip reader does not dispose dataStream.
			GZipStream uncompressStream = new GZipStream(dataStream, CompressionMode.Decompress, true);
			byte[] uncompData;
			// Caps the decompressed size at 100 times the compressed size. For example, a
			// 2,000-byte response may expand to 200,000 bytes before InvalidDataException is
			// thrown. Nothing here catches that exception.
			long maxOutputBytes = (long)receiveData.Length * 100;
			MemoryStream outputStream = new MemoryStream();
			byte[] readBuffer = new byte[4096];
			int currBytesInOutputBuffer = 0;

			while (true)
			{
				// Read returns 0 only at the end of the gzip data, which ends the loop.
				currBytesInOutputBuffer = uncompressStream.Read(readBuffer, 0, readBuffer.Length);
				if (currBytesInOutputBuffer == 0)
					break;
				if (outputStream.Length + currBytesInOutputBuffer > maxOutputBytes)
				{
					uncompressStream.Close();
					throw new InvalidDataException("Questionnaire response data exceeds the expected size.");
				}
				outputStream.Write(readBuffer, 0, currBytesInOutputBuffer);
			}
			uncompressStream.Close();

			uncompData = outputStream.ToArray();
			// Decoded as UTF-8, so non-ASCII characters in the responses are kept before they are
			// saved.
			string outputData = Encoding.UTF8.GetString(uncompData);

			// A payload with no apptDate tag and no error holds no response sets, so this returns
			// true with zero downloaded.
			if (!outputData.Contains("<apptDate>") && !outputData.Contains("<Error>"))
			{
				if (isOverride)
				    WebSyncLogging.LogWebSync("0 questionnaire(s) downloaded", false);
				return true;
			}

			bool bDone = true;
			int startIndex = 0;
			int endIndex = 0;
			int patID;
			string patGUID = String.Empty;
			DateTime apptDate;
			string xmlData;
			int dataEndIndex;
			string firstName = String.Empty;
			string lastName = string.Empty;
			string middleName = string.Empty;

			// The +14 and +16 offsets are the lengths of the opening tags. Each value runs up to
			// the next "</". The stored message is "exception : message".
			if (outputData.Contains("<Error>"))
			{
				startIndex = outputData.IndexOf("<ErrorMessage>", endIndex) + 14;
				endIndex = outputData.IndexOf("</", startIndex);
				string worker1 = outputData.Substring(startIndex, endIndex - startIndex);

				startIndex = outputData.IndexOf("<ErrorException>", endIndex) + 16;
				endIndex = outputData.IndexOf("</", startIndex);
				string worker2 = outputData.Substring(startIndex, endIndex - startIndex);

				m_errorString = worker2 + " : " + worker1;
				if(isOverride)
					System.Windows.Forms.MessageBox.Show(m_errorString, "Questionnaire Download Error");
				else
					WriteError();

				WebSyncLogging.LogWebSync(m_errorString, false);

				return false;
			}

			// Each pass reads one block. endIndex carries over between passes, so every search
			// starts after the previous block's last tag.
			while (bDone)
			{
				try
				{
					startIndex = outputData.IndexOf("<QuestionnaireData>", endIndex);
					// Marks the end of the current block. The optional name tags are accepted only
					// before this point, so tags from a later block are not used.
					dataEndIndex = outputData.IndexOf("</QuestionnaireData>", endIndex + 20);

					startIndex = outputData.IndexOf("<patID>", endIndex) + 7;
					endIndex = outputData.IndexOf("</", startIndex);
					// A non-numeric patID throws FormatException here. The catch below records it
					// and the loop moves on.
					patID = Convert.ToInt32(outputData.Substring(startIndex, endIndex - startIndex));

					startIndex = outputData.IndexOf("<apptDate>", endIndex) + 10;
					endIndex = outputData.IndexOf("</", startIndex);
					// A value of five characters or fewer, such as the empty apptDate written for
					// blank new forms, falls back to today's date.
					if (endIndex - startIndex > 5)
					{
						apptDate = Convert.ToDateTime(outputData.Substring(startIndex, endIndex - startIndex));
					}
					else
						apptDate = System.DateTime.Today;

					startIndex = outputData.IndexOf("<patGUID>", endIndex) + 9;
					endIndex = outputData.IndexOf("</", startIndex);
					patGUID = outputData.Substring(startIndex, endIndex - startIndex);

					// A patID of 0 marks a response from a new patient. Names are cleared first so
					// values from an earlier block do not carry over when this block has no
					// firstName.
					if (patID == 0)
					{
						firstName = string.Empty;
						lastName = string.Empty;
						middleName = string.Empty;
						int firstIndex = outputData.IndexOf("<firstName>", endIndex);
						if (firstIndex != -1 && firstIndex < dataEndIndex)
						{
							//new patient was submitted, need to get names
							startIndex = outputData.IndexOf("<firstName>", endIndex) + 11;
							endIndex = outputData.IndexOf("</", startIndex);
							firstName = outputData.Substring(startIndex, endIndex - startIndex);

							startIndex = outputData.IndexOf("<lastName>", endIndex) + 10;
							endIndex = outputData.IndexOf("</", startIndex);
							lastName = outputData.Substring(startIndex, endIndex - startIndex);

							int mIIndex = outputData.IndexOf("<middleInitial>", endIndex);
							if (mIIndex != -1 && mIIndex < dataEndIndex)
							{
								startIndex = outputData.IndexOf("<middleInitial>", endIndex) + 15;
								endIndex = outputData.IndexOf("</", startIndex);
								middleName = outputData.Substring(startIndex, endIndex - startIndex);
							}
							else
								middleName = string.Empty;								
						}
					}

					// The saved XML starts at "<?xml" if that appears inside this block, and
					// otherwise at "<Questionnaire>".
					startIndex = outputData.IndexOf("<?xml",startIndex);
					if (startIndex == -1 || startIndex > dataEndIndex)
						startIndex = outputData.IndexOf("<Questionnaire>", endIndex);

					// The slice stops just before the closing tag, so the wrapper tag is not part
					// of the saved XML.
					endIndex = outputData.IndexOf("</QuestionnaireData>", endIndex);
					xmlData = outputData.Substring(startIndex, endIndex - startIndex);
					xmlData += "\n\r";

					if (patID == 0)
					{
						if (!Manager.SaveNewPatientQuestionnaireResponses(xmlData, lastName, firstName, middleName, patGUID, apptDate))
						{
							m_errorString = "Saving the response set of a new patient (" + patGUID + ") failed";
							WriteError();
						}
					}
					else
					{
						if (!Manager.SavePatientQuestionnaireResponses(xmlData, apptDate))
						{
							m_errorString = "Saving the response set of an existing patient (" + patID + ") failed";
							WriteError();
						}
					}

					m_numQuests++;
				}
				catch (Exception exc)
				{
					// A parse or save exception is shown or logged, and the loop continues from
					// wherever endIndex last reached.
					if (isOverride)
						System.Windows.Forms.MessageBox.Show(exc.Message, "Questionnaire Download Error");
					m_errorString = exc.Message;

					WriteError();
				}
				// Continues while another opening block tag appears after the current position.
				bDone = (outputData.IndexOf("<QuestionnaireData>", endIndex) != -1);
			}
            // The count logged is the number of blocks processed, not the number saved.
            if(isOverride)
			    WebSyncLogging.LogWebSync(this.m_numQuests + " questionnaire(s) expected to download", false);
			return true;
		}

		/// <summary>
		/// Appends the current error with a timestamp to bridato.log in the database folder. If the
		/// write fails, the IO error message replaces m_errorString.
		/// </summary>
		private void WriteError()
		{
			try
			{
				using (StreamWriter wr = new StreamWriter(RegFuncs.GetDatabasePath() + "bridato.log", true))
				{
					wr.WriteLine(DateTime.Now.ToString() + " - " + m_errorString);
					wr.Close();
				}
			}
			catch (Exception e2)
			{
				m_errorString = e2.Message;
			}

		}
	}
}
