/*
 * Broadcasts a request asking attached computers whether an update may proceed, then waits for a
 * reply or a timeout. The constructor mints a message id and subscribes to network messages.
 * StartCheck starts a timer and sends an AskingUser broadcast tagged with that id. A Busy reply
 * that carries the same id, or expiry of the timer, stops the timer, unsubscribes and raises
 * OnCheckFinished with Busy or Off respectively.
 */
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Settings;
using UpdateManager.Core.Utils;
using System;
using System.Timers;
using TallaZa.Core.Proxy;

namespace UpdateManager.Service.Shell.Utils
{
    public class NetworkNode : INode
    {
        #region members
        /// <summary>
        /// Replies are matched by their Content equalling this id, so answers to other nodes'
        /// broadcasts are ignored.
        /// </summary>
        readonly Guid _messageId;
        Timer _checkUpdatesTimer;
        private readonly object _obj = new object();
        #endregion

        #region INode members
        public string Id { get; set; }
        public EUpdateProgressStatus Status { get; set; }
        #endregion        
    
        public NetworkNode()
        {
            Id = "";
            // Initial status; only the timeout path changes it, setting it to Off.
            Status = EUpdateProgressStatus.AskingUser;
          
            _messageId = Guid.NewGuid();
            // Subscribing here, before StartCheck sends the broadcast, means an early reply is not
            // missed; both completion paths unsubscribe again.
            MessageManager.Inst.NetworkMessageReceived += Inst_NetworkMessageReceived;                       
        }

        public void StartCheck()
        {
            try
            {

                _checkUpdatesTimer = new Timer();
                _checkUpdatesTimer.Elapsed += CheckUpdatesTimer_Elapsed;

                var askUserWaitTime = AppSettingsService.Inst.GetInt("AskUserWaitTime", 5);
                this.TraceLog("NetworkNode-> We should wait configured time default is around 5 min");
                // The timeout is one minute longer than the wait time sent in the broadcast. With
                // the default of 5 it is 60*1000*6 = 360000 ms, six minutes.
                _checkUpdatesTimer.Interval = 60 * 1000 * (askUserWaitTime + 1);
                _checkUpdatesTimer.Start();

                this.TraceLog($"Sending Broadcast Message to all computers attached to server { RallatoUpdaterServiceCoreProxy.Inst.GetServerName()}");
                // The message carries AskingUser, the title, the server name with a fixed suffix,
                // a true flag and the wait time. It is tagged with the message id that replies
                // must echo.
                MessageManager.Inst.Send(new NetworkEnvelope(new GenericMessage<UpdatingProcessInfo>(new UpdatingProcessInfo(
                                                                                                                    EUpdateProgressStatus.AskingUser,
                                                                                                                    GetNotificationTitle(),
                                                                                                                    $"{ RallatoUpdaterServiceCoreProxy.Inst.GetServerName()}|RALLATO",
                                                                                                                    true,
                                                                                                                    askUserWaitTime
                                                                                                                ), _messageId.ToString()), typeof(GenericMessage<UpdatingProcessInfo>)));

            }
            catch(Exception ex)
            {
                this.ErrorLog(ex);
            }
        }

        private string GetNotificationTitle()
        {
            // The title shows the major and minor parts of the installed version, so 12.3.1 puts
            // 12.3 in it; an empty or unparsable value keeps the generic title.
            var version = RegistryHelper.GetProductRegistryValue("General", "Installed Version", "", true);
            var title = "RALLATO Update available";
            if(Version.TryParse(version, out var versionObj))
            {
                title = $"RALLATO {versionObj.Major}.{versionObj.Minor} Update available";
            }
            return title;
        }

      

        #region events

        public event NodeCheckFinishedHandler OnCheckFinished;

        #endregion


        #region Private members



        private void CheckUpdatesTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping the timer and unsubscribing here keeps replies that arrive after this point
            // from being handled.
            _checkUpdatesTimer.Stop();
            this.TraceLog("NetworkNode-> Default timeout passed we will consider this machine is closed");
            MessageManager.Inst.NetworkMessageReceived -= Inst_NetworkMessageReceived;
            
            //unfortunately there is no way to know which machines did not respond so we will consider for now that the machines that didn't respond in the defined
            //amount of time will be in OFF or SLEEP mode.
            Status = EUpdateProgressStatus.Off;
            OnCheckFinished?.Invoke(this, new NodeCheckFinishedEventArgs(Status, null));
        }

        private void Inst_NetworkMessageReceived(object sender, ChannelEventArgs e)
        {
            if (e.Message != null)
            {
                lock (_obj)
                {
                    // Only UpdatingProcessInfo messages that report Busy count as answers; other
                    // statuses are ignored and leave the timer running.
                    if (e.Message.MessageBodyType != null && e.Message.MessageBodyType == typeof(GenericMessage<UpdatingProcessInfo>))
                    {
                        GenericMessage<UpdatingProcessInfo> message = e.Message.Body as GenericMessage<UpdatingProcessInfo>;

                        if (message != null && message is GenericMessage<UpdatingProcessInfo> && message.Data?.ComputerStatus == EUpdateProgressStatus.Busy)
                        {
                            if (message?.Content == _messageId.ToString())
                            {
                                this.TraceLog($"NetworkNode-> Inst_NetworkMessageReceived AskingUser message was received = {message.Data.ComputerStatus}");


                                _checkUpdatesTimer.Stop();
                                
                                MessageManager.Inst.NetworkMessageReceived -= Inst_NetworkMessageReceived;

                                // The first matching Busy reply ends the check and reports Busy
                                // with a null node.
                                OnCheckFinished?.Invoke(this, new NodeCheckFinishedEventArgs(message.Data.ComputerStatus, null));
                            }
                        }
                    }
                }
            }           
        }

      
        #endregion
    }

  
}
