// Stand-in for Infragistics' UIElement (continued): the elements drawn inside this one, which a
// creation filter may add to or take from.
using System.Collections.Generic;

namespace Infragistics.Win
{
	public abstract partial class UIElement
	{
		public List<UIElement> ChildElements { get; } = new List<UIElement>();
	}
}
