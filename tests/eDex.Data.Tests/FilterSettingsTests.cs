using Microsoft.Win32;
using eDex;
using Xunit;

/// <summary>The directory's category filter, remembered in the user's eDex settings.</summary>
public class FilterSettingsTests
{
    private const string Key = "HKEY_CURRENT_USER\\Software\\Pelnero Dental Systems, Inc.\\Pelnero\\eDex";

    [Fact]
    public void SavedCategoryChoiceIsAppliedAndWrittenBack()
    {
        object saved = Registry.GetValue(Key, "Settings", null);
        try
        {
            // A stray entry that is no number is skipped; 5 and 6 are the employers' and carriers' categories.
            Registry.SetValue(Key, "Settings", "5,x,6");
            Filter filter = new Filter();
            Assert.Equal("Employers, Insurance Carriers", filter.ToString());

            filter.ApplyContactCategoryFilterToTheRegistry();
            Assert.Equal("5,6,", Registry.GetValue(Key, "Settings", null));
        }
        finally
        {
            Registry.SetValue(Key, "Settings", saved ?? "1,2,3,20,");
        }
    }
}
