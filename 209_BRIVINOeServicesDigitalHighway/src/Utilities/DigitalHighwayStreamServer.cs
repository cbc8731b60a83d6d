using System;
using System.Diagnostics;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using System.ServiceModel;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    /// <summary>
    /// Digital Highway Broker
    /// </summary>
    public class DigitalHighwayStreamServer
    {
        #region Private Constants

        private const int MAX_RETRY_DURATION = 5000;

        #endregion

        #region Private Members

        private ServiceHost selfHost;
        private IStreamService broker;

        #endregion

        /// <summary>
        /// Starts this Digital Highway Service
        /// </summary>
        /// <param name="hostedAddress">Address where this service will live</param>
        /// <param name="broker">Stream service to be hosted</param>
        public void Start(string hostedAddress, IStreamService broker)
        {
            this.broker = broker;
            bool successfulStart = false;

            Stopwatch durationWatcher = Stopwatch.StartNew();

            while (!successfulStart && durationWatcher.ElapsedMilliseconds < MAX_RETRY_DURATION)
            {
                Logger.Info("Attempting to start Stream Broker.");
                try
                {
                    // Check if the broker is empty
                    if (this.broker != null)
                    {
                        // Check the hosted address
                        if (hostedAddress != string.Empty)
                        {
                            Uri hostedAddressUri = new Uri(hostedAddress);
                            selfHost = new ServiceHost(this.broker, new Uri[] { hostedAddressUri });

                            // State change handling
                            selfHost.Faulted += new EventHandler(selfHost_Faulted);

                            // Start service
                            selfHost.Open();

                            // If we have a success, set flags
                            successfulStart = true;
                            Logger.Info("This Stream Broker is listening.");
                        }
                    }
                    else Logger.Warn("No Stream Broker was provided to be hosted.");
                }
                catch (Exception ex)
                {
                    Logger.Error("Unable to host Stream Broker.", ex);
                    // If there was an exception, and we're still unsuccessful, abort
                    if (selfHost != null) selfHost.Abort();
                }
            }

            Logger.Info("Finished attempting to start Stream Broker.");
        }

        /// <summary>
        /// Handles the self host faulted
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Args</param>
        void selfHost_Faulted(object sender, EventArgs e)
        {
            Logger.Error("Stream Broker encountered a fault error and is aborting.");
            if (selfHost != null) selfHost.Abort();
        }

        /// <summary>
        /// Stops this Digital Highway broker
        /// </summary>
        public void Stop()
        {
            try
            {
                Logger.Info("The Stream Broker is stopping.");
                if (selfHost != null && selfHost.State != CommunicationState.Closed) selfHost.Abort();
                Logger.Info("The Stream Broker has successfully stopped (via Abort).");
            }
            catch (Exception ex)
            {
                Logger.Error("Error generated while aborting the streaming service.", ex);
            }
        }
    }
}
