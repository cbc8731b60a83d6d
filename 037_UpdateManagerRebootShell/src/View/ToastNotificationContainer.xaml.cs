using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;

namespace UpdateManager.Reboot.Shell.View
{
    /// <summary>
    /// <para>
    /// This class allows you to display the notification content specified via XAML, it will be shown in the 
    /// lower right corner of your primary display.
    /// </para>
    /// <para>
    /// To make this class functional you will need to add the notification XAML in the ContentNotification
    /// Stackpanel in the ToastNotificationContainer.xaml and of course you will also need to program the behavior 
    /// of this XAML.
    /// </para>
    /// </summary>
    public partial class ToastNotificationContainer
    {
        /// <summary>
        /// Creates a new ToastNotificationWindow
        /// </summary>
        public ToastNotificationContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new ToastNotificationWindow with the specified notification
        /// </summary>
        /// <param name="contentControl">The UserControl with the XAML describing the notification</param>
        public ToastNotificationContainer(UserControl contentControl)
        {
            InitializeComponent();
            ContentNotification.Children.Add(contentControl);
            // Placement waits until ApplicationIdle, when layout has run and ActualWidth and
            // ActualHeight hold the real size.
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(delegate
            {
                //First we want to find the primary display
                var workingArea = Screen.PrimaryScreen.WorkingArea;

                // Without a presentation source the window has not been shown yet, so it keeps its
                // default position.
                if (PresentationSource.FromVisual(this) == null) return;
                //Next, we need to transform the screen coordinates to WPF device coordinates
                //This is necessary to account for DPI settings.
                var transform = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                //Transform the working area bottom right corners coordinates to WPF device coordinates
                var corner = transform.Transform(new System.Windows.Point(workingArea.Right, workingArea.Bottom));
                // Position Window
                Left = corner.X - ActualWidth;
                // Right and bottom edges line up with the working area, so the notice sits above
                // the taskbar.
                Top = corner.Y - ActualHeight;
            }));
        }

        public new void Show()
        {
            base.Show();
        }
    }
}
