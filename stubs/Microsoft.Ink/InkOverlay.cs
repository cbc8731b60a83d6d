// Stand-in for Microsoft.Ink's InkOverlay: collects ink with the mouse over the control it is attached
// to and draws the ink on that control's paint. Ink mode adds a stroke with the default drawing
// attributes for each press-drag-release; Delete mode erases the strokes under the eraser (whole
// strokes, or the points within half the eraser width, splitting strokes); Select mode selects the
// strokes that a lasso drawn around them encloses (more than half their points), and a drag that
// starts inside the selection moves it. Selections are moved, not resized. Enabled only switches
// collecting: the ink is drawn whenever AutoRedraw is on.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Ink
{
	public class InkOverlay : IDisposable
	{
		private readonly Control _attached;
		private Ink _ink = new Ink();
		private Strokes _selection = new Strokes();
		private InkOverlayEditingMode _editingMode = InkOverlayEditingMode.Ink;
		private readonly List<Point> _current = new List<Point>();   // the stroke or lasso being drawn, in ink space
		private bool _collecting;
		private bool _moving;
		private Point _moveFrom;
		private Rectangle _moveStartBox;
		private bool _cursorInRangeSeen;

		public InkOverlay(Control attachedControl)
		{
			_attached = attachedControl ?? throw new ArgumentNullException(nameof(attachedControl));
			_attached.MouseDown += OnMouseDown;
			_attached.MouseMove += OnMouseMove;
			_attached.MouseUp += OnMouseUp;
			_attached.MouseEnter += OnMouseEnter;
			_attached.Paint += OnPaint;
		}

		public event InkOverlaySelectionChangedEventHandler SelectionChanged;
		public event InkOverlaySelectionMovedEventHandler SelectionMoved;
		public event InkOverlaySelectionResizedEventHandler SelectionResized;
		public event InkCollectorMouseDownEventHandler MouseDown;
		public event InkCollectorMouseMoveEventHandler MouseMove;
		public event InkCollectorMouseUpEventHandler MouseUp;
		public event InkOverlayStrokesDeletedEventHandler StrokesDeleted;
		public event InkCollectorCursorInRangeEventHandler CursorInRange;

		public Control AttachedControl
		{
			get { return _attached; }
		}

		public Ink Ink
		{
			get { return _ink; }
			set
			{
				_ink = value ?? throw new ArgumentNullException(nameof(value));
				SetSelection(_ink.CreateStrokes());
				_attached.Invalidate();
			}
		}

		public bool Enabled { get; set; }

		public bool DynamicRendering { get; set; } = true;

		public bool AutoRedraw { get; set; } = true;

		public InkOverlayEditingMode EditingMode
		{
			get { return _editingMode; }
			set
			{
				if (_editingMode == value)
					return;
				_editingMode = value;
				_collecting = _moving = false;
				_current.Clear();
				if (value != InkOverlayEditingMode.Select && _selection.Count > 0)
					SetSelection(_ink.CreateStrokes());
				_attached.Invalidate();
			}
		}

		public InkOverlayEraserMode EraserMode { get; set; } = InkOverlayEraserMode.StrokeErase;

		/// <summary>The eraser's width in ink space.</summary>
		public int EraserWidth { get; set; } = 212;

		public DrawingAttributes DefaultDrawingAttributes { get; set; } = new DrawingAttributes();

		public Renderer Renderer { get; set; } = new Renderer();

		public int MarginX { get; set; }

		public int MarginY { get; set; }

		public Strokes Selection
		{
			get { return _selection; }
			set { SetSelection(value ?? _ink.CreateStrokes()); }
		}

		public void Dispose()
		{
			_attached.MouseDown -= OnMouseDown;
			_attached.MouseMove -= OnMouseMove;
			_attached.MouseUp -= OnMouseUp;
			_attached.MouseEnter -= OnMouseEnter;
			_attached.Paint -= OnPaint;
		}

		private void SetSelection(Strokes selection)
		{
			_selection = selection;
			SelectionChanged?.Invoke(this, EventArgs.Empty);
			_attached.Invalidate();
		}

		private Point ToInk(int x, int y)
		{
			Point p = new Point(x, y);
			using (Graphics g = _attached.CreateGraphics())
				Renderer.PixelToInkSpace(g, ref p);
			return p;
		}

		private bool Raise(Delegate handler, MouseEventArgs e)
		{
			var args = new CancelMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, false);
			handler?.DynamicInvoke(this, args);
			return args.Cancel;
		}

		private void OnMouseEnter(object sender, EventArgs e)
		{
			if (!Enabled)
				return;
			CursorInRange?.Invoke(this, new InkCollectorCursorInRangeEventArgs(!_cursorInRangeSeen));
			_cursorInRangeSeen = true;
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!Enabled || Raise(MouseDown, e) || e.Button != MouseButtons.Left)
				return;
			Point p = ToInk(e.X, e.Y);
			switch (_editingMode)
			{
				case InkOverlayEditingMode.Ink:
					_collecting = true;
					_current.Clear();
					_current.Add(p);
					break;
				case InkOverlayEditingMode.Delete:
					_collecting = true;
					Erase(p);
					break;
				case InkOverlayEditingMode.Select:
					_collecting = true;
					_current.Clear();
					_moving = _selection.Count > 0 && _selection.GetBoundingBox().Contains(p);
					if (_moving)
					{
						_moveFrom = p;
						_moveStartBox = _selection.GetBoundingBox();
					}
					else
						_current.Add(p);
					break;
			}
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!Enabled || Raise(MouseMove, e) || !_collecting)
				return;
			Point p = ToInk(e.X, e.Y);
			if (_editingMode == InkOverlayEditingMode.Delete)
				Erase(p);
			else if (_moving)
			{
				foreach (Stroke stroke in _selection.Items)
					stroke.Move(p.X - _moveFrom.X, p.Y - _moveFrom.Y);
				_moveFrom = p;
				_attached.Invalidate();
			}
			else
			{
				_current.Add(p);
				if (DynamicRendering)
					_attached.Invalidate();
			}
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (!Enabled || Raise(MouseUp, e) || !_collecting)
				return;
			_collecting = false;
			if (_editingMode == InkOverlayEditingMode.Ink && _current.Count > 0)
				_ink.AddStroke(_current.ToArray(), DefaultDrawingAttributes.Clone());
			else if (_editingMode == InkOverlayEditingMode.Select && _moving)
			{
				_moving = false;
				SelectionMoved?.Invoke(this, new InkOverlaySelectionMovedEventArgs(_moveStartBox));
			}
			else if (_editingMode == InkOverlayEditingMode.Select && _current.Count > 2)
				SelectLassoed(_current.ToArray());
			_current.Clear();
			_attached.Invalidate();
		}

		private void SelectLassoed(Point[] lasso)
		{
			Strokes selection = _ink.CreateStrokes();
			using (var path = new GraphicsPath())
			{
				path.AddPolygon(lasso);
				foreach (Stroke stroke in _ink.Strokes.Items)
				{
					Point[] points = stroke.GetPoints();
					if (points.Count(pt => path.IsVisible(pt)) * 2 > points.Length)
						selection.Items.Add(stroke);
				}
			}
			SetSelection(selection);
		}

		private void Erase(Point center)
		{
			long r = Math.Max(1, EraserWidth / 2);
			bool Hit(Point pt) => (long)(pt.X - center.X) * (pt.X - center.X) + (long)(pt.Y - center.Y) * (pt.Y - center.Y) <= r * r;
			bool deleted = false;
			foreach (Stroke stroke in _ink.Strokes.Items.ToList())
			{
				Point[] points = stroke.GetPoints();
				if (!points.Any(Hit))
					continue;
				deleted = true;
				int index = _ink.Strokes.Items.IndexOf(stroke);
				_ink.Strokes.Remove(stroke);
				_selection.Remove(stroke);
				if (EraserMode != InkOverlayEraserMode.PointErase)
					continue;
				// The points outside the eraser stay, as strokes of their own between the erased ones.
				var piece = new List<Point>();
				var pieces = new List<Stroke>();
				foreach (Point pt in points.Concat(new[] { center }))
				{
					bool end = Hit(pt);
					if (!end)
						piece.Add(pt);
					if (end && piece.Count > 0)
					{
						pieces.Add(new Stroke(piece.ToArray()) { DrawingAttributes = stroke.DrawingAttributes });
						piece.Clear();
					}
				}
				_ink.Strokes.Items.InsertRange(index, pieces);
			}
			if (deleted)
			{
				StrokesDeleted?.Invoke(this, EventArgs.Empty);
				_attached.Invalidate();
			}
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			if (!AutoRedraw)
				return;
			Renderer.Draw(e.Graphics, _ink.Strokes);
			if (_collecting && _current.Count > 0 && DynamicRendering)
			{
				var inProgress = new Stroke(_current.ToArray());
				if (_editingMode == InkOverlayEditingMode.Ink)
					inProgress.DrawingAttributes = DefaultDrawingAttributes;
				else
					inProgress.DrawingAttributes = new DrawingAttributes { Width = 1, Height = 1, Color = Color.Gray };
				Renderer.DrawStroke(e.Graphics, inProgress);
			}
			if (_selection.Count > 0)
			{
				Rectangle box = _selection.GetBoundingBox();
				Point a = box.Location, b = new Point(box.Right, box.Bottom);
				Renderer.InkSpaceToPixel(e.Graphics, ref a);
				Renderer.InkSpaceToPixel(e.Graphics, ref b);
				using (var pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
					e.Graphics.DrawRectangle(pen, Rectangle.FromLTRB(a.X, a.Y, b.X, b.Y));
			}
		}
	}
}
