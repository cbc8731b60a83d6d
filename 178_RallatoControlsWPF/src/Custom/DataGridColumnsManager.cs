/*
 * Shows the columns of a DataGrid as two lists, one of shown columns and one of hidden columns,
 * and lets the user reorder the shown columns by dragging. When the control loads with a Target
 * set, Items is filled with one ColumnsManagerItem per column. Two CollectionViewSources over
 * Items then feed the template's PART_VisibleItems, sorted by DisplayIndex and showing items with
 * IsVisible set, and PART_HiddenItems, which shows the rest. Drag handlers go on each generated
 * visible container, and a drop rewrites the dragged item's DisplayIndex. Refresh runs after every
 * drag and for both routed commands; it detaches the drag handlers, refreshes the items and views,
 * then attaches the handlers again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Rallato.Common.Helpers;
using Rallato.Controls.WPF.Custom.Common;

namespace Rallato.Controls.WPF.Custom
{
    public class DataGridColumnsManager : Control
    {
        #region ICommand

        /// <summary>
        /// Bound in the constructor to OnUpdateVisibilityExecuted, which only calls Refresh, so any
        /// command source inside this control can ask it to rebuild both lists.
        /// </summary>
        public static ICommand UpdateVisibilityCommand = new RoutedCommand("UpdateVisibility", typeof(DataGridColumnsManager));

        #endregion


        #region Attached Properties

        /// <summary>
        /// Registered without metadata, so it reads null on any object it was never set on.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.RegisterAttached("Header", typeof(string), typeof(DataGridColumnsManager));
        /// <summary>
        /// These three flags are written by the drag handlers onto the first visual child of a
        /// visible item's container, and all default to false.
        /// </summary>
        public static readonly DependencyProperty HasExtendedHeightProperty = DependencyProperty.RegisterAttached("HasExtendedHeight", typeof(bool), typeof(DataGridColumnsManager), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDragOverTopProperty = DependencyProperty.RegisterAttached("IsDragOverTop", typeof(bool), typeof(DataGridColumnsManager), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDragOverBottomProperty = DependencyProperty.RegisterAttached("IsDragOverBottom", typeof(bool), typeof(DataGridColumnsManager), new PropertyMetadata(false));

        public static string GetHeader(DependencyObject obj)
        {
            return (string)obj.GetValue(HeaderProperty);
        }

        public static void SetHeader(DependencyObject obj, string value)
        {
            obj.SetValue(HeaderProperty, value);
        }

        public static bool GetHasExtendedHeight(DependencyObject obj)
        {
            return (bool)obj.GetValue(HasExtendedHeightProperty);
        }

        public static void SetHasExtendedHeight(DependencyObject obj, bool value)
        {
            obj.SetValue(HasExtendedHeightProperty, value);
        }

        public static bool GetIsDragOverTop(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragOverTopProperty);
        }

        public static void SetIsDragOverTop(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragOverTopProperty, value);
        }

        public static bool GetIsDragOverBottom(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDragOverBottomProperty);
        }

        public static void SetIsDragOverBottom(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragOverBottomProperty, value);
        }

        #endregion


        #region DependencyProperty

        /// <summary>
        /// The change callback copies the new grid into _target, which OnLoaded reads later. A grid
        /// assigned after Loaded is not listed until the next Loaded event.
        /// </summary>
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register(nameof(Target), typeof(DataGrid), typeof(DataGridColumnsManager),
            new PropertyMetadata(null, (s, e) => ((DataGridColumnsManager)s).OnTargetChanged(e.NewValue as DataGrid)));
        /// <summary>
        /// Has no default value; OnLoaded creates the collection if it is still null when the
        /// control loads.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(nameof(Items), typeof(ObservableCollection<ColumnsManagerItem>), typeof(DataGridColumnsManager));


        public DataGrid Target
        {
            get => (DataGrid)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        public ObservableCollection<ColumnsManagerItem> Items
        {
            get => (ObservableCollection<ColumnsManagerItem>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        #endregion


        private DataGrid _target;
        private CollectionViewSource _visibleColumnsViewSource;
        private CollectionViewSource _hiddenColumnsViewSource;
        private ItemsControl _visibleItemsControl;
        private ItemsControl _hiddenItemsControl;


        static DataGridColumnsManager()
        {
            // Makes the control take the theme style keyed to this type, which supplies the PART_
            // elements read in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridColumnsManager), new FrameworkPropertyMetadata(typeof(DataGridColumnsManager)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Either part may be missing from the template. In that case the field stays null and
            // SetupItemsControls skips that list, including all drag subscriptions for the visible
            // list.
            _visibleItemsControl = GetTemplateChild("PART_VisibleItems") as ItemsControl;
            _hiddenItemsControl = GetTemplateChild("PART_HiddenItems") as ItemsControl;
        }

        
        private void OnVisibleItemMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;

            if (sender is FrameworkElement element)
            {
                // DoDragDrop blocks until the drop finishes. Pinning the height first keeps the
                // list from shrinking while the dragged row is collapsed, and the NaN assignment
                // afterwards restores automatic height.
                _visibleItemsControl.Height = _visibleItemsControl.ActualHeight;
                element.Visibility = Visibility.Collapsed;
            }

            // The data object carries the dragged container element itself, so each drop handler
            // reads the moved ColumnsManagerItem from its DataContext.
            DragDrop.DoDragDrop(sender as DependencyObject, new DataObject(DataFormats.Serializable, sender), DragDropEffects.Move);
            _visibleItemsControl.Height = double.NaN;
            // Rebuilds both lists in the new DisplayIndex order after any drop, or after a drag
            // that was cancelled.
            Refresh();
            e.Handled = true;
        }

        private void OnVisibleItemsControlEmptySpaceDrop(object sender, DragEventArgs e)
        {
            var sourceDataContext = (e.Data.GetData(DataFormats.Serializable) as FrameworkElement)?.DataContext as ColumnsManagerItem;

            // A drop on empty space below the rows moves the dragged column to the last display
            // position.
            if (sourceDataContext != null) sourceDataContext.DisplayIndex = Target.Columns.Count - 1;

            e.Handled = true;
        }

        private void OnVisibleItemDrop(object sender, DragEventArgs e)
        {
            var targetElement = sender as FrameworkElement;
            var targetDataContext = targetElement?.DataContext as ColumnsManagerItem;
            var sourceDataContext = (e.Data.GetData(DataFormats.Serializable) as FrameworkElement)?.DataContext as ColumnsManagerItem;

            if (targetElement != null)
            {
                // Traced example for a drop on the top half: a source at DisplayIndex 1 and a
                // target at 4 give 4 - 1 = 3, because removing the source shifts the target down.
                // A source at 5 and a target at 2 give 2.
                if (e.GetPosition(targetElement).Y < targetElement.ActualHeight / 2)
                {
                    // The source item is above the middle of the target item
                    var index = targetDataContext.DisplayIndex - (sourceDataContext.DisplayIndex < targetDataContext.DisplayIndex ? 1 : 0);

                    var sourceList = _visibleItemsControl.Items.OfType<ColumnsManagerItem>().ToList();

                    // The assignment is skipped when the target sits directly after the source in
                    // the sorted visible list. Dropping on that target's upper half would leave
                    // the order unchanged.
                    if (sourceList.IndexOf(targetDataContext) != sourceList.IndexOf(sourceDataContext) + 1) // Hack for the last item being something random and causing the wrong display indexing. Not sure about the cause, and this fixes it.
                    {
                        sourceDataContext.DisplayIndex = Math.Max(0, index);
                    }
                }
                else
                {
                    // The source item is below the middle of the target item
                    var index = targetDataContext.DisplayIndex + (sourceDataContext.DisplayIndex > targetDataContext.DisplayIndex ? 1 : 0);
                    // Traced example for a drop on the bottom half: a source at 5 and a target at
                    // 2 give 3. A source at 1 and a target at 4 give 4. The result is clamped to
                    // the last column index.
                    sourceDataContext.DisplayIndex = Math.Min(Target.Columns.Count - 1, index);
                }
            }

            // Marking the bubbling Drop as handled stops the ItemsControl's empty-space handler
            // from also running and moving the column to the end.
            e.Handled = true;
        }

        private void OnVisibleItemDragOver(object sender, DragEventArgs e)
        {
            var targetContainer = sender as FrameworkElement;
            
            if (targetContainer != null)
            {
                // The flags go on the container's first visual child, presumably for template
                // triggers, not on the container. Top and bottom are exclusive, while the
                // extended-height flag is set either way.
                var targetElement = VisualTreeHelper.GetChild(targetContainer, 0) as FrameworkElement;
                
                if (targetElement != null)
                {
                    var dropPosition = e.GetPosition(targetContainer);

                    if (dropPosition.Y < targetElement.ActualHeight / 2) // The source item is above the middle of the target item
                    {
                        SetHasExtendedHeight(targetElement, true);
                        SetIsDragOverTop(targetElement, true);
                        SetIsDragOverBottom(targetElement, false);
                    }
                    else // The source item is below the middle of the target item
                    {
                        SetHasExtendedHeight(targetElement, true);
                        SetIsDragOverTop(targetElement, false);
                        SetIsDragOverBottom(targetElement, true);
                    }
                }
            }
        }

        private void OnVisibleItemDragLeave(object sender, DragEventArgs e)
        {
            var targetContainer = sender as FrameworkElement;
            
            if (targetContainer != null)
            {
                var targetElement = VisualTreeHelper.GetChild(targetContainer, 0) as FrameworkElement;
                
                if (targetElement != null)
                {
                    // Clears all three flags so that a row the drag has passed over goes back to
                    // its normal look.
                    SetIsDragOverTop(targetElement, false);
                    SetIsDragOverBottom(targetElement, false);
                    SetHasExtendedHeight(targetElement, false);
                }
            }
        }


        private void SetupItemsControls()
        {
            if (_visibleItemsControl != null)
            {
                // The visible view filters on IsVisible and sorts by DisplayIndex ascending. The
                // hidden view set up below has no sort, so it keeps the order of the grid's
                // Columns collection.
                _visibleColumnsViewSource = new CollectionViewSource { Source = Items };
                _visibleColumnsViewSource.Filter += OnVisibleColumnsViewSourceFilter;
                _visibleColumnsViewSource.SortDescriptions.Add(new SortDescription(nameof(ColumnsManagerItem.DisplayIndex), ListSortDirection.Ascending));

                _visibleItemsControl.ItemsSource = _visibleColumnsViewSource.View;

                SubscribeDragDrop();
            }

            if (_hiddenItemsControl != null)
            {
                _hiddenColumnsViewSource = new CollectionViewSource { Source = Items };
                _hiddenColumnsViewSource.Filter += OnHiddenColumnsViewSourceFilter;

                _hiddenItemsControl.ItemsSource = _hiddenColumnsViewSource.View;
            }
        }

        private void SubscribeDragDrop()
        {
            // Containers may not exist yet when this is called. Removing the handler before adding
            // it keeps at most one StatusChanged subscription, however many times this runs early.
            if (_visibleItemsControl.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
            {
                _visibleItemsControl.ItemContainerGenerator.StatusChanged -= OnVisibleItemsGeneratorStatusChanged;
                _visibleItemsControl.ItemContainerGenerator.StatusChanged += OnVisibleItemsGeneratorStatusChanged;
                return;
            }

            foreach (var item in _visibleItemsControl.Items)
            {
                _visibleItemsControl.Drop += OnVisibleItemsControlEmptySpaceDrop;

                // ContainerFromItem returns null for items without a generated container, and such
                // items are skipped.
                var container = _visibleItemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                if (container == null) continue;

                // Each generated visible container gets the four drag handlers. Items without a
                // container get none.
                container.MouseMove += OnVisibleItemMouseMove;
                container.Drop += OnVisibleItemDrop;
                container.DragLeave += OnVisibleItemDragLeave;
                container.DragOver += OnVisibleItemDragOver;
            }
        }

        private void OnVisibleItemsGeneratorStatusChanged(object sender, EventArgs e)
        {
            if (_visibleItemsControl.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated) return;
            // Unsubscribes itself once generation completes, then retries the subscription now
            // that containers exist.
            _visibleItemsControl.ItemContainerGenerator.StatusChanged -= OnVisibleItemsGeneratorStatusChanged;
            SubscribeDragDrop();
        }

        private void UnsubscribeDragDrop()
        {
            foreach (var item in _visibleItemsControl.Items)
            {
                _visibleItemsControl.Drop += OnVisibleItemsControlEmptySpaceDrop;

                var container = _visibleItemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
                if (container == null) continue;

                // Removes the same container handlers that SubscribeDragDrop adds, so a container
                // that survives a refresh does not end up with duplicate handlers.
                container.MouseMove -= OnVisibleItemMouseMove;
                container.Drop -= OnVisibleItemDrop;
                container.DragLeave -= OnVisibleItemDragLeave;
                container.DragOver -= OnVisibleItemDragOver;
            }
        }

        protected void OnLoaded()
        {
            // Does nothing until Target is set. Each Loaded event rebuilds the items from the
            // grid's current columns and creates new view sources.
            if (_target != null)
            {
                if (Items == null)
                {
                    Items = new ObservableCollection<ColumnsManagerItem>(GetItems());
                }
                else
                {
                    // When a bound Items collection already exists, it is refilled in place
                    // instead of replaced, so existing bindings to it stay valid.
                    Items.Clear();
                    GetItems().ForEach(i => Items.Add(i));
                }

                SetupItemsControls();
            }
        }

        private void OnUpdateVisibilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            // Each item is refreshed before the views re-run their filter and sort, so both lists
            // use the current IsVisible and DisplayIndex values. This needs SetupItemsControls to
            // have created both view sources.
            Items.ForEach(i => i.Refresh());

            UnsubscribeDragDrop();
            // Refreshing a view resets its list, so containers can be generated again. That is why
            // the handlers are detached before these calls and attached again after them.
            _visibleColumnsViewSource.View.Refresh();
            _hiddenColumnsViewSource.View.Refresh();
            SubscribeDragDrop();
        }

        private void OnVisibleColumnsViewSourceFilter(object sender, FilterEventArgs e)
        {
            if (e.Item is ColumnsManagerItem item)
            {
                // Both filters read IsVisible with opposite results, so each ColumnsManagerItem
                // appears in exactly one of the two lists.
                e.Accepted = item.IsVisible;
            }
        }

        private void OnHiddenColumnsViewSourceFilter(object sender, FilterEventArgs e)
        {
            if (e.Item is ColumnsManagerItem item)
            {
                e.Accepted = !item.IsVisible;
            }
        }

        protected void OnTargetChanged(DataGrid target)
        {
            _target = target;
        }


        /// <summary>
        /// Makes one new ColumnsManagerItem per column, in Columns collection order, and returns it
        /// as a list.
        /// </summary>
        private IEnumerable<ColumnsManagerItem> GetItems() => _target.Columns.OfType<DataGridColumn>().Select(c => new ColumnsManagerItem(c)).ToList();


        #region Add Reset default

        /// <summary>
        /// Bound in the constructor to OnSetDefaultVisibilityExecuted, which restores every
        /// column's default visibility and display index.
        /// </summary>
        public static ICommand OnSetDefaultVisibilityCommand = new RoutedCommand("OnSetDefaultVisibility", typeof(DataGridColumnsManager));

        public static readonly DependencyProperty DefaultVisibilityProperty = DependencyProperty.RegisterAttached("DefaultVisibility", typeof(Visibility), typeof(DataGridColumnsManager));
        public static readonly DependencyProperty DefaultDisplayIndexProperty = DependencyProperty.RegisterAttached("DefaultDisplayIndex", typeof(int), typeof(DataGridColumnsManager));



        private void OnSetDefaultVisibilityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            foreach (var item in GetItems()) // some random columns location get cached somehow and cant be reverted when using _target.Columns directly
            {
                // Writes the defaults straight onto each column's dependency properties, using
                // fresh items and not Items. Refresh then updates the items and both lists.
                item.Column.SetValue(DataGridColumn.VisibilityProperty, item.DefaultVisibility);
                item.Column.SetValue(DataGridColumn.DisplayIndexProperty, item.DefaultDisplayIndex);
            }

            Refresh();
        }


        public DataGridColumnsManager()
        {
            // Items and the views are built on Loaded, not in the constructor, because Target and
            // the template are only in place by then.
            Loaded += (s, e) => OnLoaded();
            // The bindings sit on the control itself, so commands routed up from elements inside
            // its template reach these handlers.
            CommandBindings.Add(new CommandBinding(UpdateVisibilityCommand, OnUpdateVisibilityExecuted));
            CommandBindings.Add(new CommandBinding(OnSetDefaultVisibilityCommand, OnSetDefaultVisibilityExecuted));
        }

        /// <summary>
        /// Typed accessors for the two default attached properties registered above.
        /// </summary>
        public static Visibility GetDefaultVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(DefaultVisibilityProperty);
        }

        public static void SetDefaultVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(DefaultVisibilityProperty, value);
        }

        public static int GetDefaultDisplayIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(DefaultDisplayIndexProperty);
        }

        public static void SetDefaultDisplayIndex(DependencyObject obj, int value)
        {
            obj.SetValue(DefaultDisplayIndexProperty, value);
        }

        #endregion
    }
}
