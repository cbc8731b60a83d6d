using System;
using System.Linq;
using Pelnero.Family.Business.PatientArchive;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace Pelnero.Family.Tests
{
    /// <summary>
    /// The archive that the wizard runs once the user confirms (PatientArchiveWizard.Launch), against the practice
    /// database stand-in (db/setup.sh).
    /// </summary>
    public class PatientArchiveTests
    {
        const int Guar = 917501, Child = 917502;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Parameters(values));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", Guar, Child);
            Sql("DELETE FROM admin.dbo_webpatient WHERE idpatient = ?", Child);
            Sql("DELETE FROM admin.dbo_webpatientguarantor WHERE idpatient = ?", Child);
        }

        [Fact]
        public void ArchivingAPatientWithoutBalancesMarksItAndItsWebRecordArchived()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, true, 1, 'Archer', 'Ada', 'DDS9'), (?, ?, ?, false, 1, 'Archer', 'Ben', 'DDS9')",
                Guar, Guar, Guar, Child, Guar, Guar);
            Sql("INSERT INTO admin.dbo_webpatient (idpatient) VALUES (?)", Child);
            try
            {
                var archivator = new PatientArchivator(Child);
                var context = archivator.GetArchivationContext();
                Assert.False(context.HasPatientProviderBalances());
                archivator.Archive();
                Assert.Equal(4, Convert.ToInt32(Scalar("SELECT status FROM admin.patient WHERE patid = ?", Child)));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT status FROM admin.patient WHERE patid = ?", Guar)));
                Assert.NotEqual(DBNull.Value, Scalar("SELECT archivedate FROM admin.dbo_webpatient WHERE idpatient = ?", Child));
            }
            finally
            {
                Clean();
            }
        }
    }
}
