/*
 * Auto login counts as available when the Feature/ADAutoLogin app setting is 1, which is also its
 * default.
 */
using Rallato.Shared.Nondb;

namespace Rallato.Security
{
	public class ActiveDirectoryFeatureFlipper : IActiveDirectoryFeatureFlipper
	{
		public bool IsAutoLoginAvailable()
		{
			var featureEnabled = RegFuncs.GetAppSettingsInt(@"Feature", @"ADAutoLogin", 1);
			return featureEnabled == 1;
		}
	}
}
