using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Brivino.Pos.Core.Settings;
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Pelnero.Common.Services.Url;
using Pelnero.DataAccess.Faircom;
using Pelnero.DataAccess.File;
using ProductRegistrationStandIn;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.Common.Services.Tests
{
    /// <summary>
    /// Registration runs against the loopback registration stand-in, with the serial number from the
    /// practice row (-PR-) of the stand-in database (db/setup.sh) and the service's address from the
    /// web end point settings file, as the DorroRix host joins them.
    /// </summary>
    public class CommonServicesTests
    {
        const string Product = "Worldpay - DorroRix";
        const int Port = 47897;

        class Locator : ISettingsLocator
        {
            public string File;
            public string GetGlobalSettingsLocation() => null;
            public string GetGlobalMerchantSettingsLocation() => null;
            public string GetTerminalSettingsLocation() => null;
            public string GetLocalMerchantSettingsLocation() => null;
            public string GetResponseMessagesLocation() => null;
            public string GetPmsSettingsLocation() => null;
            public string GetSettingsLocation() => null;
            public string GetWebEndPointSettingsLocation() => File;
        }

        static int Execute(string sql, params SPParamTuple[] args)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLNonQuery(sql, args);
        }

        static void WithPractice(string serial, Action<ProductRegistrationService> run)
        {
            string file = Path.GetTempFileName();
            Execute("UPDATE admin.rsc SET title = 'Practice', id1 = ? WHERE rscid = '-PR-'", new SPParamTuple("id1", serial));
            try
            {
                var endPoints = new WebEndPointSettingsDao(new Locator { File = file });
                endPoints.Save(new WebEndPointSettings { ProductRegistrationBaseUri = "http://127.0.0.1:" + Port + "/registration" });
                run(new ProductRegistrationService(new PracticeSettingsDao(), endPoints));
            }
            finally
            {
                Execute("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'");
                File.Delete(file);
            }
        }

        [Fact]
        public void ProductIsUnregisteredUntilRegisteredAndOnlyThenActivates()
        {
            using (var standIn = new RegistrationStandIn(Port))
            {
                WithPractice("SN-240-1", service =>
                {
                    Assert.False(service.IsProductRegistered(Product));
                    Assert.False(service.ActivateProduct(Product));
                    Assert.False(standIn.IsActivated("SN-240-1", Product));

                    standIn.Register("SN-240-1", Product);
                    Assert.True(service.IsProductRegistered(Product));
                    Assert.True(service.ActivateProduct(Product));
                    Assert.True(standIn.IsActivated("SN-240-1", Product));
                });
            }
        }

        [Fact]
        public void RegistrationCheckWithoutSerialNumberIsRefused()
        {
            using (new RegistrationStandIn(Port))
            {
                WithPractice("", service =>
                {
                    var e = Assert.Throws<RegisterProductException>(() => service.IsProductRegistered(Product));
                    Assert.Equal("Unable to verify " + Product + " registration.", e.Message);
                });
            }
        }

        [Fact]
        public void UrlsComeFromTheTableAndTheOverrideFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "urls-override.json");
            try
            {
                File.WriteAllText(file, "{\"worldpay_site\": \"http://127.0.0.1:9/merchant\"}");
                var urls = new UrlService();
                Assert.Equal("http://127.0.0.1:47815/", urls.Get("worldpay_transaction"));
                Assert.Equal("http://127.0.0.1:9/merchant", urls.Get("worldpay_site"));
                Assert.Equal(string.Empty, urls.Get("no_such_service"));

                File.WriteAllText(file, "{ not json");
                Assert.Equal("http://127.0.0.1:47815/", new UrlService().Get("worldpay_site"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        static string Part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        [Fact]
        public void JwtClaimsAreDecoded()
        {
            string jwt = Part("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." +
                         Part("{\"sub\":\"practice-7\",\"scope\":[\"rtp.send\",\"rtp.settings\"]}") + ".c2ln";
            var service = new JsonWebTokenService();

            Assert.Equal(new List<string> { "rtp.send", "rtp.settings" }, service.GetDecodedJwtData(jwt, "scope"));
            Assert.Contains("practice-7", service.GetDecodedJwtData(jwt));
            Assert.ThrowsAny<ArgumentException>(() => service.GetDecodedJwtData("not-a-token", "scope"));
        }

        [Fact]
        public void InsurancePayFeatureIsSwitchedInTheOptions()
        {
            var feature = new InsurancePayDataId { PayFeatureName = new Pelnero.Common.DataAccess.InsurancePayFeatureDao().PayFeatureName };
            var service = new PayFeatureService();
            try
            {
                service.SetPayFeatureAvailableTo(feature, true);
                Assert.True(service.IsPayFeatureAvailable(feature));
                service.SetPayFeatureAvailableTo(feature, false);
                Assert.False(service.IsPayFeatureAvailable(feature));

                service.SetPayFeatureAvailableTo(feature, true);
                Assert.False(service.IsPayFeatureAvailable(new ProductRegistrationDataId(false)));
            }
            finally
            {
                service.SetPayFeatureAvailableTo(feature, false);
            }
        }
    }
}
