/*
 * Row for the comparison-by-type table, with a display count and a percent string.
 */
using System;
using System.Xml.Serialization;

namespace Report.ContinuingCareStatistics.Models
{
    public class ComparisonByTypeRecord
    { 
        public ComparisonByTypeRecord() {}

        /// <summary>
        /// Computes the percent from the counts. Math.Max makes a zero total divide by 1 instead of
        /// zero. For example, 5 of 20 gives 0.25, formatted with "P".
        /// </summary>
        public ComparisonByTypeRecord(string ccName, string description, int patientsNumber, int totalPatientsNumber)
            :this(ccName, description, patientsNumber, ((double)patientsNumber / Math.Max(totalPatientsNumber, 1)).ToString("P"))
        {
        }

        /// <summary>
        /// Takes a percent string that is already formatted, which is the path used when no total
        /// is available.
        /// </summary>
        public ComparisonByTypeRecord(string ccName, string description, int patientsNumber, string percent)
        {
            CCName = ccName;
            Description = description;
            PatientsNumberValue = patientsNumber;
            PatientsNumber = patientsNumber.ToString("N0");
            Percent = percent;
        }

        #region Properties
        public string CCName { get; set; }

        public string Description { get; set; }

        public string PatientsNumber { get; set; }

        [XmlIgnore]
        public int PatientsNumberValue { get; set; }

        public string Percent { get; set; }
        #endregion
    }
}
