using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Automator.Utility;

namespace Sample_Imaging_Application
{
    /// <summary>
    /// Sample dialog that displays an image of a patient asset.
    /// </summary>
    public partial class LoadAssetDialog : Form
    {
        #region Public Constructor

        public LoadAssetDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Patient and Asset must be set before ResetCaption is called.
        /// </summary>
        public SamplePatient Patient { get; set; }

        public SampleAsset Asset { get; set; }

        public Bitmap PreviewImage { get; set; }

        public Bitmap DiagnosticImage { get; set; }

        #endregion

        #region Public Leveling Methods

        /// <summary>
        /// Acquisition date is shown in local time, as short date then short time.
        /// </summary>
        public void ResetCaption()
        {
            Text = Patient.LastName + ", " + Patient.FirstName + " " +
                Asset.Category + ": " +
                Asset.AcquisitionDate.ToLocalTime().ToShortDateString() + " " +
                Asset.AcquisitionDate.ToLocalTime().ToShortTimeString();
        }

        /// <summary>
        /// Needs at least one image set; the diagnostic image wins over the preview.
        /// </summary>
        public void ResetBounds()
        {
            // First adjust the window size to match the image size
            ClientSize = DiagnosticImage?.Size ?? PreviewImage.Size;

            // Check for a case where the screen is smaller than the window
            var MonitorDimensions = Screen.PrimaryScreen.WorkingArea;
            // Halves the client size until the whole window, borders included, fits the primary
            // working area. For example, 4000x3000 on a 1920x1040 area becomes 1000x750.
            while ((MonitorDimensions.Width < Width) || (MonitorDimensions.Height < Height))
            {
                ClientSize = new Size(ClientSize.Width / 2, ClientSize.Height / 2);
            }

            // Second adjust the window placement to be centered
            Location = new Point(
                MonitorDimensions.X + (MonitorDimensions.Width - Width) / 2,
                MonitorDimensions.Y + (MonitorDimensions.Height - Height) / 2);
        }

        #endregion

        #region Private Governing Events for Flicker-Free Graphics

        /// <summary>
        /// Draws nothing until an image is set, leaving the background color.
        /// </summary>
        private void LoadAssetDialog_Paint(object sender, PaintEventArgs e)
        {
            if ((PreviewImage == null) && (DiagnosticImage == null))
            {
                return;
            }

            // High quality keeps the scaled image smooth while resizing.
            PaintUtility.SetHighQualityPaint(e.Graphics); // HQ is for Resize performance

            // Fit the images within the form boundaries as best as possible
            PaintUtility.DrawBitmapInsideRectangle(e.Graphics,
                DiagnosticImage ?? PreviewImage,
                ClientRectangle, true);
            // The watermark is drawn after the image so it stays on top.
            PaintUtility.DrawTextInsideControl(e.Graphics, this, "SAMPLE IMAGING APPLICATION");
        }

        /// <summary>
        /// Repaints on every size change so the image keeps fitting the client area.
        /// </summary>
        private void LoadAssetDialog_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Forces an immediate repaint once a drag resize ends.
        /// </summary>
        private void LoadAssetDialog_ResizeEnd(object sender, EventArgs e)
        {
            Refresh();
        }

        #endregion
    }
}
