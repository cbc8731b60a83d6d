using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Imaging;

namespace Rallato.Document.CommonUtils.ImageForms
{
    /// <summary>
    /// Brightness, contrast and saturation of an image, previewed on the image itself (Rallato.Imaging's colour
    /// filters); Launch gives the adjusted image, or null when cancelled.
    /// </summary>
    public class ImageAdjustmentsForm : Form
    {
        private readonly Image _source;
        private readonly PictureBox _preview = new PictureBox { Location = new Point(12, 12), Size = new Size(320, 240), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        private readonly TrackBar _brightness = NewTrackBar(260);
        private readonly TrackBar _contrast = NewTrackBar(300);
        private readonly TrackBar _saturation = NewTrackBar(340);

        private static TrackBar NewTrackBar(int y)
        {
            return new TrackBar { Location = new Point(100, y), Size = new Size(232, 40), Minimum = -10, Maximum = 10, TickFrequency = 1 };
        }

        private ImageAdjustmentsForm(Image source)
        {
            _source = source;
            Text = "Image Adjustments";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(344, 420);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(176, 388) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(257, 388) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[]
            {
                _preview, _brightness, _contrast, _saturation, ok, cancel,
                new Label { Text = "Brightness", Location = new Point(12, 264), AutoSize = true },
                new Label { Text = "Contrast", Location = new Point(12, 304), AutoSize = true },
                new Label { Text = "Saturation", Location = new Point(12, 344), AutoSize = true }
            });
            foreach (TrackBar bar in new[] { _brightness, _contrast, _saturation })
                bar.ValueChanged += (s, e) => ShowPreview();
            ShowPreview();
        }

        /// <summary>The source with the three settings applied (each step a tenth).</summary>
        public Image Adjusted()
        {
            Image image = _source;
            image = Apply(image, _brightness.Value, EAdjustColorValue.MakeLighter, EAdjustColorValue.MakeDarker);
            image = Apply(image, _contrast.Value, EAdjustColorValue.IncreaseContrast, EAdjustColorValue.DecreaseContrast);
            image = Apply(image, _saturation.Value, EAdjustColorValue.Saturate, EAdjustColorValue.Desaturate);
            return image == _source ? (Image)_source.Clone() : image;
        }

        private static Image Apply(Image image, int value, EAdjustColorValue up, EAdjustColorValue down)
        {
            if (value == 0)
                return image;
            return ImageFilters.AdjustColorValues(image, value > 0 ? up : down, Math.Abs(value) / 10f);
        }

        private void ShowPreview()
        {
            Image old = _preview.Image;
            _preview.Image = Adjusted();
            old?.Dispose();
        }

        public static Image Launch(Image source)
        {
            using (var form = new ImageAdjustmentsForm(source))
            {
                return form.ShowDialog() == DialogResult.OK ? form.Adjusted() : null;
            }
        }
    }
}
