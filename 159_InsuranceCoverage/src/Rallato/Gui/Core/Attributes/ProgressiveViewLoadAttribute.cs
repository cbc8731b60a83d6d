using System;

namespace Rallato.Gui.Core.Attributes
{
	/// <summary>
	/// Marks a view whose pages are built as they are first shown rather than all at once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ProgressiveViewLoadAttribute : Attribute
	{
	}
}
