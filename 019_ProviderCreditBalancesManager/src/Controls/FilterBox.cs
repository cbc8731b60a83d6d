using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProviderCreditBalancesManager.Controls
{
    /// <summary>
    /// A text box that's intended to be used in conjunction with another control
    /// for filtering purposes. It contains some useful features to tie itself to
    /// the control it's filtering.
    /// </summary>
    public class FilterBox : TextBox
    {
        static FilterBox()
        {
            // By default this control will have a style of whatever
            // the parent window's style is.
            // This is a messy line but it basically says to windows:
            // "hey, any object of type FilterBox is to use the style
            // of that type of object, not the parent element."
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterBox), new FrameworkPropertyMetadata(typeof(FilterBox)));
        }

        public FilterBox()
        {
            // Clearing the text raises OnTextChanged, so the target is re-filtered with an empty
            // filter.
            CommandBindings.Add(new CommandBinding(ClearFilterCommand,
                (s, e) => Text = null));

            // The Search command (commonly Ctrl+F) moves focus here; marking it handled stops it
            // routing further up the tree.
            CommandBindings.Add(new CommandBinding(NavigationCommands.Search, (s, e) =>
            {
                e.Handled = true;
                Focus();
            }));
        }

        public static RoutedCommand ClearFilterCommand = new RoutedCommand("ClearFilter", typeof(FilterBox));

        public string EmptyText
        {
            get => (string)GetValue(EmptyTextProperty);
            set => SetValue(EmptyTextProperty, value);
        }

        public static readonly DependencyProperty EmptyTextProperty =
            DependencyProperty.Register(
                nameof(EmptyText),
                typeof(string), typeof(FilterBox),
                new PropertyMetadata("Search"));

        /// <summary>
        /// The element that receives ApplicationCommands.Find whenever the text changes.
        /// </summary>
        public IInputElement Target
        {
            get => (IInputElement)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(
                nameof(Target),
                typeof(IInputElement),
                typeof(FilterBox),
                new PropertyMetadata(null));

        /// <summary>
        /// Each text change asks the target to run Find; nothing happens when Target is null or the
        /// target has no Find binding that can execute.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (ApplicationCommands.Find.CanExecute(null, Target))
                ApplicationCommands.Find.Execute(null, Target);
        }
    }
}
