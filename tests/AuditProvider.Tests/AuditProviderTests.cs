using System.ComponentModel.Composition.Hosting;
using System.Linq;
using AuditProvider.Base;
using AuditProvider.Service;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace AuditProvider.Tests
{
    public class AuditProviderTests
    {
        [Fact]
        public void EntryRendersHeaderElementsAndSortedChildren()
        {
            var root = new AuditRootElementBase(EAuditType.AuditTypePatientChange) { Header = new SimpleAuditElement("Provider {0}; ", "DDS1") };
            root.AddElement("moved to {0}; ", "DDS2");
            var patients = new AuditSortedComplexElement { Header = new SimpleAuditElement("Patients: "), Footer = new SimpleAuditElement(".") };
            patients.AddElement("zed ");
            patients.AddElement("{0} ", "Adams");
            root.AddElement(patients);
            Assert.Equal("Provider DDS1; moved to DDS2; Patients: Adams zed .", root.Root.ToString());
            Assert.Throws<System.FormatException>(() => new SimpleAuditElement("{0} {1}", "one").ToString());
        }

        /// <summary>
        /// Through the MEF export, into admin.proclog3 of the stand-in database (db/setup.sh must have run).
        /// </summary>
        [Fact]
        public void ExportedServiceWritesTheEncryptedRecord()
        {
            var service = new CompositionContainer(new AssemblyCatalog(typeof(AuditLogService).Assembly)).GetExportedValue<IAuditLogService>("AuditLogService");
            var entry = new AuditRootElementBase(EAuditType.AuditTypePatientChange);
            string text = "audit test " + System.Guid.NewGuid().ToString("N");
            entry.AddElement(text);
            Assert.True(service.WriteAuditLogEntry(entry));
            Assert.True(service.WriteAuditLogEntry(new AuditRootElementBase(EAuditType.AuditTypePatientChange)));

            using (Connection con = Manager.GetNewConnection())
            {
                var data = System.Text.Encoding.UTF8.GetBytes(text);
                Assert.Equal(1L, System.Convert.ToInt64(con.ExecuteSQLScalarQuery("SELECT count(*) FROM admin.proclog3 WHERE audittype = 6 AND data = ?", new[] { new SPParamTuple("@d", data) })));
                con.ExecuteSQLNonQuery("DELETE FROM admin.proclog3 WHERE data = ? OR data = ?", new[] { new SPParamTuple("@d", data), new SPParamTuple("@z", new byte[1]) });
            }
        }
    }
}
