using System;

namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// Marks a class that the suite may create as a partner component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class PartnerComponentAttribute : Attribute
	{
	}
}
