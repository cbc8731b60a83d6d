/*
 * Turns Allscripts replies into ResponseMessage lists and inspects them: registration replies
 * arrive as XML text and patient replies as a typed Response. The lists then drive logging, where
 * each code picks the log level, and failure detection for site registration.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService;

namespace BRIVINO.ePrescribe.Data.Allscripts
{
    internal static class ResponseMessageProcessor
    {
        /// <summary>
        /// Collects every element named message anywhere in the document, taking its code and desc
        /// attributes; a missing attribute leaves that property null. Unparseable or null XML is
        /// logged and gives an empty list instead of an exception. With XmlResolver set to null, no
        /// external resources are fetched while loading.
        /// </summary>
        public static List<ResponseMessage> GetMessages(string xmlResult)
        {
            List<ResponseMessage> retval = new List<ResponseMessage>();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlResult);

                foreach (XmlElement element in doc.GetElementsByTagName("message"))
                {
                    ResponseMessage response = new ResponseMessage();

                    foreach (XmlAttribute attribute in element.Attributes)
                    {
                        if (attribute.Name == "code")
                            response.Code = attribute.Value;

                        if (attribute.Name == "desc")
                            response.Description = attribute.Value;
                    }

                    retval.Add(response);
                }

            }
            catch (Exception ex)
            {
                TraceLog.LogError("Could not get messages from resulting XML", ex);
            }

            return retval;
        }

        /// <summary>
        /// Only the codes -1000 and 2015 count as failure; an empty list, such as one from
        /// unparseable XML, reports no failure.
        /// </summary>
        public static bool MessagesContainFailure(List<ResponseMessage> messages)
        {
            bool failure = false;
            foreach (ResponseMessage message in messages)
            {
                switch (message.Code)
                {
                    case "-1000":
                    case "2015":
                        failure = true;
                        break;
                }
            }
            return failure;
        }
        
        /// <summary>
        /// Chooses the log level from the code: NONE is not logged, the critical codes and -1000
        /// are errors, SUCCESS and 0 are information, and every other code, listed or not, is a
        /// warning.
        /// </summary>
        public static void LogAllMessages(List<ResponseMessage> messages, string caller)
        {
            string logs;

            foreach (ResponseMessage resourceMessage in messages)
            {
                logs = string.Format("{0}: Response Message [{1}] {2}", caller, resourceMessage.Code, resourceMessage.Description);

                switch (resourceMessage.Code)
                {
                    case "NONE":
                        break;

                    case "CRITICAL_ERROR":
                    case "CRITICAL":
                    case "-1000":
                        TraceLog.LogError(logs);
                        break;

                    case "SUCCESS":
                    case "0":
                        TraceLog.LogInformation(logs);
                        break;

                    case "WARNING":
                    case "1016":
                    case "1072":
                    case "1059":
                    case "1091":
                    case "1071":
                    case "2011":
                    default:
                        TraceLog.LogWarning(logs);
                        break;
                }
            }
        }

        /// <summary>
        /// Always gives the status entry, coded by the status name such as SUCCESS, and adds a
        /// second entry from the error block when there is one; these names are what LogAllMessages
        /// matches on.
        /// </summary>
        public static List<ResponseMessage> GetPatientResponseMessages(AllscriptsPartnerService.Response response)
        {
            List<ResponseMessage> messages = new List<ResponseMessage>();

            messages.Add(new ResponseMessage(response.Status.ToString(), response.Message));

            if (response.Errors != null)
            {
                messages.Add(new ResponseMessage(response.Errors.Type.ToString(), response.Errors.Messages));
            }

            return messages;
        }
    }
}
