using System;
using System.IO;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Xunit;

namespace Rallato.Shared.DswInfrastructure.Tests
{
    /// <summary>
    /// The setup wizard's conversion file (205): trial mode from the practice's conversion note,
    /// the first copies of the practice tables, and the definition changes kept in it.
    /// </summary>
    public class ConversionFileTests
    {
        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
            }
        }

        private static object Scalar(Mono.Data.Sqlite.SqliteConnection file, string sql, params object[] values)
        {
            using (var command = new Mono.Data.Sqlite.SqliteCommand(sql, file))
            {
                foreach (object value in values)
                    command.Parameters.Add(new Mono.Data.Sqlite.SqliteParameter { Value = value });
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void TrialModeCopiesThePracticeTablesOnceAndKeepsTheDefinitionChanges()
        {
            string provider = "T" + Guid.NewGuid().ToString("N").Substring(0, 3).ToUpperInvariant();
            string conversion = "CalnoVanTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 68 AND noteid = 0");
            Sql("INSERT INTO admin.fullnotes (notetype, noteid, notetext) VALUES (68, 0, ?)", conversion);
            Sql("INSERT INTO admin.rsc (rscid, rsctype, lastname) VALUES (?, 1, 'Convert')", provider);
            try
            {
                Assert.True(GlobalData.LoadConversionSettings());
                Assert.Equal(conversion, GlobalData.ConversionNote.Notetext);
                Assert.EndsWith(conversion + ".dsw", SQLiteHelper.DatabaseName);

                SQLiteHelper.ExecuteQuery("CREATE TABLE if not exists Initial (TableName character);", null, null);
                SQLiteHelper.CreateInitialTableCopy("RSC", true);
                Assert.True(SQLiteHelper.IfInitialTableCopyWasCreated("RSC_org"));
                // The first copy stays as it was: a provider added later is not in it.
                Sql("UPDATE admin.rsc SET lastname = 'Changed' WHERE rscid = ?", provider);
                SQLiteHelper.CreateInitialTableCopy("RSC", true);
                SQLiteHelper.MoveTableToSqLite("RSC", true);

                SQLiteHelper.CloseQLiteFile();
                using (var file = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + SQLiteHelper.DatabaseName))
                {
                    file.Open();
                    Assert.Equal("Convert", Scalar(file, "SELECT LASTNAME FROM RSC_org WHERE RSCID = ?", provider));
                    Assert.Equal("Changed", Scalar(file, "SELECT LASTNAME FROM RSC WHERE RSCID = ?", provider));
                }

                var changes = new SQLiteEntityList<ChangeDefinitionActionRecord>("DEFCHANGES", true);
                changes.CreateTable();
                changes.LoadData();
                changes.AddEntity(new ChangeDefinitionActionRecord(new SendDefinitionActionRecord { Action = 1, OldID = 4, NewID = 9, DefType = 1, DefDesc = "Cash" }));
                changes.SaveData();
                changes.SaveData();

                var read = new SQLiteEntityList<ChangeDefinitionActionRecord>("DEFCHANGES", true);
                read.LoadData();
                var change = Assert.Single(read.Entities);
                Assert.Equal(9, change.NewID);
                Assert.Equal("Cash", change.DefDesc);
                Assert.Equal(EChangeDefinition.Insert.ToString(), change.Action);
            }
            finally
            {
                SQLiteHelper.CloseQLiteFile();
                File.Delete(SQLiteHelper.DatabaseName);
                Sql("DELETE FROM admin.rsc WHERE rscid = ?", provider);
                Sql("DELETE FROM admin.fullnotes WHERE notetype = 68 AND noteid = 0");
            }
        }
    }
}
