/*
 * Supplies practice setup data: operatory, provider and staff list providers, the single practice
 * record, a feature setting and the total staff count. The staff provider's filter is fixed once,
 * at construction, from that feature setting.
 */
using System;
using Rallato.Common;
using Rallato.Common.Controls.Core;
using Rallato.Controls.Core.DataProviders;
using Rallato.POAssist;
using Rallato.Shared.Nondb;
using Rallato.Office.API.PracticeSetup.Data;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.Office.API.PracticeSetup
{
	public class PracticeSetupDao : IPracticeSetupDao
	{
		public IOperatoryDataProvider OperatoryProvider { get; } = new DetailedOperatoryProvider();

		public IProviderDataProviderWithRefresh StaffProvider { get; }

		public IProviderDataProviderWithRefresh ProviderProvider { get; } = new ProviderStaffDataProvider(Common.Progress.EUserFilter.PrimarySecondaryStaff);


		public PracticeSetupDao()
		{
			// Only a setting value of 1 adds external staff to the filter. The default of 0 and
			// any other value keep plain staff.
			if ( ExternalUserEnabledIsOn() )
			{
				StaffProvider = new ProviderStaffDataProvider(Common.Progress.EUserFilter.ExternalStaff | Common.Progress.EUserFilter.Staff);
			}
			else
			{
				StaffProvider = new ProviderStaffDataProvider(Common.Progress.EUserFilter.Staff);
			}
		}

		public PracticeRecord GetPractice()
		{
			var dao = new BasicRallatoDao(Manager.GetNewConnection());
			var practices = dao.LoadAll<PracticeRecord>();
			// Zero practice records and several practice records both yield null, so callers get a
			// record only when exactly one exists.
			return practices.Count == 1 ? practices[0] : null;
		}

		public bool ExternalUserEnabledIsOn()
		{
			return RegFuncs.ReadInfInt("FEATURES", "ExternalUserEnabled", 0) == 1;
		}

		public int GetAllStaffCount()
		{
			return RallatoSysCache.Users.AllStaff.Count;
		}
	}
}
