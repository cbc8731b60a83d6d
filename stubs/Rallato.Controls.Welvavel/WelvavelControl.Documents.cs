// Stand-in for Welvavel's list control (continued): what the Document Center's unfiled list uses: the
// grouping hook, the selection in the order shown, and emptying the preview.
using System;
using System.Collections;
using System.Linq;
using Rallato.Common.WelvavelControl;

namespace Rallato.Controls.Welvavel
{
	public partial class WelvavelControl
	{
		public void RegisterForBeforeCreatingGroups(EventHandler<CreateGroupsEventArgs> handler)
		{
			BeforeCreatingGroups += handler;
		}

		/// <summary>The selected models, top to bottom as the list shows them.</summary>
		public IList SelectedObjectsInDisplayOrder
		{
			get
			{
				return SelectedIndices.Cast<int>().OrderBy(i => i).Select(GetObjectAt).ToList();
			}
		}

		/// <summary>Tells the preview that nothing is shown any more.</summary>
		public void ClearPreviewPanel()
		{
			(_preview as IWelvavelPreview)?.SetData(null);
		}
	}
}
