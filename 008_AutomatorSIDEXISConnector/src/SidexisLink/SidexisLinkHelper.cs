/*
 * Runs a command through an external SidexisLink.exe located in a SidexisLink folder beside the
 * executing assembly. The command is serialized to JSON and written to a temporary file, and that
 * file's quoted path is the process's only argument. Standard output is collected asynchronously
 * into a shared buffer under a lock. GetCommandResponse deserializes that buffer once the process
 * exits. Callers run RunCommand, may poll IsCommandProcessing, then call GetCommandResponse, and
 * Dispose kills any running process and deletes the input file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;
using Automator.Connector;
using BitFactory.Logging;

namespace Automator.SIDEXISConnector.SidexisLink
{
    public class SidexisLinkHelper : IDisposable
    {
        private readonly JavaScriptSerializer _jss = new JavaScriptSerializer();
        private readonly StringBuilder _linkOutput = new StringBuilder();
        private readonly Object _locker = new Object();
        /// <summary>
        /// Created on the first command and reused afterwards, so every run overwrites the same
        /// file until Dispose deletes it.
        /// </summary>
        private String _linkInputFilePath;
        private Process _linkProcess;

        public void RunCommand(SidexisLinkCommand command)
        {
            // A finished earlier run is disposed here, but one still running makes this throw
            // instead of starting a second process.
            if (_linkProcess != null)
            {
                if (!_linkProcess.HasExited) throw new Exception("Link process exists and has not exited!");
                _linkProcess.Dispose();
                _linkProcess = null;
            }

            var tempFolder =
                Path.Combine(Path.GetTempPath(), "SidexisLink");

            if (!Directory.Exists(tempFolder))
            {
                Connector.Logger.LogWarning("SidexisLink temporary folder does not exist. Creating folder at: " +
                                            tempFolder);

                Directory.CreateDirectory(tempFolder);
            }

            var json = _jss.Serialize(command);

            if (string.IsNullOrEmpty(_linkInputFilePath))
            {
                _linkInputFilePath = Path.GetTempFileName();
            }

            Connector.Logger.LogInfo("Sending Sidexis Link command to file. Path: " + _linkInputFilePath);
            Connector.Logger.LogInfo("Command: " + json);

            File.WriteAllText(_linkInputFilePath, json, Encoding.UTF8);

            var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (String.IsNullOrEmpty(executingAssemblyPath))
                throw new Exception("Couldn't determine executing assembly path!");

            _linkProcess = new Process
            {
                StartInfo = new ProcessStartInfo(Path.Combine(executingAssemblyPath, "SidexisLink", "SidexisLink.exe"),
                    "\"" + _linkInputFilePath + "\"")
                {
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }
            };

            _linkProcess.OutputDataReceived += _linkProcess_OutputDataReceived;

            _linkProcess.Start();

            // Reading does not begin until BeginOutputReadLine, so clearing here still drops the
            // previous run's output without losing any new lines.
            lock (_locker)
            {
                _linkOutput.Clear();
            }

            _linkProcess.BeginOutputReadLine();
        }

        private void _linkProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            lock (_locker)
            {
                // Lines are appended without separators, so multi-line output becomes one string,
                // and the null Data that marks end of stream adds nothing.
                _linkOutput.Append(e.Data);
            }
        }

        public bool IsCommandProcessing()
        {
            // Requires RunCommand to have run first, since _linkProcess is null until then.
            return !_linkProcess.HasExited;
        }

        public T GetCommandResponse<T>()
        {
            // The parameterless wait also waits for the redirected asynchronous output to be fully
            // read, so the buffer is complete afterwards.
            _linkProcess.WaitForExit();
            String json;

            lock (_locker)
            {
                json = _linkOutput.ToString();
            }

            Connector.Logger.LogInfo("Response: " + json);

            return _jss.Deserialize<T>(json);
        }

        #region IDisposable Support

        /// <summary>
        /// Repeated calls do nothing further because both fields are reset to null.
        /// </summary>
        public void Dispose()
        {
            if (_linkProcess != null)
            {
                if (!_linkProcess.HasExited)
                {
                    _linkProcess.Kill();
                }

                _linkProcess.Dispose();
                _linkProcess = null;
            }

            if (!string.IsNullOrEmpty(_linkInputFilePath))
            {
                File.Delete(_linkInputFilePath);
                _linkInputFilePath = null;
            }
        }

        #endregion
    }
}
