/*
 * Holds the chosen charge and credit adjustment type ids and the itemized offsetting flag. Load
 * and Save move these settings, and LoadAdjustmentTypes returns the available choices.
 */
using Rallato.Common.Finance;
using System.Collections.Generic;

namespace FamilyEdit.Models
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
