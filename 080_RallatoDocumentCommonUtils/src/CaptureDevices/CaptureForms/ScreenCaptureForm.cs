using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices.CaptureForms
{
    /// <summary>
    /// The screen capture's start: tells the user to drag a rectangle over the part of the screen to keep, and on
    /// Capture hides itself and lets the device take the capture (ScreenCapture.PerformLowLevelAcquire).
    /// </summary>
    public class ScreenCaptureForm : Form
    {
        private readonly ScreenCapture _device;

        private ScreenCaptureForm(ScreenCapture device)
        {
            _device = device;
            Text = "Screen Capture";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 110);
            var label = new Label
            {
                Text = "Press Capture, then drag a rectangle over the part of the screen to capture.",
                Location = new Point(12, 12),
                Size = new Size(336, 40)
            };
            var capture = new Button { Text = "Capture", Location = new Point(192, 70) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 70) };
            capture.Click += (s, e) =>
            {
                Hide();
                _device.PerformLowLevelAcquire();
                DialogResult = DialogResult.OK;
            };
            AcceptButton = capture;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, capture, cancel });
        }

        public static void Launch(ScreenCapture device)
        {
            using (var form = new ScreenCaptureForm(device))
            {
                form.ShowDialog();
            }
        }
    }
}
