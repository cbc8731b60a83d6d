using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eDex;
using eDex.Controls;
using eDex.DataRecords;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using Rallato.PORep.eDex;
using Xunit;

/// <summary>eDex's data layer over the practice database stand-in, as the directory loads a category.</summary>
public class CategoryLoadTests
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
    public void CustomCategoryListsItsContactsWithPhonesAndAddress()
    {
        Sql("DELETE FROM admin.v_edexcontacts WHERE contactid = 943143");
        Sql("DELETE FROM admin.edex_categories WHERE contactcategoryid = 943143");
        Sql("INSERT INTO admin.edex_categories (contactcategoryid, description, reservetype, includeinsearches) VALUES (943143, 'Caterers', 0, true)");
        Sql("INSERT INTO admin.v_edexcontacts (contactid, contactcategoryid, contactname, companyname, phones, addresses) "
            + "VALUES (943143, 943143, 'Ann Lee', 'Lee Catering', 'Work:(555) 010-2030;Mobile:555 999 1111', '12 Elm St\n\nSpringfield\nIL\n62701')");
        try
        {
            PelneroConnection.GetPelneroConnection();
            var category = (ContactCategory)ContactCategory.LoadAll().First(c => c.ContactCategoryId == 943143);
            Assert.Equal(ECategoryReservedType.CustomContact, category.ReserveType);

            var contact = (PelneroEDexContact)PelneroConnection.LoadAllPelneroDataObjectsByCategory(category).Single();
            Assert.Equal("Lee Catering", contact.Name);
            Assert.Same(category, contact.CType);
            Assert.Equal(new[] { "(555) 010-2030", "555 999 1111" }, contact.PhoneNumbers.Select(p => p.Number));
            Assert.Equal("Springfield, IL 62701", contact.Address.CityStateZip());
            Assert.Contains("5550102030", contact.SearchNameString);
        }
        finally
        {
            Sql("DELETE FROM admin.v_edexcontacts WHERE contactid = 943143");
            Sql("DELETE FROM admin.edex_categories WHERE contactcategoryid = 943143");
        }
    }

    [Fact]
    public void CategoryEditorReloadsTheEditableCategories()
    {
        Sql("DELETE FROM admin.edex_categories WHERE contactcategoryid IN (943144, 943145)");
        PelneroConnection.GetPelneroConnection();
        using (var control = new ContactCategoryControl())
        {
            control.Setup(new Filter());
            Sql("INSERT INTO admin.edex_categories (contactcategoryid, description, reservetype, includeinsearches) VALUES (943144, 'Florists', 0, true), (943145, 'Unsorted', -1, false)");
            try
            {
                typeof(ContactCategoryControl).GetMethod("RefreshCategories", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
                var names = ((ListBox)control.Controls.Find("listBox1", true).Single()).Items.Cast<IRallatoContactCategory>().Select(c => c.Description).ToList();
                Assert.Contains("Florists", names);
                Assert.DoesNotContain("Unsorted", names);
            }
            finally
            {
                Sql("DELETE FROM admin.edex_categories WHERE contactcategoryid IN (943144, 943145)");
            }
        }
    }
}
