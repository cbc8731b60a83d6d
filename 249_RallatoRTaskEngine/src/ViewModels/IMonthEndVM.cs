/*
 * Declares a view model for closing a month: a month and year chosen from offered lists, a
 * validity flag with an error message, four optional steps each with label text and an on/off
 * flag, a cutoff date for the event purge, and a command plus a method that close the month.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
namespace Rallato.RTask.Engine.ViewModels
{
    public interface IMonthEndVM
    {
        DateTime? LastMonthClosed { get; }

        List<int> Months { get; }
        int SelectedMonth { get; set; }

        List<int> Years { get; }
        int SelectedYear { get; set; }

        bool IsInvalid { get; }
        string ErrorMessage { get; }

        string PerioToHistoryText { get; }
        bool PerioToHistory { get; set; }

        string ClinicalNotesToHistoryText { get; }
        bool ClinicalNotesToHistory { get; set; }

        string ResetInsuranceBenefitsText { get; }
        bool ResetInsuranceBenefits { get; set; }

        string EventPurgeText { get; }
        bool EventPurge { get; set; }
        DateTime EventPurgeCutoffDate { get; set; }

        ICommand CloseMonthCommand { get; }
        void CloseMonth();
    }
}
