/*
 * Declares one adjustment entry with six sets of amount, quantity and reason code, the first set
 * unnumbered and the others suffixed 2 to 6, plus one group code. Amounts are double and
 * quantities are int.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization.Formatters;
using ClaimsApi.Business;
using ClaimsApi.Interfaces;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IAdjustmentsItemDto
    {
        /// <summary>
        /// Names line up by suffix, so the third set is Amount3, Quantity3 and ReasonCd3, sent as
        /// amount3, quantity3 and reasonCd3.
        /// </summary>
        [JsonProperty("amount")] 
        double Amount { get; set; }    
    
        [JsonProperty("amount2")] 
        double Amount2 { get; set; }    
    
        [JsonProperty("amount3")] 
        double Amount3 { get; set; }    
    
        [JsonProperty("amount4")] 
        double Amount4 { get; set; }

        [JsonProperty("amount5")]
        double Amount5 { get; set; }

        [JsonProperty("amount6")]
        double Amount6 { get; set; } 

        /// <summary>
        /// Only one GroupCd exists, so it covers all six sets in the entry.
        /// </summary>
        [JsonProperty("groupCd")] 
        string GroupCd { get; set; }   

        [JsonProperty("quantity")] 
        int Quantity { get; set; }   

        [JsonProperty("quantity2")] 
        int Quantity2 { get; set; } 

        [JsonProperty("quantity3")] 
        int Quantity3 { get; set; } 

        [JsonProperty("quantity4")] 
        int Quantity4 { get; set; } 

        [JsonProperty("quantity5")] 
        int Quantity5 { get; set; }

        [JsonProperty("quantity6")] 
        int Quantity6 { get; set; }

        [JsonProperty("reasonCd")] 
        string ReasonCd { get; set; }   

        [JsonProperty("reasonCd2")] 
        string ReasonCd2 { get; set; }   

        [JsonProperty("reasonCd3")] 
        string ReasonCd3 { get; set; }   

        [JsonProperty("reasonCd4")] 
        string ReasonCd4 { get; set; }

        [JsonProperty("reasonCd5")]
        string ReasonCd5 { get; set; }

        [JsonProperty("reasonCd6")]
        string ReasonCd6 { get; set; }
    }
}
