/*
 * Sends user registrations and updates to the ePrescribe registration web service and turns its
 * XML replies into UserRegistrationResponse objects. AddUser and UpdateUser follow the same path:
 * serialize the user to XML, open a registration proxy for the operating mode, and send the XML
 * with a header built from the product type and mode. They then close the proxy, log the reply and
 * parse its messages. A reply whose messages report failure yields Success false, while any thrown
 * exception is logged and yields Success false with LocalException true, so callers can tell local
 * errors from rejections reported by the service. UserNameExists uses a nullable result to make
 * the same distinction.
 */
using System;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService;
using BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService;
using BRIVINO.ePrescribe.Data.Common;
using User = BRIVINO.ePrescribe.Data.Common.User;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    /// <summary>
    /// Sends and receives user information through webservices from ePrescribe
    /// </summary>
    public class UserDAL
    {
        /// <summary>
        /// Registers a new user on ePrescribe. Performs various logging
        /// </summary>
        /// <param name="user">The user to register</param>
        /// <param name="productType">The product type that is registering</param>
        /// <param name="opMode">The operating mode to register in</param>
        /// <returns>The registration response holding the registered user on success</returns>
        public UserRegistrationResponse AddUser(User user, ProductType productType, OperatingMode opMode)
        {
            // Created before the try so the catch block can return the same object with its flags
            // set.
            var response = new UserRegistrationResponse();

            try
            {
                var inputXml = user.GetWebServiceXml("");

                using (var proxy = WebServiceUtility.GetRegistrationProxy(opMode))
                {
                    var header = WebServiceUtility.GetAllscriptsRegHeader(productType, opMode);
                    var outputXml = proxy.AddUser(header, inputXml);
                    // Closed explicitly once the reply is in hand; the using block still disposes
                    // the proxy if any step inside it throws.
                    proxy.Close();

                    TraceLog.LogInformation(outputXml);

                    response.ResponseMessages = ResponseMessageProcessor.GetMessages(outputXml);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "UserDAL.AddUser");

                    // A failure reported in the messages returns early with ResponseMessages
                    // filled but no User assigned and LocalException left unset.
                    if (ResponseMessageProcessor.MessagesContainFailure(response.ResponseMessages))
                    {
                        response.Success = false;
                        return response;
                    }

                    // The reply XML is parsed into a User only to read the values the service
                    // assigned: the user GUID, user name and license id.
                    var responseUser = new User(outputXml);

                    // The three service-assigned values are copied onto the user that was sent,
                    // and LastUpload is stamped with the current UTC time to record the successful
                    // upload.
                    response.User = user;
                    response.User.eRxUserGuid = responseUser.eRxUserGuid;
                    response.User.eRxUserName = responseUser.eRxUserName;
                    response.User.LicenseId = responseUser.LicenseId;
                    response.User.LastUpload = DateTime.UtcNow;

                    response.Success = true;
                }

                return response;
            }
            catch (Exception exception)
            {
                TraceLog.LogError("Error adding user to ePrescribe", exception);
                // LocalException marks a failure raised during this call, as opposed to one
                // reported in the service's messages.
                response.LocalException = true;
                response.Success = false;
                return response;
            }
        }

        /// <summary>
        /// Updates a user on ePrescribe. Performs various logging
        /// </summary>
        /// <param name="user">The user to update</param>
        /// <param name="productType">The product type that is updating</param>
        /// <param name="opMode">The operating mode to update in</param>
        /// <returns>The update response; Success is true for success, false for failure</returns>
        public UserRegistrationResponse UpdateUser(User user, ProductType productType, OperatingMode opMode)
        {
            var response = new UserRegistrationResponse();

            try
            {
                var inputXml = user.GetWebServiceXml("");
                // Unlike AddUser, the request XML is logged before it is sent.
                TraceLog.LogInformation("UpdateUserXml: " + inputXml);

                using (var proxy = WebServiceUtility.GetRegistrationProxy(opMode))
                {
                    var header = WebServiceUtility.GetAllscriptsRegHeader(productType, opMode);

                    var outputXml = proxy.UpdUser(header, inputXml);
                    proxy.Close();

                    TraceLog.LogInformation("UserDAL: Returned for UsrUpd");
                    TraceLog.LogInformation(outputXml);

                    response.ResponseMessages = ResponseMessageProcessor.GetMessages(outputXml);
                    ResponseMessageProcessor.LogAllMessages(response.ResponseMessages, "UserDAL.UpdateUser");

                    if (ResponseMessageProcessor.MessagesContainFailure(response.ResponseMessages))
                    {
                        response.Success = false;
                        return response;
                    }

                    // The update reply is not parsed for a user; the response carries the sent
                    // user with only LastUpload changed.
                    response.User = user;
                    response.User.LastUpload = DateTime.UtcNow;
                    response.Success = true;
                }

                return response;
            }
            catch (Exception exception)
            {
                TraceLog.LogError("Error updating user", exception);
                response.Success = false;
                response.LocalException = true;
                return response;
            }
        }

        /// <summary>
        /// Verify that a Username exists in the registration webservice
        /// </summary>
        public bool? UserNameExists(string username, OperatingMode opMode)
        {
            try
            {
                using (var proxy = WebServiceUtility.GetRegistrationProxy(opMode))
                {
                    // There are three outcomes: true or false from the service, or null from the
                    // catch block when the call itself failed.
                    bool? returnVal = proxy.UserNameExists(username);
                    proxy.Close();
                    return returnVal;
                }
            }
            catch (Exception exception)
            {
                TraceLog.LogError("Error checking if user name exists", exception);
                return null;
            }
        }

        private User GetUserFromResponse(Allscripts.AllscriptsPartnerService.User tempUser)
        {
            var user = new User();
            // Only the GUID and provider type are carried over; the license id is logged but not
            // copied.
            user.eRxUserGuid = new Guid(tempUser.UserGUID);
            user.ProviderType = GetProviderType(tempUser.UserProvider);

            TraceLog.LogInformation("UserDAL.GetUserFromResponse: UserLicenseId = " + tempUser.UserLicenseID);
            return user;
        }

        private ProviderType GetProviderType(UserCategory userCategory)
        {
            // Maps by position: a category whose underlying value is 1 gives Doctor and 4 gives
            // Pharmacist, while a value outside 0 to 6 throws IndexOutOfRangeException.
            ProviderType[] types =  new []{ProviderType.Other, ProviderType.Doctor, ProviderType.MedicalAssistant, ProviderType.RegistedNurse,
            ProviderType.Pharmacist, ProviderType.NursePractitioner, ProviderType.PhysicianAssistant};
            return types[(int) userCategory];
        }

        private void LogResponse(Response response)
        {
            // CRITICAL_ERROR is written at Error level and every other status at Info, with the
            // same four lines in each case.
            if (response.Status == ResponseStatus.CRITICAL_ERROR)
            {
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Error, "UserDAL.LinkPartnerUser: Response.Status = " + response.Status);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Error, "UserDAL.LinkPartnerUser: Response.Message = " + response.Message);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Error, "UserDAL.LinkPartnerUser: Response.Errors.Messages = " + response.Errors.Messages);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Error, "UserDAL.LinkPartnerUser: Response.Errors.Type = " + response.Errors.Type);
            }
            else
            {
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Info, "UserDAL.LinkPartnerUser: Response.Status = " + response.Status);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Info, "UserDAL.LinkPartnerUser: Response.Message = " + response.Message);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Info, "UserDAL.LinkPartnerUser: Response.Errors.Messages = " + response.Errors.Messages);
                TraceLog.LogAny(System.Diagnostics.TraceLevel.Info, "UserDAL.LinkPartnerUser: Response.Errors.Type = " + response.Errors.Type);
            }
        }
    }
}
