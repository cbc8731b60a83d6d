/*
 * Draws text in a grid cell with its own font family, size, brush and left, right or centre
 * alignment, clipped to the padded inner area. Each text-related property change redraws at once,
 * and the base class reaches the same DrawText through OnDrawContent on render and on padding
 * changes. The text is laid out with FormattedText and kept in one DrawingVisual that replaces its
 * predecessor in Childrens.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ProviderCreditBalancesManager.Controls
{
    public class TextGridCell : BaseGridCell
    {
        #region PROPERTIES & FIELDS

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public FontFamily Font
        {
            get { return (FontFamily)GetValue(FontProperty); }
            set { SetValue(FontProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public CellTextAlignment TextAlignment
        {
            get { return (CellTextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        private DrawingVisual _textVisual;

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register(
                nameof(TextAlignment),
                typeof(CellTextAlignment),
                typeof(TextGridCell),
                new PropertyMetadata(CellTextAlignment.Left, new PropertyChangedCallback(OnTextRelatedPropertyChanged)));

        /// <summary>
        /// Foreground, Font, FontSize and Text take their defaults from the matching TextBlock
        /// properties, so an unstyled cell looks like a default TextBlock.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register(nameof(Foreground), typeof(Brush), typeof(TextGridCell),
                new PropertyMetadata(TextBlock.ForegroundProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnTextRelatedPropertyChanged)));

        public static readonly DependencyProperty FontProperty =
            DependencyProperty.Register(nameof(Font), typeof(FontFamily), typeof(TextGridCell),
                new PropertyMetadata(TextBlock.FontFamilyProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnTextRelatedPropertyChanged)));

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register(nameof(FontSize), typeof(double), typeof(TextGridCell),
                new PropertyMetadata(TextBlock.FontSizeProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnTextRelatedPropertyChanged)));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(TextGridCell),
                new PropertyMetadata(TextBlock.TextProperty.DefaultMetadata.DefaultValue, new PropertyChangedCallback(OnTextRelatedPropertyChanged)));

        #endregion PROPERTIES & FIELDS

        #region METHODS

        #region Callback

        private static void OnTextRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextGridCell).DrawText();
        }

        #endregion Callback

        #region Rendering

        protected override void OnDrawContent()
        {
            base.OnDrawContent();
            this.DrawText();
        }

        private void DrawText()
        {
            // Unlike the image cell, a visual is always built, even for null or empty text.
            if (this._textVisual != null)
            {
                this.Childrens.Remove(this._textVisual as Visual);
            }

            this._textVisual = new DrawingVisual();

            DrawingContext dc = this._textVisual.RenderOpen();
            {
                // Style, weight and stretch are fixed to Normal; only the family is configurable.
                Typeface typeFace = new Typeface(this.Font, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

                // Null Text is drawn as an empty string, and PixelsPerDip from the visual's DPI
                // sizes the glyphs for the display.
                FormattedText text = new FormattedText(this.Text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeFace, this.FontSize, this.Foreground, VisualTreeHelper.GetDpi(this._textVisual).PixelsPerDip);

                Point p = new Point();

                // Example: ActualHeight 20, Padding 2 top and bottom and a text height of 12 give
                // Y = (20 - 2 + 2) / 2 - 6 = 4.
                p.Y = (this.ActualHeight - this.Padding.Top + this.Padding.Bottom) / 2 - text.Height / 2;

                switch (this.TextAlignment)
                {
                    case CellTextAlignment.Left:
                    // Left, and any value without its own case, starts the text at Padding.Left.
                    default:
                        p.X = this.Padding.Left;
                        break;

                    case CellTextAlignment.Right:
                        // Right places the text's end, trailing spaces included, at the inner
                        // right edge.
                        p.X = this.ActualWidth - this.Padding.Right - text.WidthIncludingTrailingWhitespace;
                        break;

                    case CellTextAlignment.Center:
                        // Example: ActualWidth 100, Padding 4 left and right and a text width of
                        // 30 give X = (100 - 4 + 4) / 2 - 15 = 35.
                        p.X = (this.ActualWidth - this.Padding.Right + this.Padding.Left) / 2 - text.WidthIncludingTrailingWhitespace / 2;
                        break;
                }

                // Clipping to the inner rect cuts off text wider or taller than the padded area.
                dc.PushClip(new RectangleGeometry(this.GetInnerRect()));
                dc.DrawText(text, p);
            }
            dc.Close();

            this.Childrens.Add(this._textVisual as Visual);
        }

        #endregion Rendering

        #endregion METHODS
    }
}
