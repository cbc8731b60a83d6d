/*
 * Settings store for automatic prepayment allocation: an on/off flag, a target provider, the
 * provider list, Load and Save.
 */
using System.Collections.Generic;

namespace Rallato.AccountAPI.Settings.Models
{
    public interface IAutoPrepaymentAllocationSource
    {
        bool IsPrepaymentAllocationEnabled { get; set; }
        IProviderModel AutoPrepaymentAllocationProvider { get; set; }

        void Load();
        void Save();
        IList<IProviderModel> Providers { get; }
    }
}
