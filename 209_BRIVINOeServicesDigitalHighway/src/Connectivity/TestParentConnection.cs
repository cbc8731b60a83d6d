using System;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.ComponentModel;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.Common;
using System.Collections;
using BRIVINO.eServices.DigitalHighway.Eventing;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
    public class TestParentConnection : ITestParentConnection
    {
        #region "Fields"

        IBroker commandBroker = null;

        #endregion "Fields"

        public event EventHandler<ParentConnectionArgs> TestCompleted;

        /// <summary>Executes a test of the connection to the parent broker at the
        ///          specified broker address.  Runs the test asynchronously, and then
        ///          raises the TestCompleted event with a ParentConnectionArgs object
        ///          that carries the elapsed milliseconds of the test.</summary>
        /// <param name="endPointAddress">The broker address to connect</param>
        /// <param name="commandBroker">Implementation of IBroker to use</param>
        public void Start(string endPointAddress, Type commandBroker)
        {
            this.commandBroker = (IBroker)Activator.CreateInstance(commandBroker);

            // Launch a background worker to handle the test asynchronously...
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(ProcessParentConnectionTest);
            ArrayList args = new ArrayList(new object[] { endPointAddress, this.commandBroker });
            bw.RunWorkerAsync(args);
        }

        /// <summary>Processes the connection to the parent</summary>
        /// <param name="sender">Object that requested this process method</param>
        /// <param name="e">Argument data derived from system calls</param>
        private void ProcessParentConnectionTest(object sender, DoWorkEventArgs e)
        {
            string endPointAddress = string.Empty;
            IBroker commandBroker = null;

            try
            {
                // Retrieve input from argument data...
                ArrayList parms = (ArrayList)e.Argument;
                endPointAddress = (string)parms[0];
                commandBroker = (IBroker)parms[1];

                // Connect the command broker
                ConnectBroker(endPointAddress, commandBroker);

                // Check the connection to the parent...
                CheckParentConnection(endPointAddress, commandBroker);
            }
            catch (Exception ex)
            {
                Logger.Error("Error connecting to broker at endPointAddress of: " + endPointAddress + " [" + ex.Message +"]");
            }
            finally
            {
                // Disconnect the command broker
                commandBroker.DisconnectFromDigitalHighway();
            }
        }

        /// <summary>Connect the command broker</summary>
        /// <param name="endPointAddress">The client destination address</param>
        /// <param name="commandBroker">Implementation of IBroker to use</param>
        private void ConnectBroker(string endPointAddress, IBroker commandBroker)
        {
            try
            {
                Logger.Info("Starting process to connect broker for TestParentConnection test...");

                // configure the command broker
                CommandBrokerConfiguration configuration = new CommandBrokerConfiguration();
                configuration.ClientEndpointAddresses.Add(endPointAddress);
                configuration.Id = Guid.NewGuid().ToString();

                commandBroker.ConnectToDigitalHighway(configuration, DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY);
                Logger.Info("Broker connected to parent broker: " + endPointAddress);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while creating and connecting with the Command Broker.", ex);
            }
        }

        /// <summary>Send command to parent using public channel and
        ///          return status and elapsed miliseconds</summary>
        /// <param name="endPointAddress">The client destination address</param>
        /// <param name="commandBroker">Implementation of IBroker to use</param>
        private void CheckParentConnection(string endPointAddress, IBroker commandBroker)
        {
            // Set default to indicate failure to connect
            long elapsedMiliseconds = 0;

            // Create ping command
            CommandRequest cmdRequest = new CommandRequest();
            cmdRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            cmdRequest.Parameters = commandBroker.Id;
            // Set target broker address to the from address minus the last part, which is the data center address
            cmdRequest.TargetBrokerAddress = GetParentAddress(commandBroker.Address);

            // Start the stopwatch
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

            // Send command
            string cmdResponse = commandBroker.ExecuteCommand(Utilities.Serialization.XmlSerialize<CommandRequest>(cmdRequest));

            // Stop the stopwatch
            watch.Stop();

            // Analyze response to check for success
            CommandResponse cmdResp = Utilities.Serialization.XmlDeserialize<CommandResponse>(cmdResponse);

            if (cmdResp.Status == CommandResponseStatus.Success)
                elapsedMiliseconds = watch.ElapsedMilliseconds;
            if (cmdResp.Status != CommandResponseStatus.Success) // Treat a failed heartbeat as a very slow connection to give a warning
            {
                elapsedMiliseconds = 30000; // arbitrarily large number
            }

            if (TestCompleted != null)
                TestCompleted(this, new ParentConnectionArgs(endPointAddress,cmdRequest.Type, elapsedMiliseconds));
        }

        /// <summary>Calcuate naked address from Full Address</summary>
        /// <param name="Address">The full DH address to use</param>
        private string GetParentAddress(string Address)
        {
            int lastIndexOfDot = Address.LastIndexOf('.');

            if (lastIndexOfDot < 0)
                return Address;
            else
                return Address.Substring(0, lastIndexOfDot);
        }
    }
}
