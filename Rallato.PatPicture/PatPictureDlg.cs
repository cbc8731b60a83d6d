using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Shared.Nondb;

namespace Rallato.PatPicture
{
    /// <summary>
    /// Shows a patient's picture, kept as &lt;DocPath&gt;PatPict\&lt;patient id&gt;.jpg, and lets the user
    /// set it from an image file.
    /// </summary>
    public class PatPictureDlg : Form
    {
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _noPicture = new Label();
        private readonly Button _change = new Button();
        private readonly Button _close = new Button();
        private Patient _patient;

        public PatPictureDlg(Patient patient)
        {
            Text = StringManager.GetString("PelneroPatientPicture");
            ClientSize = new Size(260, 320);
            MinimumSize = new Size(200, 200);
            _picture.SetBounds(10, 10, 240, 260);
            _picture.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _picture.SizeMode = PictureBoxSizeMode.Zoom;
            _picture.BorderStyle = BorderStyle.FixedSingle;
            _noPicture.SetBounds(10, 130, 240, 20);
            _noPicture.TextAlign = ContentAlignment.MiddleCenter;
            _noPicture.Text = StringManager.GetString("NoPicture");
            _change.SetBounds(10, 285, 130, 25);
            _change.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _change.Text = StringManager.GetString("ChangePicture");
            _change.Click += ChangeClicked;
            _close.SetBounds(175, 285, 75, 25);
            _close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _close.Text = StringManager.GetString("Close");
            _close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { _picture, _noPicture, _change, _close });
            Resize += (s, e) => { if (WindowState == FormWindowState.Minimized) Minimized = true; };
            SetPatPicPatient(patient);
        }

        /// <summary>Set when the user minimized the dialog; the host clears it when it is activated again.</summary>
        public bool Minimized { get; set; }

        /// <summary>The patient's picture file.</summary>
        public static string GetPictureFile(int patientId)
        {
            return Path.Combine(RegFuncs.GetDocPath(), "PatPict", patientId + ".jpg");
        }

        /// <summary>Shows this patient (name in the title, picture or "no picture").</summary>
        public void SetPatPicPatient(Patient patient)
        {
            _patient = patient;
            Text = StringManager.GetString("PelneroPatientPicture") + (patient != null && patient.IsValid ? " - " + patient.Name_FML : string.Empty);
            Image old = _picture.Image;
            _picture.Image = null;
            old?.Dispose();
            string file = patient != null ? GetPictureFile(patient.PatientId) : null;
            if (file != null && File.Exists(file))
            {
                // Loaded through a copy so that the file stays free to be replaced.
                using (var stream = new MemoryStream(File.ReadAllBytes(file)))
                using (Image image = Image.FromStream(stream))
                {
                    _picture.Image = new Bitmap(image);
                }
            }
            _picture.Visible = _picture.Image != null;
            _change.Enabled = patient != null && patient.IsValid;
        }

        private void ChangeClicked(object sender, EventArgs e)
        {
            using (var open = new OpenFileDialog { Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All files|*.*" })
            {
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    SetPicture(open.FileName);
                }
            }
        }

        /// <summary>Makes the image in that file the patient's picture (saved as JPEG) and shows it.</summary>
        public void SetPicture(string imageFile)
        {
            string target = GetPictureFile(_patient.PatientId);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (Image image = Image.FromFile(imageFile))
            {
                image.Save(target, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            SetPatPicPatient(_patient);
        }
    }
}
