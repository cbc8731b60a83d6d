/*
 * Answers feature-availability questions for the point-of-sale, learn-edition and practice-pay
 * interfaces from one class. Some answers are fixed constants and one depends on the current
 * business rule region. Two look up named flags through the aliased helper, learn edition goes
 * through the static factory on LearnEditionServices, and practice pay reads a stored integer.
 */
using FeatureFlipperDAO = FeatuerFlipperHelper.FeatureFlipperHelper;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;
using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Pelnero.Common.DataAccess
{
	public class FeatureFlipperDao : IPosFeatureFlipperDao, ILearnFeatureFlipperDao, IPracticePayFlipperDao
	{

		#region Public Methods

		public PosProvider GetPosProvider()
		{
			return PosProvider.Worldpay;
		}

		public bool IsDorroRixFeatureAvailable()
		{
			// True only when the business rule region is USA; every other region reports the
			// feature as unavailable.
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA;
		}

		public bool IsDorroRixVoidFeatureAvailable()
		{
			return true;
		}

		public bool IsDorroRixRefundFeatureAvailable()
		{
			return true;
		}

		public bool IsDorroRixSaveCardFeatureAvailable()
		{
			return true;
		}

		public bool IsDorroRixReprintFeatureAvailable()
		{
			return true;
		}

		public bool IsDorroRixPaymentAgreementFeatureAvailable()
		{
			return true;
		}

		public bool RcmDashboardFeatureAvailable()
		{
			// The flag name passed is the same as the method name, so renaming one without the
			// other changes which flag is read.
			return FeatureFlipperDAO.IsFeatureEnabled("RcmDashboardFeatureAvailable");
		}
		public bool SendRequestToPayFeatureAvailable()
		{
			return FeatureFlipperDAO.IsFeatureEnabled("SendRequestToPayFeatureAvailable");
		}
		public bool IsLearnEdition()
		{
			// LearnEditionServices.Factory must be assigned before this runs, because a null
			// factory throws here.
			return LearnEditionServices.Factory.Make().Execute();
		}
		public bool IsPracticePayEnabled()
		{
			// A missing setting defaults to 0, so practice pay is on only when the stored value is
			// exactly 1.
			return RegFuncs.ReadInfInt("Features", "PracticePayEnabled", 0) == 1;
		}
		#endregion Public Methods

	}
}
