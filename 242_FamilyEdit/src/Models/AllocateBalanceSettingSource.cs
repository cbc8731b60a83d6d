namespace FamilyEdit.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Common;
    using Rallato.Common.Finance;
    using Rallato.PORep.Misc;

    /// <summary>
    /// Represents Allocate Balance options data source.
    /// </summary>
    public class AllocateBalanceSettingSource : SettingsDataSourceBaseModel, IAllocateBalanceSettingDataSource
    {
        /// <summary>
        /// Uses the shared default options provider. The other constructor lets a different
        /// provider be supplied.
        /// </summary>
        public AllocateBalanceSettingSource()
            : base(OptionsProvider.Default)
        {
        }

        public AllocateBalanceSettingSource(IOptionsProviderService optionsProviderService)
            : base(optionsProviderService)
        {
        }

        /// <summary>
        /// Gets or sets charge adjustment type id.
        /// </summary>
        public int ChargeAdjustmentTypeId { get; set; }

        /// <summary>
        /// Gets or sets credit adjustment type id.
        /// </summary>
        public int CreditAdjustmentTypeId { get; set; }

        /// <summary>
        /// Gets or sets flag that indicates whether under/over itemized allocation offsetting is enabled.
        /// </summary>
        public bool IsItemizeAllocationOffsettingEnabled { get; set; }

        /// <inheritdoc />
        public IList<IAdjustmentType> LoadAdjustmentTypes()
        {
            return DefAdjustmentRecord.LoadAllAdjustments().ToList<IAdjustmentType>();
        }

        /// <inheritdoc />
        public override void Load()
        {
            this.ChargeAdjustmentTypeId = this.OptionsProviderService.GetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditChargeAdjustmentTypeId, 0);
            this.CreditAdjustmentTypeId = this.OptionsProviderService.GetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditCreditAdjustmentTypeId, 0);
        }

        /// <inheritdoc />
        public override void Save()
        {
            this.OptionsProviderService.SetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditChargeAdjustmentTypeId, this.ChargeAdjustmentTypeId);
            this.OptionsProviderService.SetOptionValue(OptionSection.Family, OptionKey.DefaultFamilyEditCreditAdjustmentTypeId, this.CreditAdjustmentTypeId);
        }
    }
}
