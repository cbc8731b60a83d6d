/*
 * A data-free marker placed at most once on a class; only its presence matters.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IgnoreAutoTimestampAttribute : Attribute
    {
        public IgnoreAutoTimestampAttribute()
        {
        }

    }
}
