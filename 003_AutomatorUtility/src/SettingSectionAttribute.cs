/*
 * An attribute for properties only, carrying a settings section name in Section.
 */
using System;

namespace Automator.Utility
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SettingSectionAttribute : Attribute
    {
        public SettingSectionAttribute(string section) => Section = section;
        public string Section { get; set; }
    }
}
