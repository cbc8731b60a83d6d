using System;

namespace Rallato.Common.Properties
{
	/// <summary>
	/// Specify what is considered used implicitly when marked
	/// with <see cref="Attribute"/> or <see cref="AttributeUsageAttribute"/>.
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default equals Itself, 1, and WithMembers is 3. WithInheritors, 4, is not part of
		/// WithMembers and has to be added explicitly.
		/// </summary>
		Default = Itself,
		/// <summary>Indicates how marked entity is used implicitly</summary>.
		Itself = 1,
		/// <summary>Indicates implicit usage is signed for all object members</summary>.
		Members = 2,
		/// <summary>Indicates that members of entity marked with attribute are used implicitly</summary>.
		WithMembers = Itself | Members,
		/// <summary>Indicates that entity marked with attribute and all its inheritors are used implicitly</summary>.
		WithInheritors = 4
	}
}
