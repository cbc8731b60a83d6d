/*
 * Keeps a time-stamped list of response durations for one command type and scores whether
 * responses are too slow. Callers add entries with AddToKnowledgeBase and then call
 * IsLatencyFound. It purges entries older than RelevantTimeSpan and returns 0 while there are
 * fewer recent entries than AcceptableFrequency. Otherwise it divides a recency-weighted average
 * by AcceptableDurationMilliseconds. The internal methods lock knowledgeBaseMutex around list
 * access.
 */
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System;
using System.Linq;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
    public class AverageResponseEvaluator : ILatencyEvaluator
    {
        private object knowledgeBaseMutex = new object();

        public List<IKnowledgeBaseEntry> KnowledgeBase
        {
            get;
            private set;
        }

        public long AcceptableDurationMilliseconds
        {
            get;
            private set;
        }

        public TimeSpan RelevantTimeSpan
        {
            get;
            private set;
        }

        public double AcceptableFrequency
        {
            get;
            private set;
        }

        public double WeightScaling
        {
            get;
            private set;
        }

        public string CommandType
        {
            get;
            private set;
        }

        public bool Initialized
        {
            get;
            private set;
        }

        /// <summary>
        /// Leaves KnowledgeBase null; Initialize must be called before any other member is used.
        /// </summary>
        public AverageResponseEvaluator()
        {
        }

        public AverageResponseEvaluator(long acceptableDurationMilliseconds, TimeSpan relevantTimeSpan, double acceptableFrequency, double weightScaling, string commandType)
        {
            Initialize(acceptableDurationMilliseconds, relevantTimeSpan, acceptableFrequency, weightScaling, commandType);
        }

        /// <summary>
        /// Replaces the knowledge base with an empty list, discarding earlier entries.
        /// </summary>
        public void Initialize(long acceptableDurationMilliseconds, TimeSpan relevantTimeSpan, double acceptableFrequency, double weightScaling, string commandType)
        {
            lock (knowledgeBaseMutex)
            {
                this.KnowledgeBase = new List<IKnowledgeBaseEntry>();
            }

            this.AcceptableDurationMilliseconds = acceptableDurationMilliseconds;
            this.RelevantTimeSpan = relevantTimeSpan;
            this.AcceptableFrequency = acceptableFrequency;
            this.WeightScaling = weightScaling;
            this.CommandType = commandType;
        }

        /// <summary>
        /// A result above 1 means responses exceed the acceptable duration: a weighted average of
        /// 300 ms against 200 ms acceptable yields 1.5.
        /// </summary>
        public double IsLatencyFound()
        {
            PurgeOldEnries();

            if (NotEnoughInformation()) return 0;

            double average = WeightedAverage();

            double result = average / this.AcceptableDurationMilliseconds;

            return result;
        }

        /// <summary>
        /// Plain unweighted mean; Enumerable.Average throws on an empty knowledge base.
        /// </summary>
        public double Average()
        {
            double value;

            lock (knowledgeBaseMutex)
            {
                value = KnowledgeBase.Average(entry => entry.Milliseconds);
            }

            return value;
        }

        public void AddToKnowledgeBase(IKnowledgeBaseEntry entry)
        {
            lock (knowledgeBaseMutex)
            {
                KnowledgeBase.Add(entry);
            }
        }

        
        private void PurgeOldEnries()
        {
            lock (knowledgeBaseMutex)
            {
                DateTime now = DateTime.Now;
                // Every entry needs Created set, since Value throws on a null timestamp; entries
                // exactly RelevantTimeSpan old are removed.
                KnowledgeBase.RemoveAll(entry => now.Subtract(entry.Created.Value).Ticks >= RelevantTimeSpan.Ticks);
            }
        }

        private double WeightedAverage()
        {
            double totalWeightedValues = 0.0;
            double totalWeights = 0.0;
            double weight;

            lock (knowledgeBaseMutex)
            {
                foreach (IKnowledgeBaseEntry kbEntry in KnowledgeBase)
                {
                    weight = DetermineWeight(kbEntry);
                    totalWeightedValues += kbEntry.Milliseconds * weight;
                    totalWeights += weight;
                }
            }

            // Example: 100 ms with weight 1 and 300 ms with weight 0.25 give (100 + 75) / 1.25 =
            // 140.
            double result = totalWeights == 0 ? 0 : totalWeightedValues / totalWeights;

            return result;
        }

        /// <summary>
        /// The weight falls from 1 for a brand-new entry toward 0 at RelevantTimeSpan age, shaped
        /// by WeightScaling: with a one-hour span, a 15-minute-old entry and scaling 2 give 0.75^2
        /// = 0.5625.
        /// </summary>
        private double DetermineWeight(IKnowledgeBaseEntry entry)
        {
            DateTime now = DateTime.Now;
            DateTime thenHours = entry.Created.Value;

            TimeSpan oldestHours = now.Subtract(thenHours);

            // ((current-oldest) hours)/ (timespan in hours)
            double result = Math.Pow(1 - (double)oldestHours.Ticks / (double)this.RelevantTimeSpan.Ticks, this.WeightScaling);

            return result;
        }

        private bool NotEnoughInformation()
        {
            double numberOfHours;
            bool result;

            lock (knowledgeBaseMutex)
            {
                // Counts entries newer than now minus RelevantTimeSpan; with AcceptableFrequency 5
                // and four such entries, the evaluator reports 0.
                numberOfHours = KnowledgeBase.Count(entry => ((DateTime)entry.Created).CompareTo(DateTime.Now.Add(-RelevantTimeSpan)) > 0);
                result = (numberOfHours < this.AcceptableFrequency);
            }

            return result;
        }
    }
}
