/*
 * A transparent overlay control that catches left-button mouse down, move and up events and
 * forwards each one to its parent's OnMouseDown, OnMouseUp or OnMouseMove method, with the
 * coordinates converted into the parent's client space. Forwarding happens only while ViewNotation
 * is true and the control was not created for snapshots. The window uses the WS_EX_TRANSPARENT
 * extended style and paints no background. After each forwarded event it invalidates the parent
 * area it covers, children included, so the parent's drawing shows through the overlay.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Rallato.Controls.Notation
{
    public class NotationInputControl : System.Windows.Forms.UserControl
    {
        #region Instance Fields

        /// <summary>
        /// Fixed at construction; when true, mouse events are never forwarded, whatever
        /// ViewNotation says.
        /// </summary>
        private readonly bool fromSnapshots;

        #endregion Instance Fields

        #region Instance Properties

        public bool ViewNotation { get; set; }

        #endregion Instance Properties

        #region Constructors

        /// <summary>
        /// Location and size are in the parent's client coordinates. Parent is assigned before the
        /// mouse handlers are wired, and the forwarding relies on it.
        /// </summary>
        public NotationInputControl(Control parent, int X, int Y, int width, int height, bool fromSnapshots)
        {
            this.fromSnapshots = fromSnapshots;
            Location = new Point(X, Y);
            Size = new Size(width, height);
            Parent = parent;

            InitializeComponent();
        }

        #endregion Constructors

        #region Event Handlers

        //Event handlers overiden to send down the notation events to the notation object for processing
        private void NotationInputControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PassMouseEventOn("OnMouseDown", sender, e);
        }

        private void NotationInputControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PassMouseEventOn("OnMouseUp", sender, e);
        }

        private void NotationInputControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PassMouseEventOn("OnMouseMove", sender, e);
        }

        private void PassMouseEventOn(string functionName, object sender, MouseEventArgs e)
        {
            if (ViewNotation && !fromSnapshots) //prevents drawing on a snapshot
            {
                //only called if viewNotation is enabled
                if (e.Button == MouseButtons.Left)
                {
                    // Converts through screen coordinates. Without borders, a click at (10, 20)
                    // inside an overlay placed at (100, 50) in the parent becomes (110, 70).
                    Point adjustedMouseEvent = PointToScreen(new Point(e.X, e.Y));
                    adjustedMouseEvent = Parent.PointToClient(adjustedMouseEvent);

                    // Submit a new MouseEventArgs to call mouse down
                    MouseEventArgs newMouseEvent = new MouseEventArgs(e.Button, e.Clicks, adjustedMouseEvent.X, adjustedMouseEvent.Y, e.Delta);
                    // Reflection finds the parent's protected handler by name at run time, so
                    // renaming that method on the parent type fails at run time rather than at
                    // compile time.
                    Parent.GetType().InvokeMember(functionName,
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod,
                        null, Parent, new object[] { newMouseEvent });

                    // Repaints the parent area beneath the overlay, and the overlay, after the parent has handled the event.
                    InvalidateEx();
                }
            }
        }


        #endregion Event Handlers

        #region Protected Methods

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                //WS_EX_TRANSPARENT (0x00000020) to prevent drawing of lines
                cp.ExStyle |= 0x00000020;
                return cp;
            }
        }

        /// <summary>
        /// Invalidates the rectangle of the parent that lies under the overlay, with its child
        /// controls, so both repaint; it does nothing before a parent is set.
        /// </summary>
        protected void InvalidateEx()
        {
            if (Parent == null)
                return;

            Rectangle rc = new Rectangle(this.Location, this.Size);
            Parent.Invalidate(rc, true);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do nothing (for background to be transparent)
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Name = "NotationInputControl";

            MouseUp += NotationInputControl_MouseUp;
            MouseMove += NotationInputControl_MouseMove;
            MouseDown += NotationInputControl_MouseDown;
        }

        #endregion Protected Methods

        private readonly Container components = null;
    }
}
