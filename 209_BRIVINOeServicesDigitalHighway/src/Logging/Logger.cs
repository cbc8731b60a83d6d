/*
 * Static logging front end over log4net. Each Info, Warn and Error message is first passed through
 * Security.Encrypt with the class key. The result is written to Trace when that level is enabled
 * and is always handed to the log4net logger. The overloads that take an exception append a line
 * break and the exception text before encrypting.
 */
using System;
using log4net;
using log4net.Config;
using System.Diagnostics;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Logging
{
	public sealed class Logger
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(CommandBroker));
		private static bool configured = false;

		private const string encryptionKey = "LOG_ENCRYPTION_KEY_PLACEHOLDER";

		/// <summary>
		/// XmlConfigurator.Configure runs only on the first access; later accesses return the same
		/// logger.
		/// </summary>
		private static ILog Log
		{
			get
			{
				if (!configured)
				{
					XmlConfigurator.Configure();

					configured = true;
				}

				return log;
			}
		}

		public static void Info(object message)
		{
			string encryptedMessage = EncryptMessage(message);
			if (Log.IsInfoEnabled)
			{
				Trace.WriteLine(encryptedMessage);
			}

			// This is called whether or not the level is enabled; log4net drops the message itself
			// when the level is off.
			Log.Info(encryptedMessage);
		}

		public static void Info(object message, Exception exception)
		{
			Info(message + "\r\n" + exception.ToString());
		}

		public static void Warn(object message)
		{
			string encryptedMessage = EncryptMessage(message);

			if (Log.IsWarnEnabled)
			{
				Trace.WriteLine(encryptedMessage);
			}

			Log.Warn(encryptedMessage);
		}

		public static void Warn(object message, Exception exception)
		{
			Warn(message + "\r\n" + exception.ToString());
		}

		public static void Error(object message)
		{
			string encryptedMessage = EncryptMessage(message);
			if (Log.IsErrorEnabled)
			{
				Trace.WriteLine(encryptedMessage);
			}

			Log.Error(encryptedMessage);
		}

		public static void Error(object message, Exception exception)
		{
			Error(message + "\r\n" +  exception.ToString());
		}

		private static string EncryptMessage(object message)
		{
			// A null message is passed on as null rather than being converted to a string.
			return Security.Encrypt(message == null ? null : message.ToString(), encryptionKey);
		}
	}
}
