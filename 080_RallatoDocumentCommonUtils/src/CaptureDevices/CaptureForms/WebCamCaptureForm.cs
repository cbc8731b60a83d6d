using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Touchless.Vision.Camera;

namespace Rallato.Document.CommonUtils.CaptureDevices.CaptureForms
{
    /// <summary>
    /// Shows the webcam's picture and saves the frame taken with Capture as a JPEG in the temp folder;
    /// Launch gives that file's path, or null when nothing was captured.
    /// </summary>
    public class WebCamCaptureForm : Form
    {
        private readonly Camera _camera;
        private readonly PictureBox _preview = new PictureBox { Location = new Point(12, 12), Size = new Size(320, 240), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _status = new Label { Location = new Point(12, 258), Size = new Size(320, 20) };
        private readonly Timer _timer = new Timer { Interval = 100 };
        private string _capturedFile;

        private WebCamCaptureForm(Camera camera)
        {
            _camera = camera;
            Text = "Capture from " + camera.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(344, 320);
            var capture = new Button { Text = "Capture", Location = new Point(176, 285) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(257, 285) };
            capture.Click += Capture_Click;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _preview, _status, capture, cancel });
            _timer.Tick += (s, e) => ShowFrame();
            Load += (s, e) => { ShowFrame(); _timer.Start(); };
            FormClosed += (s, e) => _timer.Stop();
        }

        private void ShowFrame()
        {
            Bitmap frame = _camera.GetCurrentImage();
            if (frame == null)
            {
                _status.Text = "No picture from the camera.";
                return;
            }
            Image old = _preview.Image;
            _preview.Image = frame;
            old?.Dispose();
            _status.Text = string.Empty;
        }

        private void Capture_Click(object sender, EventArgs e)
        {
            if (_preview.Image == null)
            {
                MessageBox.Show("No picture from the camera.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _capturedFile = Path.Combine(Path.GetTempPath(), "WebCam" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg");
            _preview.Image.Save(_capturedFile, ImageFormat.Jpeg);
            DialogResult = DialogResult.OK;
        }

        public static string Launch(Camera camera)
        {
            using (var form = new WebCamCaptureForm(camera))
            {
                return form.ShowDialog() == DialogResult.OK ? form._capturedFile : null;
            }
        }
    }
}
