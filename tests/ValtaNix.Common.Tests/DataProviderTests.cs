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
