/*
 * Registers and updates practice sites with the Allscripts registration service. Both methods send
 * the site as XML and parse the message elements of the reply. A call counts as failed only when a
 * message carries a failure code; on success they stamp a UTC upload time on the same Site object
 * passed in. Any exception, from serialization through reading the reply, is logged and reported
 * through LocalException instead of being thrown.
 */
using System;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class SiteDAL
    {
        /// <summary>
        /// On success, the license ID the service assigned is read by building a Site from the
        /// reply XML and copied onto the caller's site, which becomes response.Site.
        /// </summary>
        public SiteRegistrationResponse AddSite(Site site, ProductType productType, OperatingMode opMode)
        {
            SiteRegistrationResponse response = new SiteRegistrationResponse();
            
            try
            {
                string siteXML = site.ToXml();
                
                using (AllscriptsRegistrationService.eRxNowRegSrvSoapClient regProxy = WebServiceUtility.GetRegistrationProxy(opMode))
                {
                    AllscriptsRegistrationService.AuthHeader alsHeader = WebServiceUtility.GetAllscriptsRegHeader(productType, opMode);
                    string result = regProxy.AddSite(alsHeader, siteXML);
                    // The proxy is closed as soon as the reply string is in hand; all later steps
                    // work only on that string.
                    regProxy.Close();
                    
                    TraceLog.LogInformation(result);
                    response.ResponseMessages = ResponseMessageProcessor.GetMessages(result);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "SiteDAL.AddSite");

                    if (ResponseMessageProcessor.MessagesContainFailure(response.ResponseMessages))
                    {
                        response.Success = false;
                    }
                    else
                    {
                        Site alsSite = new Site(result);
                        response.Site = site;
                        response.Site.LicenseId = alsSite.LicenseId;
                        response.Site.LastUpload = DateTime.UtcNow;
                        response.Success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Both flags are set here, so a failure after the reply was parsed still reports
                // Success false, while ResponseMessages keeps whatever had already been assigned.
                TraceLog.LogError("SiteDAL.AddSite", ex);
                response.LocalException = true;
                response.Success = false;
            }
            
            return response;
        }
       
        public SiteRegistrationResponse UpdateSite(Site site, ProductType productType, OperatingMode opMode)
        {
            SiteRegistrationResponse response = new SiteRegistrationResponse();
            
            try
            {
                string siteXML = site.ToXml();

                using (AllscriptsRegistrationService.eRxNowRegSrvSoapClient regProxy = WebServiceUtility.GetRegistrationProxy(opMode))
                {
                    AllscriptsRegistrationService.AuthHeader alsHeader = WebServiceUtility.GetAllscriptsRegHeader(productType, opMode);
                    // The reply is handled as in AddSite, but no license ID is read from it; the
                    // site keeps its own.
                    string result = regProxy.UpdSite(alsHeader, siteXML);
                    regProxy.Close();
                    
                    TraceLog.LogInformation(result);
                    response.ResponseMessages = ResponseMessageProcessor.GetMessages(result);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "SiteDAL.UpdateSite");

                    if (ResponseMessageProcessor.MessagesContainFailure(response.ResponseMessages))
                    {
                        response.Success = false;
                    }
                    else
                    {
                        response.Site = site;
                        response.Site.LastUpload = DateTime.UtcNow;
                        response.Success = true;
                    }
                }
            }
            
            catch (Exception ex)
            {
                TraceLog.LogError("SiteDAL.UpdateSite", ex);
                response.Success = false;
                response.LocalException = true;
            }
            
            return response;
        }
    }
}
