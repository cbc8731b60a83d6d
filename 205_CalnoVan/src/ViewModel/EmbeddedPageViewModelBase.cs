/*
 * Base for setup pages that host a native dialog inside the WinForms panel of a WindowsFormsHost.
 * Callers pass the host with SetupNativeWindow and, optionally, a frame with SetFrame before
 * loading. LoadDataImplementation then ends any previous dialog and creates a new one as a child
 * of the panel through the subclass's CallCreateWindowWrapper. It positions that dialog and sizes
 * the host either to the whole dialog or to the area between two of its controls plus margins.
 * Win32 pixel sizes are turned into WPF device-independent units using the panel's DPI. Saving
 * always succeeds, and the label text depends on IsProviderOrOperatory.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;

namespace CalnoVan.ViewModel
{
    public abstract class EmbeddedPageViewModelBase : PageViewModelBase
    {
        public struct POINT
        {
            public int X, Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        };

        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        };

        /// <summary>
        /// GWL_STYLE is the Win32 index of the window style for SetWindowLong, and WS_CHILD is the
        /// child-window style bit.
        /// </summary>
        public static int GWL_STYLE = -16;
        private int WS_CHILD = 0x40000000;

        [DllImport("user32.dll", EntryPoint = "EndDialog", ExactSpelling = true)]
        public static extern bool EndDialog(IntPtr hWnd, IntPtr result);

        [DllImport("USER32.DLL", EntryPoint = "SetWindowLong", SetLastError = true)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("USER32.DLL", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetDlgItem(IntPtr hwnd, int childID);

        [DllImport("user32.dll")]
        private static extern bool ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int Y, int cx, int cy,
            uint wFlags);

        /// <summary>
        /// Win32 SetWindowPos flags. DrawFrame and FrameChanged share 0x0020, and
        /// DoNotChangeOwnerZOrder and DoNotReposition share 0x0200, as in the Win32 headers.
        /// </summary>
        enum SetWindowPosType : uint
        {
            SynchronousWindowPosition = 0x4000,
            DeferErase = 0x2000,
            DrawFrame = 0x0020,
            FrameChanged = 0x0020,
            HideWindow = 0x0080,
            DoNotActivate = 0x0010,
            DoNotCopyBits = 0x0100,
            IgnoreMove = 0x0002,
            DoNotChangeOwnerZOrder = 0x0200,
            DoNotRedraw = 0x0008,
            DoNotReposition = 0x0200,
            DoNotSendChangingEvent = 0x0400,
            IgnoreResize = 0x0001,
            IgnoreZOrder = 0x0004,
            ShowWindow = 0x0040
        }

        /// <summary>
        /// Subclasses create their native dialog under the given parent handle and return its
        /// handle, which is stored in Dialog.
        /// </summary>
        protected abstract IntPtr CallCreateWindowWrapper(IntPtr hParent);

        protected IntPtr Dialog { get; private set; }

        private WindowsFormsHost _parent;

        /// <summary>
        /// A null argument is ignored and any earlier host is kept; LoadDataImplementation needs a
        /// host set before it runs.
        /// </summary>
        public void SetupNativeWindow(WindowsFormsHost parentControl)
        {
            if (parentControl != null)
            {
                _parent = parentControl;
            }
        }

        /// <summary>
        /// Dialog control ids that bound the visible area; 0 means no bound on that side.
        /// </summary>
        int _topLeftControl;
        int _bottomRightControl;
        Margins _margins;

        /// <summary>
        /// Takes effect on the next LoadDataImplementation, since only that method reads these
        /// fields.
        /// </summary>
        public void SetFrame(int topLeftControl, int bottomRightControl, Margins margins)
        {
            _topLeftControl = topLeftControl;
            _bottomRightControl = bottomRightControl;
            _margins = margins;
        }

        public override void SetText()
        {
            if (IsProviderOrOperatory)
            {
                LabelText = "To undo all of your changes to these settings, click the Undo All button.";
            }
            else
            {
                LabelText =
                    "There is no provider and/or no operatory set up. Settings for this page are disabled until at least one provider \n" +
                    "and one operatory has been set up.";
            }
        }

        public override bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// Default implementation for generic embedded dialogs, override if you need special functionality.
        /// </summary>
        protected override void LoadDataImplementation()
        {
            if (Dialog != IntPtr.Zero)
                EndDialog(Dialog, IntPtr.Zero);  //an old dialog still exists, end it before showing a new one.

            ((System.Windows.Forms.Panel)_parent.Child).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // The panel's handle becomes the parent, so the dialog lives inside the WinForms host.
            Dialog = CallCreateWindowWrapper(_parent.Child.Handle);
            // The whole style is replaced by WS_CHILD alone, which drops the caption and border so
            // the dialog draws as a plain child of the panel.
            SetWindowLong(Dialog, GWL_STYLE, WS_CHILD);

            RECT rectangle = new RECT();
            // The starting size is the full dialog's screen rectangle; for example, Left 100 and
            // Right 500 give a width of 400.
            GetWindowRect(Dialog, out rectangle);
            int width = rectangle.Right - rectangle.Left;
            int height = rectangle.Bottom - rectangle.Top;

            // Moves the dialog to the panel origin without resizing, redraws its frame and shows
            // it. The control positions read below are therefore measured from that origin.
            SetWindowPos(Dialog, IntPtr.Zero, 0, 0, 0, 0,
                (uint)(SetWindowPosType.IgnoreResize | SetWindowPosType.DrawFrame | SetWindowPosType.ShowWindow)
                );

            int offsetx = 0;
            int offsety = 0;

            // The top-left control's screen corner is turned into panel coordinates. A control at
            // (20,30) gives offsets (-20,-30), so that control later lands at the panel origin,
            // and the size shrinks by 20 and 30.
            if (_topLeftControl != 0)
            {
                IntPtr topleft = GetDlgItem(Dialog, _topLeftControl);

                if (topleft != IntPtr.Zero)
                {
                    GetWindowRect(topleft, out rectangle);
                    POINT point = new POINT(rectangle.Left, rectangle.Top);
                    ScreenToClient(_parent.Child.Handle, ref point);

                    offsetx = -point.X;
                    offsety = -point.Y;

                    width -= point.X;
                    height -= point.Y;
                }
            }

            // Width and height become the bottom-right control's corner measured from the top-left
            // control. A corner at (420,330) with offsets (-20,-30) gives 400 by 300.
            if (_bottomRightControl != 0)
            {
                IntPtr bottomright = GetDlgItem(Dialog, _bottomRightControl);
                if (bottomright != IntPtr.Zero)
                {
                    GetWindowRect(bottomright, out rectangle);
                    POINT point = new POINT(rectangle.Right, rectangle.Bottom);

                    ScreenToClient(_parent.Child.Handle, ref point);

                    width = point.X + offsetx;
                    height = point.Y + offsety;
                }
            }

            // Margins push the dialog right and down by Left and Top and grow the area by both
            // sides. With 10 on every side, offsets (-20,-30) become (-10,-20) and 400 by 300
            // becomes 420 by 320.
            if (_margins != null)
            {
                offsetx += _margins.Left;
                offsety += _margins.Top;
                width += (_margins.Left + _margins.Right);
                height += (_margins.Top + _margins.Bottom);
            }

            Graphics g = _parent.Child.CreateGraphics();
            float dpiX = g.DpiX;
            float dpiY = g.DpiY;

            // WPF sizes are in 1/96 inch, so pixels are scaled by 96/DPI; 400 px at 144 DPI gives
            // about 266.7.
            _parent.Width = (width * 96) / dpiX;
            _parent.Height = (height * 96) / dpiY;

            // The final move applies the offsets, keeping the size, so the chosen area starts at
            // the panel's top-left plus any margin.
            SetWindowPos(Dialog, IntPtr.Zero, offsetx, offsety, 0, 0,
                (uint)(SetWindowPosType.IgnoreResize | SetWindowPosType.DrawFrame | SetWindowPosType.ShowWindow)
                );
        }
    }
}
