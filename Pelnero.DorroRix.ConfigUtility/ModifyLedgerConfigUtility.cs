using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Pelnero.DorroRix.ConfigUtility
{
    /// <summary>
    /// Makes Ledger run on the .NET 4 runtime that the DorroRix assemblies are built for: the config's
    /// startup section gets supportedRuntime v4.0 (4.8) and the legacy activation policy for Ledger's older
    /// mixed-mode components. A config that already names v4.0 is left as it is; a missing one is not made.
    /// </summary>
    public class ModifyLedgerConfigUtility
    {
        private const string RuntimeVersion = "v4.0";
        private const string RuntimeSku = ".NETFramework,Version=v4.8";
        private readonly ILedgerConfigDao ledgerConfigDao;

        public ModifyLedgerConfigUtility(ILedgerConfigDao ledgerConfigDao)
        {
            this.ledgerConfigDao = ledgerConfigDao;
        }

        public void Execute()
        {
            if (!ledgerConfigDao.ConfigFileExists())
            {
                return;
            }

            // The DAO hands out one stream for both; it is closed here once the config is read, or written back.
            using (Stream reading = ledgerConfigDao.ConfigFileStreamForReading())
            {
                XDocument config = reading.Length == 0 ? new XDocument(new XElement("configuration")) : XDocument.Load(reading);

                XElement startup = config.Root.Element("startup");
                if (startup == null)
                {
                    startup = new XElement("startup");
                    config.Root.AddFirst(startup);
                }
                if (startup.Elements("supportedRuntime").Any(r => (string)r.Attribute("version") == RuntimeVersion))
                {
                    return;
                }

                startup.SetAttributeValue("useLegacyV2RuntimeActivationPolicy", "true");
                startup.AddFirst(new XElement("supportedRuntime", new XAttribute("version", RuntimeVersion), new XAttribute("sku", RuntimeSku)));

                Stream writing = ledgerConfigDao.ConfigFileStreamForWriting();
                writing.Position = 0;
                config.Save(writing);
            }
        }
    }
}
