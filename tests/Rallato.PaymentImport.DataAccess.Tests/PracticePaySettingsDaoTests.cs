using Rallato.PaymentImport.Entities;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.PaymentImport.DataAccess.Tests
{
    /// <summary>
    /// The settings are a JSON option in the stand-in database (db/setup.sh must have run).
    /// </summary>
    public class PracticePaySettingsDaoTests
    {
        static void Execute(string sql, params SPParamTuple[] args)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, args);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBackAndUnreadableTextGivesTheDefaults()
        {
            Execute("DELETE FROM admin.options WHERE optionsection = 'PracticePaySettings'");
            try
            {
                var dao = new PracticePaySettingsDao();
                Assert.Equal("0", dao.Load().CredentialsRegistrationId);
                dao.Save(new PracticePaySettings { CredentialsRegistrationId = "reg-31", RegisterWorldpayCredentials = true });
                PracticePaySettings loaded = dao.Load();
                Assert.Equal("reg-31", loaded.CredentialsRegistrationId);
                Assert.True(loaded.RegisterWorldpayCredentials);

                Execute("UPDATE admin.options SET optionvalue = ? WHERE optionsection = 'PracticePaySettings'", new SPParamTuple("@v", "{\"CredentialsRegistrationId\": \"reg-31\", \"Register"));
                loaded = dao.Load();
                Assert.Equal("0", loaded.CredentialsRegistrationId);
                Assert.False(loaded.RegisterWorldpayCredentials);
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection = 'PracticePaySettings'");
            }
        }
    }
}
