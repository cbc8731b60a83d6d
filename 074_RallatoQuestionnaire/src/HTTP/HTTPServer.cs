using System;
using System.Net;
using System.Threading;

namespace Rallato.Questionnaire.HTTP
{
	/// <summary>
	/// The local web server that the questionnaire pages are served from (written for the part: it was not in the
	/// tree): an HttpListener on loopback at the port HTTPManager picks, handing each request to the handler.
	/// </summary>
	public class HTTPServer
	{
		private static HTTPServer _instance;
		private readonly HttpListener _listener = new HttpListener();
		private readonly IHTTPRequestHandler _handler;

		private HTTPServer(int port, IHTTPRequestHandler handler)
		{
			_handler = handler;
			URL = "http://127.0.0.1:" + port + "/";
			_listener.Prefixes.Add(URL);
			_listener.Start();
			new Thread(Listen) { IsBackground = true, Name = "Questionnaire HTTP" }.Start();
		}

		/// <summary>One server a process: later calls get the running one.</summary>
		public static HTTPServer Instance(int port, IHTTPRequestHandler handler)
		{
			if (_instance == null)
				_instance = new HTTPServer(port, handler);
			return _instance;
		}

		public string URL { get; }

		private void Listen()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			try
			{
				if (!_handler.WriteHTMLData(context.Request, context.Response))
					context.Response.StatusCode = 404;
			}
			catch (Exception)
			{
				context.Response.StatusCode = 500;
			}
			finally
			{
				context.Response.Close();
			}
		}
	}
}
