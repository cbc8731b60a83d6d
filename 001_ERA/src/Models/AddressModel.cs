/*
 * Maps a postal address from five JSON keys to strings; there is no constructor, so an omitted key
 * leaves its property null.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class AddressModel : IAddressModel
	{
		[JsonProperty("streetAddress1")]
		public string StreetAddress1 { get; set; }
		
		[JsonProperty("streetAddress2")]
		public string StreetAddress2 { get; set; }
		
		[JsonProperty("city")]
		public string City { get; set; }
		
		[JsonProperty("state")]
		public string State { get; set; }
		
		[JsonProperty("zipCode")]
		public string ZipCode { get; set; }
	}
}
