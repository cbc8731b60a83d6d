using Rallato.Shared.Nondb;

namespace Rallato.Security
{
	public class ActiveDirectoryFeatureFlipper : IActiveDirectoryFeatureFlipper
	{
		public bool IsAutoLoginAvailable()
		{
			var featureEnabled = RegFuncs.GetRegPrivateProfileInteger(@"Feature", @"ADAutoLogin", 1, @"PELNERO");
			return featureEnabled == 1;
		}
	}
}
