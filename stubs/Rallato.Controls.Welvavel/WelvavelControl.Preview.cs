// Stand-in for Welvavel's list control (continued): the preview panel as the Report Manager (174) uses it. The
// IWelvavelPreview handed in is shown beside the list (the list keeps SplitDistance pixels of the width they share),
// is told the selected object through SetData, and TooglePreviewPanelCollapse hides or shows it; typed selection
// and the redraw of one changed row.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.WelvavelControl;

namespace Rallato.Controls.Welvavel
{
	public partial class WelvavelControl
	{
		private Control _preview;
		private bool _previewShown;
		private bool _previewCollapsed;
		private AnchorStyles _listAnchor;

		public void SetPreviewControl(IWelvavelPreview preview)
		{
			int sharedWidth = SharedWidth();
			if (_preview == null)
			{
				_listAnchor = Anchor;
				PanelWidthChanged += (s, e) => LayoutPreview(SharedWidth());
				SelectionChanged += (s, e) => (_preview as IWelvavelPreview)?.SetData(SelectedObject);
				ParentChanged += (s, e) => LayoutPreview(SharedWidth());
			}
			else
			{
				_preview.Parent?.Controls.Remove(_preview);
			}
			_preview = preview as Control;
			if (_preview != null)
			{
				// Placed beside the list here rather than docked.
				_preview.Dock = DockStyle.None;
			}
			_previewShown = false;
			LayoutPreview(sharedWidth);
		}

		public void TooglePreviewPanelCollapse()
		{
			int sharedWidth = SharedWidth();
			_previewCollapsed = !_previewCollapsed;
			LayoutPreview(sharedWidth);
		}

		public List<T> GetSelectedObjectsAsList<T>()
		{
			return SelectedObjects.OfType<T>().ToList();
		}

		/// <summary>Shows the model's row again from its aspects.</summary>
		public void UpdateAndRedrawObject(object modelObject)
		{
			UpdateObject(modelObject);
		}

		/// <summary>The width the list and the shown preview take together.</summary>
		private int SharedWidth()
		{
			return _previewShown ? _preview.Right - Left : Width;
		}

		private void LayoutPreview(int sharedWidth)
		{
			if (_preview == null)
			{
				return;
			}
			bool show = ShowPreviewPanel && !_previewCollapsed && Parent != null;
			if (!show)
			{
				_preview.Visible = false;
				_previewShown = false;
				Width = sharedWidth;
				Anchor = _listAnchor;
				return;
			}
			if (_preview.Parent != Parent)
			{
				_preview.Parent?.Controls.Remove(_preview);
				Parent.Controls.Add(_preview);
			}
			int listWidth = SplitDistance > 0 ? Math.Min(SplitDistance, sharedWidth) : sharedWidth / 2;
			const int gap = 3;
			// The list keeps its width when the parent resizes; the preview takes the rest.
			Anchor = _listAnchor & ~AnchorStyles.Right | AnchorStyles.Left;
			Width = listWidth;
			_preview.SetBounds(Left + listWidth + gap, Top, Math.Max(0, sharedWidth - listWidth - gap), Height);
			_preview.Anchor = _listAnchor;
			_preview.Visible = true;
			_previewShown = true;
		}
	}
}
