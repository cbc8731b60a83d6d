/*
 * Wraps one batch with its acknowledgement URLs, version and service data type; ERA_Processor
 * writes Data. No defaults are set, so omitted keys stay null.
 */
using ERA.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ERA.Models
{
	public class PackageModel : IPackageModel
    {
		[JsonProperty("acknowledgeUrls")]
		public List<string> AcknowledgeUrls { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }
		
		[JsonProperty("serviceDataType")]
		public string ServiceDataType { get; set; }
		
		[JsonProperty("data")]
		public DataModel Data { get; set; }
	}
}
