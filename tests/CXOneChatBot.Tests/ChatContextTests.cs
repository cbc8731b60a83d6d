using System.Reflection;
using CXOneChatBot.DTOs;
using CXOneChatBot.Services;
using Pelnero.Tracing.EventTracking.Pelnero.SerialNumber;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Xunit;

namespace CXOneChatBot.Tests
{
    /// <summary>
    /// The chat window's context (provider from the stand-in database, serial number, support plan)
    /// put into the embedded chat page as MainWindowViewModel does before the browser loads it.
    /// No WPF type is loaded; the native login answers "nobody", so the test hands the user in.
    /// </summary>
    public class ChatContextTests
    {
        class LoggedIn : IPermissionsUseCase
        {
            public string User;
            public bool CheckPermissions(EPermission permission) => true;
            public bool CheckPermissionsDuringProgramStartup(EPermission permission) => true;
            public bool CanDeleteUser(string userId, UserType type) => true;
            public string GetLoggedInUser() => User;
            public bool DoesUserHaveRight(string userId, EPermission permission) => true;
            public bool ArePasswordsEnabled() => true;
        }

        class Serial : ISerialNumberService
        {
            public string GetSerialNumber() => "123456-DAB12H34";
        }

        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        static string Page(string user)
        {
            var context = new ChatContextService
            {
                PermissionsUseCase = new LoggedIn { User = user },
                SerialNumberService = new Serial(),
                ProviderService = new ProviderService(),
                CustomerSupportPlanService = new CustomerSupportPlanService()
            }.GetChatContext();
            var vm = new MainWindowViewModel();
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var html = (string)typeof(MainWindowViewModel).GetMethod("GetChatBotHtml", flags).Invoke(vm, null);
            return (string)typeof(MainWindowViewModel).GetMethod("ApplyChatContextToChatTemplates", flags).Invoke(vm, new object[] { html, context });
        }

        [Fact]
        public void PageCarriesCustomerAndLoggedInProvider()
        {
            Sql("DELETE FROM admin.provider_view WHERE provid = 'CX1'; DELETE FROM admin.erxprovinfo WHERE providerid = 'CX1'");
            try
            {
                Sql("INSERT INTO admin.provider_view (provid, provtype, firstname, lastname, title, phone) VALUES ('CX1', 1, 'Ann', 'O''Neil', 'DDS', '(503) 555-0142')");
                Sql("INSERT INTO admin.erxprovinfo (providerid, email) VALUES ('CX1', 'ann@example.org')");

                var page = Page("CX1");
                Assert.Contains("'customerid', '123456'", page);
                Assert.Contains("'activecsp', 'y'", page);
                Assert.Contains("'loggedin', 'y'", page);
                Assert.Contains("'lastname', 'O\\'Neil'", page);
                Assert.Contains("'phone', '5035550142'", page);
                Assert.Contains("'email1', 'ann@example.org'", page);
                Assert.DoesNotContain("_PLACEHOLDER", page);

                // Nobody logged in: no user fields reach the page.
                var anonymous = Page("");
                Assert.Contains("'loggedin', 'n'", anonymous);
                Assert.DoesNotContain("firstname", anonymous);
            }
            finally
            {
                Sql("DELETE FROM admin.provider_view WHERE provid = 'CX1'; DELETE FROM admin.erxprovinfo WHERE providerid = 'CX1'");
            }
        }
    }
}
