/*
 * Handles a show-notification command in two stages. Execute turns the incoming notification type
 * into a display name, re-serializes the parameters and passes them to a background worker, then
 * reports success at once. The worker decides whether to forward the notification or display it.
 * When the broker has subscribers, it asks the broker for notification settings and sends the
 * notification to each subscriber address. With no subscribers, it raises a local event, but only
 * if the notification is marked to be shown. The success the caller receives therefore means only
 * that the work was queued, not that anything was displayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using System.Collections;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Model;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Legacy;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class ShowNotification : ICommand
    {

        /// <summary>
        /// There is one worker per command instance. Execute attaches the handler and starts the
        /// worker, and nothing the worker does reaches the response that Execute returns.
        /// </summary>
        private BackgroundWorker workerThread = new BackgroundWorker();

        public string Execute(string parameters, IBroker broker, string transactionId)
        {


            Logger.Info("SendNotification.Execute: Backward compatability paramaters translation: Incoming Parameters = " + parameters);
            ShowNotificationParameters notifyParams = Serialization.XmlDeserialize<ShowNotificationParameters>(parameters);
            // Numeric codes and compact names both become the spaced display names used as
            // settings keys; for example "1" and "AddressCorrection" both become "Address
            // Correction". Any other value, including one already in display form, is left
            // unchanged.
            switch (notifyParams.Type)
            {
                case "0": notifyParams.Type = "General Message"; break;
                case "1": notifyParams.Type = "Address Correction"; break;
                case "2": notifyParams.Type = "Questionnaire"; break;
                case "GeneralMessage": notifyParams.Type = "General Message"; break;
                case "AddressCorrection": notifyParams.Type = "Address Correction"; break;
                case "ERA": notifyParams.Type = "Electronic EOB Notification"; break;
                case "Questionnaire": notifyParams.Type = "Questionnaire"; break;
                case "ChatMessage": notifyParams.Type = "Chat Message"; break;

            }
            parameters = Serialization.XmlSerialize<ShowNotificationParameters>(notifyParams);
            Logger.Info("SendNotification.Execute: Backward compatability paramaters translation: Outgoing Parameters = " + parameters);
            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();
            string strResponse = string.Empty;

            workerThread.DoWork += new DoWorkEventHandler(ShowNotificationThread);
            ArrayList args = new ArrayList();
            // The worker receives its three inputs in one ArrayList and unpacks them by position,
            // so this order must match the indexes 0, 1 and 2 read in ShowNotificationThread.
            args.AddRange(new object[] { parameters, broker, transactionId, });
            workerThread.RunWorkerAsync(args);

            // Success is set before the worker has run; failures inside the worker are only
            // logged.
            response.Status = CommandResponseStatus.Success;
            response.Result = "Success";

            strResponse = Serialization.XmlSerialize<CommandResponse>(response);

            return strResponse;
        }

        
        private void ShowNotificationThread(object sender, DoWorkEventArgs e)
        {
            string parameters = (string)((ArrayList)e.Argument)[0];
            IBroker broker = (IBroker)((ArrayList)e.Argument)[1];
            string transactionId = (string)((ArrayList)e.Argument)[2];

            try
            {
                // The parameters are deserialized again because only the serialized string was
                // passed to the worker.
                ShowNotificationParameters notifyParams = Serialization.XmlDeserialize<ShowNotificationParameters>(parameters);

                // Is general messaging or chat
                if (notifyParams.Type == "General Message" || notifyParams.Type == "Chat Message")
                {
                    // General and chat messages are always flagged for display, and the settings
                    // lookup is skipped for them.
                    notifyParams.ShowNotifications = true;
                }
                else
                {
                    // Is notifying to broker subscribers
                    if (broker.Subscribers.Count > 0)
                    {
                        // Get notification settings from notification manager service
                        CommandRequest commandRequest = new CommandRequest();
                        commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetNotificationSettings, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                        string poRequestSerialized = Serialization.XmlSerialize<CommandRequest>(commandRequest);
                        // The settings come from asking the broker to run the
                        // GetNotificationSettings command; the reply is unwrapped twice, first the
                        // outer CommandResponse and then the list serialized in its Result.
                        string serNotifyResponse = broker.ExecuteCommand(poRequestSerialized);
                        CommandResponse notificationSettingsCmdResponse = Serialization.XmlDeserialize<CommandResponse>(serNotifyResponse);
                        List<NotificationSetting> notificationSettingsList = Serialization.XmlDeserialize<List<NotificationSetting>>(notificationSettingsCmdResponse.Result);

                        // If notification should NOT be shown, hide it
                        NotificationSetting notificationSetting = notificationSettingsList.FirstOrDefault(parameter => parameter.NotificationKey == notifyParams.Type);
                        // Only a matching setting overrides ShowNotifications. If no key equals
                        // the type, the flag keeps the value it arrived with.
                        if (notificationSetting != null) notifyParams.ShowNotifications = notificationSetting.NotificationValue;
                        // The display type is copied into SenderBrokerAddress, and only on this
                        // path.
                        notifyParams.SenderBrokerAddress = notifyParams.Type;
                    }
                }
                // Re-serializing makes the changes above travel with the notification, whether it
                // is forwarded or displayed.
                parameters = Serialization.XmlSerialize<ShowNotificationParameters>(notifyParams);

                // If subscribers exist, notify or otherwise, display.
                if (broker.Subscribers.Count > 0)
                {
                    foreach (CommandBrokerSubscription subscriber in broker.Subscribers)
                    {
                        Logger.Info("Sending Notification to subscriber id:  " + subscriber.Id + " for broker address: " + broker.Address);
                        CommandRequest commandRequest = new CommandRequest();
                        commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.ShowNotification, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                        // Each subscriber is addressed as the broker address, a dot, and the
                        // subscriber Id; for example, broker "A" and subscriber "7" give "A.7".
                        // The forwarded request has the same ShowNotification command type.
                        commandRequest.TargetBrokerAddress = broker.Address + "." + subscriber.Id;
                        commandRequest.Parameters = parameters;
                        commandRequest.TransactionId = transactionId;
                        broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
                    }
                }
                // Only display the notification present so long as ShowNotifcation is true
                else
                {
                    if (notifyParams.ShowNotifications)
                    {
                        // With no subscribers, the notification is raised locally only when
                        // ShowNotifications is true. When there are subscribers, the flag is
                        // forwarded and not checked here.
                        broker.ExecuteEvent(parameters);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the remaining work, including sends to later subscribers, and
                // is logged but not rethrown, because no caller waits on the worker.
                Logger.Error("Error in ShowNotificationThread", ex);
            }
        }
    }
}
