/*
 * Copies property values from one object onto another, matching public properties by name and
 * type.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#endregion

namespace Rallato.Common.Helpers
{
    public static class CloneHelper
    {
        public static bool ShallowClone(this object source, object target)
        {
            try
            {
                PropertyInfo[] tp = target.GetType().GetProperties();
                PropertyInfo[] sourceProperties = source.GetType().GetProperties();
                // A target property qualifies only when it is writable and the source has a
                // readable property with the same name and exactly the same type; an int source
                // property does not match a long target.
                Dictionary<string, PropertyInfo> sameTargetProperties =
                    tp.Where(tp1 => sourceProperties.Any(sp =>
                        sp.Name == tp1.Name && sp.PropertyType == tp1.PropertyType && tp1.CanWrite && sp.CanRead))
                        .ToDictionary(k => k.Name, v => v);
                Dictionary<string, PropertyInfo> sameSourceProperties =
                    sourceProperties.Where(
                        sp => sameTargetProperties.Any(tp2 => tp2.Key == sp.Name))
                        .ToDictionary(k => k.Name, v => v);
                // For each matched property, the source value is read and written to the target.
                // If any read or write throws, the properties set so far stay changed, and the
                // method logs the message and returns false.
                sameTargetProperties.ForEach(p =>
                {
                    object o = sameSourceProperties[p.Key].GetValue(source);
                    p.Value.SetValue(target, o);
                });
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(@"[E] Error on property mapping: " + e.Message);
                return false;
            }
        }
    }
}
