/*
 * Describes one option key as resolved for storage: its section and key names, plus its info,
 * migration and size attributes.
 */
using Rallato.Common;
using Rallato.Common.Attributes;

namespace Rallato.OptionProvider.Services
{
    public interface IOptionKeyInfo
    {
        OptionKey Key { get; }
        string Optionkey { get; }
        string Optionsection { get; }
        OptionInfoAttribute Info { get; }
        OptionMigrationAttribute MigrationInfo { get; }
        OptionValueSizeAttribute SizeInfo { get; }
    }
}
