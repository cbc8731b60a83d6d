using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Rallato.InstallHelper.Classes.DataObjects;
using Rallato.Updater;
using TallaZa.Tests;
using Xunit;

namespace UpdateManager.Shell.Tests
{
    /// <summary>
    /// The Update Manager's network machines (192's NetworkViewModel.GetWorkstationsList, a WPF view model followed
    /// through the code): the rows that each workstation's requirements check leaves (admin.options section
    /// SysReqWkstnData, the machine's SystemProperties as XML), read through 016's DbAccessHelper from just behind
    /// FddUtilsHelper's signature check (FddBehindSignatureCheck). A machine not seen for 40 days is left out.
    /// </summary>
    public class NetworkMachinesTests
    {
        private const string Insert = "INSERT INTO admin.options (optionsection, optionkey, optionvalue, automodifiedtimestamp) VALUES ('SysReqWkstnData', ?, ?, ?)";
        private const string Clean = "DELETE FROM admin.options WHERE optionsection = 'SysReqWkstnData' AND optionkey IN ('FDD-WS1', 'FDD-WS2')";

        private static string Xml(string computer)
        {
            var machine = new SystemProperties { ComputerName = computer, InstalledVersion = "21.2", ProcessorInfo = new ProcessorInfo { Name = "Core i5" } };
            var names = new XmlSerializerNamespaces();
            names.Add("", "");
            using (var text = new StringWriter())
            {
                new XmlSerializer(typeof(SystemProperties)).Serialize(text, machine, names);
                return text.ToString();
            }
        }

        [Fact]
        public void MachinesSeenInTheLastThirtyDaysAreListedWithTheirTimes()
        {
            var now = DateTime.Now;
            var seen = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second).AddDays(-2);
            using (var fdd = new FddBehindSignatureCheck())
            {
                FddBehindSignatureCheck.Sql(Clean);
                FddBehindSignatureCheck.Sql(Insert, "FDD-WS1", Xml("fdd-ws1"), seen);
                FddBehindSignatureCheck.Sql(Insert, "FDD-WS2", Xml("fdd-ws2"), seen.AddDays(-38));
                try
                {
                    Assert.True(new DbAccessHelper(fdd.DatabaseAccess()).ReadSysReqInfoFromOptionsTable(out var machines));

                    var ws1 = Assert.Single(machines, m => m.Value.Contains("FDD-WS1"));
                    Assert.Equal(seen, ws1.Key);
                    var read = (SystemProperties)new XmlSerializer(typeof(SystemProperties)).Deserialize(new StringReader(ws1.Value));
                    Assert.Equal(new[] { "FDD-WS1", "21.2", "Core i5" }, new[] { read.ComputerName, read.InstalledVersion, read.ProcessorInfo.Name });
                    Assert.DoesNotContain(machines, m => m.Value.Contains("FDD-WS2"));
                }
                finally
                {
                    FddBehindSignatureCheck.Sql(Clean);
                }
            }
        }
    }
}
