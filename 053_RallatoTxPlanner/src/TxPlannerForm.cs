/*
 * Holds the state of the treatment planner window: a toolbar manager with four dock areas framing
 * a fill panel, an explorer bar, splitters between panels that host a presenter control and
 * progress notes, a 2D teeth control and a case filter. The class also implements the
 * settings-engine awareness interface and imports two Win32 calls for finding the active window
 * and its last active popup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Chart.Engine2D;
using Rallato.Common;
using Rallato.Controls;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using PORep;
using RptArchitect;
using Rx;

namespace Rallato.TxPlanner
{
  public partial class TxPlannerForm : System.Windows.Forms.Form, Rallato.SettingsEngine.ISettingEngineAware
  {
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
    private const String FORM_DISPLAY_TEXT = "Pelnero Treatment Planner";
    private System.Windows.Forms.Panel TxPlannerForm_Fill_Panel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxPlannerForm_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxPlannerForm_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxPlannerForm_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TxPlannerForm_Toolbars_Dock_Area_Bottom;
    private Rallato.Controls.Tx.TxExplorerBar txExplorerBar1;
    private System.Windows.Forms.Splitter splitter1;
    private System.Windows.Forms.Panel panelBC;
    private System.Windows.Forms.Splitter splitter2;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panelC;
    private System.Windows.Forms.Panel panelB;
    private Rallato.Controls.TxPresenter.PanelBControl webBrowser1;
    private Rallato.Controls.ProgressNotes.ProgressNotes progressNotes1;
    /// <summary>
    /// Has no access modifier, so it is private by C# default, and it starts false.
    /// </summary>
    bool _selectAllColumnsPressed = false;

    /// <summary>
    /// Being readonly, this reference can only be assigned in its declaration or a constructor.
    /// </summary>
    private readonly Rallato.Controls.Presenter.PresenterProgressFilter _txCaseFilter;

    /// <summary>
    /// Held as uint, the type Win32 uses for window message identifiers, and readonly, so it is
    /// fixed once construction ends.
    /// </summary>
    private readonly uint _patientPictureMsg;

    private readonly uint _patAlertMessage;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// 2D teeth control.
    /// </summary>
    private Rallato2DTeethControl _rallato2DTeethControl1;

    /// <summary>
    /// Returns the active window attached to the calling thread's message queue, or IntPtr.Zero
    /// when there is none.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();
    /// <summary>
    /// Returns the most recently active popup owned by hWnd, or hWnd itself when that window is
    /// active or owns no popups.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr GetLastActivePopup(IntPtr hWnd);
  }
}
