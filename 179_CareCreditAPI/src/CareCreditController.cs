using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;

namespace CareCreditAPI
{
    /// <summary>
    /// Holds the state of one financing session. Calls are expected in this order: SecurityCheck,
    /// then the constructor, ResetOAuthToken, Authenticate, PrefillService, GetCareCreditUri, and
    /// finally the pullback when the page closes. Later steps read fields that earlier steps fill.
    /// </summary>
    public class CareCreditController
    {
        /// <summary>
        /// Both this and _authInfo are set to the same AuthenticationInfo passed to the
        /// constructor.
        /// </summary>
        private AuthenticationInfo _oAuthInfo;
        private OAuthResponse _oAuthResponse;
        private OAuthErrorResponse _oAuthErrorResponse;

        private AuthenticationInfo _authInfo;
        private AuthenticationResponse _authResponse;
        private PrefillData _prefillData;
        private PrefillResponse _prefillResponse;
        private PrefillErrorResponse _prefillErrorResponse;
        private PullbackRequestBody _pullBackRequestBody;
        private PullbackResponse _pullBackResponse;

        /// <summary>
        /// The flag is static, so one successful SecurityCheck counts for every instance created
        /// afterwards in the process. Nothing shown here sets it back to false.
        /// </summary>
        private static bool _secure = false;

        public bool InTestMode { get; set; }
        public bool SecurityIsValid { get; set; }

        public CareCreditController(AuthenticationInfo authInfo)
        {
            // If SecurityCheck has not succeeded, the object is left empty: SecurityIsValid and
            // InTestMode stay false and the auth info fields stay null. Callers should check
            // SecurityIsValid before using the object.
            if (!_secure)
                return;

            SecurityIsValid = true;
            _oAuthInfo = authInfo;
            _authInfo = authInfo;
            InTestMode = authInfo.InTestMode;
        }
        
        /// <summary>
        /// Must be called before the constructor, or every instance comes out uninitialised.
        /// </summary>
        public static bool SecurityCheck()
        {
            if (SecurityAuth.IsTrusted())
            {
                _secure = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends an authenticated request to CareCredit to generate an OAuth token. 
        /// </summary>
        /// <returns></returns>
        private OAuthResponse RequestOAuthToken()
        {
            try
            {
                var requestBuilder = RequestBuilder.GetTokenGenerationRequest(InTestMode);
                requestBuilder.SetRequestBody(_oAuthInfo);
                _oAuthResponse = requestBuilder.GetResponse<OAuthResponse>();
            }
            catch (WebException webEx)
            {
                Console.WriteLine("WebException getting OAuth " + webEx.Message);
                DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(OAuthErrorResponse));
                if (webEx.Response != null)
                {
                    _oAuthErrorResponse = (OAuthErrorResponse)jsonSerializer.ReadObject(webEx.Response.GetResponseStream());
                    Console.WriteLine("   Code: " + _oAuthErrorResponse.ErrorCode);
                    Console.WriteLine("   Description: " + _oAuthErrorResponse.ErrorDesc);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception getting OAuth from CareCredit" + ex.Message);
            }

            return _oAuthResponse;
        }

        /// <summary>
        /// Sets the OAuth token to the passed in value determined by the client application.
        /// Will request a new OAuth token from CareCredit, if the passed in token is invalid.
        /// </summary>
        /// <param name="oAuthResponse"></param>
        /// <returns></returns>
        public bool ResetOAuthToken(ref OAuthResponse oAuthResponse)        
        {
            // A new token is requested only when none is supplied or ExpiresIn is negative. An
            // ExpiresIn of zero keeps the supplied token. The true return value tells the caller
            // that the ref argument now holds a freshly requested token.
            if (oAuthResponse == null || oAuthResponse.ExpiresIn < 0)
            {
                // If the request fails, RequestOAuthToken returns whatever _oAuthResponse held
                // before, which may be null.
                _oAuthResponse = RequestOAuthToken();
                oAuthResponse = _oAuthResponse;
                return true;
            }

            _oAuthResponse = oAuthResponse;
            return false;
        }

        private bool WasRequestSuccessful()
        {
            // The service can answer at the HTTP level and still report failure in the body.
            // Copying the code and description into an error object lets the finally block report
            // that case too.
            if (_prefillResponse.ResponseCode != 200)
            {
                _prefillErrorResponse = new PrefillErrorResponse();
                _prefillErrorResponse.ResponseCode = _prefillResponse.ResponseCode;
                _prefillErrorResponse.ResponseDesc = _prefillResponse.ResponseDesc;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the Pre Fill request to CareCredit. An OAuth token must be set before you send the Pre Fill request.
        /// Shows an error message if the request fails.
        /// </summary>
        /// <param name="prefillData"></param>
        /// <returns></returns>
        public bool PrefillService(PrefillData prefillData)
        {
            AuthorizedWebRequest requestBuilder = null;
            _prefillData = prefillData;
            try
            {
                // The error is cleared first so the finally block only reports a failure from this
                // call.
                _prefillErrorResponse = null;
                requestBuilder = RequestBuilder.GetPrefillRequest(InTestMode);
                // Uses the token stored by ResetOAuthToken, so that must run before this.
                requestBuilder.SetAutorizationHeader(_oAuthResponse);
                requestBuilder.SetRequestBody(prefillData);
                _prefillResponse = requestBuilder.GetResponse<PrefillResponse>();

                return WasRequestSuccessful();
            }
            catch (WebException webEx)
            {
                Console.WriteLine("Error meesage: " + webEx.Message);
                DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(PrefillErrorResponse));
                _prefillErrorResponse = webEx.Response != null
                    ? (PrefillErrorResponse)jsonSerializer.ReadObject(webEx.Response.GetResponseStream())
                    : new PrefillErrorResponse { ResponseDesc = webEx.Message };
                Console.WriteLine("Type: " + _prefillErrorResponse.Type + " code: " + _prefillErrorResponse.ResponseCode.ToString());
                Console.WriteLine(_prefillErrorResponse.ResponseDesc);
                Console.WriteLine("Parameter: " + _prefillErrorResponse.Parameter);

                return false;
            }
            finally
            {
                // The finally block runs on both the body-level failure and the WebException path.
                // It shows a modal box on the calling thread, which blocks until the user
                // dismisses it.
                if (_prefillErrorResponse != null)
                {
                    // The prefix match ignores case, so both "Invalid input" and "INVALID INPUT"
                    // get the friendly text.
                    var errorMessage = _prefillErrorResponse.ResponseDesc.StartsWith("invalid input", StringComparison.CurrentCultureIgnoreCase)
                        ? "Invalid characters were entered. Only Alpha/Numeric characters are allowed. Please remove all special characters and try again."
                        : "Error processing request: " + _prefillErrorResponse.ResponseDesc + ": " + _prefillErrorResponse.Parameter;

                    System.Windows.Forms.MessageBox.Show(errorMessage, "Pelnero Dental Systems", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Sends an authenticated request to CareCredit.
        /// </summary>
        public void Authenticate()
        {
            var requestBuilder = RequestBuilder.GetAuthorizationRequest(InTestMode);
            requestBuilder.SetRequestBody(_authInfo);
            _authResponse = requestBuilder.GetResponse<AuthenticationResponse>();
        }
        /// <summary>
        /// Gets the CareCredit Uri for the iFrame after After the Reference ID has been obtained.
        /// </summary>
        /// <returns></returns>
        public Uri GetCareCreditUri()
        {
            // Needs Authenticate and a successful PrefillService first, because both the web token
            // and the reference ID come from their responses.
            if (String.IsNullOrEmpty(_authResponse.WebToken) || String.IsNullOrEmpty(_prefillResponse.ReferenceId))
            {
                Console.WriteLine("Missing web token or reference ID");
                throw new ArgumentException("Missing web token or reference ID");
            }

            Uri uri = new Uri("https://" + _authResponse.Domain + _authResponse.Path + "/home?code=" + _authResponse.WebToken + "&rfID=" + _prefillResponse.ReferenceId);
            // The logged address leaves out the code parameter, so the web token is not written to
            // the console.
            Console.WriteLine("https://" + _authResponse.Domain + _authResponse.Path + "/home?rfID=" + _prefillResponse.ReferenceId);
            return uri;
        }

        /// <summary>
        /// Meant to be attached to FormClosed of the window that hosts the financing page. It
        /// stores the pullback so GetCareCreditResponse and PurchaseAmt can read it later.
        /// </summary>
        public void CareCreditClosureHandler(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            _pullBackResponse = GetPullback(_prefillResponse.ReferenceId);
        }
        /// <summary>
        /// Obtains the results of the CareCredit Financing.
        /// </summary>
        /// <param name="referenceId"></param>
        /// <returns></returns>
        public PullbackResponse GetPullback(string referenceId)
        {
            // The request body is created once and reused; only ReferenceId changes between calls.
            if (_pullBackRequestBody == null)
            {
                _pullBackRequestBody = new PullbackRequestBody();
            }

            _pullBackRequestBody.ReferenceId = referenceId;

            var requestBuilder = RequestBuilder.GetPullBackRequest(InTestMode);
            // Sends the stored OAuth token, so the same token must still be valid when the page
            // closes.
            requestBuilder.SetAutorizationHeader(_oAuthResponse);
            requestBuilder.SetRequestBody(_pullBackRequestBody);

            return requestBuilder.GetResponse<PullbackResponse>();
        }

        /// <summary>
        /// Returns the response detailing the results of the CareCredit Financing
        /// </summary>
        /// <returns></returns>
        public PullbackResponse GetCareCreditResponse()
        {
            // Returns null until CareCreditClosureHandler has run.
            return _pullBackResponse;
        }

        /// <summary>
        /// Returns the OAuth request, response and error to be logged by the calling system.
        /// </summary>
        /// <returns></returns> 
        public string GetOAuthLogString()
        {
            StringBuilder sb = new StringBuilder();

            if (_oAuthInfo != null)
            {
                sb.Append("OAuth Request: " + _oAuthInfo.ToString() + Environment.NewLine);
            }

            if (_oAuthResponse != null)
            {
                sb.Append("OAuth Response: " + _oAuthResponse.ToString() + Environment.NewLine);
            }

            if (_oAuthErrorResponse != null)
            {
                sb.Append("OAuth Error: " + _oAuthErrorResponse.ToString() + Environment.NewLine);
            }

            return sb.ToString();
        }
        public string GetAuthenticationLogString()
        {
            StringBuilder sb = new StringBuilder();

            // Falls back to placeholder text when no prefill response exists, so the log can still
            // be built before a prefill.
            sb.Append("ReferenceId: " + (_prefillResponse != null ? _prefillResponse.ReferenceId : "PrefillData not available to obtain ReferenceId"));      
            if (_authInfo != null)
            {
                sb.Append("Authentication Request: " + _authInfo.ToString() + Environment.NewLine);
            }

            if (_authResponse != null)
            {
                sb.Append("Authentication Response: " + _authResponse.ToString() + Environment.NewLine);
            }
            return sb.ToString();
        }
        public string GetPrefillLogString()
        {
            StringBuilder sb = new StringBuilder();

            if (_prefillData != null)
            {
                sb.Append("Prefill Request: " + _prefillData.ToString() + Environment.NewLine);
            }

            if (_prefillResponse != null)
            {
                sb.Append("Prefill Response: " + _prefillResponse.ToString() + Environment.NewLine);
            }

            if (_prefillErrorResponse != null)
            {
                sb.Append("Prefill Error: " + _prefillErrorResponse.ToString() + Environment.NewLine);
            }

            return sb.ToString();
        }

        public string GetPullbackLogString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("ReferenceId: " + (_prefillResponse != null ? _prefillResponse.ReferenceId : "PrefillData not available to obtain ReferenceId"));     
            if (_pullBackRequestBody != null)
            {
                sb.Append("Pullback Request: " + _pullBackRequestBody.ToString() + Environment.NewLine);
            }

            if (_pullBackResponse != null)
            {
                sb.Append("Pullback Response: " + _pullBackResponse.ToString() + Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the approved purchase amount from the CareCredit Pullback call.
        /// </summary>
        public double PurchaseAmt
        {
            get
            {
                // The last transaction with a positive amount wins, not the sum. For example,
                // amounts 0, 250.00 and 100.00 give 100.00. The result is 0.0 when there is no
                // pullback, no details, or no positive amount.
                double purchaseAmount = 0.0;
                if (_pullBackResponse != null && _pullBackResponse.TransactionDetails != null)
                {
                    foreach (TransactionDetails trandet in _pullBackResponse.TransactionDetails)
                    {
                        if (trandet.PurchaseAmt > 0)
                        {
                            purchaseAmount = trandet.PurchaseAmt;
                        }
                    }
                }
                return purchaseAmount;
            }        
        }
    }

    static class SecurityAuth
    {
        /// <summary>
        /// Checks to see if the signing certificate matched the client certificate pinned in the assembly.
        /// </summary>
        /// <returns></returns>
        public static bool IsTrusted()
        {
            // Looks for the library by a fixed file name in the folder of the executing assembly.
            // Renaming or moving the file makes the check fail.
            string careCreditAssemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CareCreditAPI.dll");
            X509Certificate2 careCreditCertificate = TryGetCertificateFromFile(careCreditAssemblyPath);


            // This is the host executable of the process, not whichever assembly called in.
            string entryAssemblyPath = Process.GetCurrentProcess().MainModule.FileName;
            X509Certificate2 entryCertificate = TryGetCertificateFromFile(entryAssemblyPath);

            // Trust requires the host executable and the library to carry the same signing
            // certificate. If either file is unsigned or unreadable, its certificate is null and
            // the result is false.
            if (entryCertificate != null && careCreditCertificate != null && entryCertificate.Equals(careCreditCertificate))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the signing certificate from the file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static X509Certificate2 TryGetCertificateFromFile(string filePath)
        {
            X509Certificate2 x509Certificate2 = null;
            try
            {
                // CreateFromSignedFile throws when the file has no embedded signature. The catch
                // turns that into a null result.
                x509Certificate2 = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
                // A file changed after it was signed (TRUST_E_BAD_DIGEST) has no certificate to trust.
                if (CertValidator.BrivinoCertAuthenticator.WinVerifyTrust(filePath) == 0x80096010) return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine("TryGetCertificateFromFile - Exception getting X.509 Certificate for CareCredit: " + ex.Message);
                //Doesn't matter why we didn't get cert
                return x509Certificate2;
            }

            return x509Certificate2;
        }
    }

    public static class Constants
    {
        public const string VERSION = "v1.0";
        public const string TOKEN_GEN = "tokengen";
        public const string LOGIN_URL = "login";
        public const string TMSPB = "tmspb";
        public const string PREFILL_URL = "prefill";
        public const string PULLBACK_URL = "getTran";
    }

    /// <summary>
    /// LandingPage property is of type LandingPage.
    /// </summary>
    public enum LandingPage
    {
        /// <summary>
        /// Shows the CareCredit home page and the page shows up-selling of preferred plans.
        /// </summary>
        Home=0,
        /// <summary>
        /// Shows the Care Credit home page and the page stays on lookup.
        /// </summary>
        Lookup = 1,
        /// <summary>
        /// Shows the CareCredit home page and the page stays on the Purchase tab.
        /// </summary>
        Purchase = 2,
        /// <summary>
        /// Shows the Care Credit home page and the page stays on the Refund tab.
        /// </summary>
        Refund = 3,
        /// <summary>
        /// Directly opens the new account screen.
        /// </summary>
        Apply = 4,
        // The names the CareCredit library (007) uses for the same pages.
        CareCreditSite = Home,
        Transaction = Purchase,
        Return = Refund,
        Enrollment = Apply,
    }
}
