/*
 * A data-free marker for a property, applicable at most once each.
 */
using System;
namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class KeyColumnAttribute : Attribute
    {
        public KeyColumnAttribute() { }
    }
}
