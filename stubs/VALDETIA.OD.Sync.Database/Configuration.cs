// Stand-in for VALDETIA's sync database library: OpenDental's database settings (FreeDentalConfig.xml in the OpenDental install), the sync schema and its preferences.
using Microsoft.Win32;
using OpenDentBusiness;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VALDETIA.OD.Sync.Database
{
    public class Configuration
    {
        public string DatabaseComputerName { get; private set; }
        public string DatabaseDatabase { get; private set; }
        public string DatabaseUser { get; private set; }
        public string DatabasePassword { get; private set; }

        /// <summary>
        /// Reads DatabaseConnection from FreeDentalConfig.xml in the folder that OpenDental's installer recorded.
        /// </summary>
        public static Configuration Load()
        {
            string installDir;
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var key = hklm.OpenSubKey("Software\\MakeMSI\\PersistingProperties\\OpenDental", false))
                installDir = (string)key?.GetValue("INSTALLDIR") ?? throw new InvalidOperationException("OpenDental is not installed.");
            var connection = XDocument.Load(Path.Combine(installDir, "FreeDentalConfig.xml")).Descendants("DatabaseConnection").First();
            string Value(string name) => (string)connection.Element(name) ?? "";
            return new Configuration
            {
                DatabaseComputerName = Value("ComputerName"),
                DatabaseDatabase = Value("Database"),
                DatabaseUser = Value("User"),
                DatabasePassword = Value("Password")
            };
        }
    }

    public static class Schema
    {
        private static readonly string[] Tables =
        {
            "valdetia_domain (DomainNum bigint AUTO_INCREMENT PRIMARY KEY, Domain varchar(255) NOT NULL UNIQUE)",
            "valdetia_laboratory (LaboratoryNum bigint NOT NULL, DomainNum bigint NOT NULL, LabId int NOT NULL)",
            "valdetia_labcase (LabCaseNum bigint NOT NULL, DomainNum bigint NOT NULL, LabId int NOT NULL, CaseId int NOT NULL)",
            "valdetia_referral (ReferralNum bigint NOT NULL, DomainNum bigint NOT NULL, SpecialistId int NOT NULL, ProviderId int NOT NULL)",
            "valdetia_refattach (RefAttachNum bigint NOT NULL, DomainNum bigint NOT NULL, VALDETIAId int NOT NULL, PracticeId int NOT NULL, SpecialistId int NOT NULL)",
            "valdetia_pref (PrefName varchar(64) PRIMARY KEY, ValueString text)"
        };

        /// <summary>
        /// Creates the sync tables that are missing and records the install date on the first run.
        /// </summary>
        public static void EnsureUpToDate()
        {
            foreach (string table in Tables)
                Db.NonQ("CREATE TABLE IF NOT EXISTS " + table);
            Db.NonQ("INSERT IGNORE INTO valdetia_pref (PrefName, ValueString) VALUES ('InstallDate', @p0)", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    public static class Prefs
    {
        public static DateTime InstallDate =>
            DateTime.Parse(Db.Query(r => Db.Text(r, 0), "SELECT ValueString FROM valdetia_pref WHERE PrefName = 'InstallDate'").Single());
    }
}
