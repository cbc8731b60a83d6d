using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.Specialty;
using iAnywhere.Data.SQLAnywhere;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Specialty.Tests
{
    // Runs on the PostgreSQL stand-in (db/setup.sh) through the SQL Anywhere client stand-in.
    public class SpecialtyDalTests
    {
        const string StandIn = "UID=admin;PWD=ADMIN";

        static SAConnection Open()
        {
            var connection = new SAConnection(StandIn);
            connection.Open();
            return connection;
        }

        [Fact]
        public void Connect_IsRefusedWithoutTheConnectionAuthenticationSignature()
        {
            var dal = new SpecialtyDAL();
            Assert.False(dal.Connect(new CommandLineParameters(new string[0]) { Database = "Connectstring=" + StandIn }));
            Assert.False(dal.Connect(new CommandLineParameters(new string[0]) { Database = "" }));
        }

        [Fact]
        public void LicenseAgreement_IsSavedAndReadBackThroughThePropertyProcedures()
        {
            SAConnection connection = Open();
            var dal = new LicenseDAL { dvConnection = connection };
            Assert.True(dal.Save(new License { AgreementAccepted = true, AgreementUserId1 = "jdoe" }));
            License license = dal.Get();
            Assert.True(license.AgreementAccepted);
            Assert.Equal("jdoe", license.AgreementUserId1);
            Assert.True(dal.Save(new License { AgreementAccepted = false, AgreementUserId1 = "" }));
            connection.Close();
        }

        [Fact]
        public void SiteList_JoinsLocationsWithTheirGroupParent()
        {
            SAConnection connection = Open();
            using (SACommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO dba.locations VALUES (901, 'T1', 'Test Parent', 'Springfield', 'IL'), (902, 'T2', 'Test Child', 'Springfield', 'IL');"
                    + " INSERT INTO dba.erx_site (location_id, enabled, member_of_site_id, site_grouping) VALUES (902, true, '901', 3)";
                command.ExecuteNonQuery();
                try
                {
                    var dal = new SiteDAL { dvConnection = connection };
                    SiteListItem child = dal.GetList().Find(s => s.LocalSiteId1 == "902");
                    Assert.Equal("Test Parent", child.MemberOf);
                    Assert.True(child.Enabled);
                    Assert.Equal(SiteGrouping.GroupChild, child.Grouping);
                    Assert.Equal(1, dal.GetMemberCount("901", null));
                }
                finally
                {
                    command.CommandText = "DELETE FROM dba.erx_site WHERE location_id IN (901, 902); DELETE FROM dba.locations WHERE location_id IN (901, 902)";
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
        }
    }
}
