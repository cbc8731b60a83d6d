using Xunit;

namespace DxConnectApi.Tests
{
    public class NisConnectionTests
    {
        [Fact]
        public void OnlyTheNisUserGetsTheDatabasesOdbcConnectionString()
        {
            var manager = new Manager();
            // The server's name comes from the native core, which is not here: this machine.
            Assert.Equal("Dsn=c-treeACE ODBC Driver;host=localhost;uid=NISUser;pwd=s3cret;database=PelneroSQL;service=6597;prsrvcur=OFF",
                manager.GetNisConnectionString("NISUser", "s3cret"));
            Assert.Equal("", manager.GetNisConnectionString("admin", "s3cret"));
        }
    }
}
