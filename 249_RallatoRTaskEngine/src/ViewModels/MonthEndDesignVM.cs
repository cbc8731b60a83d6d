/*
 * Supplies fixed sample values for every IMonthEndVM member with no database or broker calls.
 * CloseMonth does nothing, and CloseMonthCommand is never assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Rallato.RTask.Engine.ViewModels
{
    public class MonthEndDesignVM: IMonthEndVM
    {
        public MonthEndDesignVM()
        {
            LastMonthClosed = new DateTime(2019, 12, 1);
            // Months holds 1 through 12 with the first, 1, selected, and the selected year is the
            // sixth and last entry of Years.
            Months = Enumerable.Range(1, 12).ToList();
            SelectedMonth = Months[0];
            Years = new List<int> { 2015, 2016, 2017, 2018, 2019, 2020 };
            SelectedYear = Years[5];
            // Setting IsInvalid true puts the sample in its invalid state, alongside the fixed
            // ErrorMessage text.
            IsInvalid = true;
            PerioToHistory = true;
            ClinicalNotesToHistory = true;
            ResetInsuranceBenefits = true;
            EventPurge = false;
            EventPurgeCutoffDate = new DateTime(2018, 10, 20);
        }

        public DateTime? LastMonthClosed { get; }
        public List<int> Months { get; private set; }
        public int SelectedMonth { get; set; }
        public List<int> Years { get; private set; }
        public int SelectedYear { get; set; }
        public bool IsInvalid { get; set; }
        public string ErrorMessage { get { return "Error Message"; } }
        public string PerioToHistoryText { get { return "*Move Perio Exams to History"; } }
        public bool PerioToHistory { get; set; }
        public string ClinicalNotesToHistoryText { get { return "Move Clinical Notes to History"; } }
        public bool ClinicalNotesToHistory { get; set; }
        /// <summary>
        /// Builds a date in year 1 only to format the month's full name; for example, SelectedMonth
        /// 1 gives "Reset Insurance Benefits for January". Unlike MonthEndViewModel, it names the
        /// selected month itself rather than the month after it.
        /// </summary>
        public string ResetInsuranceBenefitsText { get { return $"Reset Insurance Benefits for {new System.DateTime(1, SelectedMonth, 1):MMMM}"; } }
        public bool ResetInsuranceBenefits { get; set; }
        public string EventPurgeText { get { return "Appointment/Event Purge"; } }
        public bool EventPurge { get; set; }
        public DateTime EventPurgeCutoffDate { get; set; }
        public ICommand CloseMonthCommand { get; private set; }


        public void CloseMonth()
        {
        }
    }
}
