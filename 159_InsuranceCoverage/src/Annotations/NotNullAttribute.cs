using System;

namespace InsuranceCoverage.Annotations
{
	/// <summary>
	/// Marks a parameter, field or return value that is never null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
		AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
	public sealed class NotNullAttribute : Attribute
	{
	}
}
