/*
 * Size limits for option string values; OptionKey applies DefinitionIdsArray through
 * OptionValueSize.
 */
namespace Rallato.Common.Attributes
{
    public enum OptionStringValueSize : uint
    {
        Default = 255,
        DefinitionIdsArray = 912
    }
}
