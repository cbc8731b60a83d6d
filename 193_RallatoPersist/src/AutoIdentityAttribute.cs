/*
 * Declares mapping markers: a flag for auto-numbered properties, a timestamp marker exposing fixed
 * column and method names, and a column mapping that holds a column name plus an ad hoc range that
 * stays Unset under the one-argument constructor.
 */
using System;
namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AutoNumberAttribute : Attribute
    {
        public AutoNumberAttribute() { }
    }

    /// <summary>
    /// No AttributeUsage is applied, so the defaults hold: any target, one instance each.
    /// </summary>
    public sealed class AutoTimestampAttribute : Attribute
    {
        public const string COLUMN_NAME = "AutoModifiedTimeStamp";
        public const string FUNCTION_NAME = "SetAutoModifiedTime";

        public AutoTimestampAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ColumnMappingAttribute : Attribute
    {
        public ColumnMappingAttribute(string name)
        {
            this.Name = name;
        }
		public ColumnMappingAttribute(string name, EAdhocRangeColumn adHockRange)
		{
			this.Name = name;
			this.AdhocRange = adHockRange;
		}
        public string Name { get; }

		public EAdhocRangeColumn AdhocRange { get; }

	}
}
