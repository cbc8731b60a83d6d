using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Queues;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
	/// <summary>
	/// The CommandBrokerSubscription defines a consumer subscribing to receive events from a registered publisher.
	/// </summary>
	public class CommandBrokerSubscription
	{
		private string id = string.Empty;
		/// <summary>
		/// A unique for this particular client instance.  Essentially PID.
		/// </summary>
		
		private string companyName = string.Empty;
		/// <summary>
		/// Used when multiple ISVs connect to the service stack with different products.
		/// </summary>
		
		private string address = string.Empty;
		/// <summary>
		/// The address of the event receiver for the client connected.
		/// </summary>
		
		private IBrokerServiceCallback broker;
		/// <summary>
		/// The callback which allows events to be de-multiplex'ed internally.
		/// </summary>

		public string Id
		{
			get{ return id; }
			set{ id = value; }
		}

		public string CompanyName
		{
			get{ return companyName; }
			set{ companyName = value; }
		}

		[XmlIgnore]
		public IBrokerServiceCallback Broker
		{
			get{ return broker; }
			set{ broker = value; }
		}
	}
}
