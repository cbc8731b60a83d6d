// Stand-in for Infragistics' UltraFlowLayoutManager: lays the container's controls out one after
// another, top to bottom (Vertical) or left to right (Horizontal), starting a new column or row
// when WrapItems is on and the next control would not fit.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraFlowLayoutManager : Component, ISupportInitialize
	{
		private Control container;
		private bool initializing;

		public UltraFlowLayoutManager(IContainer components)
		{
			components?.Add(this);
		}

		public Orientation Orientation { get; set; } = Orientation.Horizontal;

		public bool WrapItems { get; set; } = true;

		/// <summary>Space between the controls and around them.</summary>
		private const int Spacing = 4;

		public Control ContainerControl
		{
			get { return container; }
			set
			{
				if (container != null)
				{
					container.ControlAdded -= Relayout;
					container.ControlRemoved -= Relayout;
					container.Resize -= Relayout;
				}
				container = value;
				if (container != null)
				{
					container.ControlAdded += Relayout;
					container.ControlRemoved += Relayout;
					container.Resize += Relayout;
				}
				PerformLayout();
			}
		}

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			PerformLayout();
		}

		private void Relayout(object sender, System.EventArgs e)
		{
			PerformLayout();
		}

		private void PerformLayout()
		{
			if (container == null || initializing)
				return;
			bool vertical = Orientation == Orientation.Vertical;
			int x = Spacing, y = Spacing, lane = 0;
			var area = container.ClientSize;
			var scroll = (container as ScrollableControl)?.AutoScrollPosition ?? System.Drawing.Point.Empty;
			foreach (Control c in container.Controls)
			{
				if (!c.Visible && container.Visible)
					continue;
				if (WrapItems && vertical && y > Spacing && y + c.Height > area.Height)
				{
					x += lane + Spacing; y = Spacing; lane = 0;
				}
				else if (WrapItems && !vertical && x > Spacing && x + c.Width > area.Width)
				{
					y += lane + Spacing; x = Spacing; lane = 0;
				}
				c.Location = new System.Drawing.Point(x + scroll.X, y + scroll.Y);
				if (vertical)
				{
					y += c.Height + Spacing;
					lane = System.Math.Max(lane, c.Width);
				}
				else
				{
					x += c.Width + Spacing;
					lane = System.Math.Max(lane, c.Height);
				}
			}
		}
	}
}
