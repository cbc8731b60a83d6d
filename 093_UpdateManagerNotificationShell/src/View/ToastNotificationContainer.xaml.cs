/*
 * Hosts a notification control inside a toast placed at the bottom-right corner of the primary
 * screen's working area. The constructor puts the content either in the outer panel, or in the
 * inner panel with a title and an optional close button. It keeps the content's DataContext and
 * defers positioning until layout has run. A pinned toast ignores Hide and the CanShow check. Only
 * ForceHide, which the close button also calls, clears the pin. When the content's DataContext is
 * an AutoUpdateNotificationViewModel, ForceHide cancels that countdown first.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using UpdateManager.Core.Logging;
using UpdateManager.Notification.Shell.ViewModel;
using Point = System.Windows.Point;
using Screen = System.Windows.Forms.Screen;

namespace UpdateManager.Notification.Shell.View
{
    /// <summary>
    /// Interaction logic for ToastNotificationContainer.xaml
    /// </summary>
    public partial class ToastNotificationContainer
    {
        /// <summary>
        /// While this is true, Hide and CanShow leave the toast visible; only ForceHide sets it
        /// back to false.
        /// </summary>
        private bool _isPinned;
        /// <summary>
        /// The hosted content's DataContext, captured at construction so ForceHide can find a
        /// countdown view model; it is null when the content is not a FrameworkElement.
        /// </summary>
        private readonly object _dataContextVM;

        public ToastNotificationContainer()
        {
            InitializeComponent();
        }

        public ToastNotificationContainer(UIElement contentControl, bool enableClose, bool isOuterContent, string notificationTitle, bool isPinned)
        {
            InitializeComponent();
            // Both panels start collapsed so that InitControls makes visible only the one that
            // receives the content.
            InnerContent.Visibility = OuterContent.Visibility = Visibility.Collapsed;
            _isPinned = isPinned;

            var p = contentControl as FrameworkElement;
            if (p != null)
            {
                _dataContextVM = p.DataContext;
                LogExt.TraceLog(this, "ToastNotificationContainer:ctor - DataContext type - " + _dataContextVM?.GetType().Name);
            }

            InitControls(contentControl, enableClose, isOuterContent, notificationTitle);

            // Queued at ApplicationIdle so that layout has run and ActualWidth and ActualHeight
            // hold the toast's real size.
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                Rectangle screenSize = Screen.PrimaryScreen.WorkingArea;

                // If the toast is not yet connected to a presentation source, no device transform
                // exists, so the toast keeps its current position.
                if (PresentationSource.FromVisual(this) == null)
                {
                    return;
                }

                // Screen reports the working area in device pixels, and TransformFromDevice
                // converts it to WPF units. Example: at 150% scaling the corner (1920, 1040)
                // becomes (1280, 693.3), so a 300 by 100 toast gets Left 980 and Top 593.3.
                Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                Point targetPoint = m.Transform(new Point(screenSize.Right, screenSize.Bottom));

                Left = targetPoint.X - ActualWidth;
                Top = targetPoint.Y - ActualHeight;
            }));
        }

        /// <summary>
        /// This getter has a side effect: an unpinned toast is hidden and true is returned, while a
        /// pinned toast is left as it is and false is returned.
        /// </summary>
        public bool CanShow
        {
            get
            {
                if (!_isPinned)
                    Hide();
                return !_isPinned;
            }
        }

        /// <summary>
        /// Outer content gets no title and no close button; the inner layout shows the title, and
        /// shows the close button only when enableClose is true.
        /// </summary>
        private void InitControls(UIElement contentControl, bool enableClose, bool isOuterContent, string notificationTitle)
        {
            if (isOuterContent)
            {
                OuterContentNotification.Children.Add(contentControl);
                OuterContent.Visibility = Visibility.Visible;
            }
            else
            {
                NotificationTitle.Text = notificationTitle;

                InnerContentNotification.Children.Add(contentControl);
                InnerContent.Visibility = Visibility.Visible;

                CloseButton.Visibility = enableClose ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public new void Show()
        {
            base.Show();
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            ForceHide();
        }

        /// <summary>
        /// Show and Hide use new rather than override, so this pinned check applies only when the
        /// call goes through a ToastNotificationContainer reference, not a base-class one.
        /// </summary>
        public new void Hide()
        {
            if (!_isPinned)
            {
                base.Hide();
            }
        }

        /// <summary>
        /// Forces the callback to stop and hide teh notification form the user
        /// </summary>
        public void ForceHide()
        {
            // Cancels the countdown so it does not finish after the toast is gone; any other
            // content type only produces a trace entry.
            var vm = _dataContextVM as AutoUpdateNotificationViewModel;
            if (vm != null)
            {
                vm.CancelUpdateNotification();
            }
            else
            {
                LogExt.TraceLog(this, "ForceHide - Unable to resolve ViewModel");
            }

            // Unpinning before base.Hide means later Hide and CanShow calls will hide the toast as
            // well.
            _isPinned = false;
            base.Hide();
        }
    }
}
