/*
 * Text box that turns Return and Escape into ApplyChangeRequest and CancelChangeRequest events
 * while it is visible.
 */
using System;
using System.Windows.Forms;

namespace Rallato.TimeClock
{
	public class TimeEditControl : TextBox
	{
		public TimeEditControl()
		{
		}

		#region Events
		public event EventHandler	ApplyChangeRequest;
		public event EventHandler	CancelChangeRequest;
		#endregion

		#region Overrides
		protected override bool ProcessKeyMessage(ref System.Windows.Forms.Message msg)
		{
			bool bRet;
			if (this.Visible)
			{
				switch ( (Keys)(int)msg.WParam)
				{
					case Keys.Return:
						// Raised only for key-down messages, so one Return press raises the event
						// once.
						if ((ApplyChangeRequest!=null) && ( msg.Msg == WM_KEYDOWN ))
							ApplyChangeRequest.Invoke(this, EventArgs.Empty);
						bRet = true;
						break;
					case Keys.Escape:
						// Raised for every key message carrying Escape, not only key-down.
						if (CancelChangeRequest!=null) CancelChangeRequest.Invoke(this, EventArgs.Empty);
						// Returning true marks the key handled, so the base text box never
						// processes Return or Escape while visible.
						bRet = true;
						break;
				
					default:
						bRet = base.ProcessKeyMessage(ref msg);
						break;
				}
			}
			else
			{
				bRet = base.ProcessKeyMessage(ref msg);
			}
			return bRet;
		}
		#endregion

		#region Defines
		private const int WM_KEYDOWN = 0x100;
		#endregion
	}
}
