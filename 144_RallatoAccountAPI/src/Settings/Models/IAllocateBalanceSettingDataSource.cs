/*
 * Settings store for the charge and credit adjustment types and the itemized offsetting flag, with
 * Load and Save plus the type list.
 */
using System.Collections.Generic;
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Settings.Models
{
    public interface IAllocateBalanceSettingDataSource
    {
        int ChargeAdjustmentTypeId { get; set; }

        int CreditAdjustmentTypeId { get; set; }
        bool IsItemizeAllocationOffsettingEnabled { get; set; }

        IList<IAdjustmentType> LoadAdjustmentTypes();

        void Load();
        void Save();
    }
}
