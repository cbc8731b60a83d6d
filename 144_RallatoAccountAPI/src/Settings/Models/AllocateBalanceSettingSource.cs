/*
 * Holds the allocation defaults for the account settings screen: the charge and credit adjustment
 * type ids and the itemized offsetting switch. Load copies the three stored option values into the
 * properties, with 0, 0 and false as defaults. The caller then edits them, and Save writes all
 * three back under the same keys, so Save before Load stores 0, 0 and false. LoadAdjustmentTypes
 * supplies the list that the ids are picked from.
 */
using System.Collections.Generic;
using System.Linq;

using Rallato.Common;
using Rallato.Common.Finance;

using Rallato.PORep.Misc;

namespace Rallato.AccountAPI.Settings.Models
{
    public class AllocateBalanceSettingSource
        : SettingsDataSourceBaseModel, IAllocateBalanceSettingDataSource
    {
        #region Public Properties

        #region IAllocateBalanceSettingDataSource Members

        public int ChargeAdjustmentTypeId { get; set; }

        public int CreditAdjustmentTypeId { get; set; }

        public bool IsItemizeAllocationOffsettingEnabled { get; set; }

        /// <summary>
        /// Queries all adjustment records on each call and copies them into a new list, so repeated
        /// calls reload the records rather than share one list.
        /// </summary>
        public IList<IAdjustmentType> LoadAdjustmentTypes()
        {
            return DefAdjustmentRecord.LoadAllAdjustments().ToList();
        }

        #endregion IAllocateBalanceSettingDataSource Members

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Uses the shared default options provider; the other constructor lets a caller supply its
        /// own service instead.
        /// </summary>
        public AllocateBalanceSettingSource()
            : base( OptionsProvider.Default )
        {
        }

        public AllocateBalanceSettingSource( IOptionsProviderService optionsProviderService )
            : base( optionsProviderService )
        {
        }

        #endregion Constructors

        #region Public Methods

        public override void Load()
        {
            ChargeAdjustmentTypeId = 
                OptionsProviderService.GetOptionValue( OptionKey.DefaultAllocationChargeAdjustmentTypeId, 0 );
            CreditAdjustmentTypeId =
                OptionsProviderService.GetOptionValue( OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0 );
            IsItemizeAllocationOffsettingEnabled =
                OptionsProviderService.GetOptionValue( OptionKey.IsItemizeAllocationOffsettingEnabled, false );
        }

        public override void Save()
        {
            OptionsProviderService.SetOptionValue(
                OptionKey.DefaultAllocationChargeAdjustmentTypeId, ChargeAdjustmentTypeId );
            OptionsProviderService.SetOptionValue(
                OptionKey.DefaultAllocationCreditAdjustmentTypeId, CreditAdjustmentTypeId );
            OptionsProviderService.SetOptionValue(
                OptionKey.IsItemizeAllocationOffsettingEnabled, IsItemizeAllocationOffsettingEnabled );
        }

        #endregion Public Methods
    }
}
