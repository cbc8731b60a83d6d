/*
 * Shows a frozen screenshot of the monitor under the cursor in a borderless form and lets the user
 * drag out a rectangle on it. The constructor captures the screen before the form is shown, so the
 * form's own window is not in the image. Mouse events on the picture box pass coordinates to the
 * view model, which holds the selection and supplies DrawRectangle for the dashed outline. The
 * view model calls back into CloseView and GetAcquiredImage to end the capture and crop the chosen
 * area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices.CaptureForms
{
    public class ScreenCaptureExecuteForm : Form, IScreenCaptureExecuteView
    {
        /// <summary>
        /// Must be assigned before the mouse is used: DrawSelectionRectangle reads DrawRectangle
        /// from it without a null check.
        /// </summary>
        public IScreenCaptureExecuteFormViewModel viewModel { get; set; }

        private Pen pen;
        private System.ComponentModel.IContainer components;
        private PictureBox BackgroundPictureBox;

        public ScreenCaptureExecuteForm()
        {
            InitializeComponent();
            InitializePen();
            InitializeBackgroundPictureBox();
        }

        private void InitializeBackgroundPictureBox()
        {
            // Picks the monitor under the cursor and moves the form to its top-left corner, so
            // picture box coordinates equal pixel coordinates in the captured bitmap.
            Screen theScreen = Screen.FromPoint(Cursor.Position);
            this.Location = new Point(theScreen.Bounds.X, theScreen.Bounds.Y);

            Bitmap theBitMap = new Bitmap(theScreen.Bounds.Width, theScreen.Bounds.Height);
            Graphics graphicsObj = Graphics.FromImage(theBitMap);
            // Copies from the screen's origin into the bitmap at 0,0; for a monitor whose bounds
            // start at (1920, 0), copying starts at that point.
            graphicsObj.CopyFromScreen(theScreen.Bounds.X, theScreen.Bounds.Y,
                0, 0, theBitMap.Size);
            using(MemoryStream theMemoryStream = new MemoryStream())
            {
                theBitMap.Save(theMemoryStream, ImageFormat.Bmp);
                this.Size = new Size(theScreen.Bounds.Width, theScreen.Bounds.Height);
                // Image.FromStream needs its stream kept open, so a new Bitmap copy is made before
                // both the stream and the decoded image are disposed.
                using(Image theStreamImage = Image.FromStream(theMemoryStream))
                {
                    BackgroundPictureBox.Image = new Bitmap(theStreamImage);
                }
            }

        }

        private void InitializePen()
        {
            pen = new Pen(Color.Red, 2.0f);
            pen.DashStyle = DashStyle.DashDotDot;
        }

        //Called from the model; MVVM pattern
        public void CloseView()
        {
            // Setting DialogResult to OK makes the ShowDialog call in LaunchView return OK.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Draws the source rectangle onto a destination of the same size, so the pixels are
        /// cropped without scaling; (100, 50, 300, 200) yields a 300x200 image of the pixels from
        /// (100,50) to (400,250).
        /// </summary>
        public Image GetAcquiredImage(int selectedX, int selectedY, int selectedWidth, int selectedHeight)
        {
            Bitmap acquiredImage = new Bitmap(selectedWidth, selectedHeight, PixelFormat.Format24bppRgb);
            acquiredImage.SetResolution(80, 60);
            using(Graphics graphicsObj = Graphics.FromImage(acquiredImage))
            {
                graphicsObj.SmoothingMode = SmoothingMode.AntiAlias;
                graphicsObj.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphicsObj.PixelOffsetMode = PixelOffsetMode.HighQuality;

                graphicsObj.DrawImage(BackgroundPictureBox.Image,
                    new Rectangle(0, 0, selectedWidth, selectedHeight),
                    selectedX,
                    selectedY,
                    selectedWidth,
                    selectedHeight,
                    GraphicsUnit.Pixel);
            }
            return acquiredImage;
        }
        public DialogResult LaunchView()
        {
            return this.ShowDialog();
        }
        public void SetViewStartLocation(int x, int y)
        {
            this.Location = new Point(x, y);
        }
        /// <summary>
        /// Only a left click on a loaded image starts a selection; Refresh first repaints the
        /// control, erasing any outline left from an earlier drag.
        /// </summary>
        private void BackgroundPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || BackgroundPictureBox.Image == null)
            {
                return;
            }
            BackgroundPictureBox.Refresh();
            viewModel?.StartSelection(e.X, e.Y);
            DrawSelectionRectangle();
        }

        /// <summary>
        /// Runs on every move, with or without a pressed button; the repaint followed by a redraw
        /// keeps only one outline on screen.
        /// </summary>
        private void BackgroundPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            BackgroundPictureBox.Refresh();
            viewModel?.UpdateSelectedArea(e.X, e.Y);
            DrawSelectionRectangle();
        }

        private void BackgroundPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            viewModel?.EndSelection();
        }

        /// <summary>
        /// Draws straight onto the control surface, so the outline is not kept and disappears at
        /// the next repaint.
        /// </summary>
        private void DrawSelectionRectangle()
        {
            using(Graphics selectionGraphics = BackgroundPictureBox.CreateGraphics())
            {
                selectionGraphics.DrawRectangle(pen, viewModel.DrawRectangle);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.BackgroundPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // BackgroundPictureBox
            // 
            this.BackgroundPictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
            this.BackgroundPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackgroundPictureBox.Location = new System.Drawing.Point(0, 0);
            this.BackgroundPictureBox.Name = "BackgroundPictureBox";
            this.BackgroundPictureBox.Size = new System.Drawing.Size(800, 450);
            this.BackgroundPictureBox.TabIndex = 0;
            this.BackgroundPictureBox.TabStop = false;
            this.BackgroundPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackgroundPictureBox_MouseDown);
            this.BackgroundPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BackgroundPictureBox_MouseMove);
            this.BackgroundPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BackgroundPictureBox_MouseUp);
            // 
            // ScreenCaptureExecuteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.BackgroundPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScreenCaptureExecuteForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Screen Capture";
            ((System.ComponentModel.ISupportInitialize)(this.BackgroundPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
