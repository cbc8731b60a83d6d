/*
 * Returns the text of the enum member's DescriptionAttribute. When the member has no attribute, or
 * the value matches no single member (such as an undefined number), it returns ToString instead.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Pelnero.Tracing.EventTracking.Pendo.Enums
{
    public static class EnumExtentions
    {
        public static string GetDescription(this Enum value)
        {
            MemberInfo[] memInfo = value.GetType().GetMember(value.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Count() > 0)
                {
                    return ((DescriptionAttribute)attributes.ElementAt(0)).Description;
                }
            }

            return value.ToString();
        }
    }
}
