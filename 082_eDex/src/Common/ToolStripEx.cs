/*
 * Lets a click on this tool strip, while its window is inactive, both activate the window and
 * reach the clicked item, instead of being used up by the activation.
 */
using System;
using System.Windows.Forms;

namespace eDex.Common
{
    public class ToolStripEx : System.Windows.Forms.ToolStrip
    {
        /// <summary>
        /// On by default. When false, the base tool strip's handling of activation clicks is left
        /// unchanged.
        /// </summary>
        private bool clickThrough = true;

        public bool ClickThrough
        {
            get { return clickThrough; }
            set { clickThrough = value; }
        }

        // Listen for Activation messages for ClickThrough
        protected override void WndProc(ref Message m)
        {
            //The Mouse is over the Control and the Form is going to be activated
            base.WndProc(ref m);
            if (clickThrough)
            {
                // Windows answers WM_MOUSEACTIVATE with MA_ACTIVATEANDEAT to activate the window
                // and discard the click. Rewriting the result to MA_ACTIVATE after the base
                // handler keeps the activation and delivers the click.
                if (m.Msg == NativeConstants.WM_MOUSEACTIVATE && m.Result == (IntPtr)NativeConstants.MA_ACTIVATEANDEAT)
                {
                    m.Result = (IntPtr)NativeConstants.MA_ACTIVATE;
                }
            }

        }
    }


    internal sealed class NativeConstants
    {
        internal const uint WM_MOUSEACTIVATE = 0x0021;
        internal const uint MA_ACTIVATE = 1U;
        internal const uint MA_ACTIVATEANDEAT = 2U;
        internal const uint MA_NOACTIVATE = 3U;
        internal const uint MA_NOACTIVATEANDEAT = 4U;

        private NativeConstants()
        {
        }
    }

}
