using System;

namespace Rallato.Common.Properties
{
	/// <summary>
	/// Indicates how method, constructor invocation, or property access
	/// over collection type affects the contents of the collection.
	/// </summary>
	[Flags]
	public enum CollectionAccessType
	{
		/// <summary>Method does not use or modify content of the collection.</summary>
		None = 0,
		/// <summary>
		/// Method only reads content of the collection but does not modify it.
		/// </summary>
		Read = 1,
		/// <summary>
		/// Method can change content of the collection but does not add new elements.
		/// </summary>
		ModifyExistingContent = 2,
		/// <summary>
		/// Method can change content of the collection and add new elements.
		/// </summary>
		UpdatedContent = ModifyExistingContent | 4
	}
}
