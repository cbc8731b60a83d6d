using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DradaVia.MedVisor;

namespace DradaVia.GuruG3
{
	/// <summary>
	/// The strip of annotated snapshots under the viewer. A click selects a snapshot (GuruG3 then loads
	/// it back for more markup); the right button offers to save it to the host or delete it; the
	/// wheel scrolls the strip by ScrollChange pixels.
	/// </summary>
	[DesignerCategory("Code")]
	internal class ThumbnailTray : TransformBackgroundControl
	{
		public delegate void ThumbnailDeletedHandler(object sender, ThumbnailData td);

		public event ThumbnailDeletedHandler ThumbnailDeleted;
		public event EventHandler SelectedChanged;
		public event GuruG3.SaveSnapshotHandler SnapshotSaved;

		private const int Gap = 6;
		private readonly List<ThumbnailData> thumbnails = new List<ThumbnailData>();
		private readonly ContextMenuStrip menu = new ContextMenuStrip();
		private ThumbnailData selected;
		private ThumbnailData menuItem;
		private int scrollOffset;

		public ThumbnailTray()
		{
			ScrollChange = 10;
			menu.Items.Add("Save Snapshot", null, delegate { SaveSnapshot(menuItem); });
			menu.Items.Add("Delete", null, delegate { DeleteThumbnail(menuItem); });
		}

		/// <summary>Pixels the strip moves for one step of the mouse wheel.</summary>
		public int ScrollChange { get; set; }

		public ThumbnailData SelectedItem { get { return selected; } }

		public ThumbnailData[] Thumbnails { get { return thumbnails.ToArray(); } }

		public void AddThumbnail(ThumbnailData td, bool select)
		{
			if (td == null)
				throw new ArgumentNullException("td");
			thumbnails.Add(td);
			// Keeps the newest snapshot in sight.
			scrollOffset = Math.Max(0, thumbnails.Count * CellWidth - Width);
			if (select)
				Select(td);
			Invalidate();
		}

		public void RefreshThumbnail(ThumbnailData td)
		{
			Invalidate();
		}

		public void ResetSelected()
		{
			Select(null);
		}

		public void DeleteThumbnail(ThumbnailData td)
		{
			if (td == null || !thumbnails.Remove(td))
				return;
			if (ThumbnailDeleted != null)
				ThumbnailDeleted(this, td);
			if (td == selected)
				Select(null);
			Invalidate();
		}

		public void SaveSnapshot(ThumbnailData td)
		{
			if (td != null && td.PreviewImage != null && SnapshotSaved != null)
				SnapshotSaved(this, new SaveSnapshotEventArgs(new ThumbnailRecord(td.PreviewImage, td.Caption)));
		}

		private void Select(ThumbnailData td)
		{
			selected = td;
			Invalidate();
			if (SelectedChanged != null)
				SelectedChanged(this, EventArgs.Empty);
		}

		private int CellWidth { get { return Math.Max(1, (Height - 2 * Gap) * 4 / 3) + Gap; } }

		private Rectangle CellBounds(int index)
		{
			return new Rectangle(Gap + index * CellWidth - scrollOffset, Gap, CellWidth - Gap, Height - 2 * Gap);
		}

		private ThumbnailData HitTest(Point p)
		{
			for (int i = 0; i < thumbnails.Count; i++)
				if (CellBounds(i).Contains(p))
					return thumbnails[i];
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ThumbnailData td = HitTest(e.Location);
			if (td == null)
				return;
			if (e.Button == MouseButtons.Right)
			{
				menuItem = td;
				menu.Show(this, e.Location);
			}
			else if (e.Button == MouseButtons.Left && td != selected)
				Select(td);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int max = Math.Max(0, thumbnails.Count * CellWidth + Gap - Width);
			scrollOffset = Math.Max(0, Math.Min(max, scrollOffset - Math.Sign(e.Delta) * ScrollChange));
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			for (int i = 0; i < thumbnails.Count; i++)
			{
				Rectangle r = CellBounds(i);
				if (r.Right < 0 || r.Left > Width)
					continue;
				g.FillRectangle(Brushes.Black, r);
				Image img = thumbnails[i].PreviewImage;
				if (img != null)
				{
					float scale = Math.Min((float)r.Width / img.Width, (float)r.Height / img.Height);
					SizeF s = new SizeF(img.Width * scale, img.Height * scale);
					g.DrawImage(img, r.X + (r.Width - s.Width) / 2, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
				}
				using (Pen p = new Pen(thumbnails[i] == selected ? Color.Orange : Color.FromArgb(102, 102, 102), thumbnails[i] == selected ? 3 : 1))
					g.DrawRectangle(p, r);
			}
		}
	}
}
