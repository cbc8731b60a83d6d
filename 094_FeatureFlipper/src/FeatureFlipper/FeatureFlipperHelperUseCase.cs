/*
 * Maps enable, disable, query and reset requests onto the injected DAO. Database flags go through
 * the stored-procedure methods and workstation flags through the registry methods. Flags are
 * integers: enabling writes 1 and disabling writes 0.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Misc;
using FeatureFlipper.Interfaces;

namespace FeatureFlipper
{
	public class FeatureFlipperHelperUseCase : IFeatureFlipperHelper
	{

		private readonly IFeatureFlipperDao featureFlipperDao;

        public static IFeatureFlipperControllerFactory Factory { get; set; }



        public FeatureFlipperHelperUseCase(IFeatureFlipperDao dao)
		{
			featureFlipperDao = dao;
		}


		public void DisableFeatureFlipper(string featureFlipperName, EFeatureFlipperType featureFlipperType)
		{
			switch (featureFlipperType)
			{
				case EFeatureFlipperType.Database:
					featureFlipperDao.SetDbFeature(featureFlipperName, 0);
					break;
				case EFeatureFlipperType.Workstation:
					featureFlipperDao.SetRegistryInt(featureFlipperName, 0);
					break;

			}
		}

		public void EnableFeatureFlipper(string featureFlipperName, EFeatureFlipperType featureFlipperType)
		{
			switch (featureFlipperType)
			{
				case EFeatureFlipperType.Database:
					featureFlipperDao.SetDbFeature(featureFlipperName, 1);
					break;
				case EFeatureFlipperType.Workstation:
					featureFlipperDao.SetRegistryInt(featureFlipperName, 1);
					break;

			}
		}

		public bool IsFeatureFlipperEnabled(string featureFlipperName, EFeatureFlipperType featureFlipperType)
		{
			switch (featureFlipperType)
			{
				case EFeatureFlipperType.Database:
					// Only an exact 1 counts as enabled, so the DAO's fallback of 0 after a failed
					// query reads as disabled.
					return 1 == featureFlipperDao.GetDBFeatureEnabled(featureFlipperName);
				case EFeatureFlipperType.Workstation:
					return 1 == featureFlipperDao.GetRegistryInt(featureFlipperName);
			}

			// Reached for any type other than Database or Workstation, which reports the flag as
			// disabled.
			return false;
		}

		/// <summary>
		/// Only database flags are reset, by writing 2; a Workstation type leaves storage
		/// untouched.
		/// </summary>
		public void ResetFeatureFlipperToDefault(string featureFlipperName, EFeatureFlipperType featureFlipperType)
		{
			if (featureFlipperType == EFeatureFlipperType.Database)
			{
				featureFlipperDao.SetDbFeature(featureFlipperName, 2);
			}
		}
	}
}
