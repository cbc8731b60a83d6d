/*
 * A content container whose Filter command refreshes the default collection view of the Target
 * items control, closes an enclosing TogglePopup or Popup, runs the optional Command, and raises
 * the bubbling FilterChanged event, in that order. It implements ICommandSource. When Command
 * changes, it moves its CanExecuteChanged subscription to the new command and copies the answer
 * into CanFilter, which starts true. Routed commands are run and queried against CommandTarget;
 * other commands receive only CommandParameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;
using Rallato.Controls.WPF.Custom.Helpers;

namespace Rallato.Controls.WPF.Custom
{
    public class FilterContainer : ContentControl, ICommandSource
    {
        /// <summary>
        /// Bound on each instance in the constructor, so a Filter command raised inside the
        /// container runs OnFilter.
        /// </summary>
        public static ICommand FilterCommand = new RoutedCommand("Filter", typeof(FilterContainer));

        public static readonly DependencyProperty CommandProperty;
        public static readonly DependencyProperty CommandParameterProperty;
        public static readonly DependencyProperty CommandTargetProperty;
        public static readonly DependencyProperty LabelProperty;

        public static readonly RoutedEvent FilterChangedEvent;
        public static readonly DependencyProperty TargetProperty;
        public static readonly DependencyProperty CanFilterProperty;

        static FilterContainer()
        {
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(FilterContainer), new PropertyMetadata(null, OnCommandChanged));
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(FilterContainer), new PropertyMetadata(null));
            CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(FilterContainer), new PropertyMetadata(null));
            LabelProperty = DependencyProperty.Register("Label", typeof(object), typeof(FilterContainer), new PropertyMetadata("Filters"));
            FilterChangedEvent = EventManager.RegisterRoutedEvent("FilterChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DateRangePicker));
            TargetProperty = DependencyProperty.Register("Target", typeof(ItemsControl), typeof(FilterContainer), new PropertyMetadata(null));
            // CanFilter is set from the Command's CanExecute whenever that command reports a
            // change. The Filter binding here does not read it.
            CanFilterProperty = DependencyProperty.Register("CanFilter", typeof(bool), typeof(FilterContainer), new PropertyMetadata(true));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(FilterContainer), new FrameworkPropertyMetadata(typeof(FilterContainer)));
        }

        public FilterContainer()
        {
            CommandBindings.Add(new CommandBinding(FilterCommand, OnFilterExecuted));
        }

        public event RoutedEventHandler FilterChanged
        {
            add { AddHandler(FilterChangedEvent, value); }
            remove { RemoveHandler(FilterChangedEvent, value); }
        }

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public ItemsControl Target
        {
            get { return (ItemsControl)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        public bool CanFilter
        {
            get { return (bool)GetValue(CanFilterProperty); }
            set { SetValue(CanFilterProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FilterContainer)?.HookUpCommand(e.OldValue as ICommand, e.NewValue as ICommand);
        }

        /// <summary>
        /// The view is refreshed before the popup closes and before Command runs, so the command
        /// and FilterChanged handlers see the refreshed view.
        /// </summary>
        protected virtual void OnFilter()
        {
            RefreshTargetView();
            ClosePopup();
            ExecuteCommand();
            RaiseEvent(new RoutedEventArgs(FilterChangedEvent));
        }

        protected virtual void RefreshTargetView()
        {
            // Refreshing the default view of ItemsSource reapplies its filter, sort and grouping.
            // A missing Target, or one without ItemsSource, is skipped.
            var target = Target;
            if (target?.ItemsSource != null)
            {
                CollectionViewSource.GetDefaultView(target.ItemsSource)?.Refresh();
            }
        }

        protected virtual void ClosePopup()
        {
            // Both popup kinds are tried in turn. Each lookup that returns a popup closes it, and
            // a null result is skipped.
            var popup = this.GetLogicalParent<TogglePopup>();
            if (popup != null)
            {
                popup.IsOpen = false;
            }

            var popup2 = this.GetLogicalParent<System.Windows.Controls.Primitives.Popup>();
            if (popup2 != null)
            {
                popup2.IsOpen = false;
            }
        }

        protected virtual void HookUpCommand(ICommand oldCommand, ICommand newCommand)
        {
            // Unsubscribing from the old command first stops it from updating CanFilter. CanFilter
            // is not recomputed here; it changes only when the new command next raises
            // CanExecuteChanged.
            if (oldCommand != null)
            {
                RemoveCommand(oldCommand);
            }

            AddCommand(newCommand);
        }

        private void RemoveCommand(ICommand oldCommand)
        {
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= OnCanExecuteChanged;
            }
        }

        private void AddCommand(ICommand newCommand)
        {
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += OnCanExecuteChanged;
            }
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            CanFilter = CanExecuteCommand();
        }

        private bool CanExecuteCommand()
        {
            // With a null CommandTarget, a routed command is queried against the element that has
            // keyboard focus.
            if (Command is RoutedCommand routedCommand)
                return routedCommand.CanExecute(CommandParameter, CommandTarget);

            // A null Command counts as executable.
            return Command == null || Command.CanExecute(CommandParameter);
        }

        private void ExecuteCommand()
        {
            // The command runs without a CanExecute check first. A null Command does nothing.
            if (Command is RoutedCommand routedCommand)
            {
                routedCommand.Execute(CommandParameter, CommandTarget);
                return;
            }

            Command?.Execute(CommandParameter);
        }

        private void OnFilterExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OnFilter();
        }
    }

}
