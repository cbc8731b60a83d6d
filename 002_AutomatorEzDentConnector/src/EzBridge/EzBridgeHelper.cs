/*
 * Drives an external bridge executable through XML files in the temp folder. Each command method
 * writes a Request document to the instance's input file and starts the process with /in and /out
 * arguments. The caller then calls a GetCommand*Result method, which blocks until the process
 * exits and scans the output file for one element name. The instance tracks at most one process,
 * so commands must run one after another. The static RunEzBridge overloads instead launch the
 * executable with /run arguments and keep no handle, and Dispose ends a running tracked process
 * and removes both files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgeHelper : IDisposable
    {
        /// <summary>
        /// Process started by the last command; null until the first command and again after
        /// Dispose. IsCommandProcessing and every GetCommand*Result method read it, so a command
        /// must have run before they are called.
        /// </summary>
        private Process _bridgeProcess;

        private readonly XmlWriterSettings _xmlWriterSettings = new XmlWriterSettings() { Encoding = System.Text.Encoding.UTF8 };
        /// <summary>
        /// Both paths are fixed for the helper's lifetime and prefixed with the tick count at
        /// construction, e.g. 638000000000000000_EzBridgeIn.xml under the temp folder; every
        /// command overwrites the same input file.
        /// </summary>
        private readonly string _inPath = Path.Combine(Path.GetTempPath(), string.Format("{0}_EzBridgeIn.xml", DateTime.Now.Ticks));
        /// <summary>
        /// The bridge writes its reply here, and each reader parses whatever the most recent run
        /// left in it.
        /// </summary>
        private readonly string _outPath = Path.Combine(Path.GetTempPath(), string.Format("{0}_EzBridgeOut.xml", DateTime.Now.Ticks));

        /// <summary>
        /// Writes Request/CreatePatient/Patient with the patient's fields as attributes, then
        /// starts the bridge without waiting for it to finish.
        /// </summary>
        public void CreatePatient(Automator.Connector.Patient patient)
        {
            Connector.Logger.LogInfo("Executing CreatePatient command.");
            using (XmlWriter writer = XmlWriter.Create(_inPath, _xmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Request");

                writer.WriteStartElement("CreatePatient");
                writer.WriteStartElement("Patient");

                // The patient's Guid is sent as the chart number, the same key the search commands
                // send.
                writer.WriteAttributeString("ChartNo", patient.Guid);
                writer.WriteAttributeString("FirstName", patient.FirstName);
                writer.WriteAttributeString("LastName", patient.LastName);
                // Any gender other than Male, including an unset value, is sent as F.
                writer.WriteAttributeString("Gender", (patient.Gender == Automator.Connector.Patient.Genders.Male) ? "M" : "F");
                // Month first with dashes, e.g. 7 March 1985 becomes 03-07-1985.
                writer.WriteAttributeString("Birthdate", patient.DateOfBirth.ToString("MM-dd-yyyy"));

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            // Called only after the using block, so the writer has flushed and closed the file
            // before the bridge opens it.
            RunEzBridge();
        }

        /// <summary>
        /// Sends only the patient's Guid as ChartNo inside a Search element; the other patient
        /// fields are not used.
        /// </summary>
        public void SearchPatient(Automator.Connector.Patient patient)
        {
            Connector.Logger.LogInfo("Executing SearchPatient command.");
            using (XmlWriter writer = XmlWriter.Create(_inPath, _xmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Request");

                writer.WriteStartElement("SearchPatient");
                writer.WriteStartElement("Search");

                writer.WriteAttributeString("ChartNo", patient.Guid);

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            RunEzBridge();
        }

        /// <summary>
        /// Same request shape as SearchPatient, but with a SearchImage command and a Patient
        /// element carrying the chart number.
        /// </summary>
        public void SearchImage(Automator.Connector.Patient patient)
        {
            Connector.Logger.LogInfo("Executing SearchImage command.");
            using (XmlWriter writer = XmlWriter.Create(_inPath, _xmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Request");

                writer.WriteStartElement("SearchImage");
                writer.WriteStartElement("Patient");

                writer.WriteAttributeString("ChartNo", patient.Guid);

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            RunEzBridge();
        }

        /// <summary>
        /// Passes the image file name and the temp folder as OutputPath, the same folder that holds
        /// the request and reply files.
        /// </summary>
        public void DownloadThumbnail(string filename)
        {
            Connector.Logger.LogInfo("Executing DownloadThumbnail command.");
            using (XmlWriter writer = XmlWriter.Create(_inPath, _xmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Request");

                writer.WriteStartElement("DownloadThumbnail");
                writer.WriteStartElement("Image");

                writer.WriteAttributeString("ImgFileName", filename);
                writer.WriteAttributeString("OutputPath", Path.GetTempPath());

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            RunEzBridge();
        }

        /// <summary>
        /// Identical to DownloadThumbnail except for the command element name.
        /// </summary>
        public void DownloadImage(string filename)
        {
            Connector.Logger.LogInfo("Executing DownloadImage command.");
            using (XmlWriter writer = XmlWriter.Create(_inPath, _xmlWriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Request");

                writer.WriteStartElement("DownloadImage");
                writer.WriteStartElement("Image");

                writer.WriteAttributeString("ImgFileName", filename);
                writer.WriteAttributeString("OutputPath", Path.GetTempPath());

                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            RunEzBridge();
        }

        /// <summary>
        /// True while the last started process is still running; it relies on a command having run,
        /// since _bridgeProcess starts out null.
        /// </summary>
        public bool IsCommandProcessing()
        {
            return !_bridgeProcess.HasExited;
        }

        public EzBridgeResult GetCommandResult()
        {
            // Returned unchanged when the output holds no Return element, so -1 marks a reply that
            // was not understood.
            EzBridgeResult result = new EzBridgeResult { Value = -1, Text = "Unable to process EzBridge response." };
            // Waiting for exit first means the bridge has finished writing the output file before
            // it is opened.
            _bridgeProcess.WaitForExit();
            using (XmlReader reader = XmlReader.Create(_outPath))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() && (reader.Name == "Return"))
                    {
                        // int.Parse throws if Value is missing or not an integer, so in that case
                        // the method fails rather than returning -1.
                        result.Value = int.Parse(reader["Value"]);
                        result.Text = reader["Text"];
                        // Stops at the first match; any later Return elements are ignored.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the result from the first Patient element's attributes; a property stays null when
        /// its attribute, or the whole element, is absent.
        /// </summary>
        public EzBridgePatientResult GetCommandPatientResult()
        {
            EzBridgePatientResult result = new EzBridgePatientResult();
            _bridgeProcess.WaitForExit();
            using (XmlReader reader = XmlReader.Create(_outPath))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() && (reader.Name == "Patient"))
                    {
                        result.ChartNo = reader["ChartNo"];
                        result.FirstName = reader["FirstName"];
                        result.LastName = reader["LastName"];
                        // Birthdate is kept as the raw string and is not parsed back to a date.
                        result.Birthdate = reader["Birthdate"];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the other readers this loop does not break, so every Image element becomes one
        /// entry in document order; a reply without Image elements gives an empty array.
        /// </summary>
        public EzBridgeImageResult[] GetCommandImageResult()
        {
            List<EzBridgeImageResult> result = new List<EzBridgeImageResult>();
            _bridgeProcess.WaitForExit();
            using (XmlReader reader = XmlReader.Create(_outPath))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() && (reader.Name == "Image"))
                    {
                        result.Add(new EzBridgeImageResult
                        {
                            ImgFileName = reader["ImgFileName"],
                            Modality = reader["Modality"],
                            AcqDateTime = reader["AcqDateTime"],
                            UpdateDateTime = reader["UpdateDateTime"],
                            AcqMode = reader["AcqMode"]
                        });                       
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reads ThmFileName from the first Result element; it stays null if there is none.
        /// </summary>
        public EzBridgeThmFileResult GetCommandThmFileResult()
        {
            EzBridgeThmFileResult result = new EzBridgeThmFileResult();
            _bridgeProcess.WaitForExit();
            using (XmlReader reader = XmlReader.Create(_outPath))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() && (reader.Name == "Result"))
                    {
                        result.ThmFileName = reader["ThmFileName"];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same as GetCommandThmFileResult but reads the ImgFileName attribute.
        /// </summary>
        public EzBridgeImgFileResult GetCommandImgFileResult()
        {
            EzBridgeImgFileResult result = new EzBridgeImgFileResult();
            _bridgeProcess.WaitForExit();
            using (XmlReader reader = XmlReader.Create(_outPath))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() && (reader.Name == "Result"))
                    {
                        result.ImgFileName = reader["ImgFileName"];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Kills the tracked process if it is still running, then deletes both files; File.Delete
        /// does not throw for an absent file, so this also works when no command ran.
        /// </summary>
        public void Dispose()
        {
            if (_bridgeProcess != null)
            {
                if (!_bridgeProcess.HasExited)
                {
                    _bridgeProcess.Kill();
                }
                _bridgeProcess.Dispose();
                // Clearing the field lets a later command start a new process without touching the
                // disposed one.
                _bridgeProcess = null;
            }
            File.Delete(_inPath);
            File.Delete(_outPath);
        }

        /// <summary>
        /// Starts the bridge with a /run argument built from the chart number; the process is not
        /// stored, so IsCommandProcessing, the readers and Dispose never see it.
        /// </summary>
        public static void RunEzBridge(string chartNo)
        {
            ProcessStartInfo ezBridgeStartInfo = new ProcessStartInfo
            {
                FileName = GetEzBridgePath(),
                Arguments = string.Format("/run:\"{0}\"", SanitizeArgument(chartNo)),
                CreateNoWindow = true,
                UseShellExecute = false
            };
            Connector.Logger.LogInfo("Running EzBridge at: " + ezBridgeStartInfo.FileName + " with: " + ezBridgeStartInfo.Arguments);
            Process.Start(ezBridgeStartInfo);
        }
        /// <summary>
        /// Adds an /img argument to the single-argument form, e.g. chart 123 and file a.jpg give
        /// /run:"123" /img:"a.jpg".
        /// </summary>
        public static void RunEzBridge(string chartNo, string filename)
        {
            ProcessStartInfo ezBridgeStartInfo = new ProcessStartInfo
            {
                FileName = GetEzBridgePath(),
                Arguments = string.Format("/run:\"{0}\" /img:\"{1}\"", SanitizeArgument(chartNo), SanitizeArgument(filename)),
                CreateNoWindow = true,
                UseShellExecute = false
            };
	    Connector.Logger.LogInfo("Running EzBridge at: " + ezBridgeStartInfo.FileName + " with: " + ezBridgeStartInfo.Arguments);
            Process.Start(ezBridgeStartInfo);
        }

        /// <summary>
        /// Starts the bridge on this instance's input and output files and keeps the handle. It
        /// throws if the previous process is still running, so a second command must wait for the
        /// first, e.g. through a GetCommand*Result call; an exited process is disposed first.
        /// </summary>
        private void RunEzBridge()
        {
            if (_bridgeProcess != null)
            {
                if (!_bridgeProcess.HasExited)
                {
                    throw new Exception("Link process exists and has not exited!");
                }
                _bridgeProcess.Dispose();
                _bridgeProcess = null;
            }
            ProcessStartInfo ezBridgeStartInfo = new ProcessStartInfo
            {
                FileName = GetEzBridgePath(),
                Arguments = string.Format("/in:\"{0}\" /out:\"{1}\"", _inPath, _outPath),
                CreateNoWindow = true,
                UseShellExecute = false
            };
            Connector.Logger.LogInfo("Running EzBridge at: " + ezBridgeStartInfo.FileName + " with: " + ezBridgeStartInfo.Arguments);
            _bridgeProcess = Process.Start(ezBridgeStartInfo);
        }

        /// <summary>
        /// Removes every double quote so the value cannot end its quoted argument early, e.g. ab"c
        /// becomes abc; null passes through and string.Format then writes it as empty.
        /// </summary>
        private static string SanitizeArgument(string value)
        {
            return value == null ? null : value.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Uses the configured bin folder when one is set, otherwise a fixed subfolder of the
        /// 32-bit Program Files folder, and appends the executable name in either case.
        /// </summary>
        private static string GetEzBridgePath()
        {
            string ezDentPath = ConnectorSettings.EzDentBinPath;
            if (string.IsNullOrEmpty(ezDentPath))
            {
                ezDentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"VATECH\EzDent-i\Bin");
            }
            ezDentPath = Path.Combine(ezDentPath, "VTEzBridge32.exe");
            return ezDentPath;
        }
    }
}
