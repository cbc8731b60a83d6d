/*
 * Holds version and broker details for an audit reply; the constructor stamps the local time,
 * leaves the broker address empty and sets every version field to "UNKNOWN" until a caller fills
 * it in.
 */
using System;
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
	public class AuditResponse
	{
		public string BrokerAddress { get; set; }
		public DateTime DateTimeStamp { get; set; }
		public string eSyncHighwayVersion { get; set; }
		public string eSyncClientVersion { get; set; }
		public string PelneroVersion { get; set; }
		public string PelneroBetaSite { get; set; }

        public AuditResponse()
        {
			DateTimeStamp = DateTime.Now;
			BrokerAddress = string.Empty;
			eSyncHighwayVersion = "UNKNOWN";
			eSyncClientVersion = "UNKNOWN";
			PelneroVersion = "UNKNOWN";
			PelneroBetaSite = "UNKNOWN";
		}
	}
}
