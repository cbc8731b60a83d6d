/*
 * Gives a TextBlock ellipsis trimming and shows its full text as a tooltip only while that text is
 * cut off. Attaching sets CharacterEllipsis and hooks SizeChanged, and each size change
 * re-measures the text and sets or clears the tooltip. A text change that doesn't resize the block
 * leaves the tooltip as it was.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace UpdateManager.Notification.Shell.Controls
{
  public class TextBlockAutoTooltipBehavior : Behavior<TextBlock>
  {
    public static readonly DependencyProperty AutoTooltipProperty = DependencyProperty.Register("AutoTooltip", typeof(bool), typeof(TextBlockAutoTooltipBehavior), new PropertyMetadata(false));

    public bool AutoTooltip
    {
      get
      {
        return (bool)GetValue(AutoTooltipProperty);
      }
      set
      {
        SetValue(AutoTooltipProperty, value);
      }
    }

    protected override void OnAttached()
    {
      base.OnAttached();
      // This replaces any TextTrimming set in XAML when the behavior attaches.
      base.AssociatedObject.TextTrimming = TextTrimming.CharacterEllipsis;
      base.AssociatedObject.SizeChanged += TextBlock_SizeChanged;
    }

    protected override void OnDetaching()
    {
      base.OnDetaching();
      base.AssociatedObject.SizeChanged -= TextBlock_SizeChanged;
    }

    private static void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      ComputeAutoTooltip(sender as TextBlock);
    }

    /// <summary>
    /// Measuring with infinite space makes DesiredSize the width the whole text needs on one line,
    /// so for unwrapped text a smaller ActualWidth means trimming. Example: desired width 180 and
    /// actual width 120 set the tooltip.
    /// </summary>
    private static void ComputeAutoTooltip(TextBlock textBlock)
    {
      textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
      if (textBlock.TextWrapping == TextWrapping.NoWrap && textBlock.ActualWidth < textBlock.DesiredSize.Width)
      {
        ToolTipService.SetToolTip(textBlock, textBlock.Text);
      }
      else if (CalculateIsTextTrimmed(textBlock))
      {
        ToolTipService.SetToolTip(textBlock, textBlock.Text);
      }
      else
      {
        ToolTipService.SetToolTip(textBlock, null);
      }
    }

    /// <summary>
    /// Lays the text out at the control's current width and reports trimming when the laid-out
    /// height exceeds the visible height. Example: three 16 px lines (48) in a 32 px block.
    /// </summary>
    private static bool CalculateIsTextTrimmed(TextBlock textBlock)
    {
      Typeface typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
      return new FormattedText(textBlock.Text, Thread.CurrentThread.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, textBlock.Foreground, VisualTreeHelper.GetDpi(textBlock).PixelsPerDip)
      {
        MaxTextWidth = textBlock.ActualWidth
      }.Height > textBlock.ActualHeight;
    }
  }
}
