using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using ServerAdmin;
using Xunit;

namespace ServerAdmin.Tests
{
    public class ActiveClientsTests
    {
        /// <summary>
        /// The open connections list of the database server's native core (rallato32.dll, not
        /// rebuilt), as the class's virtual call lets a test hand it in.
        /// </summary>
        private class Connections : ActiveClientsService
        {
            private readonly int hr;
            private readonly AppInfo[] apps;
            public Connections(int hr, params AppInfo[] apps) { this.hr = hr; this.apps = apps; }
            protected override int GetOpenConnectionsList(out AppInfo[] appConnectionArray)
            {
                appConnectionArray = apps;
                return hr;
            }
        }

        [Fact]
        public void GetActiveClients_ListsTheConnections_AndThrowsTheCoresError()
        {
            var list = new Connections(0,
                new ActiveClientsService.AppInfo(12, "127.0.0.1", "FRONTDESK", "Ledger"),
                new ActiveClientsService.AppInfo(40, "127.0.0.1", "OP1", "Chart")).GetActiveClients();
            Assert.Equal(new[] { "FRONTDESK/Ledger", "OP1/Chart" }, list.Select(a => a.ConnectedComputerName + "/" + a.ConnectedApplication));

            Exception error = Assert.ThrowsAny<Exception>(() => new Connections(unchecked((int)0x80070005)).GetActiveClients());
            Assert.Equal(unchecked((int)0x80070005), error.HResult);
        }

        // The window's client list and encryption setting on the practice database stand-in (the native stand-in's
        // Rallato32GetOpenConnectionsList; the dialect proxy's "alias = expr" select).
        [Fact]
        public void ServerWindow_ListsTheOpenConnections_AndReadsTheEncryptionMode()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                object before = con.ExecuteSQLScalarQuery("SELECT optionvalue FROM admin.options WHERE optionsection = 'General' AND optionkey = 'Security'");
                int task = Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT pg_backend_pid()"));
                Assert.Contains(new ActiveClientsService().GetActiveClients(), a => a.TaskId == task && a.ConnectedComputerIpAddress == "127.0.0.1");
                con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = 'General' AND optionkey = 'Security'");
                try
                {
                    Assert.Null(new EncryptionModeEditor().GetCurrentSetting());
                    con.ExecuteSQLNonQuery("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('General', 'Security', ?)", new SPParamTuple("@v", "1"));
                    Assert.True(new EncryptionModeEditor().GetCurrentSetting());
                }
                finally
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = 'General' AND optionkey = 'Security'");
                    if (before != null && before != DBNull.Value)
                        con.ExecuteSQLNonQuery("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('General', 'Security', ?)", new SPParamTuple("@v", before));
                }
            }
        }

        [Fact]
        public void ConnectionInfo_IsTheSameConnectionForTheSameTask()
        {
            var a = new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 12);
            Assert.Equal(a, new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 12));
            Assert.NotEqual(a, new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 13));
        }
    }
}
