/*
 * An items control that shows its tags in the template's PART_CollapsedItemsControl and toggles
 * IsOpen through the Open command. With AutoHideExpandButton on, every items change hides the
 * expand button. After that, size changes of the first WrapPanel found inside the collapsed items
 * control, and each IsOpen change, recompute ShowExpandButton from the panel's heights. The panel
 * is searched for only once the template part is known, and it is cached after it is found.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.Controls.WPF.Custom.Helpers;

namespace Rallato.Controls.WPF.Custom
{
    [TemplatePart(Name = "PART_CollapsedItemsControl", Type = typeof(ItemsControl))]
    public class TagsExpander : ItemsControl
    {
        /// <summary>
        /// Handled by a binding each instance adds, so invoking Open inside the control toggles
        /// IsOpen.
        /// </summary>
        public static ICommand Open = new RoutedCommand("Open", typeof(TagsExpander));

        public static readonly DependencyProperty ExpandedActionsProperty;
        public static readonly DependencyProperty CollapsedActionsProperty;

        public static readonly DependencyProperty ShowLessLabelProperty;
        public static readonly DependencyProperty ShowMoreLabelProperty;
        public static readonly DependencyProperty IsOpenProperty;

        public static readonly DependencyProperty ShowExpandButtonProperty;
        public static readonly DependencyProperty AutoHideExpandButtonProperty;

        /// <summary>
        /// Set in OnApplyTemplate. It is null if the template lacks the part, which also prevents
        /// the wrap panel search.
        /// </summary>
        private ItemsControl _collapsedItemsControl;
        /// <summary>
        /// Cached after the first successful search, so its SizeChanged is subscribed only once. A
        /// later template application does not replace it.
        /// </summary>
        private WrapPanel _collapsedWrapPanel;

        static TagsExpander()
        {
            ExpandedActionsProperty = DependencyProperty.Register("ExpandedActions", typeof(FrameworkElement), typeof(TagsExpander), new PropertyMetadata(null));
            CollapsedActionsProperty = DependencyProperty.Register("CollapsedActions", typeof(FrameworkElement), typeof(TagsExpander), new PropertyMetadata(null));
            ShowLessLabelProperty = DependencyProperty.Register("ShowLessLabel", typeof(string), typeof(TagsExpander), new PropertyMetadata("Show less"));
            ShowMoreLabelProperty = DependencyProperty.Register("ShowMoreLabel", typeof(string), typeof(TagsExpander), new PropertyMetadata("Show more"));
            // The change callback re-evaluates the expand button whenever IsOpen changes,
            // including through a two-way binding.
            IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(TagsExpander), new FrameworkPropertyMetadata(false)
            {
                PropertyChangedCallback = OnIsOpenChanged,
                BindsTwoWayByDefault = true
            });
            ShowExpandButtonProperty = DependencyProperty.Register("ShowExpandButton", typeof(bool), typeof(TagsExpander), new FrameworkPropertyMetadata(true)
            {
                BindsTwoWayByDefault = true
            });
            // When AutoHideExpandButton is false, ShowExpandButton is left at whatever value was
            // set.
            AutoHideExpandButtonProperty = DependencyProperty.Register("AutoHideExpandButton", typeof(bool), typeof(TagsExpander), new FrameworkPropertyMetadata(true)
            {
                BindsTwoWayByDefault = true
            });

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TagsExpander), new FrameworkPropertyMetadata(typeof(TagsExpander)));
        }

        public TagsExpander()
        {
            CommandBindings.Add(new CommandBinding(Open, OnOpenExecuted));
        }

        public string ShowMoreLabel
        {
            get { return (string)GetValue(ShowMoreLabelProperty); }
            set { SetValue(ShowMoreLabelProperty, value); }
        }

        public string ShowLessLabel
        {
            get { return (string)GetValue(ShowLessLabelProperty); }
            set { SetValue(ShowLessLabelProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public FrameworkElement CollapsedActions
        {
            get { return (FrameworkElement)GetValue(CollapsedActionsProperty); }
            set { SetValue(CollapsedActionsProperty, value); }
        }

        public FrameworkElement ExpandedActions
        {
            get { return (FrameworkElement)GetValue(ExpandedActionsProperty); }
            set { SetValue(ExpandedActionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the ExpandButton should be visible.
        /// </summary>
        public bool ShowExpandButton
        {
            get { return (bool)GetValue(ShowExpandButtonProperty); }
            set { SetValue(ShowExpandButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the visibility of the ExpandButton is updated automatically.
        /// </summary>
        public bool AutoHideExpandButton
        {
            get { return (bool)GetValue(AutoHideExpandButtonProperty); }
            set { SetValue(AutoHideExpandButtonProperty, value); }
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TagsExpander)?.UpdateShowExpandButton();
        }

        private void OnOpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Toggles, so the same command both opens and closes.
            IsOpen = !IsOpen;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast leaves the field null if the part is missing or is not an ItemsControl.
            _collapsedItemsControl = Template.FindName("PART_CollapsedItemsControl", this) as ItemsControl;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Retried on each items change while no panel is cached, so a panel that appears only
            // after items arrive is still picked up.
            SubscribeWrapPanelSezeChanged();

            // With auto-hide on, hidden at once after a change; a later size change of the wrap panel decides whether
            // it comes back.
            if (AutoHideExpandButton)
                ShowExpandButton = false;
        }

        private void SubscribeWrapPanelSezeChanged()
        {
            if (_collapsedWrapPanel == null && _collapsedItemsControl != null)
            {
                _collapsedWrapPanel =
                    _collapsedItemsControl.GetChildOfType<WrapPanel>();

                if (_collapsedWrapPanel != null)
                {
                    _collapsedWrapPanel.SizeChanged += OnCollapsedWrapPanelSizeChanged;
                }
            }
        }

        private void OnCollapsedWrapPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateShowExpandButton();
        }

        private void UpdateShowExpandButton()
        {
            // Returns early when auto-hide is off or no panel has been found, leaving
            // ShowExpandButton unchanged.
            if (!AutoHideExpandButton || _collapsedWrapPanel == null)
                return;

            // The button shows only when the panel's desired height is below its actual height and
            // equals this control's Height. Example: with Height 30, a desired height of 30 and an
            // actual height of 60 show the button, while 30 and 30 hide it. An unset Height is
            // NaN, which never compares equal, so the button stays hidden.
            ShowExpandButton = _collapsedWrapPanel.DesiredSize.Height < _collapsedWrapPanel.ActualHeight
                               && _collapsedWrapPanel.DesiredSize.Height == this.Height;
        }
    }
}
