using System;

namespace Rallato.Common.Attributes
{
    /// <summary>
    /// Marks an OptionKey member with its section, or as machine-specific. The machine-specific
    /// constructor leaves OptionSection at its default, which GetSectionName then ignores.
    /// </summary>
    public class OptionInfoAttribute : Attribute
    {
        public OptionInfoAttribute(OptionSection optionSection)
        {
            OptionSection = optionSection;
        }

        public OptionInfoAttribute(bool isMachineSpecific)
        {
            IsMachineSpecific = isMachineSpecific;
        }

        public OptionSection OptionSection { get; private set; }

        public string KeyName { get; set; }

        public string Description { get; set; }

        public bool IsMachineSpecific { get; set; }
    }
}
