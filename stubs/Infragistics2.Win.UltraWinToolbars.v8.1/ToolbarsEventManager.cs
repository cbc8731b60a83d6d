// Stand-in for Infragistics' toolbar event manager: which of the manager's events are switched on.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarsEventManager
	{
		private readonly HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();

		public void SetEnabled(ToolbarEventIds eventId, bool enabled)
		{
			if (enabled)
				disabled.Remove(eventId);
			else
				disabled.Add(eventId);
		}

		public bool IsEnabled(ToolbarEventIds eventId)
		{
			return !disabled.Contains(eventId);
		}
	}
}
