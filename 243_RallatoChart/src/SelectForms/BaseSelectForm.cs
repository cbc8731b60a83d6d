using System.Windows.Forms;
using System.Drawing;

using Rallato.Shared.Nondb;
using Rallato.Chart;

namespace Rallato.Chart.SelectForms
{
  /// <summary>
  /// Base form for selection dialogs that remembers its screen position.
  /// </summary>
  public class BaseSelectForm : Form
  {
    // keep previous position so it repopulates at the most recent position
    private static Point m_previousPos = new Point(-1, -1);

    /// <summary>
    /// Constructor
    /// </summary>
    public BaseSelectForm()
    {
      // get recovered previous position
      m_previousPos.X = (int)RegFuncs.GetAppSettingsInt("Chart", "SelectDlgXPos", 0);
      // The position is static, so all select dialogs share it, and each new instance reloads it
      // from settings. A stored 0 on either axis is read as no saved position.
      m_previousPos.Y = (int)RegFuncs.GetAppSettingsInt("Chart", "SelectDlgYPos", 0);
      //if either position value is missing, center on screen.
      if (m_previousPos.X == 0 || m_previousPos.Y == 0)
      {
        if (ChartForm.CalledContext.Voice == ChartForm.HowCalled)
        {
          // When called by voice, the dialog centres on the primary screen; otherwise it centres
          // on the mouse pointer.
          m_previousPos = new Point((Screen.PrimaryScreen.Bounds.Width / 2) - (this.Width / 2), (Screen.PrimaryScreen.Bounds.Height / 2) - (this.Height / 2));
        }
        else
        {
          m_previousPos.X = Cursor.Position.X - (this.Width / 2);
          m_previousPos.Y = Cursor.Position.Y - (this.Height / 2);
        }
      }
    }

    /// <summary>
    /// First, reset the form's Size and Location based on mouse-click location
    /// Second reposition according to known screen size
    /// </summary>
    /// <param name="mousePos"></param>
    public void RepositionForm(Point mousePos)
    {
      Point tempLoc = Location;
      bool upperLeft = false; //determines to preserve form's xy, or reset it based on screen x/y
      Screen screenItsOn = Screen.PrimaryScreen;
      if (ChartForm.CalledContext.Voice != ChartForm.HowCalled)
      {
        screenItsOn = GetScreenMouseIsOn();
      }

      //enforce vertical placement on screen
      tempLoc.Y = m_previousPos.Y;
      // Each axis is clamped to the working area of the chosen screen. Example: top 0, bottom
      // 1040, height 300 and saved Y 900 give 900 + 300 > 1040, so Y becomes 1040 - 300 - 1 = 739.
      if (tempLoc.Y < screenItsOn.WorkingArea.Top)
      {//see if it's off the top
        tempLoc.Y = screenItsOn.WorkingArea.Top;
        upperLeft = true;
      }
      else if (tempLoc.Y + this.Height > screenItsOn.WorkingArea.Bottom)
      {//see if it's off the bottom
        tempLoc.Y = screenItsOn.WorkingArea.Bottom - this.Height - 1;
        upperLeft = true;
      }

      //enforce horizontal placement on screen
      tempLoc.X = m_previousPos.X;
      if (tempLoc.X < screenItsOn.WorkingArea.Left)
      {//see if it's off the left
        tempLoc.X = screenItsOn.WorkingArea.Left;
        upperLeft = true;
      }
      else if (tempLoc.X + this.Width > screenItsOn.WorkingArea.Right)
      {//see if it's off the right
        tempLoc.X = screenItsOn.WorkingArea.Right - this.Width - 1;
        upperLeft = true;
      }

      //preserve client size, as it should be preserved by WinForms object for next call to show dialog
      Size tempClientSize = this.ClientSize;

      //apply new location, accounting for adjustments to place on screen
      if (upperLeft)
      {
        Location = tempLoc;
      }
      else
      {
        Location = m_previousPos;
      }

      //re-apply client size
      ClientSize = tempClientSize;

      //update previous position value
      m_previousPos = Location;
      //protect against a value of 0, for which the method does nothing, and no harm done
      if (m_previousPos.X == 0)
      {
        // Nudging 0 to 1 keeps a dialog placed at the screen edge from being read back as unsaved
        // and re-centred next time.
        m_previousPos.X = 1;
      }
      
      if (m_previousPos.Y == 0)
      {
        m_previousPos.Y = 1;
      }

      //save position so it can be recovered next time in constructor
      RegFuncs.WriteAppSettings("Chart", "SelectDlgXPos", (uint)m_previousPos.X);
      RegFuncs.WriteAppSettings("Chart", "SelectDlgYPos", (uint)m_previousPos.Y);
    }

    /// <summary>
    /// Figure out what screen the mouse is on by testing each one
    ///   Method exists because of multi-monitor support
    /// </summary>
    /// <returns>
    /// Screen the mouse is on
    /// </returns>
    private Screen GetScreenMouseIsOn()
    {
      Screen[] screens = Screen.AllScreens;
      Point mousePos = Cursor.Position;

      // If the pointer lies in no working area, such as over a taskbar, the first entry of
      // AllScreens is used.
      int screenToUse = 0;
      Screen tempScreen;
      for (int idx = 0; idx < screens.Length; idx++)
      {
        tempScreen = screens[idx];
        if (IsMouseOnScreen(tempScreen, mousePos))
        {
          screenToUse = idx;
        }
      }

      return screens[screenToUse];
    }

    /// <summary>
    /// Used to test what screen the mouse is on
    /// </summary>
    /// <param name="scr">This screen is tested to see if cursor is on it</param>
    /// <param name="mousePos">Mouse position</param>
    /// <returns>true if the mouse is on the test screen</returns>
    private bool IsMouseOnScreen(Screen scr, Point mousePos)
    {
      bool isOnScreen = false;

      // Right and bottom edges are exclusive, so a point on the border of two side-by-side screens
      // matches only one of them.
      if (mousePos.X >= scr.WorkingArea.Left)
      {
        if (mousePos.X < scr.WorkingArea.Right)
        {
          if (mousePos.Y >= scr.WorkingArea.Top)
          {
            if (mousePos.Y < scr.WorkingArea.Bottom)
            {
              isOnScreen = true;
            }
          }
        }
      }

      return isOnScreen;
    }

  }
}
