using System;

using Rallato.Common.Migration;

namespace Rallato.Common.Attributes
{
    /// <summary>
    /// Records the old section, key and optional group under which an option was stored, exposing
    /// them through IOptionKeyMigrationInfo.
    /// </summary>
    public class OptionMigrationAttribute : System.Attribute, IOptionKeyMigrationInfo
    {
        public OptionMigrationAttribute(string oldSectionName, string oldkeyName)
        {
            OldSectionName = oldSectionName;
            OldKeyName = oldkeyName;
        }

        public string OldKeyName { get; }
        public string OldSectionName { get; }
        public string OldGroupName { get; set; }
        public Type KeyType { get; set; }
    }
}
