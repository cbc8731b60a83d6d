using System.IO;
using Brivino.Pos.Core.Settings;
using Pelnero.Common.Entities;
using Xunit;

namespace Pelnero.DataAccess.File.Tests
{
    public class WebEndPointSettingsDaoTests
    {
        /// <summary>The host's locator (120's BaseSettingsLocator); only the endpoint settings file is asked for.</summary>
        class Locator : ISettingsLocator
        {
            public string Path;
            public string GetGlobalSettingsLocation() => null;
            public string GetGlobalMerchantSettingsLocation() => null;
            public string GetTerminalSettingsLocation() => null;
            public string GetLocalMerchantSettingsLocation() => null;
            public string GetResponseMessagesLocation() => null;
            public string GetPmsSettingsLocation() => null;
            public string GetSettingsLocation() => null;
            public string GetWebEndPointSettingsLocation() => Path;
        }

        [Fact]
        public void SettingsAreSavedIntoANewFolderAndLoadedBack()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WebEndPointSettingsDaoTests", System.Guid.NewGuid().ToString("N"));
            try
            {
                var dao = new WebEndPointSettingsDao(new Locator { Path = System.IO.Path.Combine(folder, "sub", "WebEndPoints.xml") });
                dao.Save(new WebEndPointSettings { ProductRegistrationBaseUri = "http://127.0.0.1:8799/registration" });
                Assert.Equal("http://127.0.0.1:8799/registration", dao.Load().ProductRegistrationBaseUri);

                var missing = new WebEndPointSettingsDao(new Locator { Path = System.IO.Path.Combine(folder, "missing.xml") });
                Assert.Throws<FileNotFoundException>(() => missing.Load());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RootElementOverrideIsUsedWhenReading()
        {
            string file = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllText(file, "<Endpoints><ProductRegistrationBaseUri>http://127.0.0.1/r</ProductRegistrationBaseUri></Endpoints>");
                Assert.Equal("http://127.0.0.1/r", new XmlDao<WebEndPointSettings>(file, "Endpoints").Load().ProductRegistrationBaseUri);
                Assert.Throws<System.InvalidOperationException>(() => new XmlDao<WebEndPointSettings>(file).Load());
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void RootElementOverrideIsUsedWhenSaving()
        {
            string file = System.IO.Path.GetTempFileName();
            try
            {
                var dao = new XmlDao<WebEndPointSettings>(file, "Endpoints");
                dao.Save(new WebEndPointSettings { ProductRegistrationBaseUri = "http://127.0.0.1/s" });
                Assert.Equal("http://127.0.0.1/s", dao.Load().ProductRegistrationBaseUri);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
