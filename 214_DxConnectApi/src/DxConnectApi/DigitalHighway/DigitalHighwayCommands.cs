/*
 * Sends typed commands over a shared broker connection. Each public method fills a CommandRequest
 * with a remote command type name and XML parameters, serializes it, passes it to
 * Broker.ExecuteCommand, and deserializes the CommandResponse to check its Status. The broker
 * lives in a static field that the Broker property creates lazily under a lock; it is dropped
 * again when key validation fails, so the next access retries. The eligibility query first fetches
 * credentials with a separate command, then joins the request XML, the credentials and a return
 * address into one parameter string. The subscription check, text blast and uninstall methods
 * disconnect and clear the shared broker after use, so the next call from any instance reconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Xml;
using DxConnectApi.Data;
using BRIVINO.eServices.DigitalHighway.Model;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.Common.EntityFramework.DataTransferObjects;

namespace DxConnectApi.DigitalHighway
{

    internal class DigitalHighwayCommands
    {
        #region Declarations and Enums 
        public static readonly string DIGITAL_HIGHWAY_ADDRESS = "net.tcp://localhost/BRIVINO/DigitalHighway.svc";
        public static readonly string PELNERO_DIGITAL_HIGHWAY_LICENSE_KEY = "<DIGITAL_HIGHWAY_LICENSE_KEY>";
        public static readonly string DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY = "<DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY>";
        /// <summary>
        /// This is static, so every instance and thread shares one broker; syncBroker guards only
        /// its creation, not its use or the resets done through NullifyBroker.
        /// </summary>
        private static BRIVINO.eServices.DigitalHighway.Interfaces.IBroker _broker;
        private static object syncBroker = new object();

        public enum ACK_STATUS : short
        {
            SUCCESS = 0,
            FAIL = 1
        }
        #endregion Enums


        /// <summary>
        /// This instance field is set inside InitializeBroker, so only the instance whose access
        /// created the broker holds the validation result; other instances report the default
        /// value.
        /// </summary>
        private KeyValidationStatus _brokerStatus;
        public KeyValidationStatus BrokerStatus
        {
            get { return _brokerStatus; }
        }


        public DigitalHighwayCommands()
        {
        }


        /// <summary>
        /// Creates the broker on first use and returns null when key validation did not give Valid;
        /// each later access tries again.
        /// </summary>
        private BRIVINO.eServices.DigitalHighway.Interfaces.IBroker Broker
        {
            get
            {
                if (_broker == null)
                    InitializeBroker();
                return _broker;
            }
        }

        /// <summary>
        /// Only drops the reference; callers call DisconnectFromDigitalHighway first so that the
        /// next Broker access builds a fresh connection.
        /// </summary>
        private void NullifyBroker()
        {
            _broker = null;
        }

        /// <summary>
        /// Asks the broker for stored product credentials and takes the user name and password of
        /// the first registration node. An empty list is logged and raised as
        /// ArgumentNullException, and a failed status as ApplicationException carrying
        /// response.Result, so the method returns a filled object or throws and never returns null.
        /// </summary>
        public DxConnectApi.Data.ECentralLoginData GetECentralLoginData()
        {
            DxConnectApi.Data.ECentralLoginData loginData = null;

            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.eCentral.Commands.LoadProductCredentials, BRIVINO.eServices.eCentral.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            request.LicenseKey = PELNERO_DIGITAL_HIGHWAY_LICENSE_KEY;
            request.Parameters = BRIVINO.Common.ProductConstants.ProductKey_eCentral;

            CommandResponse response = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request)));

            if (response.Status == CommandResponseStatus.Success)
            {
                List<ECentralProductRegistrationNode> productList = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<ECentralProductList>(response.Result).Products;
                if (productList.Count > 0)
                {
                    loginData = new ECentralLoginData();
                    loginData.UserId = productList[0].UserName;
                    loginData.Password = productList[0].Password;
                }
                else
                {
                    BRIVINO.eServices.DigitalHighway.Logging.Logger.Error("Could not get eCentral product credentials: " + response.Result);
                    throw new ArgumentNullException("Not signed up for eCentral Services.");
                }
            }
            else
            {
                BRIVINO.eServices.DigitalHighway.Logging.Logger.Error("Could not get eCentral product credentials: " + response.Result);
                throw new ApplicationException(response.Result);
            }

            return loginData;
        }
 
        public ReceivedEligibility GetEligibilities(SendEligibilityData sendEligibilities)
        {
            ECentralLoginData loginData = GetECentralLoginData();

            // GetECentralLoginData never returns null, so the branch depends on UserId: a
            // non-empty one sends the query, a null one throws below, and an empty string skips
            // both branches and returns null.
            if ((loginData != null) && (loginData.UserId != null) && (loginData.UserId.Length > 0))
            {
                CommandRequest request = new CommandRequest();

                request.Type = "BRIVINO.eServices.eCentral.Commands.SendEligibilityQuery, BRIVINO.eServices.eCentral.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                // Three root-less sibling fragments: the serialized Data element, then the user
                // and password elements, then a ReturnTargetBrokerAddress element, which becomes
                // empty text when Broker is null.
                request.Parameters = XmlSerializeSendEligibility(sendEligibilities) + XmlSerializeLoginData(loginData) + XmlSerializeTargetBrokerAddress(Broker);
                CommandResponse response = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request)));
                if (response.Status == CommandResponseStatus.Success)
                {
                    //If only one is returned they do not put in the container 'EligibilityData'
                    string xml = response.Result;
                    // Wraps a bare list so it matches ReceivedEligibilities, e.g.
                    // "<eligibilities>…</eligibilities>" becomes
                    // "<EligibilityData><eligibilities>…</eligibilities></EligibilityData>". The
                    // closing tag starts with "</", so Replace does not touch it.
                    if(xml.IndexOf("<EligibilityData") == -1)
                    {
                        //add the container
                        xml = xml.Replace("<eligibilities", "<EligibilityData><eligibilities");
                        xml = xml + "</EligibilityData>";
                    }

                    ReceivedEligibilities elibilities;
                    try
                    {
                        elibilities = Serialization.XmlDeserialize<ReceivedEligibilities>(xml);
                    }
                    catch (Exception e)
                    {
                        // Logs the whole XML that failed to parse, then rethrows to the caller.
                        Logger.Error("Unable to deserialize ReceivedEligibilities.  XML was\n"+xml);
                        throw e;
                    }

                    // Only the first eligibility is returned; an empty list is logged as a warning
                    // and falls through to return null.
                    if (elibilities.eligibilityList.Count > 0)
                        return elibilities.eligibilityList[0];
                    else
                        Logger.Warn("No eligibilities returned for patient " + sendEligibilities.eligibilities.eligibility.patient.first_name + " " + sendEligibilities.eligibilities.eligibility.patient.last_name + ".");
                }
                else
                {
                    BRIVINO.eServices.DigitalHighway.Logging.Logger.Error("Unable to get Eligibility request: " + response.Result);
                    throw new Exception(response.Result);
                }
            }
            else if ((loginData != null) && (loginData.UserId == null))
            {
                BRIVINO.eServices.DigitalHighway.Logging.Logger.Info("Unable to get Eligibility because they are not signed up for eCentral Services.");
                throw new ArgumentNullException("Not signed up for eCentral Services.");
            }

            return null;
        }

        public void SendEOBAcknowledgement(int transactionID, string DB, ACK_STATUS status, string statusMessage)
        {
            // Sends an acknowledgement with the fixed type "EOB".
            SendAck(transactionID, "EOB", DB, status, statusMessage);
        }
        public void SendAck(int TransactionID, string Type, string DB, ACK_STATUS status, string statusMessage)
        {
            AckRoot ackXML = new AckRoot();
            ackXML.AckType = Type;
            ackXML.TransactionID = TransactionID;
            ackXML.DB = DB;
            // SUCCESS maps to "P" and every other status value maps to "E".
            ackXML.Status = (status == ACK_STATUS.SUCCESS) ? "P" : "E";
            ackXML.StatusMessage = statusMessage;

            CommandRequest request = new CommandRequest();
            request.Parameters = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<AckRoot>(ackXML);
            request.Type = "BRIVINO.eServices.eTrans.Commands.eSyncAcknowledgement, BRIVINO.eServices.eTrans.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            try
            {
                // Makes up to three attempts and stops at the first Success. A non-success status
                // is retried and is dropped silently after the third try. An exception ends the
                // loop at once and is only logged, so the caller gets no failure signal.
                for (int i = 0; i < 3; i++)
                {
                    CommandResponse response = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request)));

                    if (response.Status == CommandResponseStatus.Success)
                        break;
                }
            }
            catch (Exception ex)
            {
                BRIVINO.eServices.DigitalHighway.Logging.Logger.Error("Error sending Ack: " + request.Parameters, ex);
            }
        }
        /// <summary>
        /// Sends a notification request for the given count without reading the response;
        /// exceptions are logged, not thrown.
        /// </summary>
        public void ShowEOBNotification(int count)
        {
            ShowNotificationParameters param = new ShowNotificationParameters();
            param.Type = "Electronic EOB Notification";
            param.ShowNotifications = true;
            param.Count = count;


            CommandRequest request = new CommandRequest();
            request.Parameters = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<ShowNotificationParameters>(param);
            request.Type = "BRIVINO.eServices.DigitalHighway.Commands.ShowNotification, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            try
            {
                // Targets the first two dot-separated parts of the broker address: "a.b.c" gives
                // "a.b", and an address with no dot is used whole.
                string[] bAddress = Broker.Address.Split('.');
                if (bAddress.Count() > 1)
                {
                    // get the first two fields
                    request.TargetBrokerAddress = bAddress[0] + "." + bAddress[1];
                }
                else
                    request.TargetBrokerAddress = Broker.Address;

                Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request));
            }
            catch (Exception e)
            {
                BRIVINO.eServices.DigitalHighway.Logging.Logger.Error("Error sending Notificiation: " + request.Parameters, e);
            }
        }

        private string XmlSerializeSendEligibility(SendEligibilityData data)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;

            // Leaving out the declaration lets the fragment be joined into a larger parameter
            // string; Close flushes the writer into sb before it is read.
            XmlWriter writer = XmlWriter.Create(sb, settings);
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(SendEligibilityData));
            ser.Serialize(writer, data);
            writer.Close();

            return sb.ToString();
        }
        /// <summary>
        /// Produces the same two escaped elements as ECentralLoginData.XmlSerialize.
        /// </summary>
        private string XmlSerializeLoginData(ECentralLoginData login)
        {
            return ("<eCentralUser>" + System.Security.SecurityElement.Escape(login.UserId) + "</eCentralUser>") +
                    "<eCentralPassword>" + System.Security.SecurityElement.Escape(login.Password) + "</eCentralPassword>";
        }
        /// <summary>
        /// Returns an empty string for a null broker, so the joined parameters simply lack the
        /// element.
        /// </summary>
        private string XmlSerializeTargetBrokerAddress(BRIVINO.eServices.DigitalHighway.Interfaces.IBroker broker)
        {
            string retVal = String.Empty;
            if (broker != null)
            {
                retVal = "<ReturnTargetBrokerAddress>";
                retVal += broker.Address;
                retVal += "</ReturnTargetBrokerAddress>";
            }
            return retVal;
        }

        private void InitializeBroker()
        {
            // Double-checked locking: the outer test skips the lock once the broker exists, and
            // the inner test stops a thread that waited on the lock from creating a second broker.
            if (_broker == null)
            {
                lock (syncBroker)
                {
                    if (_broker == null)
                    {
                        _broker = new BRIVINO.eServices.DigitalHighway.Brokering.CommandBroker();

                        CommandBrokerConfiguration config = new CommandBrokerConfiguration();
                        // Connects through a single local net.tcp endpoint with the license key;
                        // any status other than Valid discards the broker, so the next Broker
                        // access repeats the whole setup.
                        config.ClientEndpointAddresses.Add(DIGITAL_HIGHWAY_ADDRESS);
                        _brokerStatus = _broker.ConnectToDigitalHighway(config, PELNERO_DIGITAL_HIGHWAY_LICENSE_KEY);

                        Logger.Info("Pelnero Broker connected to DigitalHighway with status: " + _brokerStatus);
                        if (_brokerStatus != KeyValidationStatus.Valid)
                            _broker = null;
                    }
                }
            }
        }
        /// <summary>
        /// Reports whether the practice's subscription list marks the matching subscription as
        /// subscribed. It returns false when the broker is unavailable, the command fails or no
        /// node matches.
        /// </summary>
        public bool GetCommManagerStatus()
        {
            bool retVal = false;
            // Check if the practice is subscriped to comm manager
            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.SubscriptionServiceChecker.GetPracticeSubscriptions, BRIVINO.eServices.SubscriptionServiceChecker, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            if (Broker == null)
            {
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            else
            {
                // Assumes an address with at least two dot-separated parts: for "x.y.z" the
                // parameters are "y" followed by a fixed suffix, and the target is "x".
                StringBuilder sb = new StringBuilder(Broker.Address.Split('.')[1] + ", Pelnero G6");
                request.Parameters = sb.ToString();
                request.TargetBrokerAddress = Broker.Address.Split('.')[0];
                CommandResponse response = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request)));
                if (response.Status == CommandResponseStatus.Success)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(response.Result);
                    XmlNodeList nodes = xml.SelectNodes("/subscriptions/subscription");
                    // Each subscription node needs name and subscribed children; the last matching
                    // node wins, and bool.Parse throws on any text other than true or false.
                    foreach (XmlNode node in nodes)
                        if (node["name"].InnerText == "commManager")
                            retVal = bool.Parse(node["subscribed"].InnerText);
                }
            }

            // The Broker getter reconnects when the field is null, so this check can itself start
            // a new connection attempt before the reference is cleared.
            if (Broker != null)
                Broker.DisconnectFromDigitalHighway();
            NullifyBroker();

            return retVal;
        }

        /// <summary>
        /// The input must contain /BlastTextData/CustomerId; its text is overwritten with the
        /// second address segment, and the request goes to the first segment. Returns true on
        /// Success, and resp holds response.Result only on failure.
        /// </summary>
        public bool SendBlastTextMessage(string XML, out string resp)
        {
            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.BlastCommunications.Commands.SendBlastCommunication, BRIVINO.eServices.BlastCommunications.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            XmlDocument xmlData = new XmlDocument();
            xmlData.LoadXml(XML);
            string pmsId = Broker.Address.Split('.')[1];
            xmlData.SelectSingleNode("/BlastTextData/CustomerId").InnerText = pmsId;

            request.Parameters = xmlData.InnerXml;
            request.TargetBrokerAddress = Broker.Address.Split('.')[0];
            CommandResponse response = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(request)));

            bool retVal = (response.Status == CommandResponseStatus.Success);
            resp = response.Status != CommandResponseStatus.Success ? response.Result : String.Empty;

            // Disconnecting and clearing run only when nothing threw earlier; an exception
            // propagates and leaves the shared broker in place.
            Broker.DisconnectFromDigitalHighway();
            NullifyBroker();

            return retVal;
        }

        public bool UninstallPowerPayLeEmv(int productId)
        {
            try
            {
                // The install address is the broker address with every "." plus Id removed, e.g.
                // "a.b.7" with Id 7 gives "a.b"; the full address receives notifications, and the
                // request lists a single install.
                PluginManagementParameters param = new PluginManagementParameters
                {
                    ExecuteRestartCommand = true,
                    InstallBrokerAddress = Broker.Address.Replace("." + Broker.Id, ""),
                    NotificationBrokerAddress = Broker.Address,
                    Installs = new List<InstallDTO> { new InstallDTO { InstallID = productId } }
                };

                string parameters = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<BRIVINO.eServices.DigitalHighway.Model.PluginManagementParameters>(param);

                var commandRequest = new CommandRequest
                {
                    LicenseKey = PELNERO_DIGITAL_HIGHWAY_LICENSE_KEY,
                    Type = "BRIVINO.eServices.DigitalHighway.RootNode.RemoveInstallEntriesAndRestart, BRIVINO.eServices.DigitalHighway.RootNode, Version = 1.0.0.0, Culture = neutral, PublicKeyToken = c99984fdbc439680",
                    Parameters = parameters,
                    TransactionId = "Uninstall and Restart Command"
                };

                // The broker is disconnected after any response, whatever its status; an exception
                // before this point is logged, returns false and leaves the broker in place.
                var commandResponse = BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlDeserialize<CommandResponse>(Broker.ExecuteCommand(BRIVINO.eServices.DigitalHighway.Utilities.Serialization.XmlSerialize<CommandRequest>(commandRequest)));

                Broker.DisconnectFromDigitalHighway();
                NullifyBroker();

                return (commandResponse.Status == CommandResponseStatus.Success);
            }
            catch (Exception ex)
            {
                Logger.Error("Error uninstalling PowerPay Le Emv command failed", ex);
                return false;
            }
        }
    }
}
