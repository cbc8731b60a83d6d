using System.Data.Odbc;
using System.Linq;
using eDex.DataRecords;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using Xunit;

/// <summary>eDex's own reserved categories (pharmacies) and the scalar query that reads the idle lock time.</summary>
public class ReservedCategoryTests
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
    public void PharmaciesListTheirContactsAndScalarQueriesAnswer()
    {
        Sql("DELETE FROM admin.v_edexcontacts WHERE contactid = 947143");
        Sql("INSERT INTO admin.v_edexcontacts (contactid, contactcategoryid, contactname, companyname) "
            + "SELECT 947143, contactcategoryid, 'Rex Hale', 'Hale Pharmacy' FROM admin.edex_categories WHERE reservetype = 15");
        try
        {
            PelneroConnection.GetPelneroConnection();
            var pharmacies = ContactCategory.LoadAll().Cast<ContactCategory>().First(c => c.ReserveType == ECategoryReservedType.Pharmacies);
            Assert.Contains(PelneroConnection.LoadAllPelneroDataObjectsByCategory(pharmacies), c => c.Name == "Hale Pharmacy");
            Assert.Equal(947143, PelneroConnection.ExecuteScalar("SELECT CAST(contactid AS INTEGER) FROM admin.v_edexcontacts WHERE contactid = 947143"));
            Assert.Equal(947143, PelneroConnection.ExecuteScalar("SELECT CAST(contactid AS INTEGER) FROM admin.v_edexcontacts WHERE contactid = 947143"));
        }
        finally
        {
            Sql("DELETE FROM admin.v_edexcontacts WHERE contactid = 947143");
        }
    }
}
