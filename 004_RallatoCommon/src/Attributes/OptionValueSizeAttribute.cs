using System;

namespace Rallato.Common.Attributes
{
    /// <summary>
    /// Gives an option's maximum value size, either as a number or as an OptionStringValueSize
    /// member cast to uint.
    /// </summary>
    public class OptionValueSizeAttribute : Attribute
    {
        public uint Size { get; }

        public OptionValueSizeAttribute(uint size)
        {
            Size = size;
        }

        public OptionValueSizeAttribute(OptionStringValueSize size)
        {
            Size = (uint)size;
        }
    }
}
