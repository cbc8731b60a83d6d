// Stand-in for Infragistics' UltraToolbarsManager: a component that keeps the tools and toolbars
// of a form and shows the toolbars as ToolStrips in four ToolStripPanels on the sides of its
// container (DockWithinContainer), or floating in tool windows. A click on a tool raises ToolClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : Component, ISupportInitialize
	{
		private Control container;
		private readonly Dictionary<DockedPosition, ToolStripPanel> panels = new Dictionary<DockedPosition, ToolStripPanel>();
		private int initializing;
		private bool lockToolbars;
		private bool showToolTips = true;
		private ToolbarStyle style = ToolbarStyle.Default;

		public UltraToolbarsManager()
		{
			Tools = new RootToolsCollection(this);
			Toolbars = new UltraToolbarsCollection(this);
		}

		public UltraToolbarsManager(IContainer components) : this()
		{
			components?.Add(this);
		}

		public event ToolClickEventHandler ToolClick;

		public RootToolsCollection Tools { get; }

		public UltraToolbarsCollection Toolbars { get; }

		/// <summary>The control whose sides the toolbars dock on.</summary>
		public Control DockWithinContainer
		{
			get { return container; }
			set
			{
				if (container == value)
					return;
				RemovePanels();
				if (container != null)
					container.VisibleChanged -= OnContainerVisibleChanged;
				container = value;
				// Floating toolbars show and hide with their container.
				if (container != null)
					container.VisibleChanged += OnContainerVisibleChanged;
				RefreshToolbars();
			}
		}

		public ToolbarStyle Style
		{
			get { return style; }
			set { style = value; RefreshToolbars(); }
		}

		public ToolbarStyle StyleResolved
		{
			get { return style == ToolbarStyle.Default ? ToolbarStyle.Office2003 : style; }
		}

		/// <summary>The colour table toolbars are drawn with in the Office 2003 style; null in the others.</summary>
		public ProfessionalColorTable MSColors
		{
			get { return StyleResolved == ToolbarStyle.Office2003 ? colorTable : null; }
		}

		private readonly ProfessionalColorTable colorTable = new ProfessionalColorTable();

		public int ShowFullMenusDelay { get; set; } = 3000;

		public int FloatingToolbarFadeDelay { get; set; } = 1500;

		public bool UseLargeImagesOnMenu { get; set; }

		public bool UseLargeImagesOnToolbar { get; set; }

		public bool ShowFontNamesInFont { get; set; }

		public bool ShowToolTips
		{
			get { return showToolTips; }
			set { showToolTips = value; RefreshToolbars(); }
		}

		public bool ShowShortcutsInToolTips { get; set; }

		public DefaultableBoolean AlwaysShowMenusExpanded { get; set; } = DefaultableBoolean.Default;

		public MenuAnimationStyle MenuAnimationStyle { get; set; } = MenuAnimationStyle.None;

		/// <summary>Locked toolbars can't be moved (no grip) or customised.</summary>
		public bool LockToolbars
		{
			get { return lockToolbars; }
			set { lockToolbars = value; RefreshToolbars(); }
		}

		public void BeginInit()
		{
			initializing++;
		}

		public void EndInit()
		{
			if (initializing > 0)
				initializing--;
			RefreshToolbars();
		}

		private void OnContainerVisibleChanged(object sender, EventArgs e)
		{
			RefreshToolbars();
		}

		internal void OnToolClick(ToolBase tool)
		{
			ToolClickEventArgs e = new ToolClickEventArgs(tool, null);
			(Tools.Exists(tool.Key) ? Tools[tool.Key] : tool).OnToolClick(e);
			ToolClick?.Invoke(this, e);
		}

		/// <summary>Builds every toolbar's strip and puts it where its position, row and column say.</summary>
		internal void RefreshToolbars()
		{
			if (container == null || initializing > 0 || container.IsDisposed)
				return;
			EnsurePanels();
			foreach (ToolStripPanel panel in panels.Values)
				panel.SuspendLayout();

			foreach (UltraToolbar toolbar in Toolbars)
			{
				toolbar.ReadDockedPlace();
				toolbar.SaveFloatingPlace();
				if (toolbar.Strip == null)
					toolbar.Strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				toolbar.Strip.Text = toolbar.Text;
				toolbar.Strip.ShowItemToolTips = showToolTips;
				toolbar.Strip.GripStyle = lockToolbars ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
				toolbar.Strip.RenderMode = MSColors != null ? ToolStripRenderMode.Professional : ToolStripRenderMode.System;
				toolbar.RebuildItems();
				toolbar.Strip.Parent?.Controls.Remove(toolbar.Strip);
			}

			// Docked toolbars join their side row by row, left to right.
			foreach (UltraToolbar toolbar in Toolbars.Where(t => t.DockedPosition != DockedPosition.Floating)
				.OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn).ToList())
			{
				toolbar.FloatingForm?.Hide();
				ToolStripPanel panel = panels[toolbar.DockedPosition];
				toolbar.Strip.Dock = DockStyle.None;
				toolbar.Strip.Visible = toolbar.Visible;
				panel.Join(toolbar.Strip, Math.Max(0, toolbar.DockedRow));
			}

			foreach (UltraToolbar toolbar in Toolbars.Where(t => t.DockedPosition == DockedPosition.Floating))
				ShowFloating(toolbar);

			foreach (UltraToolbar toolbar in Toolbars)
				toolbar.PlaceSet = false;

			foreach (ToolStripPanel panel in panels.Values)
			{
				panel.ResumeLayout();
				// The panel takes the room its rows need.
				var shown = panel.Controls.OfType<ToolStrip>().Where(t => t.Visible).ToList();
				if (panel.Orientation == Orientation.Horizontal)
					panel.Height = shown.Count == 0 ? 0 : shown.Max(t => t.Bottom);
				else
					panel.Width = shown.Count == 0 ? 0 : shown.Max(t => t.Right);
			}
		}

		private void ShowFloating(UltraToolbar toolbar)
		{
			if (toolbar.FloatingForm == null || toolbar.FloatingForm.IsDisposed)
			{
				toolbar.FloatingForm = new Form
				{
					FormBorderStyle = FormBorderStyle.SizableToolWindow,
					ShowInTaskbar = false,
					StartPosition = FormStartPosition.Manual
				};
				// Closing the window hides the toolbar.
				toolbar.FloatingForm.FormClosing += (s, e) =>
				{
					if (e.CloseReason == CloseReason.UserClosing)
					{
						e.Cancel = true;
						toolbar.Visible = false;
					}
				};
			}
			Form form = toolbar.FloatingForm;
			form.Text = toolbar.Text;
			toolbar.Strip.Dock = DockStyle.Fill;
			toolbar.Strip.Visible = true;
			form.Controls.Add(toolbar.Strip);
			form.Location = toolbar.FloatingLocation;
			if (!toolbar.FloatingSize.IsEmpty)
				form.Size = toolbar.FloatingSize;
			if (toolbar.Visible && container.Visible)
			{
				if (!form.Visible)
					form.Show(container.FindForm());
			}
			else
				form.Hide();
		}

		internal void RemoveToolbarStrip(UltraToolbar toolbar)
		{
			toolbar.Strip?.Parent?.Controls.Remove(toolbar.Strip);
			toolbar.DisposeDropDowns();
			toolbar.FloatingForm?.Dispose();
			toolbar.FloatingForm = null;
			toolbar.Strip = null;
		}

		private void EnsurePanels()
		{
			if (panels.Count > 0)
				return;
			panels[DockedPosition.Top] = new ToolStripPanel { Dock = DockStyle.Top, Orientation = Orientation.Horizontal, AutoSize = false };
			panels[DockedPosition.Bottom] = new ToolStripPanel { Dock = DockStyle.Bottom, Orientation = Orientation.Horizontal, AutoSize = false };
			panels[DockedPosition.Left] = new ToolStripPanel { Dock = DockStyle.Left, Orientation = Orientation.Vertical, AutoSize = false };
			panels[DockedPosition.Right] = new ToolStripPanel { Dock = DockStyle.Right, Orientation = Orientation.Vertical, AutoSize = false };
			foreach (ToolStripPanel panel in panels.Values)
				container.Controls.Add(panel);
			// Docked last, so the panels take the outer edges.
			foreach (ToolStripPanel panel in panels.Values)
				panel.SendToBack();
		}

		private void RemovePanels()
		{
			foreach (UltraToolbar toolbar in Toolbars)
				RemoveToolbarStrip(toolbar);
			foreach (ToolStripPanel panel in panels.Values)
			{
				panel.Parent?.Controls.Remove(panel);
				panel.Dispose();
			}
			panels.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				RemovePanels();
			base.Dispose(disposing);
		}
	}
}
