/*
 * Shows the claims manager view by passing it a new ClaimsManagerViewModel, built with a null
 * argument, on each View call.
 */
using ClaimsManager.Entities;

namespace ClaimsManager.Core
{
	public class ClaimsManagerPresenter
	{
		private readonly IClaimsManagerView claimsManagerView;

		public ClaimsManagerPresenter(IClaimsManagerView claimsManagerView)
		{
			this.claimsManagerView = claimsManagerView;
		}

		public void View()
		{
			var model = new ClaimsManagerViewModel(null);
			claimsManagerView.View(model);
		} 
	}
}
