/*
 * Draws a table cell as a FrameworkElement that keeps its own collection of DrawingVisual children
 * rather than drawing into the render context. Each grid line and the content get their own
 * visual. Drawing a part removes that part's previous visual and adds a freshly drawn one.
 * OnRender, and the property-change callbacks, call the two line-drawing methods and the virtual
 * OnDrawContent hook, which derived cells override to draw their content. VisualChildrenCount and
 * GetVisualChild expose the collection, which is how WPF finds and renders these visuals.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// 表格单元格基类
    /// </summary>
    public abstract class BaseGridCell : FrameworkElement
    {
        /// <summary>
        /// 垂直表格分割线
        /// </summary>
        public static readonly DependencyProperty ShowVerticalGridLineProperty = DependencyProperty.Register("ShowVerticalGridLine", typeof(bool), typeof(BaseGridCell), new PropertyMetadata(true, OnGridLineBrushRelatedPropertyChanged));
        /// <summary>
        /// 水平表格分割线
        /// </summary>
        public static readonly DependencyProperty ShowHorizontalGridLineProperty = DependencyProperty.Register("ShowHorizontalGridLine", typeof(bool), typeof(BaseGridCell), new PropertyMetadata(true, OnGridLineBrushRelatedPropertyChanged));
        /// <summary>
        /// 表格分割线颜色
        /// </summary>
        public static readonly DependencyProperty GridLineBrushProperty = DependencyProperty.Register("GridLineBrush", typeof(Brush), typeof(BaseGridCell), new PropertyMetadata(SystemColors.ControlLightBrush, OnGridLineBrushRelatedPropertyChanged));
        /// <summary>
        /// 内部内容间距
        /// </summary>
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(BaseGridCell), new PropertyMetadata(TextBlock.PaddingProperty.DefaultMetadata.DefaultValue, OnContentRelatedPropertyChanged));

        /// <summary>
        /// The visuals currently in Childrens for each line; kept so the next redraw can remove the
        /// old one before adding its replacement.
        /// </summary>
        private DrawingVisual _verticalGridLineVisual;
        private DrawingVisual _horizontalGridLineVisual;

        protected BaseGridCell()
        {
            // Passing this as the collection's owner makes the cell the visual parent of every
            // DrawingVisual added to it.
            this.Childrens = new VisualCollection(this);
        }

        public VisualCollection Childrens { get; set; }

        /// <summary>
        /// 内部内容间距
        /// </summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }
        /// <summary>
        /// 表格分割线颜色
        /// </summary>
        public Brush GridLineBrush
        {
            get => (Brush)GetValue(GridLineBrushProperty);
            set => SetValue(GridLineBrushProperty, value);
        }
        /// <summary>
        /// 垂直表格分割线
        /// </summary>
        public bool ShowVerticalGridLine
        {
            get => (bool)GetValue(ShowVerticalGridLineProperty);
            set => SetValue(ShowVerticalGridLineProperty, value);
        }
        /// <summary>
        /// 水平表格分割线
        /// </summary>
        public bool ShowHorizontalGridLine
        {
            get => (bool)GetValue(ShowHorizontalGridLineProperty);
            set => SetValue(ShowHorizontalGridLineProperty, value);
        }


        /// <summary>
        /// Shared by the two visibility flags and the brush, so any of them redraws both lines with
        /// the current values.
        /// </summary>
        private static void OnGridLineBrushRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cell = d as BaseGridCell;
            if (cell != null)
            {
                cell.DrawVerticalGridLine();
                cell.DrawHorizontalGridLine();
            }
        }

        /// <summary>
        /// Only Padding uses this callback, and it redraws just the content, not the grid lines.
        /// </summary>
        private static void OnContentRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cell = d as BaseGridCell;
            if (cell != null)
            {
                cell.OnDrawContent();
            }
        }

        /// <summary>
        /// Runs the line-drawing methods before OnDrawContent, so right after a render the
        /// content's visual sits after the lines in Childrens and is drawn over them.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            DrawVerticalGridLine();
            DrawHorizontalGridLine();

            OnDrawContent();
        }

        /// <summary>
        /// The area inside Padding, clamped so it never goes negative: with ActualWidth 100 and
        /// Padding left 4, right 6 the width is 90, but with ActualWidth 8 it is Max(-2, 0) = 0.
        /// </summary>
        protected virtual Rect GetInnerRect()
            => new Rect
            {
                X = this.Padding.Left, //距离X坐标
                Y = this.Padding.Top,  //距离Y坐标
                Width = Math.Max(ActualWidth - Padding.Left - Padding.Right, 0), //实际的宽度-左边距-右边距
                Height = Math.Max(ActualHeight - Padding.Top - Padding.Bottom, 0)// 实际的高度-上边距-下边距
            };

        protected virtual void OnDrawContent() { }
        protected virtual void DrawVerticalGridLine()
        {
            //垂直的分割线
            if (!ShowVerticalGridLine)
                return;

            // Removing the old visual first keeps one vertical line in the collection; without it
            // every redraw would stack another child.
            if (_verticalGridLineVisual != null)
            {
                Childrens.Remove(_verticalGridLineVisual);
            }

            _verticalGridLineVisual = new DrawingVisual();

            using (var context = _verticalGridLineVisual.RenderOpen())
            {
                // A 1-unit line along the cell's right edge, x = ActualWidth, from top to bottom.
                context.DrawLine(new Pen(GridLineBrush, 1), new Point(ActualWidth, 0), new Point(ActualWidth, ActualHeight));
            }
            Childrens.Add(_verticalGridLineVisual);
        }
        protected virtual void DrawHorizontalGridLine()
        {
            //水平的分隔线
            if (!ShowHorizontalGridLine)
                return;

            if (_horizontalGridLineVisual != null)
            {
                Childrens.Remove(_horizontalGridLineVisual);
            }

            _horizontalGridLineVisual = new DrawingVisual();

            using (var context = _horizontalGridLineVisual.RenderOpen())
            {
                // A 1-unit line along the bottom edge, y = ActualHeight, from left to right.
                context.DrawLine(new Pen(GridLineBrush, 1), new Point(0, ActualHeight), new Point(ActualWidth, ActualHeight));
            }

            Childrens.Add(_horizontalGridLineVisual);
        }


        protected override int VisualChildrenCount => Childrens.Count;

        /// <summary>
        /// Indices follow Childrens order, where later children render above earlier ones; an index
        /// outside 0 to Count-1 throws.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= Childrens.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return Childrens[index];
        }
    }
}
