using System.Data.Odbc;
using System.Linq;
using System.Threading;
using eDex;
using eDex.DataRecords;
using Rallato.POAssist.eDexEntities;
using Xunit;

/// <summary>eDex's idle lock time, read as a window of one eDex process opens while another window's directory loads.</summary>
public class LockSettingTests
{
    private static object Sql(string sql, params object[] values)
    {
        using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
        {
            c.Open();
            var cmd = new OdbcCommand(sql, c);
            foreach (object v in values)
                cmd.Parameters.AddWithValue("?", v);
            return cmd.ExecuteScalar();
        }
    }

    [Fact]
    public void LockTimeIsReadWhileTheDirectoryLoads()
    {
        object saved = Sql("SELECT optionvalue FROM admin.options WHERE optionsection = 'eDex' AND optionkey = 'LockOut'");
        Sql("DELETE FROM admin.options WHERE optionsection = 'eDex' AND optionkey = 'LockOut'");
        Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('eDex', 'LockOut', '600000')");
        bool done = false;
        Thread load = null;
        try
        {
            PelneroConnection.GetPelneroConnection();
            var categories = ContactCategory.LoadAll().Cast<ContactCategory>().ToList();
            // The directory's load reads every category through the provider's connection, as Filter's worker does.
            load = new Thread(() => { while (!done) foreach (ContactCategory c in categories) PelneroConnection.LoadAllPelneroDataObjectsByCategory(c); });
            load.Start();
            for (int i = 0; i < 200; i++)
                Assert.Equal(600000, new SettingsRecord().LockDelay);
        }
        finally
        {
            done = true;
            load?.Join();
            Sql("DELETE FROM admin.options WHERE optionsection = 'eDex' AND optionkey = 'LockOut'");
            if (saved != null)
                Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('eDex', 'LockOut', ?)", saved);
        }
    }
}
