/*
 * Builds one provider's report section from three parts, Main, Hours and Units, or an "ALL Report
 * Providers" section combined from per-provider sections. PracticeUnit is kept as both a byte and
 * an N0 string.
 */
using Report.Common.Extentions;
using Report.Common.Helpers;
using Report.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Report.ScheduledProductionForecast.Models
{
    public class ProviderData
    {
        protected ProviderData()
        {
        }

        public ProviderData(string id, bool isInactive, byte unit, DateTime startDate, DateTime endDate, DateTime today, IEnumerable<Appointment> appointments, Dictionary<DateTime, int> providerSchedule, Dictionary<DateTime, GoalVarianceAmount> goalsData, bool includeDoubleTime) : this()
        {
            ProviderId = id;
            PracticeUnitValue = unit;
            PracticeUnit = PracticeUnitValue.ToString("N0");
            Main = new ProviderMainSubSectionData(isInactive, startDate, endDate, today, appointments, providerSchedule, goalsData);
            // The order matters: Hours needs Main.ScheduledAmountValue, and Units is built from
            // the finished Hours.
            Hours = new ProviderHoursSubSectionData(isInactive, startDate, endDate, today, appointments, providerSchedule, goalsData, Main.ScheduledAmountValue, includeDoubleTime);
            Units = new ProviderUnitsSubSectionData(Hours, unit);
            IsAnyData = GetIsAnyData();
        }

        /// <summary>
        /// Combines already built per-provider sections using the practice-wide schedule.
        /// </summary>
        public ProviderData(byte unit, DateTime startDate, DateTime endDate, Dictionary<DateTime, int> practiceSchedule, IEnumerable<ProviderData> providersData) : this()
        {
            ProviderId = "ALL Report Providers";
            PracticeUnitValue = unit;
            PracticeUnit = PracticeUnitValue.ToString("N0");
            Main = new ProviderMainSubSectionData(startDate, endDate, practiceSchedule, providersData);
            Hours = new ProviderHoursSubSectionData(providersData);
            // Potential production for unscheduled time is summed from each provider's Units
            // rather than worked out again from the combined hours.
            Units = new ProviderUnitsSubSectionData(Hours, unit, providersData.Sum((ProviderData p) => p.Units.PotentialProductionForTimeNotScheduledValue));
            // For the combined section, any provider at all counts as data, even one whose own
            // IsAnyData is false.
            IsAnyData = providersData.Any<ProviderData>();
            IsAllProvidersData = true;
        }

        /// <summary>
        /// A provider has data if any of working days, scheduled amount, daily goal or appointment
        /// count is non-zero.
        /// </summary>
        private bool GetIsAnyData()
        {
            return Main.WorkingDaysForAppointmentsValue != 0 || Main.ScheduledAmountValue != 0m || Main.GoalAmountPerDayValue != 0m || Main.NumberOfScheduledAppointmentsValue != 0;
        }

        public string ProviderId { get; set; }

        [XmlIgnore]
        public byte PracticeUnitValue { get; set; }

        public string PracticeUnit { get; set; }

        public ProviderMainSubSectionData Main { get; set; }

        public ProviderHoursSubSectionData Hours { get; set; }

        public ProviderUnitsSubSectionData Units { get; set; }

        public bool IsAnyData { get; set; }

        /// <summary>
        /// Get-only, so only a constructor can set it; only the combined-section constructor sets
        /// it to true.
        /// </summary>
        [XmlIgnore]
        public bool IsAllProvidersData { get; }
    }
}
