/*
 * Shows the currently selected asset of each imaging category as a grid of
 * MostRecentCategoryControl tiles under a draggable header. Metadata must be set before
 * InitializeControls, which groups items by their first category, builds one tile per category,
 * wires the tile events and lays the tiles out. The host calls GetRequestedPreviewMetadata and
 * GetRequestedDiagnosticMetadata to learn which selected items still lack an image. It hands the
 * results back through SetRequestedPreview and SetRequestedDiagnostic, which match on connector
 * and asset GUIDs. Tile events are re-raised from the dialog with the dialog as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Controls;
using Automator.Utility;

namespace Automator.Dialogs
{
	public class MostRecentDialog : Form
	{
		private IContainer components;

		private Button buttonResize;

		private Button buttonClose;

		private Label labelMostRecent;

		private Panel panelMenu;

		private ToolTip toolTip;

		public ConnectorManager ConnectorManager { get; set; }

		/// <summary>
		/// Write-only from outside. It must be assigned before InitializeControls, because the LINQ
		/// calls there throw on null. Each item also needs at least one entry in Categories, since
		/// only Categories[0] is read.
		/// </summary>
		public ConnectorMetadata[] Metadata { private get; set; }

		private readonly List<MostRecentCategoryControl> _categoryControls = new List<MostRecentCategoryControl>();

		/// <summary>
		/// Gap in pixels left between adjacent tiles, both across and down.
		/// </summary>
		private readonly int _controlBorderSize = 1;

		public event EventHandler ResizeRequested;

		public event EventHandler PreviewRequested;

		public event EventHandler DiagnosticRequested;

		public event EventHandler<ConnectorAssetPair> DiagnosticDialogRequested;

		public event EventHandler<ConnectorMetadata> AssetLoadRequested;

		public MostRecentDialog()
		{
			InitializeComponent();
		}

		public void InitializeControls()
		{
			// The four 2D categories always get a tile, even when filtering yields an empty array.
			// That is why every other method skips tiles whose Metadata is empty.
			_categoryControls.Add(new MostRecentCategoryControl
			{
				MostRecentDialog = this,
				Category = AssetCategory.IntraoralXray,
				Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.IntraoralXray).ToArray()
			});
			_categoryControls.Add(new MostRecentCategoryControl
			{
				MostRecentDialog = this,
				Category = AssetCategory.ExtraoralXray,
				Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ExtraoralXray).ToArray()
			});
			_categoryControls.Add(new MostRecentCategoryControl
			{
				MostRecentDialog = this,
				Category = AssetCategory.IntraoralColor,
				Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.IntraoralColor).ToArray()
			});
			_categoryControls.Add(new MostRecentCategoryControl
			{
				MostRecentDialog = this,
				Category = AssetCategory.ExtraoralColor,
				Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ExtraoralColor).ToArray()
			});
			// The 3D tiles are added only when matching items exist. The tile count is therefore
			// 4, 5 or 6, which are the only counts the Layout handler places.
			if (Metadata.Any((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ThreeDeeModel))
			{
				_categoryControls.Add(new MostRecentCategoryControl
				{
					MostRecentDialog = this,
					Category = AssetCategory.ThreeDeeModel,
					Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ThreeDeeModel).ToArray()
				});
			}
			if (Metadata.Any((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ThreeDeeVolume))
			{
				_categoryControls.Add(new MostRecentCategoryControl
				{
					MostRecentDialog = this,
					Category = AssetCategory.ThreeDeeVolume,
					Metadata = Metadata.Where((ConnectorMetadata m) => m.Categories[0] == AssetCategory.ThreeDeeVolume).ToArray()
				});
			}
			// Each tile is initialized before its events are hooked and before it is added to
			// Controls.
			foreach (MostRecentCategoryControl c in _categoryControls)
			{
				c.InitializeControl();
				c.PreviewRequested += MostRecentCategoryControl_PreviewRequested;
				c.DiagnosticRequested += MostRecentCategoryControl_DiagnosticRequested;
				c.DiagnosticDialogRequested += MostRecentCategoryControl_DiagnosticDialogRequested;
				c.AssetLoadRequested += MostRecentCategoryControl_AssetLoadRequested;
				Controls.Add(c);
			}
			// Raises Layout now, so the new tiles get bounds without waiting for a resize.
			PerformLayout();
		}

		public ConnectorMetadata[] GetRequestedPreviewMetadata()
		{
			List<ConnectorMetadata> list = new List<ConnectorMetadata>();
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				if (categoryControl.Metadata == null || categoryControl.Metadata.Length == 0)
				{
					continue;
				}
				// MetadataIndex picks the item the tile is currently showing. Only that item is
				// considered for loading.
				ConnectorMetadata connectorMetadata = categoryControl.Metadata[categoryControl.MetadataIndex];
				// This is the exact complement of the diagnostic test in
				// GetRequestedDiagnosticMetadata. A selected item is requested here only if it
				// cannot use a bitmap diagnostic: it is a viewset, has no diagnostic, or has a
				// non-bitmap format. Tiles that already hold a preview are skipped, so repeated
				// polling asks only for what is missing.
				if ((connectorMetadata.IsAssetViewset || !connectorMetadata.IsDiagnosticAvailable || connectorMetadata.DiagnosticFormat != DataFormat.Bitmap) && categoryControl.Preview == null)
				{
					list.Add(connectorMetadata);
				}
			}
			return list.ToArray();
		}

		public void SetRequestedPreview(ConnectorPreview preview)
		{
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				if (categoryControl.Metadata != null && categoryControl.Metadata.Length != 0)
				{
					ConnectorMetadata connectorMetadata = categoryControl.Metadata[categoryControl.MetadataIndex];
					// Both GUIDs must match. Every tile showing that item receives the preview and
					// repaints, not just the first match.
					if (connectorMetadata.ConnectorGuid == preview.ConnectorGuid && connectorMetadata.Guid == preview.Guid)
					{
						categoryControl.Preview = preview;
						categoryControl.Invalidate(invalidateChildren: true);
					}
				}
			}
		}

		public ConnectorMetadata[] GetRequestedDiagnosticMetadata()
		{
			List<ConnectorMetadata> list = new List<ConnectorMetadata>();
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				if (categoryControl.Metadata != null && categoryControl.Metadata.Length != 0)
				{
					ConnectorMetadata connectorMetadata = categoryControl.Metadata[categoryControl.MetadataIndex];
					// Requests the diagnostic only for single bitmap-diagnostic items whose tile
					// has none yet.
					if (!connectorMetadata.IsAssetViewset && connectorMetadata.IsDiagnosticAvailable && connectorMetadata.DiagnosticFormat == DataFormat.Bitmap && categoryControl.Diagnostic == null)
					{
						list.Add(connectorMetadata);
					}
				}
			}
			return list.ToArray();
		}

		public void SetRequestedDiagnostic(ConnectorDiagnostic diagnostic)
		{
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				if (categoryControl.Metadata != null && categoryControl.Metadata.Length != 0)
				{
					ConnectorMetadata connectorMetadata = categoryControl.Metadata[categoryControl.MetadataIndex];
					if (connectorMetadata.ConnectorGuid == diagnostic.ConnectorGuid && connectorMetadata.Guid == diagnostic.Guid)
					{
						categoryControl.Diagnostic = diagnostic;
						categoryControl.Invalidate(invalidateChildren: true);
					}
				}
			}
		}

		/// <summary>
		/// Refresh invalidates and repaints each tile synchronously.
		/// </summary>
		public void RefreshChildren()
		{
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				categoryControl.Refresh();
			}
		}

		/// <summary>
		/// Update paints only regions already invalidated, for example after SetRequestedPreview.
		/// </summary>
		public void UpdateChildren()
		{
			foreach (MostRecentCategoryControl categoryControl in _categoryControls)
			{
				categoryControl.Update();
			}
		}

		private void panelMenu_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing on the header panel or on its label (below) goes through the same
			// User32.DoCaptionDrag call with this form's handle, so both behave alike.
			User32.DoCaptionDrag(e, Handle);
		}

		private void labelMostRecent_MouseDown(object sender, MouseEventArgs e)
		{
			User32.DoCaptionDrag(e, Handle);
		}

		/// <summary>
		/// Top row: with 4 tiles the two X-ray tiles split the width in halves; with 5 or 6 tiles
		/// the width is split in thirds and a 3D tile takes the right column. For 1008x752 with a
		/// 36-pixel header and 4 tiles, each tile is (1008-1)/2=503 by (752-1-36)/2=357. The second
		/// tile starts at x=504, and the bottom row starts at y=36+357+1=394. With any other count,
		/// including 0 before InitializeControls, nothing is placed.
		/// </summary>
		private void MostRecentDialog_Layout(object sender, LayoutEventArgs e)
		{
			Size size = Size.Empty;
			if (_categoryControls.Count == 4)
			{
				Point location = new Point(ClientRectangle.X, ClientRectangle.Y + panelMenu.Height);
				size = new Size((base.ClientSize.Width - _controlBorderSize) / 2, (base.ClientSize.Height - _controlBorderSize - panelMenu.Height) / 2);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.IntraoralXray).SetBounds(location.X, location.Y, size.Width, size.Height);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ExtraoralXray).SetBounds(location.X + size.Width + _controlBorderSize, location.Y, size.Width, size.Height);
			}
			else if (_categoryControls.Count == 5 || _categoryControls.Count == 6)
			{
				Point location2 = new Point(ClientRectangle.X, ClientRectangle.Y + panelMenu.Height);
				size = new Size((base.ClientSize.Width - _controlBorderSize * 2) / 3, (base.ClientSize.Height - _controlBorderSize - panelMenu.Height) / 2);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.IntraoralXray).SetBounds(location2.X, location2.Y, size.Width, size.Height);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ExtraoralXray).SetBounds(location2.X + size.Width + _controlBorderSize, location2.Y, size.Width, size.Height);
				// When both 3D tiles exist, First returns the model tile, because it was added
				// before the volume tile. The volume tile then goes to the bottom row.
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ThreeDeeVolume || c.Category == AssetCategory.ThreeDeeModel).SetBounds(location2.X + size.Width * 2 + _controlBorderSize * 2, location2.Y, size.Width, size.Height);
			}
			if (_categoryControls.Count == 4 || _categoryControls.Count == 5)
			{
				// The row offset reuses the top-row height. The height formula is the same for
				// both rows, so the rows line up.
				Point location3 = new Point(ClientRectangle.X, ClientRectangle.Y + panelMenu.Height + size.Height + _controlBorderSize);
				size = new Size((base.ClientSize.Width - _controlBorderSize) / 2, (base.ClientSize.Height - _controlBorderSize - panelMenu.Height) / 2);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.IntraoralColor).SetBounds(location3.X, location3.Y, size.Width, size.Height);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ExtraoralColor).SetBounds(location3.X + size.Width + _controlBorderSize, location3.Y, size.Width, size.Height);
			}
			else if (_categoryControls.Count == 6)
			{
				Point location4 = new Point(ClientRectangle.X, ClientRectangle.Y + panelMenu.Height + size.Height + _controlBorderSize);
				// Six tiles: (1008-2)/3=335 pixels wide, at x=0, 336 and 672.
				size = new Size((base.ClientSize.Width - _controlBorderSize * 2) / 3, (base.ClientSize.Height - _controlBorderSize - panelMenu.Height) / 2);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.IntraoralColor).SetBounds(location4.X, location4.Y, size.Width, size.Height);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ExtraoralColor).SetBounds(location4.X + size.Width + _controlBorderSize, location4.Y, size.Width, size.Height);
				_categoryControls.First((MostRecentCategoryControl c) => c.Category == AssetCategory.ThreeDeeVolume).SetBounds(location4.X + size.Width * 2 + _controlBorderSize * 2, location4.Y, size.Width, size.Height);
			}
		}

		private void buttonResize_Click(object sender, EventArgs e)
		{
			// Only raises the event; any actual resizing is done by subscribers.
			this.ResizeRequested?.Invoke(this, EventArgs.Empty);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The tile's sender and arguments are dropped; listeners see only the dialog.
		/// </summary>
		private void MostRecentCategoryControl_PreviewRequested(object sender, EventArgs e)
		{
			this.PreviewRequested?.Invoke(this, EventArgs.Empty);
		}

		private void MostRecentCategoryControl_DiagnosticRequested(object sender, EventArgs e)
		{
			this.DiagnosticRequested?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The asset pair is passed through unchanged; only the sender becomes the dialog.
		/// </summary>
		private void MostRecentCategoryControl_DiagnosticDialogRequested(object sender, ConnectorAssetPair e)
		{
			this.DiagnosticDialogRequested?.Invoke(this, e);
		}

		private void MostRecentCategoryControl_AssetLoadRequested(object sender, ConnectorMetadata e)
		{
			this.AssetLoadRequested?.Invoke(this, e);
		}

		/// <summary>
		/// components owns the tooltip, so disposing it releases the tooltip too.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 36-pixel header docked at the top, whose height the Layout handler subtracts
		/// from the tile area. The window is a topmost sizable tool window with no control box,
		/// kept off the taskbar, with a minimum size of 640x480. Layout is resumed without
		/// performing it, so tiles are first placed by InitializeControls.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonResize = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelMostRecent = new System.Windows.Forms.Label();
			this.panelMenu = new System.Windows.Forms.Panel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panelMenu.SuspendLayout();
			base.SuspendLayout();
			this.buttonResize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonResize.BackColor = System.Drawing.SystemColors.Control;
			this.buttonResize.Image = global::Automator.Properties.Resources.Maximize;
			this.buttonResize.Location = new System.Drawing.Point(944, 7);
			this.buttonResize.Name = "buttonResize";
			this.buttonResize.Size = new System.Drawing.Size(23, 23);
			this.buttonResize.TabIndex = 4;
			this.toolTip.SetToolTip(this.buttonResize, "Click to automatically resize this viewer");
			this.buttonResize.UseVisualStyleBackColor = false;
			this.buttonResize.Click += new System.EventHandler(buttonResize_Click);
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
			this.buttonClose.Image = global::Automator.Properties.Resources.Close;
			this.buttonClose.Location = new System.Drawing.Point(973, 7);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(23, 23);
			this.buttonClose.TabIndex = 3;
			this.toolTip.SetToolTip(this.buttonClose, "Click to close this viewer");
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(buttonClose_Click);
			this.labelMostRecent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelMostRecent.Location = new System.Drawing.Point(12, 9);
			this.labelMostRecent.Name = "labelMostRecent";
			this.labelMostRecent.Size = new System.Drawing.Size(200, 20);
			this.labelMostRecent.TabIndex = 1;
			this.labelMostRecent.Text = "Smart Image Most Recent";
			this.labelMostRecent.MouseDown += new System.Windows.Forms.MouseEventHandler(labelMostRecent_MouseDown);
			this.panelMenu.BackColor = System.Drawing.Color.FromArgb(68, 152, 216);
			this.panelMenu.Controls.Add(this.buttonResize);
			this.panelMenu.Controls.Add(this.buttonClose);
			this.panelMenu.Controls.Add(this.labelMostRecent);
			this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMenu.Location = new System.Drawing.Point(0, 0);
			this.panelMenu.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.panelMenu.Name = "panelMenu";
			this.panelMenu.Size = new System.Drawing.Size(1008, 36);
			this.panelMenu.TabIndex = 3;
			this.panelMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(panelMenu_MouseDown);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.ClientSize = new System.Drawing.Size(1008, 752);
			base.ControlBox = false;
			base.Controls.Add(this.panelMenu);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.MinimumSize = new System.Drawing.Size(640, 480);
			base.Name = "MostRecentDialog";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			base.TopMost = true;
			base.Layout += new System.Windows.Forms.LayoutEventHandler(MostRecentDialog_Layout);
			this.panelMenu.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
