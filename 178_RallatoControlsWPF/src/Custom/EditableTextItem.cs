/*
 * Shows a text value that switches into an edit box on the Edit command and leaves it through
 * Apply or Discard; Text and IsEditMode bind two-way by default. Entering edit mode snapshots Text
 * for Discard, copies Text into the template's PART_Edit box, and copies the Text binding's
 * validation rules onto that box's binding. Leaving edit mode clears those rules. When the edit
 * box loses keyboard focus to anything but an element named PART_ClearButton, a validation error
 * discards the edit and otherwise applies it. When the box becomes visible, it takes focus and
 * selects all its text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Rallato.Controls.WPF.Custom.Helpers;

namespace Rallato.Controls.WPF.Custom
{
    [ContentProperty("Text")]
    public class EditableTextItem : Control
    {
        /// <summary>
        /// These commands act only when routed to or through an instance, because each constructor
        /// adds the bindings that handle them.
        /// </summary>
        public static readonly RoutedCommand EditCommand;
        public static readonly RoutedCommand DiscardCommand;
        public static readonly RoutedCommand ApplyCommand;
        public static readonly DependencyProperty TrimStartOnApplyProperty;

        public static readonly DependencyProperty IsEditModeProperty;
        public static readonly DependencyProperty TextProperty;

        private TextInputBox _textInputBox;
        /// <summary>
        /// Holds Text as it was at load or when edit mode last began. Discard writes it back.
        /// </summary>
        private string _initialValue;

        static EditableTextItem()
        {
            EditCommand = new RoutedCommand("Edit", typeof(EditableTextItem));
            DiscardCommand = new RoutedCommand("Discard", typeof(EditableTextItem));
            ApplyCommand = new RoutedCommand("Apply", typeof(EditableTextItem));
            TrimStartOnApplyProperty = DependencyProperty.Register("TrimStartOnApply", typeof(bool), typeof(EditableTextItem), new PropertyMetadata(true));

            // The change callback keeps the edit box's text and validation rules in step with the
            // mode. It also runs when a two-way binding flips the flag.
            IsEditModeProperty = DependencyProperty.Register("IsEditMode", typeof(bool), typeof(EditableTextItem), new FrameworkPropertyMetadata(OnIsEditModePropertyChanged)
            {
                DefaultValue = false,
                BindsTwoWayByDefault = true
            });

            FrameworkPropertyMetadata textMetadata = new FrameworkPropertyMetadata()
            {
                DefaultValue = null,
                BindsTwoWayByDefault = true
            };

            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableTextItem), textMetadata);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditableTextItem), new FrameworkPropertyMetadata(typeof(EditableTextItem)));
        }

        public EditableTextItem()
        {
            CommandBindings.Add(new CommandBinding(EditCommand, Edit, CanEdit));
            CommandBindings.Add(new CommandBinding(DiscardCommand, Discard, CanDiscard));
            CommandBindings.Add(new CommandBinding(ApplyCommand, Apply, CanApply));
            // Runs on Loaded, once the element is in the tree, so the Text binding exists when it
            // is cleared of errors and snapshotted.
            Loaded += (s, e) => OnLoad(e);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsEditMode
        {
            get { return (bool)GetValue(IsEditModeProperty); }
            set { SetValue(IsEditModeProperty, value); }
        }

        public bool TrimStartOnApply
        {
            get { return (bool)GetValue(TrimStartOnApplyProperty); }
            set { SetValue(TrimStartOnApplyProperty, value); }
        }

        protected TextInputBox TextInputBox
        {
            get
            {
                // Looked up lazily from the template and cached. It stays null, and is searched
                // for again on the next read, if there is no template or no PART_Edit of type
                // TextInputBox.
                if (_textInputBox == null)
                    _textInputBox = Template?.FindName("PART_Edit", this) as TextInputBox;
                return _textInputBox;
            }
            set { _textInputBox = value; }
        }

        protected virtual void OnLoad(RoutedEventArgs e)
        {
            // Clears any validation error already on the Text binding, so the control starts
            // without an error state.
            BindingExpression textExpression = GetBindingExpression(TextProperty);
            if (textExpression != null)
                Validation.ClearInvalid(textExpression);

            _initialValue = Text;

            if (IsEditMode)
            {
                Keyboard.Focus(TextInputBox);
            }
        }

        private static void OnIsEditModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as EditableTextItem)?.OnIsEditModeChanged();
        }

        protected virtual void OnIsEditModeChanged()
        {
            // Without the template part, the method does nothing, and even the snapshot of Text is
            // skipped. OnLoad takes that snapshot instead.
            if (TextInputBox == null)
                return;

            if (IsEditMode)
            {
                _initialValue = Text;
                TextInputBox.Text = Text;

                Binding b = BindingOperations.GetBinding(this, TextProperty);
                Binding tbb = BindingOperations.GetBinding(TextInputBox, TextBox.TextProperty);

                // Both bindings must exist for the copy. Rules are appended to the edit box's
                // binding, and the exit branch clears all of its rules, including any it had
                // before the copy.
                if (b?.ValidationRules != null)
                {
                    if (tbb?.ValidationRules != null)
                    {
                        foreach (var rule in b.ValidationRules)
                        {
                            tbb.ValidationRules.Add(rule);
                        }
                    }
                }
            }
            else
            {
                Binding tbb = BindingOperations.GetBinding(TextInputBox, TextBox.TextProperty);
                if (tbb?.ValidationRules != null)
                    tbb.ValidationRules.Clear();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply PART_Edit; otherwise these handlers cannot be attached.
            // Focus loss ends editing, and becoming visible starts it.
            TextInputBox.PreviewLostKeyboardFocus += OnEditLostFocus;
            TextInputBox.IsVisibleChanged += OnEditVisibleChanged;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            Keyboard.Focus(this);
        }

        private void OnEditVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (TextInputBox.IsVisible)
            {
                Keyboard.Focus(TextInputBox);

                TextInputBox.SelectionStart = 0;
                TextInputBox.SelectionLength = TextInputBox.Text.Length;
            }
        }

        private void OnEditLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Moving focus to the element named PART_ClearButton keeps edit mode on, so focusing
            // it does not commit or discard the text.
            if ((e.NewFocus as Control)?.Name != "PART_ClearButton")
            {
                // Leaving with an invalid value reverts to the snapshot instead of committing it.
                if (Validation.GetHasError(TextInputBox))
                {
                    Discard(this, null);
                }
                else
                {
                    Apply(this, null);
                }
            }
        }

        private void CanEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !IsEditMode;
        }

        private void Edit(object sender, ExecutedRoutedEventArgs e)
        {
            IsEditMode = true;
        }

        private void CanApply(object sender, CanExecuteRoutedEventArgs e)
        {
            // Apply is blocked while the edit box has a validation error. Losing focus still ends
            // editing, through Discard.
            e.CanExecute = IsEditMode && !Validation.GetHasError(TextInputBox);
        }

        private void Apply(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing outside edit mode, so a second focus loss after the mode has ended
            // neither trims nor changes Text.
            if (IsEditMode)
            {
                IsEditMode = false;
                if (TrimStartOnApply)
                {
                    // Example: "  abc " becomes "abc ", and null stays null.
                    Text = Text?.TrimStart();
                }
            }
        }

        private void CanDiscard(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsEditMode;
        }

        private void Discard(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike Apply, this is not guarded, so a call outside edit mode still writes the
            // snapshot back into Text.
            IsEditMode = false;
            Text = _initialValue;
        }

    }

}
