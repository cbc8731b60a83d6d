/*
 * Holds the storage names and attributes resolved for one option key, as built by
 * OptionsProviderService.BuildOptionKeyInfo.
 */
using Rallato.Common;
using Rallato.Common.Attributes;

namespace Rallato.OptionProvider.Services
{
    internal class OptionKeyInfo : IOptionKeyInfo
    {
        public OptionKeyInfo( OptionKey key, string optionsection, string optionkey, OptionInfoAttribute info, OptionMigrationAttribute migrationInfo, OptionValueSizeAttribute size )
        {
            Key = key;
            Optionsection = optionsection;
            Optionkey = optionkey;
            Info = info;
            MigrationInfo = migrationInfo;
            // A key without a size attribute gets one with OptionStringValueSize.Default, so
            // readers such as the INF provider can use SizeInfo.Size without a null check. Info
            // and MigrationInfo may stay null.
            SizeInfo = size ?? new OptionValueSizeAttribute( OptionStringValueSize.Default );
        }

        public OptionKey Key { get; private set; }
        public string Optionsection { get; private set; }
        public string Optionkey { get; private set; }
        public OptionInfoAttribute Info { get; private set; }
        public OptionMigrationAttribute MigrationInfo { get; private set; }
        public OptionValueSizeAttribute SizeInfo { get; private set; }
    }
}
