using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.RecurringTasks;
using Rallato.Common.TimeClock;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.PORep.Production;
using Rallato.PORep.RecurringTask;
using Rallato.PORep.TimeClock;
using Xunit;

namespace Rallato.PORep.Tests
{
    /// <summary>
    /// Run dates of recurring tasks, the practice's default schedule, the time clock's blank days and the
    /// advanced patient search, on rows that each test makes under names of its own.
    /// </summary>
    public class ScheduleAndSearchJobTests
    {
        static string NewName() => "T" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();

        [Fact]
        public void RecurringPatternsLandOnTheirWeekdays()
        {
            // The third Monday of January: in 2026 that is the 19th.
            var yearly = new RecurringTaskQueueRecord.RecurrancePatternData { RecurrencePattern = ERecurrancePattern.YearlyRelativeDate,
                WeekArray = new List<DayOfWeek> { DayOfWeek.Monday }, RelativeOrdinalOffset = EOrdinalOffset.Third, OrdinalMonth = EMonthOrdinal.January };
            Assert.Equal(new DateTime(2026, 1, 19), yearly.CalculateNextRunDate(new DateTime(2025, 1, 20), new DateTime(2026, 1, 2)));

            // Mondays and Wednesdays, set up on a Wednesday: the first run is that day.
            var weekly = new RecurringTaskQueueRecord.RecurrancePatternData { RecurrencePattern = ERecurrancePattern.Weekly,
                WeekArray = new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Wednesday } };
            Assert.Equal(new DateTime(2026, 1, 7), weekly.CalculateInitalRunDate(new DateTime(2026, 1, 7)));
        }

        [Fact]
        public void DefaultPracticeScheduleHasNoHolidays()
        {
            var schedule = new RscUseRecord();
            schedule.SetupNewDefaultPracticeSchedule();
            Assert.False(schedule.IsPracticeHoliday(new DateTime(2026, 2, 16)));
        }

        [Fact]
        public void BlankTimeClockDayIsSavedOnceAndDeletedWithItsNote()
        {
            string prov = NewName().Substring(0, 4);
            DateTime day = new DateTime(2026, 3, 9);
            var blank = TimeClockAttachmentRecord.LoadForProviderByTimeRangeInsertBlanksForMissingDates(prov, day, day, true).Single();
            blank.Punches.Add(new PunchTimeTypeTuple(new TimeSpan(8, 0, 0), ETCPunchType.ManualPunch));
            blank.SetNoteText("dentist");
            Assert.True(blank.Update());
            Assert.True(blank.Update());

            var saved = TimeClockAttachmentRecord.LoadForProviderByTimeRange(prov, day, day).Single();
            Assert.Equal("dentist", saved.Note);
            Assert.True(saved.Delete());
            Assert.Equal("", TimeClockAttachmentRecord.LoadForProviderByTimeRangeInsertBlanksForMissingDates(prov, day, day, true).Single().Note);
        }

        [Fact]
        public void AdvancedSearchWithEveryFieldFindsThePatient()
        {
            string name = NewName();
            var patient = new PatientRecord { LastName = name, FirstName = "Eve", PreferredName = "Evie", ChartNum = name.Substring(0, 6),
                SSN = "123456789", WorkPhone = "5551234", BirthDate = new DateTime(1980, 5, 17) };
            Assert.True(patient.Insert());

            Assert.Equal(new[] { patient.PatientId }, SelectPatientRecord.LoadByAdvancedFilter("Eve", name, "Evie", patient.ChartNum, "1234", "555").Select(p => p.PatientId));
            Assert.Equal(new[] { patient.PatientId }, SelectPatientRecord.LoadByAdvancedFilter("Eve", name, "Evie", patient.ChartNum, "1234", "555", patient.BirthDate).Select(p => p.PatientId));
        }

        [Fact]
        public void QuestionKeepsItsTextWhenOnlyAFlagOrTheTextChanges()
        {
            var question = new Rallato.PORep.Questionaire.QQuestionRecord { QuestionText = "Any allergies?", VersionDate = new DateTime(2026, 3, 2) };
            Assert.True(question.Insert());

            var loaded = new Rallato.PORep.Questionaire.QQuestionRecord(question.QuestionUniqueId);
            loaded.isRequired = true;
            Assert.True(loaded.Update());
            var reloaded = new Rallato.PORep.Questionaire.QQuestionRecord(question.QuestionUniqueId);
            Assert.Equal("Any allergies?", reloaded.QuestionText);
            Assert.True(reloaded.isRequired);

            var renamed = new Rallato.PORep.Questionaire.QQuestionRecord(question.QuestionUniqueId);
            renamed.QuestionText = "Any drug allergies?";
            Assert.True(renamed.Update());
            Assert.Equal("Any drug allergies?", new Rallato.PORep.Questionaire.QQuestionRecord(question.QuestionUniqueId).QuestionText);
            Assert.True(renamed.Delete((Rallato.Persist.Common.IConnection)null));
        }
    }
}
