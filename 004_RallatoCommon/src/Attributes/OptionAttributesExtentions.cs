/*
 * Reads OptionInfoAttribute data placed on OptionKey enum members to produce the section, key name
 * and description of a stored option. Every lookup goes through GetOptionKeyAttribute, which uses
 * reflection to find the enum field named by the value.
 */
using System;
using System.Linq;

namespace Rallato.Common.Attributes
{
    public static class OptionAttributesExtentions
    {
        public static string GetSectionName(this OptionKey optionKey)
        {
            var optionInfoAttribute = GetOptionInfoAttribute(optionKey);

            // A machine-specific option uses the current computer name as its section, so each
            // machine keeps its own value.
            return optionInfoAttribute.IsMachineSpecific
                ? Environment.MachineName
                : optionInfoAttribute.OptionSection.ToString();
        }

        public static string GetKeyName(this OptionKey optionKey)
        {
            // Any exception, including the InvalidOperationException from a missing attribute, is
            // swallowed so the key falls back to the enum member's name.
            try
            {
                var keyName = GetOptionInfoAttribute(optionKey).KeyName;

                if (string.IsNullOrWhiteSpace(keyName))
                {
                    keyName = optionKey.ToString();
                }

                return keyName;
            }
            catch { return optionKey.ToString(); } // Throw when option attribute is missing
        }

        public static string GetDescription(this OptionKey optionKey)
        {
            // Unlike GetKeyName, this lets the InvalidOperationException escape when the attribute
            // is absent.
            return GetOptionInfoAttribute(optionKey).Description;
        }

        public static OptionInfoAttribute GetOptionInfoAttribute(this OptionKey optionKey)
        {
            var attr = optionKey.GetOptionKeyAttribute<OptionInfoAttribute>();

            if (attr != null) return attr;

            throw new InvalidOperationException("OptionInfoAttribute is missing.");
        }

        public static bool HasOptionInfoAttribute(this OptionKey optionKey)
        {
            return optionKey.GetOptionKeyAttribute<OptionInfoAttribute>() != null;
        }

        public static T GetOptionKeyAttribute<T>(this OptionKey optionKey) where T : Attribute
        {
            // The attribute is read from the enum field whose name equals the value's ToString
            // text.
            var key = typeof(OptionKey).GetMember(optionKey.ToString()).FirstOrDefault();
            var optionKeyAttribute = Attribute.GetCustomAttribute(key, typeof(T));

            return optionKeyAttribute as T;
        }
    }
}
