/*
 * Reads an attribute of type T that is placed on an enum member, using reflection on the member's
 * declared field.
 */
using System;
using System.Reflection;

namespace Rallato.Updater.Core.Proxy
{
    public static class EnumExt
    {
        public static T GetAttribute<T>(this Enum enumValue) where T : Attribute
        {
            return enumValue.GetType().GetTypeInfo().GetDeclaredField(enumValue.ToString()).GetCustomAttribute<T>();
        }
    }
}
