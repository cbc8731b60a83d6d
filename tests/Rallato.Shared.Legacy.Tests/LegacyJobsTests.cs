using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common.Referral;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.Shared.Legacy.Tests
{
    // Runs against the native stand-in (stubs/native) mapped by its dllmap config.
    public class LegacyJobsTests
    {
        [Fact]
        public void RightsAreAskedOfTheNativeLayerAndARefusalIsHonoured()
        {
            Assert.True(Password.CheckRights(EPermission.ClearAudit));
            Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)EPermission.ClearAudit).ToString());
            try
            {
                Assert.False(Password.CheckRights(EPermission.ClearAudit));
                Assert.False(new BatchPasswordChecker().CheckPermission(EPermission.ClearAudit));
                Assert.True(Password.CheckRights(EPermission.NoPasswordRequired));
            }
            finally { Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null); }
        }

        [Fact]
        public void NativeLayerInitialisesAndRecallDisplayOpens()
        {
            Assert.True(LegacyFuncs.InitRallato32StandardCalling());
            Assert.True(LegacyFuncs.CreateRecallDisplay(IntPtr.Zero, 0));
            Assert.False(LegacyFuncs.PopupPatientAlert(IntPtr.Zero, 42, Rallato.Common.EPatientAlertDisplayAreas.ContinuingCare));
        }

        [Fact]
        public void AuditEncryptionPadsUserIdsAndRefusesLongOnes()
        {
            Assert.Equal(4, Audit.UserEncrypt("AB").Length);
            Assert.Throws<ArgumentOutOfRangeException>(() => Audit.UserEncrypt("ABCDE"));
            Assert.Equal(0, LegacyFuncs.AuditWrite(6, new string('x', 200), "after"));
        }

        [Fact]
        public void ReferralLookupSurvivesAnOverlongSearch()
        {
            Assert.Equal(0, ReferralFuncs.LaunchRefFind(EProviderReferralType.To, "Smith"));
            Assert.Equal(0, ReferralFuncs.LaunchRefFind(EProviderReferralType.To, new string('s', 101)));
            var info = new RelatedReferralInfo();
            bool changed = false;
            info.RelatedRefChangedEvent += e => changed = true;
            Assert.False(info.LaunchSetRelatedDlg(42));
            Assert.False(changed);
        }

        [Fact]
        public void LearningEditionIsReadFromTheRegistryFlag()
        {
            RegFuncs.WriteAppSettings("GENERAL", "InsCat", "3");
            try { Assert.True(LearningEditionService.IsLearnEdition()); }
            finally { RegFuncs.WriteAppSettings("GENERAL", "InsCat", "0"); }
        }

        [Fact]
        public void StationIdIsTheWorkstationsSettingAndAnUnusableOneCountsAsStation1()
        {
            try
            {
                RegFuncs.WriteAppSettings("General", "StationID", "7");
                Assert.Equal(7, LegacyFuncs.GetStationID(EStationIDType.oneUseStationID));
                RegFuncs.WriteAppSettings("General", "StationID", "0");
                Assert.Equal(1, LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram));
            }
            finally { RegFuncs.DeleteRegistryObject("General", "StationID"); }
        }

        [Fact]
        public void DdeServerAnswersPatientIdRequests()
        {
            using (var form = new Form())
            {
                LegacyFuncs.UpdateDdePatient(form, 42, "Smith");
                var server = typeof(LegacyFuncs).GetField("m_PatInfoDdeServer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var callback = (RallatoPatientInfoDdeServer.DdeDelegate)server.GetType()
                    .GetField("m_DdeDelegate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server);
                IntPtr topic = RallatoPatientInfoDdeServer.DdeCreateStringHandle(1, RallatoPatientInfoDdeServer.DDETOPIC_PATID, 0);
                IntPtr other = RallatoPatientInfoDdeServer.DdeCreateStringHandle(1, "Other", 0);
                IntPtr data = callback(RallatoPatientInfoDdeServer.XTYP_REQUEST, 1, IntPtr.Zero, topic, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                Assert.Equal("42:Smith", Marshal.PtrToStringAnsi(data));
                Assert.Equal(IntPtr.Zero, callback(RallatoPatientInfoDdeServer.XTYP_REQUEST, 1, IntPtr.Zero, other, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero));
            }
        }
    }
}
