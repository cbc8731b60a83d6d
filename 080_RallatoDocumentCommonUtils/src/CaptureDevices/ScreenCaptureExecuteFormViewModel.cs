using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// A class dedicated to running actions on the next and current-state data of a <see cref="ScreenCaptureExecuteForm"/>
    /// </summary>
    public class ScreenCaptureExecuteFormViewModel : IScreenCaptureExecuteFormViewModel
    {
        /// <summary>
        /// The view used with this ViewModel
        /// </summary>
        private readonly IScreenCaptureExecuteView view;
        /// <summary>
        /// Init Constructor for this class
        /// </summary>
        public ScreenCaptureExecuteFormViewModel(IScreenCaptureExecuteView view)
        {
            this.view = view;
        }

        /// <summary>
        /// X-Coordinate (top-left) of the selection area
        /// </summary>
        public int SelectedX { get; protected set; }

        /// <summary>
        /// Y-Coordinate (top-left) of the selection area
        /// </summary>
        public int SelectedY { get; protected set; }

        /// <summary>
        /// Width of the selection area
        /// </summary>
        public int SelectedWidth { get; protected set; }

        /// <summary>
        /// Height of the selection area
        /// </summary>
        public int SelectedHeight { get; protected set; }

        /// <summary>
        /// Flag indicating whether a capture selection is currently in progress.
        /// </summary>
        public bool IsSelectInProgress { get; protected set; }

        /// <summary>
        /// The result of the screen capture
        /// </summary>
        public Image CapturedImage { get; private set; }

        /// <summary>
        /// A <see cref="Rectangle"/> that can be shown as a live selection indicator
        /// </summary>
        public Rectangle DrawRectangle { get; set; }

        /// <summary>
        /// Launches the view associated with the view model
        /// </summary>
        /// <returns>Result of executing the associated .ShowDialog</returns>
        public DialogResult LaunchView()
        {
            return this.view.LaunchView();
        }

        /// <summary>
        /// Starts a capture selection at the given <paramref name="x"/> and <paramref name="y"/> coordinate.
        /// </summary>
        /// <param name="x">X coordinate to begin selection at.</param>
        /// <param name="y">Y coordinate to begin selection at.</param>
        public void StartSelection(int x, int y)
        {
            // A second start while one is active is ignored, which keeps the first anchor point.
            if (this.IsSelectInProgress)
            {
                // Already capturing, this should not be reached.
                return;
            }

            this.SelectedX = x;
            this.SelectedY = y;
            this.IsSelectInProgress = true;
        }

        /// <summary>
        /// Updates the selection area's (bottom-right corner)  x an y coordinates.
        /// </summary>
        /// <param name="x">The X-coordinate (corner) of the selection area.</param>
        /// <param name="y">The Y-coordinate (corner) of the selection area.</param>
        public void UpdateSelectedArea(int x, int y)
        {
            if (!this.IsSelectInProgress)
            {
                // The current selection is not in progress, this should not be possible!
                return;
            }

            // Width and height go negative when the pointer moves up or left of the anchor; they
            // are left that way until the selection ends.
            this.SelectedWidth = x - this.SelectedX;
            this.SelectedHeight = y - this.SelectedY;
            UpdateDrawRectangle();
        }

        /// <summary>
        /// Updates <see cref="DrawRectangle"/> with a <see cref="Rectangle"/> from
        /// its current state, denoting the current selection area.
        /// </summary>
        private void UpdateDrawRectangle()
        {
            // The rectangle drawn is normalised while the stored values stay raw, so the next
            // update still measures from the original anchor.
            this.DrawRectangle = GetNegativeLengthCorrectedRectangle(this.SelectedX,
                                                                     this.SelectedY,
                                                                     this.SelectedWidth,
                                                                     this.SelectedHeight);
        }

        /// <summary>
        /// Ends the current capture selection and begins taking the capture.
        /// </summary>
        public void EndSelection()
        {
            if (this.IsSelectInProgress)
            {
                // Cleared first so that calls arriving while the view closes are ignored.
                this.IsSelectInProgress = false; // End selection (preparation for the form to close)
                // Must come before the capture, which expects a top-left origin and positive
                // sizes.
                CorrectNegativeLengths(); // Corrects a possible issue with a negative value in SelectedX/Y/Width/Height

                // Acquire Image
                this.CapturedImage = this.view.GetAcquiredImage(SelectedX, SelectedY, SelectedWidth, SelectedHeight);

                // Closing the view ends the dialog that LaunchView showed.
                this.view.CloseView(); // The selection has ended, close the window and return control!
            }
        }

        /// <summary>
        /// Corrects a possible issue with a negative value in SelectedX/Y/Width/Height.
        /// This can happen if the user selects the area from bottom-right to top-left
        /// such that the selection is a backwards one.
        /// </summary>
        private void CorrectNegativeLengths()
        {
            var rectangle = GetNegativeLengthCorrectedRectangle(this.SelectedX,
                                                          this.SelectedY,
                                                          this.SelectedWidth,
                                                          this.SelectedHeight);
            this.SelectedX = rectangle.X;
            this.SelectedY = rectangle.Y;
            this.SelectedWidth = rectangle.Width;
            this.SelectedHeight = rectangle.Height;
        }

        /// <summary>
        /// Returns a corrected x, y, width, and height for a <see cref="Rectangle"/>
        /// constructor if need-be, in the case of possible negative widths and heights.
        /// </summary>
        /// <returns>
        /// A <see cref="Rectangle"/> with X and Y possibly corrected
        /// and Width and Height positive.
        /// </returns>
        private static Rectangle GetNegativeLengthCorrectedRectangle(int x, int y, int width, int height)
        {
            // Example: x 100 and width -30 become x 70 and width 30, the same span read from its
            // left edge.
            if(width < 0)
            {
                x += width;
                width = System.Math.Abs(width);
            }

            if(height < 0)
            {
                y += height;
                height = System.Math.Abs(height);
            }
            
            return new Rectangle( x, y, width, height );
        }
    }
    
}
