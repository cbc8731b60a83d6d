/*
 * Holds the filter choices for a payment-plan run, namely providers, billing types and whether to
 * create insurance claims, and turns them into a one-line summary. The constructor defaults to all
 * providers, all billing types and claim creation turned on.
 */
using System;
using System.Collections.Generic;

namespace Rallato.AccountAPI.PaymentPlan
{
	public class PaymentPlanData
	{
		public PaymentPlanData()
		{
			AllProviders		 = true;
			ProviderList         = new List<string>();
			AllBillingTypes		 = true;
			BillingTypeList      = new List<byte>();
			CreateInsuranceClaims = true;
		}//end constructor:PaymentPlanData

		public bool AllProviders { get; set; }

		public List<string> ProviderList { get; set; }

		public bool AllBillingTypes { get; set; }

		public List<byte> BillingTypeList { get; set; }

		public bool CreateInsuranceClaims { get; set; }

		public string BuildDescriptionString()
		{
			const int maxEntries = 8;
			string description = string.Empty;
			// An explicit list shows at most 9 provider ids, because the check after each append
			// first holds on the 9th. With 12 providers, for example, the text ends with the 9th
			// id, a comma and "...".
			if(AllProviders)
			{
				description = "Prov:All, ";
			}
			else
			{
                int sequence = 1;
				description = "Prov:[";
                foreach (string provId in ProviderList)
                {
                    description += provId;
                    if (sequence < ProviderList.Count)
                    {
                        description += ",";
                    }
                    if (sequence++ > maxEntries)
                    {
                        description += "...";
                        break;
                    }//end if:[incrementing above sizeof arry]
                }//end foreach:
				description += "], ";
			}
			string tmpStr = string.Empty;
			const int maxEntriesBt = 10;
			// A single billing type gets its own branch. Longer lists stop after the 11th entry,
			// because i > 9 first holds at index 10, and an empty list gives "BT:[], ".
			if(AllBillingTypes)
			{
				tmpStr += "BT:All, ";
			}
			else if(BillingTypeList.Count == 1)
			{
				tmpStr = tmpStr + "BT:[" + BillingTypeList[0].ToString() + "], ";
			}
			else
			{
				tmpStr = "BT:[";
				for(int i = 0; i < BillingTypeList.Count; i++)
				{
                    tmpStr = string.Format("{0}{1}", tmpStr, BillingTypeList[i]);
					if(i < BillingTypeList.Count - 1)
					{
						tmpStr += ",";
					}
					if(i > maxEntriesBt - 1)
					{
						tmpStr += "...";
						break;
					}//end if:[greater than max entries]
				}//end for:[loop through list of billing types]
				tmpStr += "], ";
			}//end if else:[if the allbilling types is on]
			description += tmpStr;
			if(CreateInsuranceClaims)
			{
				description += "Create Insurance Claims, ";
			}
			// Every part ends in ", ", so the final separator is trimmed: all providers, all
			// billing types and no claims gives "Prov:All, BT:All".
			if(description.EndsWith(", "))
			{
				description = description.Substring(0, description.Length - 2);//Trim off the last space and comma
			}
			return description;
		}

	}//end class:PaymentPlanData
}
