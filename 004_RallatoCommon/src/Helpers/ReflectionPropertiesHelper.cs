/*
 * Reads and writes public properties by name through reflection, reporting success as a bool and
 * writing failures to the console instead of throwing. GetPropertyOrDefault wraps TryGetProperty,
 * so to its callers a missing property and a property holding the default value look the same.
 */
using System;
using System.Reflection;

namespace Rallato.Common.Helpers
{
    public static class ReflectionPropertiesHelper
    {
        public static T GetPropertyOrDefault<T>(this object sourceObject, string propetyName)
        {
            T value;
            if (sourceObject.TryGetProperty<T>(propetyName, out value))
                return value;

            return default(T);
        }

        public static bool TryGetProperty<T>(this object sourceObject, string propetyName, out T value)
        {
            value = default(T);
            if (sourceObject == null)
                return false;

            try
            {
                // GetProperty matches the exact public name; if the name is ambiguous, it throws
                // inside the try and the method returns false.
                var propertyInfo = sourceObject.GetType().GetProperty(propetyName);

                if (propertyInfo != null && propertyInfo.CanRead)
                {
                    // A value that is not a T throws InvalidCastException, which is caught below,
                    // leaving value at default and returning false.
                    value = (T)propertyInfo.GetValue(sourceObject);
                    return true;
                }
                else
                {
                    System.Console.WriteLine(sourceObject.GetType()?.ToString() + " does not contain property with name: " + propetyName);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[E] Cannot get value of  \"" + propetyName + "\" property: " + ex.Message);
            }

            return false;
        }

        public static bool TrySetProperty(this object destObject, string propetyName, object value)
        {
            if (destObject == null)
                return false;

            try
            {
                var objProp = destObject.GetType().GetProperty(propetyName);

                if (objProp != null && objProp.CanWrite)
                {
                    // SetValue throws when value does not fit the property's type; the catch turns
                    // that into false.
                    objProp.SetValue(destObject, value);
                    return true;
                }
                else
                {
                    System.Console.WriteLine(destObject.GetType()?.ToString() + " does not contain property with name: " + propetyName);
                }

                return false;

            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[E] Cannot set \"" + propetyName + "\" property: " + ex.Message);
                return false;
            }
        }
    }
}
