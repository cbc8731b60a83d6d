using System;
using System.Linq;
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

        [Fact]
        public void ConnectionInfo_IsTheSameConnectionForTheSameTask()
        {
            var a = new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 12);
            Assert.Equal(a, new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 12));
            Assert.NotEqual(a, new ConnectionInfo("Ledger", "127.0.0.1", "FRONTDESK", 13));
        }
    }
}
