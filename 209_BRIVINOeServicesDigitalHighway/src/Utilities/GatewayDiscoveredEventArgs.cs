/*
 * Event data naming a discovered gateway machine and its practice id, which GatewayDiscoveryClient
 * fills only after the practice id matched.
 */
#region

using System;

#endregion

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
	public class GatewayDiscoveredEventArgs : EventArgs
	{
		#region Properties

		public readonly string GatewayMachineName;
		public readonly string PracticeId;

		#endregion

		public GatewayDiscoveredEventArgs(string gatewayMachineName, string practiceId)
		{
			GatewayMachineName = gatewayMachineName;
			PracticeId = practiceId;
		}
	}
}
