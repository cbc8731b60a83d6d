/*
 * Carries no data; its presence on a single property is the only signal.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class FormatAsPhoneAttribute : Attribute
    {
        public FormatAsPhoneAttribute()
        {
        }
    }
}
