using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Rallato.TcDiagnostics
{
    /// <summary>
    /// Logs the exceptions that a program leaves unhandled, while it lives, to
    /// "&lt;name&gt;Errors.log" beside the program.
    /// </summary>
    public sealed partial class GenericErrorLog : IDisposable
    {
        private readonly string _path;

        public GenericErrorLog(string applicationName)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, applicationName + "Errors.log");
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        /// <summary>
        /// The modules' form: forceLogging asks for the log even where error logging is switched
        /// off; this log has no such switch, so it always logs.
        /// </summary>
        public GenericErrorLog(string applicationName, bool forceLogging) : this(applicationName)
        {
        }

        public void Write(Exception exception)
        {
            try
            {
                File.AppendAllText(_path, string.Format("{0:G} {1}{2}{2}", DateTime.Now, exception, Environment.NewLine));
            }
            catch (IOException)
            {
            }
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Write(e.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
                Write(exception);
        }

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
        }
    }
}
