/*
 * Holds an office contact name and up to three qualifier and number pairs. The constructor sets
 * all of them to empty, so omitted keys read as empty rather than null.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	
	public class ContactInfoModel : IContactInfoModel
    {
		public ContactInfoModel()
		{
			ContactName = "";
			CommunicationNumberQualifier1 = "";
			CommunicationNumber1 = "";
			CommunicationNumberQualifier2 = "";
			CommunicationNumber2 = "";
			CommunicationNumberQualifier3 = "";
			CommunicationNumber3 = "";
		}

		/// <summary>
		/// Overwrites all seven fields of the target with this instance's values and keeps the
		/// target object itself. Strings are immutable, so a later assignment on either object
		/// leaves the other unchanged.
		/// </summary>
		public void CopyTo(IContactInfoModel contactCopy)
		{
			contactCopy.ContactName = this.ContactName;
			contactCopy.CommunicationNumberQualifier1 = this.CommunicationNumberQualifier1;
			contactCopy.CommunicationNumber1 = this.CommunicationNumber1;
			contactCopy.CommunicationNumberQualifier2 = this.CommunicationNumberQualifier2;
			contactCopy.CommunicationNumber2 = this.CommunicationNumber2;
			contactCopy.CommunicationNumberQualifier3 = this.CommunicationNumberQualifier3;
			contactCopy.CommunicationNumber3 = this.CommunicationNumber3;
		}

		[JsonProperty("contactName")]
		public string ContactName { get; set; }
		
		[JsonProperty("communicationNumberQualifier1")]
		public string CommunicationNumberQualifier1 { get; set; }
		
		[JsonProperty("communicationNumber1")]
		public string CommunicationNumber1 { get; set; }
		
		[JsonProperty("communicationNumberQualifier2")]
		public string CommunicationNumberQualifier2 { get; set; }
		
		[JsonProperty("communicationNumber2")]
		public string CommunicationNumber2 { get; set; }
		
		[JsonProperty("communicationNumberQualifier3")]
		public string CommunicationNumberQualifier3 { get; set; }
		
		[JsonProperty("communicationNumber3")]
		public string CommunicationNumber3 { get; set; }
	}
}
