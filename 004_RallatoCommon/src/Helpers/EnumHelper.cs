/*
 * Reads enum display text from Description attributes, found by reflecting on the field named by a
 * value's ToString, and maps strings or numbers back to enum values. StringValue is the shared
 * lookup behind GetEnumDescriptions and GetEnumFromString, so both see the same text.
 * RegionSpecificStringValue adds a choice between regional and alternate descriptions, driven by
 * BussinessRegionGetter.BusinessRuleRegion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rallato.Common.Helpers
{
    public static class EnumHelper
    {

        /// <summary>
        ///	Gets all the enum descriptions for T.
        /// </summary>
        public static List<string> GetEnumDescriptions<T>(this T source)
        {
            List<string> result = new List<string>();
            // Only the type T is used and the value of source is ignored; a non-enum T makes
            // Enum.GetValues throw.
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                result.Add(value.StringValue<T>());
            }
            return result;
        }

        /// <summary>
        ///	Gets the description for the current enum value.
        /// </summary>
        public static string StringValue<T>(this T source)
        {
            var type = source.GetType();
            // A value without a field of its own, such as an undefined number or a combined flags
            // value, finds nothing here and yields an empty string.
            var fieldInfo = type.GetField(source.ToString());
            if (fieldInfo == null)
                return String.Empty;
            var attributes = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            return source.ToString();
        }

        public static string RegionSpecificStringValue(this object source)
        {
            return source.RegionSpecificStringValue(false);
        }

        public static string RegionSpecificStringValue(this object source, bool useAltDescription)
        {
            var type = source.GetType();
            var fieldInfo = type.GetField(source.ToString());
            // Unlike StringValue, a value without a field falls back to ToString rather than an
            // empty string.
            if (fieldInfo == null)
                return source.ToString();
            // The filter is on the standard DescriptionAttribute; the as-cast below then separates
            // the project's attribute from a plain one, and a plain one falls through to its
            // Description.
            var description = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();

            var descAttribute = description as Attributes.DescriptionAttribute;
            if (descAttribute != null)
            {
                // Canada uses the Canada pair of descriptions and every other region uses the
                // default pair; within the pair, useAltDescription picks the alternate text.
                if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                    return RegionSpecificStringValue(descAttribute.CanadaDescription, descAttribute.AltCanadaDescription, useAltDescription);
                else
                    return RegionSpecificStringValue(descAttribute.Description, descAttribute.AltDescription, useAltDescription);
            }

            if (description != null)
                return description.Description;

            return source.ToString();
        }

        private static string RegionSpecificStringValue(string description, string altDescription, bool useAltDescription)
        {
            return useAltDescription ? altDescription : description;
        }

        public static object GetEnumFromString<T>(this T source, string str)
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                // The match on description text is case-sensitive. The first value whose text
                // matches is returned boxed, and null is returned when none does, so two values
                // sharing a description always resolve to the earlier one.
                if (str == value.StringValue<T>())
                {
                    return value;
                }
            }
            return null;
        }

        public static T GetCustomAttribute<T>(this Enum enumValue)
            where T : Attribute
        {
            var memInfo = enumValue.GetType().GetMember(enumValue.ToString());
            // An empty member list yields default(T), which is null for an attribute type, the
            // same result as a member without the attribute.
            if (memInfo.Length == 0)
            {
                // Something is wrong.
                return default(T);
            }
            return memInfo.First()
                .GetCustomAttributes(typeof(T), false)
                .OfType<T>()
                .FirstOrDefault();
        }

        public static int ToInt32(this Enum enumValue)
        {
            return Convert.ToInt32(enumValue);
        }

        public static T ToEnum<T>(this object value) where T : Enum
        {
            var enumT = typeof(T);
            // ChangeType first converts value to the underlying type, so the string "2" becomes
            // int 2 for an int-based enum; a value it cannot convert makes it throw.
            var ci = Convert.ChangeType(value, enumT.GetEnumUnderlyingType());
            // An undefined number returns default(T), the enum's zero value, whether or not zero
            // is a defined member.
            if (!enumT.IsEnumDefined(ci))
                return default(T);
            return (T)ci;
        }
    }
}
