/*
 * Renders a grid cell as a lightweight FrameworkElement that owns its own DrawingVisual children
 * instead of a control template. The base draws a one-unit grid line along the right edge and
 * another along the bottom edge, and leaves the content to subclasses through OnDrawContent.
 * OnRender and the property-changed callbacks both rebuild visuals, and every rebuild removes the
 * previous DrawingVisual of that kind from Childrens before adding the new one. Subclasses use
 * GetInnerRect to place and clip their content inside Padding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProviderCreditBalancesManager.Controls
{
    public abstract class BaseGridCell : FrameworkElement
    {
        #region PROPERTIES & FIELDS

        /// <summary>
        /// Holds every DrawingVisual this cell shows; VisualChildrenCount and GetVisualChild expose
        /// it so WPF renders these visuals as the element's children. Visuals draw in collection
        /// order, so the one re-added last is on top.
        /// </summary>
        public VisualCollection Childrens { get; set; }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public Brush GridLineBrush
        {
            get { return (Brush)GetValue(GridLineBrushProperty); }
            set { SetValue(GridLineBrushProperty, value); }
        }

        public bool ShowVerticalGridLine
        {
            get { return (bool)GetValue(ShowVerticalGridLineProperty); }
            set { SetValue(ShowVerticalGridLineProperty, value); }
        }

        public bool ShowHorizontalGridLine
        {
            get { return (bool)GetValue(ShowHorizontalGridLineProperty); }
            set { SetValue(ShowHorizontalGridLineProperty, value); }
        }

        /// <summary>
        /// Kept so the next redraw can remove the previous line visual from Childrens before adding
        /// its replacement.
        /// </summary>
        private DrawingVisual _verticalGridLineVisual;
        private DrawingVisual _horizontalGridLineVisual;

        /// <summary>
        /// All three grid-line properties share one callback that redraws both lines, whichever one
        /// changed.
        /// </summary>
        public static readonly DependencyProperty ShowVerticalGridLineProperty =
            DependencyProperty.Register("ShowVerticalGridLine", typeof(bool), typeof(BaseGridCell),
                new PropertyMetadata(true, new PropertyChangedCallback(OnGridLineBrushRelatedPropertyChanged)));

        public static readonly DependencyProperty ShowHorizontalGridLineProperty =
            DependencyProperty.Register("ShowHorizontalGridLine", typeof(bool), typeof(BaseGridCell),
                new PropertyMetadata(true, new PropertyChangedCallback(OnGridLineBrushRelatedPropertyChanged)));

        public static readonly DependencyProperty GridLineBrushProperty =
            DependencyProperty.Register("GridLineBrush", typeof(Brush), typeof(BaseGridCell),
                new PropertyMetadata(SystemColors.ControlLightBrush, new PropertyChangedCallback(OnGridLineBrushRelatedPropertyChanged)));

        /// <summary>
        /// Padding reuses TextBlock's default padding and triggers a content redraw, since it
        /// changes the inner rect that subclasses draw into.
        /// </summary>
        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.Register(
                nameof(Padding), typeof(Thickness), typeof(BaseGridCell),
                new PropertyMetadata(TextBlock.PaddingProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnContentRelatedPropertyChanged)));

        #endregion PROPERTIES & FIELDS

        #region METHODS

        public BaseGridCell()
        {
            // Passing this as the parent makes the collection attach added visuals to this
            // element's visual tree.
            this.Childrens = new VisualCollection(this);
        }

        #region Callback
        private static void OnGridLineBrushRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callbacks are registered only on BaseGridCell properties, so d is always a
            // BaseGridCell or a subclass.
            BaseGridCell cell = d as BaseGridCell;
            cell.DrawVerticalGridLine();
            cell.DrawHorizontalGridLine();
        }

        private static void OnContentRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BaseGridCell).OnDrawContent();
        }

        #endregion Callback

        #region Rendering

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Each render pass rebuilds the grid lines and the content from the current
            // ActualWidth and ActualHeight, so the visuals follow size changes.
            base.OnRender(drawingContext);
            this.DrawVerticalGridLine();
            this.DrawHorizontalGridLine();
            this.OnDrawContent();
        }

        //By putting in this method, inherited classes can get the inner area of the cell
        protected virtual Rect GetInnerRect()
        {
            // Example: ActualWidth 100, ActualHeight 20 and Padding 4 on every side give X 4, Y 4,
            // width 92, height 12; padding larger than the cell clamps width or height to 0
            // instead of going negative.
            return new Rect
            {
                X = this.Padding.Left,
                Y = this.Padding.Top,
                Width = Math.Max(this.ActualWidth - this.Padding.Left - this.Padding.Right, 0),
                Height = Math.Max(this.ActualHeight - this.Padding.Top - this.Padding.Bottom, 0)
            };
        }

        protected virtual void OnDrawContent()
        {
        }

        protected virtual void DrawVerticalGridLine()
        {
            if (!this.ShowVerticalGridLine)
            {
                return;
            }

            if (this._verticalGridLineVisual != null)
            {
                this.Childrens.Remove(this._verticalGridLineVisual as Visual);
            }

            this._verticalGridLineVisual = new DrawingVisual();

            DrawingContext dc = this._verticalGridLineVisual.RenderOpen();
            {
                // The line runs down the cell's right edge at x = ActualWidth with a one-unit pen
                // in GridLineBrush.
                dc.DrawLine(new Pen(this.GridLineBrush, 1), new Point(this.ActualWidth, 0), new Point(this.ActualWidth, this.ActualHeight));
            }
            // Closing the context is what stores the drawing commands in the visual.
            dc.Close();

            this.Childrens.Add(this._verticalGridLineVisual as Visual);
        }

        protected virtual void DrawHorizontalGridLine()
        {
            if (!this.ShowHorizontalGridLine)
            {
                return;
            }

            if (this._horizontalGridLineVisual != null)
            {
                this.Childrens.Remove(this._horizontalGridLineVisual as Visual);
            }

            this._horizontalGridLineVisual = new DrawingVisual();

            DrawingContext dc = this._horizontalGridLineVisual.RenderOpen();
            {
                // The bottom line runs along y = ActualHeight across the full width.
                dc.DrawLine(new Pen(this.GridLineBrush, 1), new Point(0, this.ActualHeight), new Point(this.ActualWidth, this.ActualHeight));
            }
            dc.Close();

            this.Childrens.Add(this._horizontalGridLineVisual as Visual);
        }

        #endregion Rendering

        #region Overrided Method

        protected override int VisualChildrenCount
        {
            get { return this.Childrens.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // Indexes outside Childrens are rejected rather than passed on to the collection.
            if (index < 0 || index >= this.Childrens.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return this.Childrens[index];
        }

        #endregion Overrided Method

        #endregion METHODS
    }
}
