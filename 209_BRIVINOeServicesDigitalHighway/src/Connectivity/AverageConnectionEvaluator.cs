/*
 * Keeps one latency evaluator per command type, created on demand by reflection from a configured
 * type, and feeds every reported response time to it as a time-stamped knowledge-base entry.
 * IsLatencyFound forms a weighted mean of the evaluators' verdicts, giving the heartbeat 0.99 and
 * other commands the configured weight, and reports latency above 0.5. Initialize may replace the
 * defaults from AgentSettings.xml. Evaluators copy the defaults when they are created, so it must
 * run first for the new values to apply. commandsMutex guards lookups and additions on Commands,
 * while AddToKnowledgeBase and Average run outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Exceptions;
using System.Reflection;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
	public class AverageConnectionEvaluator : IConnectionEvaluator
	{
		/// <summary>
		/// One evaluator per command type, added by SetResponseTime; access within this class goes
		/// through commandsMutex.
		/// </summary>
		public List<ILatencyEvaluator> Commands
		{
			get;
			private set;
		}

		/// <summary>
		/// Instantiated with Activator.CreateInstance, so it must implement ILatencyEvaluator and
		/// have a public parameterless constructor.
		/// </summary>
		public Type LatencyEvaluatorType
		{
			get;
			private set;
		}

		public Type KnowledgeBaseEntryType
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns null when no heartbeat evaluator exists or its Average throws
		/// InvalidOperationException; otherwise it returns the average cast to long, which
		/// truncates any fraction.
		/// </summary>
		public long? AverageHeartBeatMilliseconds
		{
			get
			{
				ILatencyEvaluator latencyEvaluator = null;
				var lockWasTaken = false;
				try
				{
					// Matching on the type and assembly prefix lets any version, culture or key
					// token of the heartbeat command match.
					Monitor.Enter(commandsMutex, ref lockWasTaken); latencyEvaluator = Commands.Find(responseEvaluator => responseEvaluator.CommandType.Contains("BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway,"));
				}
				finally
				{
					if (lockWasTaken) Monitor.Exit(commandsMutex);
				}
				if (latencyEvaluator != null)
				{
					try
					{
						return (long)latencyEvaluator.Average();
					}
					catch (InvalidOperationException)
					{
						return null;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Defaults used until Initialize replaces them; each evaluator takes the values current at
		/// the moment SetResponseTime creates it.
		/// </summary>
		private long defaultAcceptableDurationMilliseconds = 10000;

		private TimeSpan defaultRelevantTimeSpan = new TimeSpan(0, 30, 0);

		private double defaultAcceptableFrequency = 2.0;

		private double defaultWeightScaling = 6.0;

		/// <summary>
		/// Weight given in IsLatencyFound to every evaluator that is not the heartbeat.
		/// </summary>
		private double defaultCommandWeight = 0.5;

		private object commandsMutex = new object();

		/// <summary>
		/// Instantiates an AverageConnectionEvaluator.
		/// </summary>
		public AverageConnectionEvaluator(Type latencyEvaluatorType, Type knowledgeBaseEntryType)
		{
			var lockWasTaken = false;
			try
			{
				Monitor.Enter(commandsMutex, ref lockWasTaken);
				Commands = new List<ILatencyEvaluator>();
			}
			finally
			{
				if (lockWasTaken) Monitor.Exit(commandsMutex);
			}
			LatencyEvaluatorType = latencyEvaluatorType;
			KnowledgeBaseEntryType = knowledgeBaseEntryType;
		}

		public void Initialize()
		{
			//get the entry assembly folder, or the executing assembly folder if that fails
			var agentSettingsFile = String.Empty;
			try
			{
				// GetEntryAssembly can return null under some hosts, making Location throw, so the
				// catch falls back to this assembly's folder.
				agentSettingsFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "AgentSettings.xml");
			}
			catch
			{
				agentSettingsFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AgentSettings.xml");
			}
			//check if file exists
			if (File.Exists(agentSettingsFile))
			{

				try
				{
					//Read the Agent Settings Data
					var settings = new AgentSettings(agentSettingsFile, StorageType.Standard);
					// Assignments run in order: if one conversion throws, the values before it are
					// already replaced and the rest keep their defaults, which is exactly what the
					// error log then prints.
					defaultAcceptableDurationMilliseconds = Convert.ToInt64(settings.AcceptableDuration);
					// The setting is read as whole minutes.
					defaultRelevantTimeSpan = new TimeSpan(0, Convert.ToInt32(settings.RelevantTimeSpan), 0);
					defaultAcceptableFrequency = Convert.ToDouble(settings.AcceptableFrequency);
					defaultWeightScaling = Convert.ToDouble(settings.WeightScaling);
					defaultCommandWeight = Convert.ToDouble(settings.CommandWeight);
				}
				catch
				{
					//Output Error Message
					StringBuilder sb = new StringBuilder();
					sb.Append("Error: Conversion error in Agent Settings Data.  These are the current values:\r\n");
					sb.Append("\tDefault Acceptable Duration (Milliseconds): " + defaultAcceptableDurationMilliseconds.ToString());
					sb.Append("\tRelevant Time Span: " + defaultRelevantTimeSpan.ToString());
					sb.Append("\tAcceptable Frequency: " + defaultAcceptableFrequency.ToString());
					sb.Append("\tWeight Scaling: " + defaultWeightScaling.ToString());
					sb.Append("\tCommand Weight: " + defaultCommandWeight.ToString());
					Logger.Error(sb.ToString());
				}
			}
		}

		public void SetResponseTime(string commandType, long responseTimeMilliseconds)
		{
			ILatencyEvaluator command = null;
			var lockWasTaken = false;
			try
			{
				Monitor.Enter(commandsMutex, ref lockWasTaken);
				command = Commands.Find(evaluator => evaluator.CommandType == commandType);
			}
			finally
			{
				if (lockWasTaken) Monitor.Exit(commandsMutex);
			}
			if (command == null)
			{
				// Created outside the lock; only the Add below is guarded.
				command = (ILatencyEvaluator)Activator.CreateInstance(LatencyEvaluatorType);
				command.Initialize(defaultAcceptableDurationMilliseconds, defaultRelevantTimeSpan, defaultAcceptableFrequency, defaultWeightScaling,
					commandType);
				lockWasTaken = false;
				try
				{
					Monitor.Enter(commandsMutex, ref lockWasTaken);
					Commands.Add(command);
				}
				finally
				{
					if (lockWasTaken) Monitor.Exit(commandsMutex);
				}
			}
			// Each sample is stamped with the local time of the call.
			var entry = (IKnowledgeBaseEntry)Activator.CreateInstance(KnowledgeBaseEntryType);
			entry.Created = DateTime.Now;
			entry.Milliseconds = responseTimeMilliseconds;
			command.AddToKnowledgeBase(entry);
		}

		public bool IsLatencyFound()
		{
			var currentWeightValue = 0.0;
			var maxWeightValue = 0.0;
			double weight;
			var lockWasTaken = false;
			try
			{
				Monitor.Enter(commandsMutex, ref lockWasTaken);
				foreach (var command in Commands)
				{
					weight = DetermineWeight(command);
					// Example: heartbeat returns 1 with weight 0.99 and two others return 0 with
					// weight 0.5, giving 0.99 / 1.99 ≈ 0.497, which is not latency. If one of the
					// others returns 1, the result is 1.49 / 1.99 ≈ 0.749, which is.
					currentWeightValue += command.IsLatencyFound() * weight;
					maxWeightValue += weight;
				}
			}
			finally
			{
				if (lockWasTaken) Monitor.Exit(commandsMutex);
			}
			// An empty list leaves the maximum at 0 and returns false without dividing; a ratio of
			// exactly 0.5 also returns false.
			return maxWeightValue != 0.0 && (currentWeightValue / maxWeightValue > 0.5);
		}

		private double DetermineWeight(ILatencyEvaluator evaluator)
		{
			if (evaluator.CommandType.Contains("BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway,")) return 0.99;
			else return defaultCommandWeight;
		}

	}
}
