using System;
using Rallato.PORep.FamilyFile;
using Xunit;

namespace RptDailyHuddle.Tests
{
    public class PatientNameTests
    {
        /// <summary>A patient row written without its middle initial or e-mail is named and summarised as the report reads every patient ("Initialize All Patient data", then the summary).</summary>
        [Fact]
        public void PatientWrittenWithoutMiddleInitialOrEmailIsNamedAndSummarised()
        {
            int id = new Random().Next(900000, 990000);
            HuddleFixture.Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status) VALUES (?, ?, 'Huddleton', 'Cora', 1)", id, id);
            try
            {
                var data = new DatabaseData();
                Assert.False(data.InitStructuresAndDates(new HuddleOptions { HuddleDate = DateTime.Today }));
                var patient = new PatientData(new PatientRecord(id), data);
                patient.SetPatientSummaryInfo(data);
                Assert.Equal("Cora Huddleton", patient.m_patientName);
                Assert.True(patient.m_TaHasNoEmailAddress);
            }
            finally
            {
                HuddleFixture.Sql("DELETE FROM admin.patient WHERE patid = ?", id);
            }
        }
    }
}
