/*
 * Implements IWebSocket by watching TestOutputData.txt in the common path. Login starts a thread
 * that creates a FileSystemWatcher for that file. Each write to the file raises OnMessageReceived
 * with the file's full text and a callback that returns a fixed token. Close sets a flag that ends
 * the thread. Connected always reports true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using Rallato.Shared.Nondb;
using Brivino.Logging;
using System.Security.Cryptography.X509Certificates;

namespace Rallato.SocketService.SocketImpl
{
    public class TestSocketClient : IWebSocket
    {
        private static readonly ILog log = Brivino.Logging.Logging.MakeLogger<TestSocketClient>();
        public event EventHandler<MessageReceivedEventArgs> OnMessageReceived;
        /// <summary>
        /// Added handlers are discarded, so subscribers never receive connection messages from this
        /// class.
        /// </summary>
        public event EventHandler<ConnectionMessageEventArgs> OnConnectionMessageReceived
        {
            add { }
            remove { }
        }
        private string m_testOutputFile;
        public TestSocketClient()
        {
            // The common path is concatenated without a separator, so it must end with one for the
            // file to sit inside that folder.
            m_testOutputFile = RegFuncs.GetCommonPath();
            m_testOutputFile += "TestOutputData.txt";
        }

        private Thread m_listenerThread;
        public string Login(string userId, string password, string apiKey, string apigeeUrl, string socketUrl)
        {
            // The credentials and URLs are only logged, and Login returns "Success" without any
            // network work.
            m_listenerThread = new Thread(ListenForMessages);
            m_listenerThread.Start();

            log.Info($"Login executed url[{apigeeUrl}], and socketUrl[{socketUrl}]");
            return "Success";
        }

        private volatile bool m_stopProcessing;
        public void ListenForMessages()
        {
            var watcher = new FileSystemWatcher(Path.GetDirectoryName(m_testOutputFile))
            {
                NotifyFilter = NotifyFilters.LastWrite,
                Filter = Path.GetFileName(m_testOutputFile),
            };

            watcher.Changed += OnChanged;
            watcher.EnableRaisingEvents = true;

            // The loop keeps this thread running until Close sets the volatile flag, which is
            // reread on each pass.
            while (!m_stopProcessing)
            {

            }
        }

        public void Close()
        {
            m_stopProcessing = true;

            // Waits at most one second for the listener to exit. The call does nothing if Login
            // was never called.
            m_listenerThread?.Join(1000);

        }

        public bool Connected => true;

        private Task<string> GetJavaWebToken()
        {
            return Task.FromResult("TestWebToken");
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                // This runs on a watcher callback thread. A read that fails while another program
                // holds the file is logged, and that change is dropped.
                var messageText = File.ReadAllText(m_testOutputFile);
                OnMessageReceived?.Invoke(this, new MessageReceivedEventArgs(messageText, GetJavaWebToken));
            }
            catch (Exception ex)
            {
                log?.Error($"An exception[{ex.Message}] was encountered reading file.  Try again when the file is not open by another application.");
            }
        }
    }
}
