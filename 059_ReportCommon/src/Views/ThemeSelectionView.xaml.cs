/*
 * Code-behind for a theme combo box whose selection reaches its binding source through explicit
 * UpdateSource and UpdateTarget calls. When the user leaves a standard theme, or one whose name
 * contains "[Modified]", and that theme is still listed, a warning asks what to do. The answer
 * leads to save, remove or revert. Save and remove go through ReportFilterCommands routed commands
 * sent to Target, or to the control itself when Target is unset. ViewModel is refreshed on each
 * data context change and supplies the error state that chooses which prompt appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Commands;
using Report.Common.Properties;
using Report.Common.ViewModels;

namespace Report.Common.Views
{
    public partial class ThemeSelectionView : UserControl
    {
        public static readonly DependencyProperty IsSettingsButtonVisibleProperty =
            DependencyProperty.Register("IsSettingsButtonVisible", typeof(bool),
                typeof(ThemeSelectionView), new PropertyMetadata(true));

        /// <summary>
        /// Routed save and remove commands run against this element. Null falls back to the control
        /// itself.
        /// </summary>
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register("Target", typeof(IInputElement),
                typeof(ThemeSelectionView));

        public ThemeSelectionView()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Null when the data context is of another type.
        /// </summary>
        protected ThemeSelectionViewModel ViewModel { get; private set; }

        public bool IsSettingsButtonVisible
        {
            get => (bool) GetValue(IsSettingsButtonVisibleProperty);
            set => SetValue(IsSettingsButtonVisibleProperty, value);
        }

        public IInputElement Target
        {
            get => (IInputElement) GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Only focus that lands on the control itself is moved on to the next element.
            if (Equals(e.OriginalSource, this))
            {
                var request = new TraversalRequest(FocusNavigationDirection.Next);
                MoveFocus(request);
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ViewModel = DataContext as ThemeSelectionViewModel;
        }

        private void OnThemeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var bindingExpression = ThemeComboBox.GetBindingExpression(Selector.SelectedItemProperty);
            // Only the first ThemeViewModel of the added and removed items is looked at.
            var newSelectedItem = e.AddedItems.OfType<ThemeViewModel>().FirstOrDefault();
            var removedItem = e.RemovedItems.OfType<ThemeViewModel>().FirstOrDefault();
            // OfType is deferred, so each later enumeration of items re-reads ItemsSource.
            var items = ThemeComboBox.ItemsSource.OfType<ThemeViewModel>();

            // The prompt appears only when leaving a standard theme or one marked "[Modified]",
            // matched without regard to case. A custom theme named "Blue" goes straight to
            // UpdateSource, while "Blue [modified]" is prompted.
            if (removedItem != null && (removedItem.Type == EThemeType.StandardTheme ||
                                        removedItem.Display.IndexOf("[Modified]",
                                            StringComparison.InvariantCultureIgnoreCase) >= 0))
            {
                // Matches by display text. If the old theme is no longer listed, there is no
                // prompt.
                var exists = items.Any(
                    t => removedItem.Display == t.Display);
                if (exists)
                {
                    // With filter errors, an OK/Cancel box warns that the theme won't be saved, so
                    // Yes cannot occur. Without errors, Yes/No/Cancel offers a save.
                    var result = ViewModel.FilterErrorInfo?.HasErrors == true ?
                        MessageBox.Show(Properties.Resources.ThemeWillNotBeSavedMessage, Properties.Resources.MessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning) :
                        MessageBox.Show(Properties.Resources.ThemeNotSavedMessage, Properties.Resources.MessageBoxTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                    switch (result)
                    {
                        case MessageBoxResult.Yes:
                            HandleSaveOnThemeSelectionChanged(bindingExpression, newSelectedItem, removedItem, items);
                            break;
                        case MessageBoxResult.No:
                        case MessageBoxResult.OK:
                            HandleRemoveOnThemeSelectionChanged(bindingExpression);
                            break;
                        // For Cancel or a closed box, UpdateTarget re-reads the source, and the
                        // combo box goes back to the old theme.
                        default:
                            bindingExpression.UpdateTarget();
                            break;
                    }

                    // Returns so the final UpdateSource does not override the branch taken above.
                    return;
                }
            }

            bindingExpression.UpdateSource();
        }

        private void HandleRemoveOnThemeSelectionChanged(BindingExpression selectedThemeBinding)
        {
            // Options are removed first, then the new selection is committed.
            if (ReportFilterCommands.RemoveOptions.CanExecute(null, Target ?? this))
            {
                ReportFilterCommands.RemoveOptions.Execute(null, Target ?? this);
            }

            selectedThemeBinding.UpdateSource();
        }

        private void HandleSaveOnThemeSelectionChanged(BindingExpression selectedThemeBinding,
            ThemeViewModel newSelectedItem, ThemeViewModel removedItem, IEnumerable<ThemeViewModel> items)
        {
            if (ReportFilterCommands.SaveOptions.CanExecute(null, Target ?? this))
            {
                ReportFilterCommands.SaveOptions.Execute(null, Target ?? this);
            }

            // The save has already run and items is deferred, so this check sees the list after
            // saving. If the old name is neither selected nor listed any more, the new theme is
            // reselected by display text and committed. Otherwise UpdateTarget restores the
            // source's value.
            if ((ThemeComboBox.SelectedItem as IThemeEngineTheme)?.DisplayName != removedItem.Display
                && items.All(t => t.Display != removedItem.Display))
            {
                // Looks the theme up in Items by display text rather than reusing newSelectedItem.
                // If there is no match, the selection becomes null.
                ThemeComboBox.SelectedItem = ThemeComboBox.Items.OfType<ThemeViewModel>()
                    .FirstOrDefault(t => t.Display == newSelectedItem.Display);
                
                selectedThemeBinding.UpdateSource();
            }
            else
            {
                selectedThemeBinding.UpdateTarget();
            }
        }
    }
}
