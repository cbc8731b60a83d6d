/*
 * Builds credentials and clients for two SOAP services, a registration service and a partner
 * service, each with its own AuthHeader type. GetAllscriptsHeader and GetAllscriptsRegHeader
 * choose a user name, password and partner ID by product type, choose the password also by
 * operating mode, and copy these into the header of the matching service. GetRegistrationProxy and
 * GetPartnerProxy map the operating mode to a named endpoint configuration and build the generated
 * client from it. Callers pair a proxy with the header for the same service and mode. The class
 * keeps no state, so these calls can be made in any order.
 */
using ePrescribeSvc = BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService;
using ePrescribeRegSvc = BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService;
using System.Configuration;
using System.Text;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    /// <summary>
    /// Holds only static members. Both header methods carry the same credential table, so a change
    /// to one product's values must be made in both methods to keep the two services in step.
    /// </summary>
    internal class WebServiceUtility
    {
        // configuration keys for environment-specific endpoints
        private const string testRegEndpointKey = "eRxNowRegSrvSoapTest";
        /// <summary>
        /// These four strings are endpoint configuration names passed to the client constructor.
        /// Each one must match an endpoint entry in the application's configuration file, or
        /// constructing the client fails at runtime.
        /// </summary>
        private const string liveRegEndpointKey = "eRxNowRegSrvSoapLive";
        private const string testPartnerEndpointKey = "PartnerSvcSoapTest";
        private const string livePartnerEndpointKey = "PartnerSvcSoapLive";

        /// <summary>
        /// Returns a header for the partner service. For a product type the switch does not handle,
        /// the header comes back with PartnerID, UserName and Password all left null.
        /// </summary>
        internal static ePrescribeSvc.AuthHeader GetAllscriptsHeader(ProductType productType, OperatingMode opMode)
        {
            ePrescribeSvc.AuthHeader authHdr = new ePrescribeSvc.AuthHeader();

            // Both arrays start empty, so each branch only has to overwrite the bytes it uses.
            byte[] uid = new byte[0];
            byte[] pwd = new byte[0];

            switch (productType)
            {
                case ProductType.HealthBokCc:
                    uid = Encoding.UTF8.GetBytes("HEALTHBOKCC_USERNAME_PLACEHOLDER");
                    // Only this product checks for Live explicitly. For any other mode, pwd stays
                    // the initial zero-length array and the header gets an empty password. The
                    // other products give their live password for every mode other than Test.
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("HEALTHBOKCC_TEST_PASSWORD_PLACEHOLDER");
                    else if (opMode == OperatingMode.Live)
                        pwd = Encoding.UTF8.GetBytes("HEALTHBOKCC_LIVE_PASSWORD_PLACEHOLDER");
                    // The bytes are decoded with the same UTF-8 encoding that produced them, so
                    // the header receives the literal text unchanged.
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("HEALTHBOKCC_PARTNER_ID_PLACEHOLDER");
                    break;

                case ProductType.Ampere:
                    uid = Encoding.UTF8.GetBytes("AMPERE_USERNAME_PLACEHOLDER");
                    // Any mode other than Test selects the live password here, including a mode
                    // that is neither Test nor Live.
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("AMPERE_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("AMPERE_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("AMPERE_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;

                case ProductType.Enterprise:
                    uid = Encoding.UTF8.GetBytes("ENTERPRISE_USERNAME_PLACEHOLDER");
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("ENTERPRISE_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("ENTERPRISE_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("ENTERPRISE_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;
                case ProductType.Instant:
                    uid = Encoding.UTF8.GetBytes("INSTANT_USERNAME_PLACEHOLDER");
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("INSTANT_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("INSTANT_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("INSTANT_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;

            }

            return authHdr;

        }
        /// <summary>
        /// Makes the same selection as GetAllscriptsHeader but fills the registration service's
        /// AuthHeader. That type is bound to a different XML namespace, so the two header types
        /// cannot be swapped between the two clients.
        /// </summary>
        internal static ePrescribeRegSvc.AuthHeader GetAllscriptsRegHeader(ProductType productType, OperatingMode opMode)
        {
            ePrescribeRegSvc.AuthHeader authHdr = new ePrescribeRegSvc.AuthHeader();

            byte[] uid = new byte[0];
            byte[] pwd = new byte[0];

            switch (productType)
            {
                case ProductType.HealthBokCc:
                    uid = Encoding.UTF8.GetBytes("HEALTHBOKCC_USERNAME_PLACEHOLDER");
                    // As in the partner header, a mode that is neither Test nor Live leaves the
                    // password empty, and only for this product.
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("HEALTHBOKCC_TEST_PASSWORD_PLACEHOLDER");
                    else if (opMode == OperatingMode.Live)
                        pwd = Encoding.UTF8.GetBytes("HEALTHBOKCC_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("HEALTHBOKCC_PARTNER_ID_PLACEHOLDER");
                    break;

                case ProductType.Ampere:
                    uid = Encoding.UTF8.GetBytes("AMPERE_USERNAME_PLACEHOLDER");
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("AMPERE_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("AMPERE_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("AMPERE_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;

                case ProductType.Enterprise:
                    uid = Encoding.UTF8.GetBytes("ENTERPRISE_USERNAME_PLACEHOLDER");
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("ENTERPRISE_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("ENTERPRISE_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("ENTERPRISE_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;
                case ProductType.Instant:
                    uid = Encoding.UTF8.GetBytes("INSTANT_USERNAME_PLACEHOLDER");
                    if (opMode == OperatingMode.Test)
                        pwd = Encoding.UTF8.GetBytes("INSTANT_TEST_PASSWORD_PLACEHOLDER");
                    else
                        pwd = Encoding.UTF8.GetBytes("INSTANT_LIVE_PASSWORD_PLACEHOLDER");
                    authHdr.UserName = Encoding.UTF8.GetString(uid);
                    authHdr.Password = Encoding.UTF8.GetString(pwd);
                    authHdr.PartnerID = ("INSTANT_PARTNER_ID_PLACEHOLDER"); // assigned by Allscripts
                    break;

            }

            return authHdr;
        }

        /// <summary>
        /// Returns a registration client bound to the configured endpoint for the mode. It returns
        /// null when the mode is neither Test nor Live, so callers must check for null before
        /// making a call.
        /// </summary>
        internal static ePrescribeRegSvc.eRxNowRegSrvSoapClient GetRegistrationProxy(OperatingMode opMode)
        {
            ePrescribeRegSvc.eRxNowRegSrvSoapClient sc = null;

            System.Collections.Specialized.NameValueCollection appSettings = ConfigurationManager.AppSettings;

            // The empty string means no mode matched, and it stops construction below.
            string endpoint = "";
            if (opMode == OperatingMode.Test)
            {
                endpoint = testRegEndpointKey;
            }
            else if (opMode == OperatingMode.Live)
            {
                endpoint = liveRegEndpointKey;
            }

            // instantiate service client using appropriate endpoint in configuration file
            if (endpoint != "")
            {
                // The client is created here but not opened or closed, so the caller owns its
                // lifetime. A ClientBase channel opens on the first call.
                sc = new ePrescribeRegSvc.eRxNowRegSrvSoapClient(endpoint);
            }

            return sc;
        }

        /// <summary>
        /// Mirrors GetRegistrationProxy for the partner service and returns null in the same case,
        /// when the mode is neither Test nor Live.
        /// </summary>
        internal static ePrescribeSvc.PartnerSvcSoapClient GetPartnerProxy(OperatingMode opMode)
        {
            ePrescribeSvc.PartnerSvcSoapClient sc = null;

            System.Collections.Specialized.NameValueCollection appSettings = ConfigurationManager.AppSettings;

            string endpoint = "";
            if (opMode == OperatingMode.Test)
            {
                endpoint = testPartnerEndpointKey;
            }
            else if (opMode == OperatingMode.Live)
            {
                endpoint = livePartnerEndpointKey;
            }

            // instantiate service client using appropriate endpoint in configuration file
            if (endpoint != "")
            {
                // Test and Live resolve to separate endpoint entries, so the addresses and
                // bindings for each environment are set in configuration, not in this method.
                sc = new ePrescribeSvc.PartnerSvcSoapClient(endpoint);
            }

            return sc;
        }
    }
}
