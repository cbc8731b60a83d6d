using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.EasyDental;
using Xunit;

namespace BRIVINO.ePrescribe.Data.EasyDental.Tests
{
    public class EasyDentalDalTests
    {
        class Probe : TableDAL { }

        [Fact]
        public void Connect_OpensTheGivenDataSourceAndRefusesAnUnknownOne()
        {
            LocalData dal = new EasyDentalDAL();
            Assert.False(dal.Connect(new CommandLineParameters(new[] { "-ED", "-D", "DSN=NoSuchSource" })));
            Assert.True(dal.Connect(new CommandLineParameters(new[] { "-ED", "-D", "DSN=c-treeACE ODBC Driver" })));
            Assert.False(dal.SchemaUpdateRequired());
            dal.Disconnect();
        }

        [Fact]
        public void Encrypt_ScramblesTheFirstFourCharactersBehindAKey()
        {
            var command = new System.Data.Odbc.OdbcCommand("SELECT 1");
            new Probe().Encrypt(command);
            var text = command.CommandText;
            Assert.Equal("SELECT 1".Length + 1, text.Length);
            Assert.Equal(" 1", text.Substring(text.Length - 2));
            Assert.Equal('S', (char)(text[1] ^ text[0]));
        }
    }
}
