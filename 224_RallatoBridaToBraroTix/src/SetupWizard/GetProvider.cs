using Rallato.Common.Progress;
using Rallato.Shared.Forms.SelectProvider;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>The wizard's provider picker: the id of the provider picked, or null when none was.</summary>
	public static class GetProvider
	{
		public static string Launch()
		{
			return SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary, false);
		}
	}
}
