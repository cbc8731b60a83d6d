/*
 * Measures the latency to one alternate parent endpoint. StartTest keeps the connection agent,
 * picks a random address other than the current one, creates the given test-connection type by
 * reflection and starts it. When that test raises TestCompleted, the handler passes the broker
 * URL, command type and latency to the agent's SetResponseTime.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace BRIVINO.eServices.DigitalHighway.Connectivity
{
	public class ParentSpeedTest
	{
		private List<string> endPointAddresses;
		private Interfaces.IConnectionAgent agent;
		private System.Timers.Timer          timeOutTimer;

		public ParentSpeedTest()
		{
		}
		
		public void StartTest(int currentAddressIndex, List<string> endPointAddresses, Interfaces.IConnectionAgent agent, Type commandBrokerType, Type testParentConnectionType)
		{
			this.endPointAddresses = endPointAddresses;
			this.agent             = agent;
			
			int alternateAddressIndex = GetRandomAlternateAddress(currentAddressIndex, endPointAddresses);

			StartHeartbeats(endPointAddresses[alternateAddressIndex], commandBrokerType, testParentConnectionType);
		}

		private static int GetRandomAlternateAddress(int currentAddressIndex, List<string> endPointAddresses)
		{
			Random random     = new Random();
			int alternateAddressIndex = 0;

			// With fewer than two addresses there is no alternate, so index 0 is used.
			if (endPointAddresses.Count < 2)
				return alternateAddressIndex;

			// Redraws until the index differs from the current one. With three addresses and a
			// current index of 1, only 0 or 2 are accepted.
			do
			{
				alternateAddressIndex = random.Next(0, endPointAddresses.Count);
			}while(alternateAddressIndex == currentAddressIndex);

			return alternateAddressIndex;
		}
		/// <summary>
		/// Use reflection to create an instance of the test interface we want to use to check latency.
		/// </summary>
		/// <param name="endPointAddress"></param>
		private void StartHeartbeats(string endPointAddress, Type commandBrokerType, Type testParentConnectionType)
		{
			// testParentConnectionType must implement ITestParentConnection and have a public
			// parameterless constructor; otherwise CreateInstance or the cast throws.
			Interfaces.ITestParentConnection testParentConnection = (Interfaces.ITestParentConnection)Activator.CreateInstance(testParentConnectionType);
			// The handler is attached before Start, so a completion raised during Start still
			// reaches it.
			testParentConnection.TestCompleted += new EventHandler<Eventing.ParentConnectionArgs>(testParentConnection_TestCompleted);
			testParentConnection.Start(endPointAddress, commandBrokerType);
			
		}
		
		private void testParentConnection_TestCompleted(object sender, Eventing.ParentConnectionArgs e)
		{
			Logging.Logger.Info("Parent Speed Test: Broker: " + e.BrokerURL + " [" + e.ParentConnectionLatencey + "]");

			this.agent.SetResponseTime(e.BrokerURL, e.CommandType, e.ParentConnectionLatencey);
		}
	}
}
