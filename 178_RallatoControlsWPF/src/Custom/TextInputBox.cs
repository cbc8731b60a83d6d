/*
 * A text box with a placeholder string property and a Clear command that empties its text. The
 * command is bound on each instance, so only a Clear routed to or through the box clears it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom
{
    public class TextInputBox : TextBox
    {
        public static readonly RoutedCommand ClearCommand;

        public static readonly DependencyProperty EmptyTextProperty;

        static TextInputBox()
        {
            ClearCommand = new RoutedCommand("Clear", typeof(TextInputBox));

            // EmptyText defaults to null, and this class does not read it.
            EmptyTextProperty = DependencyProperty.Register("EmptyText", typeof(string), typeof(TextInputBox), new PropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextInputBox), new FrameworkPropertyMetadata(typeof(TextInputBox)));
        }

        public TextInputBox()
        {
            CommandBindings.Add(new CommandBinding(ClearCommand, Clear));
        }

        public string EmptyText
        {
            get { return (string)GetValue(EmptyTextProperty); }
            set { SetValue(EmptyTextProperty, value); }
        }

        private void Clear(object sender, ExecutedRoutedEventArgs e)
        {
            // Sets an empty string, not null, so bindings on Text receive an empty value.
            Text = string.Empty;
        }
    }

}
