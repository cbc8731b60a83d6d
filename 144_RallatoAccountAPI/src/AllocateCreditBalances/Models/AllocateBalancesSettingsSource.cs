/*
 * Holds the allocation settings: default charge and credit adjustment type IDs and a flag for
 * itemized offsetting. These are persisted through an options provider service supplied by the
 * base class. Call Load to fill the properties from stored options, let the caller edit them, then
 * call Save to write all three back. Changes to the properties are not stored until Save runs.
 * LoadAdjustmentTypes supplies the list of adjustment types to choose from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.Settings.Models;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.PORep;
using Rallato.PORep.Misc;

namespace Rallato.AccountAPI.AllocateCreditBalances.Models
{
    internal class AllocateBalancesSettingsSource : SettingsDataSourceBaseModel, IAllocateBalanceSettingDataSource
    {
        #region ctors

        /// <summary>
        /// Uses the shared default options provider. The other constructor accepts an injected
        /// service instead.
        /// </summary>
        public AllocateBalancesSettingsSource() : base(OptionsProvider.Default)
        {
        }

        public AllocateBalancesSettingsSource(IOptionsProviderService optionsProviderService) :
            base(optionsProviderService)
        {
        }

        #endregion ctors

        /// <summary>
        ///     Gets or sets the ChargeAdjustmentTypeId.
        /// </summary>
        public int ChargeAdjustmentTypeId { get; set; }

        /// <summary>
        ///     Gets or sets the CreditAdjustmentTypeId.
        /// </summary>
        public int CreditAdjustmentTypeId { get; set; }

        public bool IsItemizeAllocationOffsettingEnabled { get; set; }

        public IList<IAdjustmentType> LoadAdjustmentTypes()
        {
            // Reads every adjustment definition record and converts each one, so the list is
            // rebuilt on every call.
            return DefAdjustmentRecord.LoadAll().Select(t => AdjustmentTypeConverter.Convert(t)).ToList();
        }

        public override void Load()
        {
            // When an option has not been stored, both type IDs default to 1 and the flag defaults
            // to false.
            ChargeAdjustmentTypeId              = OptionsProviderService.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 1);
            CreditAdjustmentTypeId              = OptionsProviderService.GetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, 1);
            IsItemizeAllocationOffsettingEnabled = OptionsProviderService.GetOptionValue(OptionKey.IsItemizeAllocationOffsettingEnabled, false);
        }

        public override void Save()
        {
            OptionsProviderService.SetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, ChargeAdjustmentTypeId);
            OptionsProviderService.SetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, CreditAdjustmentTypeId);
            OptionsProviderService.SetOptionValue(OptionKey.IsItemizeAllocationOffsettingEnabled, IsItemizeAllocationOffsettingEnabled);
        }
    }
}
