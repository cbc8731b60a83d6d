using System.Data.Odbc;
using System.Linq;
using ValtaNix.Common;
using ValtaNix.Common.Interfaces;
using Xunit;

/// <summary>The data provider over the practice database stand-in, opened as a partner opens it.</summary>
public class DataProviderTests
{
    private static void Sql(string sql)
    {
        using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
        {
            c.Open();
            new OdbcCommand(sql, c).ExecuteNonQuery();
        }
    }

    [Fact]
    public void ProviderIsReadByIdAndListedAmongAllProviders()
    {
        Sql("DELETE FROM admin.v_provider WHERE provider_id = 'T223'");
        Sql("INSERT INTO admin.v_provider (provider_id, last_name, first_name, mi) VALUES ('T223', 'Vance', 'Rita', 'Q')");
        try
        {
            IRallatoDataProvider provider = DataManager.Create("admin", "ADMIN");
            IRallatoProvider rita = provider.GetProviderByID("T223");
            Assert.Equal(new[] { "Vance", "Rita", "Q" }, new[] { rita.LastName, rita.FirstName, rita.MI });
            Assert.Contains(provider.LoadAll<IRallatoProvider>(), p => p.ID == "T223");
        }
        finally
        {
            Sql("DELETE FROM admin.v_provider WHERE provider_id = 'T223'");
        }
    }
}

/// <summary>A partner's patient and appointment jobs through the data provider (the c-tree procedures of db/schema.sql).</summary>
public class PatientAppointmentTests
{
    private static object Scalar(string sql, params object[] values)
    {
        using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
        {
            c.Open();
            var command = new OdbcCommand(sql, c);
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value);
            return command.ExecuteScalar();
        }
    }

    [Fact]
    public void AppointmentIsBookedAndThePatientsNotesAndListsFollow()
    {
        int id = new System.Random().Next(5000000, 5999999);
        Scalar("INSERT INTO admin.v_patient (patient_id, patient_guid, last_name, first_name, guar_id, status, pri_provider_id, employer_id) VALUES (?, ?, 'Nexton', 'Nia', ?, 1, ?, ?)", id, "G" + id, id, "V" + id % 1000, id);
        Scalar("INSERT INTO admin.refacts (refid, patid, refactstype, refactdate) VALUES (?, ?, 1, '2026-12-01')", id, id);
        Scalar("INSERT INTO admin.v_referral (ref_id, ref_type, last_name, first_name) VALUES (?, 1, 'Refson', 'Rae')", id);
        IRallatoDataProvider provider = DataManager.Create("admin", "ADMIN");
        IRallatoPatient patient = provider.GetPatientByID(id);
        Assert.Equal(0, patient.NextApptID);

        IRallatoAppointment appt = provider.GetAppointmentByID(0);
        appt.Patient_id = id;
        appt.Provider_id = "DDS1";
        appt.Appointment_date = System.DateTime.Today.AddDays(3);
        appt.Start_hour = 10;
        appt.Start_minute = 15;
        appt.Length = 45;
        appt.Reason = "Exam";
        Assert.True(appt.Save("bring x-rays"));
        Assert.True(appt.UpdateStatus(3));
        Assert.Equal("3 bring x-rays", Scalar("SELECT a.status || ' ' || n.notetext FROM admin.appt a JOIN admin.fullnotes n ON n.notetype = 2 AND n.noteid = a.apptid WHERE a.apptid = ?", appt.Appointment_id));
        Assert.Equal(System.DateTime.Today.AddDays(3).AddHours(10).AddMinutes(15), provider.GetPatientByID(id).NextApptDate);
        appt.Appointment_id = -1;
        Assert.Throws<ValtaNix.Common.Exceptions.InvalidAppointmentIDException>(() => appt.UpdateStatus(4));
        // A retry of the failed status goes to the database again.
        Assert.Throws<ValtaNix.Common.Exceptions.InvalidAppointmentIDException>(() => appt.UpdateStatus(4));

        Assert.True(patient.AppendPatientNote("first") && patient.AppendPatientNote("second"));
        Assert.Equal("first\r\nsecond", Scalar("SELECT notetext FROM admin.fullnotes WHERE notetype = 3 AND noteid = ?", id));
        Assert.True(patient.AddOfficeJournalEntry((Rallato.Common.Contacts.EOfficeJournalTypes)1, "DDS1", new System.DateTime(2026, 12, 1, 14, 5, 0), "Called", "left a message"));
        Assert.Equal("Called 50700 left a message", Scalar("SELECT c.title || ' ' || c.contacttime || ' ' || n.notetext FROM admin.contact c JOIN admin.fullnotes n ON n.notetype = 49 AND n.noteid = c.contactid WHERE c.patid = ?", id));

        // The active patient is listed by provider, employer and the referral it was sent to.
        Assert.Single(provider.GetAllPatientsByProvider("V" + id % 1000));
        Assert.Single(provider.GetAllPatientsByEmployer(id));
        Assert.Equal("Refson", provider.GetReferralByID(id).LastName);
        Assert.Single(provider.GetAllPatientsByReferredToID(id));
        Assert.Empty(provider.GetAllPatientsByReferredByID(id));
    }
}
