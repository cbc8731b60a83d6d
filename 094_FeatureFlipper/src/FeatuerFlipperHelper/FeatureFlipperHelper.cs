/*
 * Static wrappers let callers read or toggle database feature flags without handling errors. Each
 * call gets a controller from FeatureFlipperController.Make, and any exception is caught and
 * written to the console.
 */
using System;
using FeatureFlipper.Controllers;

namespace FeatuerFlipperHelper
{
	public static class FeatureFlipperHelper
	{
		public static bool IsFeatureEnabled(String featureName)
		{
			try
			{
				return FeatureFlipperController.Make().IsDatabaseFeatureEnabled(featureName);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error in reading feature flipper info for " + featureName + ": " + ex.Message);
			}

			// Reached only when the lookup threw, so a flag that cannot be read counts as
			// disabled.
			return false;
		}

		public static void EnableFeature(String featureName)
		{
			try
			{
				FeatureFlipperController.Make().SetDatabaseFeature(featureName, true);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error enabling feature flipper for " + featureName + ": " + ex.Message);
			}
		}

		public static void DisableFeature(String featureName)
		{
			try
			{
				FeatureFlipperController.Make().SetDatabaseFeature(featureName, false);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error disabling feature flipper for " + featureName + ": " + ex.Message);
			}


		}
	}
}
