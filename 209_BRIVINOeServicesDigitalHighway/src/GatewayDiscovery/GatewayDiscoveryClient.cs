/*
 * Finds a gateway on the local network using WCF Discovery over UDP. It raises GatewayDiscovered
 * for the first gateway whose practice id matches the one given to the constructor.
 * BeginGatewayDiscovery opens an announcement listener and sends a find probe. Each online
 * announcement heard triggers a fresh probe, so gateways that appear later are still found.
 * BeginGatewayDiscovery must run before EndGatewayDiscovery, which reads the host it creates.
 */
#region

using System;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using System.Xml.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Utilities;

#endregion

namespace BRIVINO.eServices.DigitalHighway.GatewayDiscovery
{
	public class GatewayDiscoveryClient
	{

		#region Members

		private ServiceHost announcementServiceHost;
		private DiscoveryClient discoveryClient;
		private AnnouncementService announcementService;
		private readonly string practiceId;
		/// <summary>
		/// True from the start of a FindAsync until FindCompleted fires, and it guards the cancel
		/// calls.
		/// </summary>
		private bool isFinding;

		#endregion

		#region Public Events

		public event EventHandler<GatewayDiscoveredEventArgs> GatewayDiscovered;

		protected virtual void OnGatewayDiscovered(GatewayDiscoveredEventArgs e)
		{
			if (GatewayDiscovered != null)
			{
				GatewayDiscovered(this, e);
			}
		}

		#endregion

		#region Constructor(s)

		public GatewayDiscoveryClient(string practiceId)
		{
			this.practiceId = practiceId;

			announcementService = new AnnouncementService();
			announcementService.OnlineAnnouncementReceived += (sender, e) => SendDiscoveryMulticast();

			discoveryClient = new DiscoveryClient(new UdpDiscoveryEndpoint());
			discoveryClient.FindProgressChanged += GatewayServiceFound;
			discoveryClient.FindCompleted += (sender, e) => isFinding = false;
		}

		#endregion

		#region Public Methods

		public void BeginGatewayDiscovery()
		{
			announcementServiceHost = new ServiceHost(announcementService);
			announcementServiceHost.AddServiceEndpoint(new UdpAnnouncementEndpoint());
			announcementServiceHost.Open();
			SendDiscoveryMulticast();

			Logger.Info("Gateway discovery client searching for Gateway");
		}

		public void EndGatewayDiscovery()
		{
			// Only an Opening or Opened host is touched: an opening one is aborted and an open one
			// closed, while other states are left alone.
			switch (announcementServiceHost.State)
			{
				case CommunicationState.Opening:
					announcementServiceHost.Abort();
					break;
				case CommunicationState.Opened:
					announcementServiceHost.Close();
					break;
			}

			if (isFinding)
			{
				discoveryClient.CancelAsync(discoveryClient);
			}
		}

		#endregion

		#region Implementation

		private void SendDiscoveryMulticast()
		{
			// A running find is cancelled first so only one probe is outstanding. The client
			// itself is the userState token that CancelAsync matches.
			if (isFinding)
			{
				discoveryClient.CancelAsync(discoveryClient);
			}

			isFinding = true;
			discoveryClient.FindAsync(new FindCriteria(typeof (IGatewayDiscovery)), discoveryClient);
		}

		private void GatewayServiceFound(object sender, FindProgressChangedEventArgs e)
		{
			// Only the first extension element is read, and it is expected to carry machineName
			// and practiceId children.
			var gatewayMetadata = e.EndpointDiscoveryMetadata.Extensions[0];

			if (gatewayMetadata != null)
			{
				try
				{
					// A missing child element makes Element return null and .Value throw, which
					// the catch below logs.
					var machineName = gatewayMetadata.Element(XName.Get("machineName")).Value;
					var practiceId = gatewayMetadata.Element(XName.Get("practiceId")).Value;

					Logger.Info(string.Format("Gateway Discovered\n\tMachine Name: {0}\n\tPractice Id: {1}", machineName,
											   practiceId));

					// Uses plain case-sensitive string equality. The event is raised before
					// discovery ends, so handlers run while the host is still open, and a mismatch
					// leaves the search running.
					if (practiceId == this.practiceId)
					{
						Logger.Info("Practice Id Match.");
						OnGatewayDiscovered(new GatewayDiscoveredEventArgs(machineName, practiceId));
						EndGatewayDiscovery();
					}
					else
					{
						Logger.Info(string.Format("Parctice Id Mismatch, Gateway:{0}, Discovered{1}", this.practiceId, practiceId));
					}
				}
				catch (Exception exception)
				{
					Logger.Error(
						string.Format("Unable to parse Gateway Discovery Probe Match Metadata: {0}", gatewayMetadata),
						exception);
				}
			}
		}

		#endregion
	}
}
