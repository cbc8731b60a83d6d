using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Persist.Tests
{
    /// <summary>
    /// A record of the test's own table in the stand-in database (db/setup.sh must have run).
    /// </summary>
    [TableMapping("persisttest")]
    [DefineFilter("ByName", "lastname = ?", "@lastname")]
    public class PersistTestRecord : Persistent
    {
        int _id;
        string _lastName;
        decimal _balance;

        [AutoNumber, ColumnMapping("id")]
        public int Id { get { return _id; } set { SetValue(ref _id, value, true); } }

        [ColumnMapping("lastname", EAdhocRangeColumn.NameLFM)]
        public string LastName { get { return _lastName; } set { SetValue(ref _lastName, value); } }

        [ColumnMapping("balance")]
        public decimal Balance { get { return _balance; } set { SetValue(ref _balance, value); } }

        internal static string NewName()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("CREATE TABLE IF NOT EXISTS admin.persisttest (id serial PRIMARY KEY, lastname varchar(30), balance numeric(10,2), AutoModifiedTimeStamp timestamp DEFAULT LOCALTIMESTAMP)", null);
            }
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
        }
    }

    /// <summary>A record of the practice's provider view: read only.</summary>
    [ViewMapping("v_provider")]
    public class ProviderViewRecord : Persistent
    {
        string _id;

        [KeyColumn, ColumnMapping("provider_id")]
        public string Id { get { return _id; } set { SetValue(ref _id, value, true); } }
    }

    /// <summary>A patient row by its id.</summary>
    [TableMapping("patient")]
    public class PatientIdRecord : Persistent
    {
        int _id;

        [KeyColumn, ColumnMapping("patid")]
        public int Id { get { return _id; } set { SetValue(ref _id, value, true); } }
    }

    public class PersistTests
    {
        [Fact]
        public void ViewRecordsAreNotWrittenAndPatientIdsAreUnique()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.Throws<InvalidOperationException>(() => con.InsertEntity(new ProviderViewRecord { Id = "TVW" }));
                Assert.Equal(0L, Convert.ToInt64(con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.v_provider WHERE provider_id = 'TVW'")));
                con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid = 912001", null);
            }
            Assert.True(new PatientIdRecord { Id = 912001 }.Insert());
            Assert.False(new PatientIdRecord { Id = 912001 }.Insert());
            Assert.True(new PatientIdRecord { Id = 912001 }.Delete(null));
        }

        [Fact]
        public void RecordIsInsertedLoadedUpdatedAndDeleted()
        {
            var record = new PersistTestRecord { LastName = PersistTestRecord.NewName(), Balance = 12.5m };
            Assert.True(record.Insert());
            Assert.True(record.Id > 0);
            Assert.False(record.Dirty);

            var loaded = new PersistTestRecord();
            Assert.True(loaded.Load<PersistTestRecord>(record.Id));
            Assert.Equal(record.LastName, loaded.LastName);
            Assert.False(loaded.Dirty);

            loaded.Balance = 99m;
            Assert.True(loaded.Update());
            Assert.Equal(99m, EntityCollection<PersistTestRecord>.LoadByFilter("ByName", record.LastName).Single().Balance);

            Assert.True(loaded.Delete(null));
            Assert.False(new PersistTestRecord().Exists<PersistTestRecord>(record.Id));
            Assert.False(new PersistTestRecord().Load<PersistTestRecord>(record.Id));
        }

        [Fact]
        public void ManagerPicksProviderAndDialectFromConnectionString()
        {
            var sqlServer = new Manager("CONNECT", "Data Source=.;Initial Catalog=PelneroSQL");
            var odbc = new Manager();
            Assert.Equal("SELECT id FROM  [admin.persisttest]   WHERE (id =  @Id  ) ",
                sqlServer.CommandGenerator.GenerateTimeStampKeySelect(typeof(PersistTestRecord), sqlServer).CommandText.Replace("AutoModifiedTimeStamp", "id"));
            Assert.IsType<System.Data.SqlClient.SqlCommand>(sqlServer.Provider.CreateCommandObject());
            Assert.Contains("WHERE (id =  ?  )", odbc.CommandGenerator.GenerateKeySelect(typeof(PersistTestRecord), odbc).CommandText);
            Assert.IsType<System.Data.Odbc.OdbcCommand>(odbc.Provider.CreateCommandObject());
        }

        [Fact]
        public void VeltalinClientConnectsAndReportsServerErrors()
        {
            using (Connection con = new Manager("CONNECT", "UID=admin;PWD=ADMIN").CreateConnection())
            {
                Assert.Equal(3, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT 1 + 2")));
                var e = Assert.Throws<Exception>(() => con.ExecuteSQLScalarQuery("SELECT nosuchcolumn FROM admin.persisttest"));
                Assert.Contains("nosuchcolumn", e.Message);
            }
        }

        [Fact]
        public void AdHocNameRangeFilterSelectsMatchingRecords()
        {
            string name = PersistTestRecord.NewName();
            Assert.True(new PersistTestRecord { LastName = name + "A" }.Insert());
            Assert.True(new PersistTestRecord { LastName = name + "B" }.Insert());

            AddhocFilterItems filter = AdhocFilterGenerator.GenerateAdhocFilter_Name_LFM(typeof(PersistTestRecord), name + "A, John", name + "A");
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.Equal(new[] { name + "A" }, con.GetEntitiesAdHoc<PersistTestRecord>(filter).Select(r => r.LastName));
            }
        }

        [Fact]
        public void ALiteralQueryTakesANullParameter()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                Assert.Equal("none", con.ExecuteSQLScalarQuery("SELECT COALESCE(CAST(? AS varchar(10)), 'none')", new Rallato.Persist.Common.SPParamTuple("@p", null)));
            }
        }

        [Fact]
        public void ServerTimeComesFromTheDatabase()
        {
            Assert.True(Math.Abs((ServerTime.Now - DateTime.Now).TotalMinutes) < 1);
        }
    }
}
