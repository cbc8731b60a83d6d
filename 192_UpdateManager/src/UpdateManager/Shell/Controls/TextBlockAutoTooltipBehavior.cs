using Microsoft.Xaml.Behaviors;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// Automatically creates a tooltip for any text block that's text gets trimmed
    /// </summary>
    public class TextBlockAutoTooltipBehavior : Behavior<TextBlock>
    {
        #region Private Fields
        /// <summary>
        /// Registered but not read by this behavior; the tooltip is computed whether it is true or
        /// false.
        /// </summary>
        public static readonly DependencyProperty AutoTooltipProperty =
            DependencyProperty.Register("AutoTooltip", typeof(bool),
            typeof(TextBlockAutoTooltipBehavior), new PropertyMetadata(false));
        #endregion Private Fields

        #region Public Properties
        public bool AutoTooltip
        {
            get => (bool)GetValue(AutoTooltipProperty);
            set => SetValue(AutoTooltipProperty, value);
        }
        #endregion Public Properties

        #region Protected Methods
        protected override void OnAttached()
        {
            base.OnAttached();
            //trimming has to be enabled in order for WPF to correctly decide whether the text is trimmed
            AssociatedObject.TextTrimming = TextTrimming.CharacterEllipsis;

            //subscribe to the SizeChanged event to recheck the size every time it is changed
            AssociatedObject.SizeChanged += TextBlock_SizeChanged;
        }

        /// <summary>
        /// Detaching leaves the last computed tooltip on the text block.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            //unsubscribe to not leak memory
            AssociatedObject.SizeChanged -= TextBlock_SizeChanged;
        }
        #endregion Protected Methods

        #region Private Methods
        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            ComputeAutoTooltip(textBlock);
        }

        /// <summary>
        /// Sets the tooltip to the full text when it does not fit, and clears it otherwise.
        /// </summary>
        private void ComputeAutoTooltip(TextBlock textBlock)
        {
            //we have to do our own size calculation, so first remove any size boundaries on the textBlock
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            //if we are in single-line mode, calculate the width which is required for the text to fit
            if (textBlock.TextWrapping == TextWrapping.NoWrap)
            {
                //check if the calculated width is smaller than the available width
                if (textBlock.ActualWidth < textBlock.DesiredSize.Width)
                {
                    ToolTipService.SetToolTip(textBlock, textBlock.Text);
                    return;
                }
            }

            //compute height required for showing the text and compare with available height
            if (CalculateIsTextTrimmed(textBlock))
            {
                ToolTipService.SetToolTip(textBlock, textBlock.Text);
                return;
            }
            ToolTipService.SetToolTip(textBlock, null);
        }

        /// <summary>
        /// Lays the text out at the current width and reports whether the wrapped height exceeds
        /// the visible height.
        /// </summary>
        private bool CalculateIsTextTrimmed(TextBlock textBlock)
        {
            Typeface typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
            // Uses the text block's own font and DPI so the measurement matches what is rendered.
            FormattedText ft = new FormattedText(textBlock.Text, Thread.CurrentThread.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, textBlock.Foreground, VisualTreeHelper.GetDpi(textBlock).PixelsPerDip)
            {
                MaxTextWidth = textBlock.ActualWidth
            };
            return ft.Height > textBlock.ActualHeight;
        }
        #endregion Private Methods
    }
}
