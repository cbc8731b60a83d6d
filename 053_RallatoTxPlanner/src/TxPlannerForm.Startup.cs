using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using StateButtonTool = Infragistics.Win.UltraWinToolbars.StateButtonTool;

using GenericErrorLog = Rallato.TcDiagnostics.GenericErrorLog;
using RegFuncs = Rallato.Shared.Nondb.RegFuncs;
using LegacyFuncs = Rallato.Shared.Legacy.LegacyFuncs;
using PresenterProgressFilter = Rallato.Controls.Presenter.PresenterProgressFilter;
using TxCaseHelper = Rallato.Controls.TxPresenter.TxCaseHelper;
using RegisteredMessageConstants = Rallato.Common.WinInvoke.RegisteredMessageConstants;
using RallatoImageList = Rallato.Controls.RallatoImageList;
using TrackingEventService = Pelnero.Tracing.EventTracking.ITrackingEventService;
using PendoTtrackingEventServiceFactory = Pelnero.Tracing.EventTracking.Pendo.TrackingEventServiceFactory;
using TrackingEvent = Pelnero.Tracing.EventTracking.TrackingEvent;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Splash;
using System.IO;
using System.Resources;
using Brivino.Logging;
using static Pelnero.SingleInstance.InstanceEnforcer;
using Pelnero.SingleInstance;
using Rallato.Common;
using Rallato.Common.Mouth;
using Rallato.POAssist;
using Rallato.SettingsEngine;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using Rallato.Chart.Engine2D;
using Rallato.Common.WinInvoke;
using Rallato.Controls.ProgressNotes;
using Rallato.POAssist.Progress;
using Rallato.Common.Security;
using Rallato.Controls.Tx;
using Rallato.Controls.TxPresenter;
using Pelnero.Common.Helpers;

namespace Rallato.TxPlanner {
  public partial class TxPlannerForm : System.Windows.Forms.Form, ISettingEngineAware {
    private RallatoImageList m_ImagesSmall = new RallatoImageList();
    private RallatoImageList m_ImagesLarge = new RallatoImageList();
    private Patient _selectedPatient = new Patient();

    #region Methods

    //Constructor 
    public TxPlannerForm () {
      // The numbering system is set before InitializeComponent, so controls built there see
      // Universal unless the region is Brazil.
      if (RallatoSysCache.Practice.BusinessRegion != EBusinessRuleRegion.Canada) {
        RallatoSysCache.Practice.ToothNumberingSystem = EToothNumberingSystem.US;
      }

      //Required for Windows Form Designer support
      InitializeComponent();

      _patientPictureMsg = RegisteredMessageConstants.GetPatientPictMessage();
      _patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();

      uint maxCount = RegFuncs.GetAppSettingsInt("PRESENTER", "MaxCount", 4);
      // NextInstanceStarted is hooked for every setting value except uint.MaxValue. The default is
      // 4.
      if (maxCount != uint.MaxValue) {
        Enforcer.NextInstanceStarted +=
            new NextInstanceStartedEventHandler(this.Enforcer_NextInstanceStarted);
      }

      // Remove the tooth file from previous sessions
      DirectoryInfo di = new DirectoryInfo(RegFuncs.GetPelneroExePath());
      // Every *.txp file in the exe folder is deleted except txcdt.txp.
      FileInfo[] tplFiles = di.GetFiles("*.txp");
      foreach (FileInfo fileInfo in tplFiles) {
        if (fileInfo.Name != "txcdt.txp") {
          try {
            fileInfo.Delete();
          } catch (Exception ex) {
            // A failed delete is logged and skipped, so one file that cannot be removed does not
            // stop the form from opening.
            System.Console.WriteLine("[E]Error initing txplanner form: " + ex.Message);
          }
        }
      }

      // The view options are bound to their toolbar tools before the setting file and customer
      // file below are loaded.
      this.HookupPaneBSettings();

      //Apply the ini file 
      SettingsEngine.SettingsEngine.ApplySettingFile(this, "TPPRSENT", ESettingFileType.SharedResource, "");

      TxCaseHelper.PaneBSettingOptions.LoadFromCustFile();

      _selectedPatient.InfoChangedEvent += this.OnPatientInfoChanged;

      _selectedPatient.Progress.TreatmentCases.InfoChangedEvent += this.PatientProgress_InfoChangedEvent;

      this.progressNotes1.SelectedPatient = _selectedPatient;
      this.progressNotes1.Flavor = Rallato.Controls.ProgressNotes.ProgressNotes.EProgressFlavor.TxPlanner;
      this.progressNotes1.CheckForTPProcedureChanged += new ProgressNotes.CheckForTPProcedure(this.CheckForTpProcedureChangeEvent);

      this.txExplorerBar1.SelectedPatient = _selectedPatient;

      // The filter wraps the patient's progress items. The tooth chart draws the filter's mouth,
      // so the chart follows whatever the filter passes.
      _txCaseFilter = new PresenterProgressFilter(_selectedPatient.Progress.Items);

      this._rallato2DTeethControl1.Mouth = _txCaseFilter.MouthFilter;

      txExplorerBar1.AfterSelection_ChangedHandler += ExplorerBar1_AfterSelection_ChangedHandler;
      // Setup the Toggle Toolbar image list
      ResourceManager res = new ResourceManager("Rallato.TPPresenter.ToggleImagesSmall",
        System.Reflection.Assembly.GetExecutingAssembly());
      m_ImagesSmall.Load(res, Color.Silver);
      res = new ResourceManager("Rallato.TPPresenter.ToggleImagesLarge",
        System.Reflection.Assembly.GetExecutingAssembly());
      m_ImagesLarge.Load(res, Color.Silver);

      SetPatientRelatedMenuItemState(_selectedPatient.IsValid);

      // Apply correct toolbar icons if they differ from toolbar defaults
      if (((StateButtonTool)this.ultraToolbarsManager1.Tools[ "View_Layout_View Progress Notes Only" ]).Checked) {
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesSmall.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Progress Notes Only" ].SharedProps.AppearancesSmall.Appearance.Image;
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesLarge.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Progress Notes Only" ].SharedProps.AppearancesLarge.Appearance.Image;
      } else if (((StateButtonTool)this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail Only" ]).Checked) {
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesSmall.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail Only" ].SharedProps.AppearancesSmall.Appearance.Image;
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesLarge.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail Only" ].SharedProps.AppearancesLarge.Appearance.Image;
      } else if (((StateButtonTool)this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail with Progress Notes" ]).Checked) {
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesSmall.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail with Progress Notes" ].SharedProps.AppearancesSmall.Appearance.Image;
        this.ultraToolbarsManager1.Tools[ "View_Layout" ].SharedProps.AppearancesLarge.Appearance.Image =
          this.ultraToolbarsManager1.Tools[ "View_Layout_View Case Detail with Progress Notes" ].SharedProps.AppearancesLarge.Appearance.Image;
      }

      // Default to no patient toolbar text
      this.ultraToolbarsManager1.Tools[ "PatientNameToolbarItem" ].
           SharedProps.Caption = "Patient Name";

      // Hide toolbar buttons that are only needed for Brazil
      if (RallatoSysCache.Practice.BusinessRegion != EBusinessRuleRegion.Canada) {
        // These tools are also removed from the customizer, so users cannot add them back outside
        // Brazil.
        this.ultraToolbarsManager1.Tools[ "EnhancementRequestMenuItem" ].SharedProps.ShowInCustomizer = false;
        this.ultraToolbarsManager1.Tools[ "EnhancementRequestMenuItem" ].SharedProps.Visible = false;
        this.ultraToolbarsManager1.Tools[ "SwitchToBridaToMenuItem" ].SharedProps.ShowInCustomizer = false;
        this.ultraToolbarsManager1.Tools[ "SwitchToBridaToMenuItem" ].SharedProps.Visible = false;
        this.ultraToolbarsManager1.Tools[ "Dental Plans" ].SharedProps.ShowInCustomizer = false;
        this.ultraToolbarsManager1.Tools[ "Dental Plans" ].SharedProps.Visible = false;
      }

      // This runs last, after tool visibility has been settled.
      ToolStripPendoHelper.InitToolbarManager(ultraToolbarsManager1);
    }

    /// <summary>
    /// Any change to the patient's treatment cases resets the insurance estimator.
    /// </summary>
    private void PatientProgress_InfoChangedEvent(object changedObject, POAEventArgs e) {
      webBrowser1.ResetInsuranceEstimator();
    }

    /// <summary>
    /// This runs when another copy is started. It tries to bring this window to the front. It
    /// switches patient only when no modal form is open, so a dialog that is in use is never pulled
    /// out from under the user.
    /// </summary>
    private void Enforcer_NextInstanceStarted(NextInstanceStartedEventArgs e) {
      // we are going to bring this instance to the front. However, this may not work
      // because the OS generally does not allow switching windows unless you are already
      // the foreground process. However, we cannot do a TopMost because of the way the
      // app is architectured (pelnero.exe will be in the back).
      //
      // To get around this issue, this code will determine whether any modal form is
      // currently active habing this as parent. If this is true, the code will not act.
      // so as not to break whatever the modal form needs to do. Typically this is due to
      // a modated externally triggered patient picture (and these interactions are ok to
      // leave disrupted).
      //
      // If however there is no modal form active for this as a parent, this code will
      // bring this instance to the front, and also change patient if needed.
      //
      IntPtr mostRecentChildHwnd = GetLastActivePopup(this.Handle);
      // GetLastActivePopup returns this window's own handle when no popup is open. In that case
      // the check below finds no modal form and the patient switch goes ahead.
      if (mostRecentChildHwnd != IntPtr.Zero) {
        // FromHandle yields null for a window this process does not own as a Control. Then the
        // patient stays as it is, but the window is still raised below.
        Control ctl = Control.FromHandle(mostRecentChildHwnd);
        if (ctl != null) {
          bool modalFormActive = false;

          Control aForm = ctl;
          // Walk up the parent chain, since the active popup may be a control inside a modal form
          // rather than the form itself.
          while (aForm != null) {
            if (aForm is System.Windows.Forms.Form && ((System.Windows.Forms.Form)aForm).Modal) {
              modalFormActive = true;
              break;
            }
            aForm = aForm.Parent;
          }

          if (!modalFormActive) {
            int patientId = this.GetPatIdFromCommandLineArgs(e.args);
            if (patientId != 0) {
              this.SetStartupPatient(patientId);
            }
          }
        }
        // This runs whether or not a modal form was found. Only the patient switch depends on that
        // check.
        this.BringToFront();
      }
    }

    /// <summary>
    /// This will select the specified patient (by id), on the Tx Presenter explorer bar.
    /// </summary>
    /// <param name="patientId"></param>
    public void SetStartupPatient(int patientId) {
      // A zero id is ignored. Before switching, the outgoing patient's last visit date and DDE
      // entry are updated, but only when a patient was already selected.
      if (patientId != 0) {
        if (this._selectedPatient.PatientId != 0) {
          LegacyFuncs.UpdateLastVisitDate(_selectedPatient.PatientId);
          LegacyFuncs.UpdateDdePatient(this, _selectedPatient.PatientId, _selectedPatient.Name_LFM);
        }
        this._selectedPatient.Select(patientId);
      }
    }

    // Pull out a patient id number from an array of command line args, if present
    private int GetPatIdFromCommandLineArgs(string[] args) {
      int intQueryParam = 0;
      int count = args.Length;

      // Args are scanned from last to first, so the last /ID wins. The prefix match ignores case.
      // For example, {"/ID", "42"} and {"/id42"} both give 42.
      while (count-- > 0) {
        string arg = args[ count ].Trim();
        if (String.Compare("/ID", 0, arg, 0, 3, true,
          CultureInfo.InvariantCulture) == 0) {
          try {
            // A bare "/ID" takes the next arg as the number. Any parse error, including "/IDx" or
            // a bare "/ID" with nothing after it, is written to the console and leaves 0.
            if (arg.Length == 3 && count + 1 <= args.Length) {
              // No integer present right after id flag, so use next command line arg
              // as param
              intQueryParam = Convert.ToInt32(args[ (int)(count + 1) ]);
            } else {
              // Integer is right after id flag
              intQueryParam = Convert.ToInt32(arg.Substring(3));
            }
          } catch {
            System.Console.WriteLine("Unable to parse command line");
          }
          // The scan stops at the first /ID found even when it fails to parse, so earlier /ID args
          // are never tried.
          break;
        }
      }
      return intQueryParam;
    }

    private void HookupPaneBSettings() {
      //###################### View Menu ######################

      //Use Dental Plan Maximums
      TxCaseHelper.PaneBSettingOptions.View_UseDentalPlanMaximums_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_Use Dental Plan Maximums" ], "Checked");

      //View Treatment Plan Case Totals
      TxCaseHelper.PaneBSettingOptions.View_ViewTreatmentPlanCaseTotals_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_View Treatment Plan Case Totals" ], "Checked");

      //View Treatment Plan Case Estimated Totals
      TxCaseHelper.PaneBSettingOptions.View_ViewTreatmentPlanCaseEstimatedTotals_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_View Treatment Plan Case Estimated Totals" ], "Checked");

      //Show Treatment Plan Insurance Help Text
      TxCaseHelper.PaneBSettingOptions.View_ShowTreatmentPlanInsuranceHelpText_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_Show Treatment Plan Insurance Help Text" ], "Checked");

      //Show Appointment Info
      TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_ShowAppointmentInfo_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_Procedure Information_Show Appointment Info" ], "Checked");

      //Show Patient-Friendly Descriptions
      TxCaseHelper.PaneBSettingOptions.View_ProcedureInformation_UsePatientFriendlyDescriptions_Element.BindMe(this.ultraToolbarsManager1.Tools[ "View_Procedure Information_Use Patient-Friendly Descriptions" ], "Checked");
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread()]
    static void Main(string[] args) {
            GenericErrorLog elog = new GenericErrorLog("TxPlanner", false);
            //
            // NOTE: this executable should always be launched from Pelnero Patient Explorer
            // NOTE: hence it can depend on the SSNHelper utilities to indirectly obtain
            // the appName so as to simplify the arguments it receives
            //      NB. SSNHelpers expects appName actual binary location =
            //          Pelnero.exe folder + appName (no extenstion)

            // Enable Visual Styles
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            try {
                // A null form means startup did not produce a window. Then no tracking event is
                // sent and the process exits without running a message loop.
                TxPlannerForm frm = (TxPlannerForm)Startup.LaunchForm(EPelneroModule.TxPlanner, EPermission.TreatmentPlansOpen, typeof(Rallato.TxPlanner.TxPlannerForm), args);
                if (frm != null)
                {
                    // The launch event is sent only once the form exists, just before the message
                    // loop starts.
                    PublishOpenTrackingEvent();
                    System.Windows.Forms.Application.Run(frm);
                }
            } catch (Exception ex) {
                log.Error(ex.Message, ex);
                Console.WriteLine("Error launching TxPlanner : " + ex.Message);
                MessageBox.Show("Unable to launch TxPlanner.\n Please ensure that the number of instances of Treatment Planner\ncurrently running does not exceed the allowed number of instances set in Preferences.",
                  @"Pelnero Dental Systems, Inc.",
                  MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // This is reached after the message loop ends or after a launch error has been
            // reported.
            elog.Dispose();
    }

    // Pull out a patient id number from an array of command line args, if present
    private static int ProcessCommandLine(string[] args) {
      int intQueryParam = 0;
      int count = args.Length;

      // This is the same parsing as GetPatIdFromCommandLineArgs. Keep the two in step.
      while (count-- > 0) {
        string arg = args[ count ].Trim();
        if (String.Compare("/ID", 0, arg, 0, 3, true,
          CultureInfo.InvariantCulture) == 0) {
          try {
            if (arg.Length == 3 && count + 1 <= args.Length) {
              // No integer present right after id flag, so use next command line arg
              // as param
              intQueryParam = Convert.ToInt32(args[ (int)(count + 1) ]);
            } else {
              // Integer is right after id flag
              intQueryParam = Convert.ToInt32(arg.Substring(3));
            }
          } catch {
            System.Console.WriteLine("Unable to parse command line");
          }
          break;
        }
      }
      return intQueryParam;
    }

    private void CheckForTpProcedureChangeEvent(bool procedureChanged, ProgressNotes sender) {
      // The patient is reloaded only when a procedure actually changed, since Refresh reloads the
      // whole patient. The wait cursor covers the reload.
      if (procedureChanged && _selectedPatient != null) {
        // Reload the patient and rehighlight the teeth
        Cursor prevCursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;
        _selectedPatient.Refresh();
        Cursor.Current = prevCursor;
      }
    }

    /// <summary>
    /// Send Tracking event for appllication launch.
    /// </summary>
    private static void PublishOpenTrackingEvent() {
      // Send tracking event
      
      // Create a tracking object and get a builder.
      TrackingEventService m_trackingEventService =
          new PendoTtrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.TxPlanner);
      TrackingEvent appLaunch = m_trackingEventService.GetEventBuilder()
      // Set some attributes.
      .SetEventName(((PendoTrackingEventEnum.OpenTxPlanner)).GetDescription())
      .Build();
      // The event is built with only its name set from the ApplicationLaunch description.
      m_trackingEventService.Publish(appLaunch);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if( disposing && components != null ) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

  }
}
