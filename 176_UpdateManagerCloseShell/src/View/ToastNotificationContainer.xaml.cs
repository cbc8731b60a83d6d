/*
 * Hosts a notification control in a window and, once the dispatcher is idle, moves the window to
 * the bottom-right corner of the primary screen's working area.
 */
namespace UpdateManager.Close.Shell.View
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Media;
   using System.Windows.Threading;

   /// <summary>
   ///    The toast notification container.
   /// </summary>
   public partial class ToastNotificationContainer : Window
   {
      public ToastNotificationContainer()
      {
         this.InitializeComponent();
      }

      public ToastNotificationContainer(UserControl contentControl)
      {
         this.InitializeComponent();
         this.ContentNotification.Children.Add(contentControl);

         // Positioning waits for ApplicationIdle so the window is shown and laid out first;
         // without a composition target the window keeps its position.
         this.Dispatcher.BeginInvoke(
            DispatcherPriority.ApplicationIdle,
            new Action(
               () =>
                  {
                     var workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                     var presentationSource = PresentationSource.FromVisual(this);
                     if (presentationSource?.CompositionTarget == null)
                     {
                        return;
                     }

                     // Working-area bounds are device pixels, so the corner is converted to
                     // device-independent units before the window size is subtracted.
                     var transformToDevice = presentationSource.CompositionTarget.TransformFromDevice;
                     var corner = transformToDevice.Transform(new Point(workingArea.Right, workingArea.Bottom));
                     this.Left = corner.X - this.ActualWidth;
                     this.Top = corner.Y - this.ActualHeight;
                  }));
      }

      public new void Show()
      {
         base.Show();
      }
   }
}
