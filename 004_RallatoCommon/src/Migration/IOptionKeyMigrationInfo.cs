using System;

namespace Rallato.Common.Migration
{
	/// <summary>
	/// Where an option key's value lived before it moved: old section, key and group, and its type.
	/// </summary>
	public interface IOptionKeyMigrationInfo
	{
		string OldKeyName { get; }
		string OldSectionName { get; }
		string OldGroupName { get; }
		Type KeyType { get; }
	}
}
