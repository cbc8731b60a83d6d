/*
 * A cell that draws one line of text into its own DrawingVisual inside the base cell's visual
 * collection. Any change to text, font, size, brush or alignment redraws only the text. The base
 * class reaches the same drawing through OnDrawContent on render and on Padding changes. The text
 * is clipped to the padded inner rectangle, so long text is cut off rather than drawn over
 * neighbouring cells.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// 文本类型的表格
    /// </summary>
    public class TextGridCell : BaseGridCell
    {
        /// <summary>
        /// 单元格中内容的水平对齐方式
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(CellTextAlignment), typeof(TextGridCell),
                                                                                                      new PropertyMetadata(CellTextAlignment.Left, OnTextRelatedPropertyChanged));
        /// <summary>
        /// 文本显示的前景色
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(TextGridCell),
                                                                                                   new PropertyMetadata(TextBlock.ForegroundProperty.DefaultMetadata.DefaultValue, OnTextRelatedPropertyChanged));
        /// <summary>
        /// 文本字体
        /// </summary>
        public static readonly DependencyProperty FontProperty = DependencyProperty.Register("Font", typeof(FontFamily), typeof(TextGridCell),
                                                                                             new PropertyMetadata(TextBlock.FontFamilyProperty.DefaultMetadata.DefaultValue, OnTextRelatedPropertyChanged));
        /// <summary>
        /// 文本大小
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), typeof(TextGridCell),
                                                                                                   new PropertyMetadata(TextBlock.FontSizeProperty.DefaultMetadata.DefaultValue, OnTextRelatedPropertyChanged));
        /// <summary>
        /// 文本内容
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextGridCell),
                                                                                             new PropertyMetadata(TextBlock.TextProperty.DefaultMetadata.DefaultValue, OnTextRelatedPropertyChanged));

        /// <summary>
        /// The text visual currently in Childrens, kept so a redraw can swap it out rather than add
        /// a second one.
        /// </summary>
        private DrawingVisual _textVisual;

        /// <summary>
        /// 文本内容
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        /// <summary>
        /// 文本大小
        /// </summary>
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
        /// <summary>
        /// 文本字体
        /// </summary>
        public FontFamily Font
        {
            get => (FontFamily)GetValue(FontProperty);
            set => SetValue(FontProperty, value);
        }
        /// <summary>
        /// 文本显示的前景色
        /// </summary>
        public Brush Foreground
        {
            get => (Brush)GetValue(ForegroundProperty);
            set => SetValue(ForegroundProperty, value);
        }
        /// <summary>
        /// 单元格中内容的水平对齐方式
        /// </summary>
        public CellTextAlignment TextAlignment
        {
            get => (CellTextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        /// <summary>
        /// Every text property of this class shares this callback; grid lines are not redrawn here.
        /// </summary>
        private static void OnTextRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cell = d as TextGridCell;
            if (cell != null)
            {
                cell.DrawText();
            }
        }

        /// <summary>
        /// Connects the base class's content hook to text drawing, so base OnRender and Padding
        /// changes redraw the text.
        /// </summary>
        protected override void OnDrawContent()
        {
            base.OnDrawContent();
            DrawText();
        }

        private void DrawText()
        {
            // Removing the old visual first keeps exactly one text visual among the children.
            if (_textVisual != null)
            {
                Childrens.Remove(_textVisual);
            }

            _textVisual = new DrawingVisual();
            using (var context = _textVisual.RenderOpen())
            {
                var typeface = new Typeface(Font, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                // A null Text is drawn as empty; the typeface always uses normal style, weight and
                // stretch, and the DPI scale comes from this element.
                var formattedText = new FormattedText(Text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                // Y centres the text height on the value the expression gives: ActualHeight 30,
                // Padding top 2, bottom 4 and text height 16 give (30 - 2 + 4) / 2 - 8 = 8.
                var point = new Point
                {
                    Y = (ActualHeight - Padding.Top + Padding.Bottom) / 2 - formattedText.Height / 2 //垂直居中展示
                };

                //按照文本的水平方向展示
                switch (TextAlignment)
                {
                    // Right-aligns to the inner right edge: ActualWidth 100, Padding.Right 5 and
                    // text width 40 give X = 55. The width counts trailing spaces.
                    case CellTextAlignment.Right:
                        point.X = ActualWidth - Padding.Right - formattedText.WidthIncludingTrailingWhitespace;
                        break;
                    case CellTextAlignment.Center:
                        // With ActualWidth 100, Padding left 3, right 5 and text width 40 this
                        // gives (100 - 5 + 3) / 2 - 20 = 29.
                        point.X = (ActualWidth - Padding.Right + Padding.Left) / 2 - formattedText.WidthIncludingTrailingWhitespace / 2;
                        break;
                    case CellTextAlignment.Left:
                        point.X = Padding.Left;
                        break;
                    // Any alignment value not listed falls back to left alignment at Padding.Left.
                    default:
                        point.X = Padding.Left;
                        break;
                }

                // The clip is pushed before drawing, so it applies to the text, and the inner
                // rectangle never has negative size.
                context.PushClip(new RectangleGeometry(GetInnerRect())); //注意做内部裁剪，防止文本溢出
                context.DrawText(formattedText, point);
            }
            Childrens.Add(_textVisual);
        }
    }
}
