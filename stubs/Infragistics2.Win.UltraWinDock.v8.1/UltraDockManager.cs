// Stand-in for Infragistics' UltraDockManager: a component that keeps dock areas of panes and
// lays them out in its host control with the framework's own controls: each area a panel on its
// side with a splitter (or a tool window when floating), split groups as nested panels, tab
// groups as a TabControl, and unpinned panes as buttons that fly the pane out from its edge; an area
// whose shown panes are all unpinned takes only a strip of those buttons on its edge.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public partial class UltraDockManager : Component, ISupportInitialize
	{
		private Control host;
		private readonly List<DockablePaneBase> knownPanes = new List<DockablePaneBase>();
		private readonly List<Control> builtControls = new List<Control>();
		private readonly Dictionary<DockAreaPane, Form> floatingForms = new Dictionary<DockAreaPane, Form>();
		private readonly Dictionary<DockedLocation, Panel> tabStrips = new Dictionary<DockedLocation, Panel>();
		private int initializing;
		private bool refreshing;

		public UltraDockManager()
		{
			DockAreas = new DockAreasCollection(this);
		}

		public UltraDockManager(IContainer components) : this()
		{
			components?.Add(this);
		}

		public DockAreasCollection DockAreas { get; }

		/// <summary>The control (usually the form) the areas dock in.</summary>
		public Control HostControl
		{
			get { return host; }
			set
			{
				ClearBuilt();
				host = value;
				RefreshLayout();
			}
		}

		/// <summary>Every control pane the manager holds, whether or not it is in an area now; removing one forgets it.</summary>
		public IList<DockableControlPane> ControlPanes
		{
			get { return new ControlPaneList(this); }
		}

		private class ControlPaneList : Collection<DockableControlPane>
		{
			private readonly UltraDockManager manager;

			public ControlPaneList(UltraDockManager manager) : base(manager.knownPanes.OfType<DockableControlPane>().ToList())
			{
				this.manager = manager;
			}

			protected override void RemoveItem(int index)
			{
				manager.knownPanes.Remove(this[index]);
				base.RemoveItem(index);
			}
		}

		/// <summary>The pane with this key that the manager knows, or null.</summary>
		public DockablePaneBase PaneFromKey(string key)
		{
			return knownPanes.Find(p => p.Key == key && !string.IsNullOrEmpty(key));
		}

		public void BeginInit()
		{
			initializing++;
		}

		public void EndInit()
		{
			if (initializing > 0)
				initializing--;
			RefreshLayout();
		}

		internal void Register(DockablePaneBase pane)
		{
			if (!knownPanes.Contains(pane))
				knownPanes.Add(pane);
			if (pane is DockableGroupPane group)
				foreach (DockablePaneBase child in group.Panes)
					Register(child);
		}

		/// <summary>Builds the host's dock controls again from the areas.</summary>
		internal void RefreshLayout()
		{
			if (host == null || host.IsDisposed || initializing > 0 || refreshing)
				return;
			refreshing = true;
			host.SuspendLayout();
			try
			{
				ClearBuilt();
				tabStrips.Clear();
				foreach (DockAreaPane area in DockAreas)
				{
					if (!area.IsVisible || !area.Panes.Any(p => p.IsVisible))
					{
						if (floatingForms.TryGetValue(area, out Form hidden))
							hidden.Hide();
						continue;
					}
					if (area.DockedLocation == DockedLocation.Floating)
					{
						ShowFloating(area, BuildGroup(area));
						continue;
					}
					if (floatingForms.TryGetValue(area, out Form form))
						form.Hide();
					if (area.Panes.Any(p => p.IsVisible && p.Pinned))
						DockInHost(area, BuildGroup(area));
					else
						foreach (DockablePaneBase pane in area.Panes.Where(p => p.IsVisible))
						{
							Control tab = BuildFlyoutButton(pane, true);
							TabStrip(area).Controls.Add(tab);
							tab.BringToFront();   // after the tabs before it on the strip
						}
				}
				// The strips of unpinned tabs lie on the edges, outside the areas; toolbars (a toolbars manager's panels) keep the outer edges.
				foreach (Control edge in tabStrips.Values.Concat<Control>(host.Controls.OfType<ToolStripPanel>().ToList()))
					edge.SendToBack();
			}
			finally
			{
				foreach (DockableControlPane pane in ControlPanes)
					if (pane.Control != null && pane.Control.Parent == null)
						Park(pane.Control);
				host.ResumeLayout();
				refreshing = false;
			}
		}

		private void DockInHost(DockAreaPane area, Control content)
		{
			DockStyle dock = DockOf(area);
			content.Dock = dock;
			content.Size = area.Size;
			content.SizeChanged += (s, e) => area.SizeFromLayout(content.Size);
			Splitter splitter = new Splitter { Dock = dock };
			// Added splitter first, then the area, so the area lies nearer the edge.
			AddBuilt(host, splitter);
			AddBuilt(host, content);
		}

		private static DockStyle DockOf(DockAreaPane area)
		{
			switch (area.DockedLocation)
			{
				case DockedLocation.DockedBottom: return DockStyle.Bottom;
				case DockedLocation.DockedLeft: return DockStyle.Left;
				case DockedLocation.DockedRight: return DockStyle.Right;
				default: return DockStyle.Top;
			}
		}

		/// <summary>The strip of unpinned panes' tabs on the area's edge, as thick as a tab.</summary>
		private Panel TabStrip(DockAreaPane area)
		{
			if (!tabStrips.TryGetValue(area.DockedLocation, out Panel strip))
			{
				strip = new Panel { Dock = DockOf(area), Size = new Size(22, 22) };
				AddBuilt(host, strip);
				tabStrips[area.DockedLocation] = strip;
			}
			return strip;
		}

		private void ShowFloating(DockAreaPane area, Control content)
		{
			if (!floatingForms.TryGetValue(area, out Form form) || form.IsDisposed)
			{
				form = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
				form.FormClosing += (s, e) =>
				{
					if (e.CloseReason == CloseReason.UserClosing)
					{
						e.Cancel = true;
						area.Close();
					}
				};
				floatingForms[area] = form;
			}
			form.Text = area.Panes.FirstOrDefault(p => p.IsVisible)?.Text ?? string.Empty;
			form.Location = area.FloatingLocation;
			form.ClientSize = area.Size;
			content.Dock = DockStyle.Fill;
			AddBuilt(form, content);
			if (host.Visible && !form.Visible)
				form.Show(host.FindForm());
		}

		private Control BuildGroup(DockableGroupPane group)
		{
			List<DockablePaneBase> shown = group.Panes.Where(p => p.IsVisible).ToList();
			Panel panel = new Panel { Size = group.Size };
			if (group.ChildPaneStyle == ChildPaneStyle.TabGroup && shown.Count > 1)
			{
				TabControl tabs = new TabControl { Dock = DockStyle.Fill };
				foreach (DockablePaneBase pane in shown)
				{
					TabPage page = new TabPage(pane.TextTab);
					Control child = BuildPane(pane);
					child.Dock = DockStyle.Fill;
					page.Controls.Add(child);
					tabs.TabPages.Add(page);
				}
				int selected = group.Panes.Count > group.SelectedTabIndex ? shown.IndexOf(group.Panes[group.SelectedTabIndex]) : -1;
				if (selected >= 0)
					tabs.SelectedIndex = selected;
				panel.Controls.Add(tabs);
				return panel;
			}

			// Split groups: the last pane fills, the others keep their size; unpinned panes become buttons on the edge.
			DockStyle dock = group.ChildPaneStyle == ChildPaneStyle.VerticalSplit ? DockStyle.Left : DockStyle.Top;
			List<DockablePaneBase> pinned = shown.Where(p => p.Pinned || p.DockedState == DockedState.Floating).ToList();
			for (int i = pinned.Count - 1; i >= 0; i--)
			{
				Control child = BuildPane(pinned[i]);
				child.Dock = i == pinned.Count - 1 ? DockStyle.Fill : dock;
				child.Size = pinned[i].Size;
				panel.Controls.Add(child);
				if (i < pinned.Count - 1)
					panel.Controls.Add(new Splitter { Dock = dock });
			}
			foreach (DockablePaneBase pane in shown.Except(pinned))
				panel.Controls.Add(BuildFlyoutButton(pane, false));
			return panel;
		}

		private Control BuildPane(DockablePaneBase pane)
		{
			if (pane is DockableGroupPane group)
				return BuildGroup(group);
			DockableControlPane controlPane = (DockableControlPane)pane;
			Panel frame = new Panel();
			if (controlPane.Control != null)
			{
				controlPane.Control.Parent?.Controls.Remove(controlPane.Control);
				controlPane.Control.Dock = DockStyle.Fill;
				controlPane.Control.Visible = true;
				frame.Controls.Add(controlPane.Control);
				WatchFocus(controlPane);
			}
			frame.Controls.Add(BuildCaption(controlPane));
			return frame;
		}

		/// <summary>The pane's caption bar with its pin button, and its close button unless ShowCloseButton or the pane's AllowClose is off.</summary>
		private Control BuildCaption(DockableControlPane pane)
		{
			Panel caption = new Panel { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption };
			Label text = new Label { Text = pane.Text, Dock = DockStyle.Fill, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };
			Button pin = new Button { Text = pane.Pinned ? "-" : "+", Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
			pin.Click += (s, e) => { if (pane.Pinned) pane.Unpin(); else pane.Pin(); };
			Button close = new Button { Text = "x", Dock = DockStyle.Right, Width = 20, FlatStyle = FlatStyle.Flat, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
			close.Click += (s, e) => { if (OnBeforePaneButtonClick(pane, PaneButton.Close)) pane.Close(); };
			caption.Controls.Add(text);
			caption.Controls.Add(pin);
			if (ShowCloseButton && pane.Settings.AllowClose != DefaultableBoolean.False)
				caption.Controls.Add(close);
			return caption;
		}

		/// <summary>
		/// The button of an unpinned pane: in its area's panel, or a tab in its edge's strip (read downwards on a
		/// left or right edge); a click flies the pane out from the edge into the host.
		/// </summary>
		private Control BuildFlyoutButton(DockablePaneBase pane, bool tab)
		{
			DockablePaneBase area = pane;
			while (area.Parent != null)
				area = area.Parent;
			DockedLocation edge = (area as DockAreaPane)?.DockedLocation ?? DockedLocation.DockedLeft;
			bool side = edge == DockedLocation.DockedLeft || edge == DockedLocation.DockedRight;
			Button button = tab && side ? new SideTab() : new Button();
			button.Text = pane.TextTab;
			int length = TextRenderer.MeasureText(button.Text, button.Font).Width + 16;
			button.Dock = tab && !side ? DockStyle.Left : DockStyle.Top;
			button.Size = tab && side ? new Size(22, length) : new Size(length, 22);
			button.Click += (s, e) =>
			{
				if (pane is DockableControlPane controlPane && !OnBeforeShowFlyout(controlPane))
					return;
				Control content = BuildPane(pane);
				Size size = (pane as DockableControlPane)?.FlyoutSize ?? pane.Size;
				// A side of -1 (the designer's) takes the length of the edge that the pane flies out from.
				content.Size = new Size(size.Width > 0 ? size.Width : button.Parent.Width, size.Height > 0 ? size.Height : button.Parent.Height);
				ToolStripDropDown flyout = openFlyout = new ToolStripDropDown { AutoClose = true };
				flyout.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size });
				// From the edge into the host, along the edge from the start of the strip or panel.
				switch (edge)
				{
					case DockedLocation.DockedRight: flyout.Show(button, new Point(-content.Width, -button.Top)); break;
					case DockedLocation.DockedBottom: flyout.Show(button, new Point(-button.Left, -content.Height)); break;
					case DockedLocation.DockedTop: flyout.Show(button, new Point(-button.Left, button.Height)); break;
					default: flyout.Show(button, new Point(button.Width, -button.Top)); break;
				}
			};
			return button;
		}

		/// <summary>A tab on a left or right edge: its caption reads downwards.</summary>
		private class SideTab : Button
		{
			protected override void OnPaint(PaintEventArgs e)
			{
				ControlPaint.DrawButton(e.Graphics, ClientRectangle, ButtonState.Normal);
				e.Graphics.TranslateTransform(Width, 0);
				e.Graphics.RotateTransform(90);
				using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
				using (Brush brush = new SolidBrush(ForeColor))
					e.Graphics.DrawString(Text, Font, brush, new RectangleF(0, 0, Height, Width), format);
			}
		}

		/// <summary>
		/// A control whose pane is not shown (closed, or not in an area) stays in the host, hidden,
		/// as a closed pane's control does: its ParentForm is still the host's form.
		/// </summary>
		private void Park(Control control)
		{
			if (control == null || host == null || host.IsDisposed)
			{
				control?.Parent?.Controls.Remove(control);
				return;
			}
			if (parking == null || parking.IsDisposed)
				parking = new Panel { Visible = false, Size = Size.Empty };
			if (parking.Parent != host)
				host.Controls.Add(parking);
			if (control.Parent != parking)
			{
				control.Parent?.Controls.Remove(control);
				parking.Controls.Add(control);
			}
		}

		private Panel parking;
		private ToolStripDropDown openFlyout;
		private readonly HashSet<DockableControlPane> watched = new HashSet<DockableControlPane>();

		/// <summary>Raises PaneActivate/PaneDeactivate as the pane's control gains or loses the focus.</summary>
		private void WatchFocus(DockableControlPane pane)
		{
			if (!watched.Add(pane))
				return;
			pane.Control.Enter += (s, e) => OnPaneFocus(pane, true);
			pane.Control.Leave += (s, e) => OnPaneFocus(pane, false);
		}

		private void AddBuilt(Control parent, Control child)
		{
			parent.Controls.Add(child);
			builtControls.Add(child);
		}

		private void ClearBuilt()
		{
			// The panes' controls outlive the layout: they wait, hidden, in the host before the frames go (a pane flown out closes).
			openFlyout?.Close();
			foreach (DockableControlPane pane in ControlPanes)
				Park(pane.Control);
			foreach (Control control in builtControls)
			{
				control.Parent?.Controls.Remove(control);
				control.Dispose();
			}
			builtControls.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ClearBuilt();
				foreach (Form form in floatingForms.Values)
					form.Dispose();
				floatingForms.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
