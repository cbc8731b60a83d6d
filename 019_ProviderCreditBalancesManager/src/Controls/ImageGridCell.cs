/*
 * Draws an ImageSource inside a grid cell's padded area, aligned left, right or centred
 * horizontally and clipped to that area. Any change to Source, ImageWidth, ImageHeight or
 * ImageAlignment redraws at once through the shared callback, and the base class's render pass and
 * padding changes reach the same DrawImage through OnDrawContent. The image lives in its own
 * DrawingVisual, which replaces the previous one in the base Childrens collection next to the
 * grid-line visuals.
 */
using System.Windows;
using System.Windows.Media;

namespace ProviderCreditBalancesManager.Controls
{
    public class ImageGridCell : BaseGridCell
    {
        #region PROPERTIES & FIELDS

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public ImageAlignment ImageAlignment
        {
            get { return (ImageAlignment)GetValue(ImageAlignmentProperty); }
            set { SetValue(ImageAlignmentProperty, value); }
        }

        private DrawingVisual _imageVisual;

        public static readonly DependencyProperty ImageAlignmentProperty =
            DependencyProperty.Register(
                nameof(ImageAlignment),
                typeof(ImageAlignment),
                typeof(ImageGridCell),
                new PropertyMetadata(ImageAlignment.Center, new PropertyChangedCallback(OnImageRelatedPropertyChanged)));

        /// <summary>
        /// The drawn size comes from these two values, not from the image's own size; both default
        /// to 10.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register(
                nameof(ImageWidth),
                typeof(double),
                typeof(ImageGridCell),
                new PropertyMetadata(10.0, new PropertyChangedCallback(OnImageRelatedPropertyChanged)));

        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register(
                nameof(ImageHeight),
                typeof(double),
                typeof(ImageGridCell),
                new PropertyMetadata(10.0, new PropertyChangedCallback(OnImageRelatedPropertyChanged)));

        /// <summary>
        /// No default value is given, so Source starts as null and nothing is drawn until it is
        /// set.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                nameof(Source),
                typeof(ImageSource),
                typeof(ImageGridCell),
                new PropertyMetadata(new PropertyChangedCallback(OnImageRelatedPropertyChanged)));

        #endregion PROPERTIES & FIELDS

        #region METHODS

        #region Callback

        private static void OnImageRelatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ImageGridCell).DrawImage();
        }

        #endregion Callback

        #region Rendering

        protected override void OnDrawContent()
        {
            base.OnDrawContent();
            this.DrawImage();
        }

        private void DrawImage()
        {
            // With no source nothing is redrawn, and an image drawn before Source was cleared is
            // removed from Childrens.
            if (this.Source == null)
            {
                if (this._imageVisual != null)
                {
                    this.Childrens.Remove(this._imageVisual as Visual);
                    this._imageVisual = null;
                }
                return;
            }

            if (this._imageVisual != null)
            {
                this.Childrens.Remove(this._imageVisual as Visual);
            }

            this._imageVisual = new DrawingVisual();

            DrawingContext dc = this._imageVisual.RenderOpen();
            {
                // Starting from the inner rect gives X = Padding.Left and Y = Padding.Top; Y is
                // not changed below, so the image sits at the top of the padded area.
                Rect r = this.GetInnerRect();

                switch (this.ImageAlignment)
                {
                    case ImageAlignment.Left:
                        break;

                    case ImageAlignment.Right:
                        // Example: inner width 92 and ImageWidth 10 give X 82 for Right and 92 / 2
                        // - 10 / 2 = 41 for Center; the computed X replaces the padding offset, so
                        // it counts from the cell's left edge.
                        r.X = r.Width - this.ImageWidth;
                        break;

                    case ImageAlignment.Center:
                    default:
                        r.X = r.Width / 2 - this.ImageWidth / 2;
                        break;
                }

                // The rectangle is resized to the configured image size only after X is chosen,
                // since the alignment math needs the inner width.
                r.Width = this.ImageWidth;
                r.Height = this.ImageHeight;

                // Clipping to the inner rect cuts off any part of an image larger than the padded
                // area instead of drawing over the padding.
                dc.PushClip(new RectangleGeometry(this.GetInnerRect()));
                dc.DrawImage(this.Source, r);
            }
            dc.Close();

            this.Childrens.Add(this._imageVisual as Visual);
        }

        #endregion Rendering

        #endregion METHODS
    }
}
