/*
 * Plain data holder for one selectable provider, filled from user records and listed in the
 * provider combo box.
 */
namespace Rallato.AccountAPI.Settings.Models
{
	public class ProviderModel : IProviderModel
	{
		#region Public Properties 

		#region IProviderModel Members

		public string ProviderId{ get; set; }
		
		public string LastName{ get; set; }
		
		public string FirstName{ get; set; }
		
		public string Initial{ get; set; }
		
		public string Title{ get; set; }

		#endregion IProviderModel Members

        #endregion Public Properties
    }
}
