using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.DorroNia;
using Xunit;

namespace BRIVINO.ePrescribe.Data.DorroNia.Tests
{
    // No SQL Server here: only the paths that end before a server answers.
    public class DorroNiaDalTests
    {
        [Fact]
        public void Connect_FailsWithoutADatabaseOrAReachableServer()
        {
            var dal = new DorroNiaDAL();
            Assert.False(dal.Connect(new CommandLineParameters(new string[0]) { Database = "" }));
            Assert.False(dal.Connect(new CommandLineParameters(new string[0]) { Database = "Server=127.0.0.1,1;Database=DorroNia;Integrated Security=false;User ID=x;Password=x;Connect Timeout=2" }));
        }
    }
}
