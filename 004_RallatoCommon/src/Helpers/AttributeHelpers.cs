/*
 * Reflection shortcuts that fetch attributes of a given type from an object's named member, from a
 * property, or from a type.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#endregion

namespace Rallato.Common.Helpers
{
    public static class AttributeHelpers
    {
        public static T GetMemberAttribute<T>(this object obj, string memberName) where T : Attribute
        {
            // When the name is overloaded, only the first public match is checked.
            MemberInfo mi = obj.GetType().GetMember(memberName).FirstOrDefault();
            return Attribute.GetCustomAttribute(mi, typeof (T)) as T;
        }

        public static T GetPropertyAttribute<T>(this PropertyInfo propertyInfo)
        {
            // Inherited attributes are not searched; the result is default(T) when none is
            // present.
            return propertyInfo.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<T> GetTypeAttributes<T>(this Type type)
        {
            return type.GetCustomAttributes(typeof (T), false).OfType<T>();
        }
    }
}
