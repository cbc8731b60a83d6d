/*
 * Shows a borderless modal preview of one appointment near the mouse cursor, and closes it once
 * the cursor leaves. LaunchHoverWindow sets up visual styles, builds the form, positions it and
 * loads the appointment record, then shows the form. The Load handler passes that record to the
 * preview control and starts the timer, whose ticks check where the cursor is. Any exception
 * during launch is written to the console instead of being thrown.
 */
using Rallato.ApptBook.API.Controls;
using Rallato.POAssist.Appointments;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.ApptBook.API.HoverWindow
{
    public partial class HoverWindow : Form
    {
        /// <summary>
        /// Set by LaunchHoverWindow before ShowDialog, so it is already in place when
        /// HoverWindow_Load hands it to the preview control.
        /// </summary>
        private ApptListPreviewRecord _data;

        public HoverWindow()
        {            
            InitializeComponent();
        } 
      
        public static void LaunchHoverWindow(int apptId)
        {
            try
            {
                InitApp();
                var hoverWindow = new HoverWindow();
                SetLocation(hoverWindow);
                var data = new ApptListPreviewRecord(
                                new PORep.ApptListViewRecord(apptId));

                // When the loaded record's AppointId is 0, the form is built and positioned but
                // never shown.
                if (data.AppointId != 0)
                {
                    data.ApptColor = PORep.Practice.ProviderColorRecord
                                                  .FindRGBColorByProvid(
                                                           data.ProviderId);
                    hoverWindow._data = data;
                    // ShowDialog blocks until Tick closes the window, so this call returns only
                    // after the cursor has left it.
                    hoverWindow.ShowDialog();
                }

            }
            catch (Exception ex) {
                Console.WriteLine("There was an error loading the hover data for appt " + apptId + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Example: with a 588x317 window, the cursor at (100,100) and a working area starting at
        /// (0,0), centring gives (100-294, 100-158) = (-194,-58). The first clamp then moves the
        /// window to (0,0).
        /// </summary>
        private static void SetLocation(HoverWindow launchMe)
        {
            var location = Control.MousePosition;
            var screenWithCursor = Screen.FromPoint(location);

            var x = launchMe.Width / 2;
            var y = launchMe.Height / 2;

            // first off try centering it on the cursor
            launchMe.Location = new Point(
                location.X - x,
                location.Y - y);

            // if we're off screen to the left or top keep the top left corner of the window on screen
            if (!screenWithCursor.WorkingArea.Contains(launchMe.Location))
            {
                var winX = launchMe.Location.X;
                var winY = launchMe.Location.Y;

                // Each axis is clamped on its own, so only the coordinate that is out of range
                // moves.
                if (winX < screenWithCursor.WorkingArea.X)
                {
                    winX = screenWithCursor.WorkingArea.X;
                }
                if (winY < screenWithCursor.WorkingArea.Y)
                {
                    winY = screenWithCursor.WorkingArea.Y;
                }

                launchMe.Location = new Point(winX, winY);
            }

            // if we've expanded past the right and or bottom edge shift it back onto the screen
            if (!screenWithCursor.WorkingArea.Contains(
                    new Point(launchMe.Location.X + launchMe.Width, launchMe.Location.Y + launchMe.Height)))
            {
                var winX = launchMe.Location.X;
                var winY = launchMe.Location.Y;

                // Shifts the window left or up so its right or bottom edge lands exactly on the
                // working area's edge.
                if (winX + launchMe.Width > screenWithCursor.WorkingArea.X + screenWithCursor.WorkingArea.Width)
                {
                    winX = screenWithCursor.WorkingArea.X
                            + screenWithCursor.WorkingArea.Width - launchMe.Width;
                }
                if (winY + launchMe.Height > screenWithCursor.WorkingArea.Y + screenWithCursor.WorkingArea.Height)
                {
                    winY = screenWithCursor.WorkingArea.Y
                            + screenWithCursor.WorkingArea.Height - launchMe.Height;
                }

                launchMe.Location = new Point(winX, winY);
            }
        }

        /// <summary>
        /// Failures here are logged and ignored, so the window is still built and shown.
        /// </summary>
        private static void InitApp() {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (Exception ex) {
                Console.WriteLine("There was an error displaying the Hover Window: " + ex.Message);
            }
        }

        private void HoverWindow_Load(object sender, EventArgs e)
        {
            _apptListViewPreview.SetData(_data);
            _timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            // Runs every 250 ms. The client rectangle is converted to screen coordinates so it can
            // be compared with the cursor's screen position.
            if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position))
            {
                Close();
            }
        }
    }
}
