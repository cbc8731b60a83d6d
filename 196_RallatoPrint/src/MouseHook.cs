/*
 * Decides, from inside a low-level mouse hook callback, whether to swallow a right, middle or X
 * button press that lands on one given control. MouseHookProc reads the hook structure from lParam
 * and checks that the control can currently take focus. It then has CrackHookMsg turn the message
 * and point into a MouseHookEventArgs. If the screen point falls within the control's screen
 * rectangle, it returns 1 for those button-down messages and 0 for everything else.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RallatoPrint
{
	/// <summary>
	/// A mouse hook for a panel control.
	/// </summary>
	class MouseHook
	{
		private int m_hMouseHook = 0;
		private Control m_panel1;

		public const int WH_MOUSE = 7;	//Mouse Hook
	
		//The constructor function
		public MouseHook(Control panel1)
		{
			m_panel1 = panel1;
		}
        
		#region "Mouse Hook Support..."

		/// <summary>
		/// The Hook Handle
		/// </summary>
		public int hMouseHook
		{
			get{return m_hMouseHook; }
		}

        /// <summary>
        /// Mouse hook procedure
        /// </summary>
        public int MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
            MouseHookStruct hookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));

			// A negative nCode or a missing panel returns 0 at once, leaving the message alone.
			if(nCode < 0 || m_panel1 == null)
				return 0;

			int returnVal = 0;

			// The hook reports screen coordinates, so the panel's client origin is mapped to the
			// screen. For example, client (0,0) may map to screen (200,150).
			Point mouseLoc = new Point(m_panel1.ClientRectangle.X, m_panel1.ClientRectangle.Y);
			Point pt = m_panel1.PointToScreen(mouseLoc);

			if(m_panel1.Created && m_panel1.Visible && m_panel1.CanFocus && ((m_panel1.AccessibilityObject.State & AccessibleStates.Focusable) == AccessibleStates.Focusable))
			{
                MouseHookEventArgs e = CrackHookMsg(wParam, hookStruct);
				
                // Both edges are inclusive and measured with the full Width and Height. With pt
                // (200,150) and Width 100, any X from 200 to 300 matches.
                if (m_panel1 != null  && (e.X >= pt.X) && (e.X <= ((int)pt.X + m_panel1.Width)) && (e.Y >= pt.Y) && (e.Y <= ((int)pt.Y + m_panel1.Height)))
                {
                    // Left-button presses and every up or double-click message fall through with
                    // 0, so only these three presses are blocked.
                    if(wParam.ToInt32() == Win32Messages.WM_RBUTTONDOWN || wParam.ToInt32() == Win32Messages.WM_MBUTTONDOWN || wParam.ToInt32() == 0x020B /* WM_XBUTTONDOWN */)
                    {
						returnVal = 1;
                    }
                }
            }
		
			return returnVal;
		}

        /// <summary>
        /// Client and non-client variants map to the same button. Any other message, such as a move
        /// or X button message, yields MouseButtons.None. The coordinates are copied from the hook
        /// structure's screen point.
        /// </summary>
        private MouseHookEventArgs CrackHookMsg(IntPtr wParam, MouseHookStruct hookStruct)
        {            
			MouseButtons button = MouseButtons.None;
			switch ((int)wParam) 
			{
                case Win32Messages.WM_NCLBUTTONDOWN:
                case Win32Messages.WM_NCLBUTTONUP:
                case Win32Messages.WM_NCLBUTTONDBLCLK:
                case Win32Messages.WM_LBUTTONDOWN:
                case Win32Messages.WM_LBUTTONUP:
                case Win32Messages.WM_LBUTTONDBLCLK:
					button = System.Windows.Forms.MouseButtons.Left;
					break;
                case Win32Messages.WM_NCRBUTTONDOWN:
                case Win32Messages.WM_NCRBUTTONUP:
                case Win32Messages.WM_NCRBUTTONDBLCLK:
                case Win32Messages.WM_RBUTTONDOWN:
                case Win32Messages.WM_RBUTTONUP:
                case Win32Messages.WM_RBUTTONDBLCLK:
					button = System.Windows.Forms.MouseButtons.Right;
					break;
                case Win32Messages.WM_NCMBUTTONDOWN:
                case Win32Messages.WM_NCMBUTTONUP:
                case Win32Messages.WM_NCMBUTTONDBLCLK:
                case Win32Messages.WM_MBUTTONDOWN:
                case Win32Messages.WM_MBUTTONUP:
                case Win32Messages.WM_MBUTTONDBLCLK:
					button = System.Windows.Forms.MouseButtons.Middle;
					break;
            }

            return new MouseHookEventArgs(button, hookStruct.pt.x, hookStruct.pt.y);        
        }

		#endregion
	}
	
	/// <summary>
	/// Immutable button and point snapshot of one hook message. IsNonClientArea stays false until
	/// SetNonClient is called, and PassToNextHook starts true.
	/// </summary>
	internal class MouseHookEventArgs
	{
		public readonly int X; // note: these fields are readonly to make sure no-one changes them - they should be treated as immutable.
		public readonly int Y;
		public readonly MouseButtons Button;
		private bool isNonClientArea;
		public bool PassToNextHook = true;

		public MouseHookEventArgs(MouseButtons button, int x, int y)
		{
			this.Button = button;
			this.X = x;
			this.Y = y;
		}

		public bool IsNonClientArea
		{
			get { return this.isNonClientArea; }
		}

		internal void SetNonClient()
		{
			this.isNonClientArea = true;
		}
	}
}
