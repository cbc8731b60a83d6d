/*
 * Reads and writes the insurance pay on/off option through the database options service, stored as
 * the string "1" or "0" under the InsurancePay section. Each method creates a fresh service per
 * call and logs exceptions instead of rethrowing, so a failed read reports false and a failed
 * write is only logged.
 */
using System;
using Brivino.Logging;
using Rallato.Common;
using Rallato.OptionProvider.Services;

namespace Pelnero.Common.DataAccess
{
	public class InsurancePayFeatureDao : IPayFeatureDao
	{
		public string PayFeatureName => OptionSection.InsurancePay.ToString();
		readonly ILog log = Logging.MakeLogger( typeof( InsurancePayFeatureDao ) );

		public bool IsPayFeatureAvailable()
		{
			try
			{
				string value = new DBOptionsProviderService().GetOptionValue(OptionSection.InsurancePay, OptionKey.AllowCreditCardForEstimatingInsurance, "0");
				// Only a value equal to "1" counts as enabled; a missing option falls back to "0"
				// and reads as false.
				return string.Compare("1", value) == 0;
			}
			catch ( Exception ex )
			{
				log.Error( "An error occurred checking Insurance Pay setting: " + ex.Message );
			}
			return false;
		}

		public void SetPayFeatureAvailableTo(bool setEnabled)
		{
			try
			{
				var service = new DBOptionsProviderService();
				string value = setEnabled ? "1" : "0";
				service.SetOptionValue(OptionSection.InsurancePay, OptionKey.AllowCreditCardForEstimatingInsurance, value);
			}
			catch ( Exception ex )
			{
				log.Error( string.Format( "An error occurred attempting to set Insurance Pay feature to {0}: {1}", setEnabled, ex.Message ) );
			}
		}
	}
}
