// Stand-in for BitFactory.Logging: a composite of named loggers writing to Trace and to a dated file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace BitFactory.Logging
{
	public abstract class Logger
	{
		public string Application { get; set; }

		public void LogInfo(string message) => Write("INFO", message);
		public void LogWarning(string message) => Write("WARNING", message);
		public void LogWarning(Exception e) => Write("WARNING", e?.ToString());
		public void LogError(string message) => Write("ERROR", message);
		public void LogError(Exception e) => Write("ERROR", e?.ToString());
		public void LogInfo(Exception e) => Write("INFO", e?.ToString());
		public void LogInfo(object category, object message) => Write("INFO", category + ": " + message);
		public void LogError(object category, object message) => Write("ERROR", category + ": " + message);

		protected virtual void Write(string severity, string message)
		{
			WriteEntry($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {severity} {Application}: {message}");
		}

		protected internal abstract void WriteEntry(string entry);
	}

	public class CompositeLogger : Logger
	{
		private readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();

		public void AddLogger(string name, Logger logger)
		{
			lock (_loggers)
				_loggers[name] = logger;
		}

		public Logger FindLogger(string name)
		{
			lock (_loggers)
				return _loggers.TryGetValue(name, out Logger logger) ? logger : null;
		}

		protected internal override void WriteEntry(string entry)
		{
			lock (_loggers)
				foreach (Logger logger in _loggers.Values)
					logger.WriteEntry(entry);
		}
	}

	public class TraceLogger : Logger
	{
		protected internal override void WriteEntry(string entry) => System.Diagnostics.Trace.WriteLine(entry);
	}

	public class RollingFileLogger : Logger
	{
		private readonly RollOverDateStrategy _strategy;

		public RollingFileLogger(RollOverDateStrategy strategy)
		{
			_strategy = strategy;
		}

		protected internal override void WriteEntry(string entry)
		{
			try
			{
				lock (_strategy)
					File.AppendAllText(_strategy.CurrentFileName(DateTime.Now), entry + Environment.NewLine);
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
		}

		/// <summary>Names one file per period: "{timestamp:format}" in the pattern takes the date.</summary>
		public class RollOverDateStrategy
		{
			private readonly string _pattern;

			public RollOverDateStrategy(string pattern)
			{
				_pattern = pattern;
			}

			public string CurrentFileName(DateTime now) =>
				Regex.Replace(_pattern, @"\{timestamp:([^}]*)\}", m => now.ToString(m.Groups[1].Value));
		}
	}
}
