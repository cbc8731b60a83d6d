/*
 * Event data for a connection to a parent broker: its URL, a command type and a latency figure.
 * All three are set once by the constructor and are read-only to other code afterwards.
 */
#region

using System;

#endregion

namespace BRIVINO.eServices.DigitalHighway.Eventing
{
	public class ParentConnectionArgs : EventArgs
	{
		#region Properties

		public string BrokerURL { get; private set; }

		public string CommandType { get; private set; }

		public long ParentConnectionLatencey { get; private set; }

		#endregion

		#region Constructors(s)

		public ParentConnectionArgs(string brokerURL, string commandType, long parentConnectionLatencey)
		{
			BrokerURL = brokerURL;
			CommandType = commandType;
			ParentConnectionLatencey = parentConnectionLatencey;
		}

		#endregion
	}
}
