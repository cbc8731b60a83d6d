/*
 * A TextBox used as a search field. Each change of its text runs the standard Find command against
 * the element set in Target, if that command can run there, so the target does the filtering
 * itself. It also handles two commands: its own ClearFilterCommand empties the text, and the
 * standard Search navigation command moves focus into the box. EmptyText, Icon, IconPlacement,
 * CornerRadius and WatermarkBrush have no change callbacks and are only stored for whatever
 * displays them.
 */
using Rallato.Controls.WPF.Custom.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// 查找过滤组件
    /// </summary>
    public class FilterBox : TextBox
    {
        /// <summary>
        /// 清空过滤器命令
        /// </summary>
        public static readonly RoutedCommand ClearFilterCommand = new RoutedCommand("ClearFilter", typeof(FilterBox));

        /// <summary>
        /// 未出现查找内容时的字符串
        /// </summary>
        public static readonly DependencyProperty EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(FilterBox), new PropertyMetadata("Search"));
        /// <summary>
        /// 查找目标,如：ListView，如果设置这个属性，那么将自动查找并过滤，否则需要手工过滤
        /// </summary>
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(IInputElement), typeof(FilterBox), new PropertyMetadata(null));
        /// <summary>
        /// 查找框左边或者右边的图标
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(UIElement), typeof(FilterBox), new PropertyMetadata(null));
        /// <summary>
        /// 图标放置的位置
        /// </summary>
        public static readonly DependencyProperty IconPlacementProperty = DependencyProperty.Register("IconPlacement", typeof(HorizontalPlacement), typeof(FilterBox), new PropertyMetadata(HorizontalPlacement.Right));
        /// <summary>
        /// 边角弧度
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(FilterBox), new PropertyMetadata(new CornerRadius(0)));
        /// <summary>
        /// 水印背景
        /// </summary>
        public static readonly DependencyProperty WatermarkBrushProperty = DependencyProperty.Register("WatermarkBrush", typeof(Brush), typeof(FilterBox), new PropertyMetadata(Brushes.Gray));

        static FilterBox()
        {
            // Tells WPF to look up the default style keyed by FilterBox rather than the TextBox
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterBox), new FrameworkPropertyMetadata(typeof(FilterBox)));
        }

        public FilterBox()
        {
            // Bound on the box itself, so the command only reaches Clear when routed from the box
            // or an element inside it.
            CommandBindings.Add(new CommandBinding(ClearFilterCommand, Clear));
            CommandBindings.Add(new CommandBinding(NavigationCommands.Search, (s, e) =>
            {
                // Marking the Search command handled stops further routing once this box has taken
                // focus.
                e.Handled = true;
                Focus();
            }));
        }

        void Clear(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting Text also raises OnTextChanged, so clearing re-runs Find with an empty
            // filter.
            Text = string.Empty;
        }

        /// <summary>
        /// 未出现查找内容时的字符串
        /// </summary>
        public string EmptyText
        {
            get => (string)GetValue(EmptyTextProperty);
            set => SetValue(EmptyTextProperty, value);
        }
        /// <summary>
        /// 查找目标
        /// </summary>
        public IInputElement Target
        {
            get => (IInputElement)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }
        /// <summary>
        /// 图标放置的位置（只能填一个方向，左，或者右）
        /// </summary>
        public HorizontalPlacement IconPlacement
        {
            get => (HorizontalPlacement)GetValue(IconPlacementProperty);
            set => SetValue(IconPlacementProperty, value);
        }
        /// <summary>
        /// 边角弧度
        /// </summary>
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        /// <summary>
        /// 图标
        /// </summary>
        public UIElement Icon
        {
            get => (UIElement)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        /// <summary>
        /// 水印背景
        /// </summary>
        public Brush WatermarkBrush
        {
            get => (Brush)GetValue(WatermarkBrushProperty);
            set => SetValue(WatermarkBrushProperty, value);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Find is only executed when CanExecute allows it for Target, so a target with no Find
            // handler is left alone rather than receiving a command it cannot run.
            if (ApplicationCommands.Find.CanExecute(null, Target))
            {
                ApplicationCommands.Find.Execute(null, Target);
            }
        }
    }
}
