using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rallato.ApptBook.API;
using Rallato.ApptList.Properties;
using Rallato.Common;
using Rallato.Controls;
using Rallato.Controls.Corporate;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Reports.Dateline;
using FeatuerFlipperHelper;
using Rallato.PatientVisit;
using Rallato.POAssist;
using Rallato.Rx;
using Rallato.SettingsEngine;
using Rallato.ThemeEngine;
using Microsoft.Win32;
using static Rallato.ApptList.Definitions;

namespace Rallato.ApptList
{
    public partial class AppointmentListForm : Form, ISettingEngineAware
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem moveAppointmentsToPinboardToolStripMenuItem;
        /// <summary>
        /// The Status menu and the context Status item have no items here. They are filled outside
        /// this method.
        /// </summary>
        private ToolStripMenuItem statusToolStripMenuItem;
        private ToolStripMenuItem setupToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem aboutPelneroToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem selectPatientNewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem purgeUnscheduledToolStripMenuItem;
        private ToolStripMenuItem appointmentListViewToolStripMenuItem;
        private ToolStripMenuItem practiceAppointmentSetupToolStripMenuItem;
        private ToolStripMenuItem practiceScheduleToolStripMenuItem;
        private ToolStripMenuItem providerSetupToolStripMenuItem;
        private ToolStripMenuItem pelneroHelpToolStripMenuItem;
        private ToolStripMenuItem chatWithSupportToolStripMenuItem;
        private ToolStripMenuItem remoteAssistanceToolStripMenuItem;
        private ToolStripMenuItem enhancementRequestToolStripMenuItem;
        private ToolStripMenuItem currentPatientNewToolStripMenuItem;
        private ToolStripMenuItem switchToToolStripMenuItem;
        private ToolStripMenuItem switchToToolStripMenuItem1;
        private ToolStripMenuItem printRouteSlipToolStripMenuItem;
        private ToolStripMenuItem printDailyHuddleReportToolStripMenuItem;
        private ToolStripMenuItem printRouteSlipToolStripMenuItem1;
        private ToolStripMenuItem patientVisitFormToolStripMenuItem1;
        private ToolStripMenuItem printDailyHuddleReportToolStripMenuItem1;
        /// <summary>
        /// Bound to the plain Delete key as its shortcut. Pressing Delete with this form active
        /// routes to DeleteAppointmentToolStripMenuItem_Click.
        /// </summary>
        private ToolStripMenuItem deleteAppointmentToolStripMenuItem;
        private ToolStripMenuItem deleteAppointmentToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem patientVisitFormToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStrip toolStrip2;
        /// <summary>
        /// RightToLeft is on for the strip but off for the production label. The label therefore
        /// sits at the right edge while its own text still reads left to right.
        /// </summary>
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel ToolStripStatusLabelProduction;
        private ToolStripButton toolStripChartButton;
        private ToolStripButton toolStripFamilyButton;
        private ToolStripButton toolStripLedgerButton;
        private ToolStripButton toolStripAppointmentButton;
        private ToolStripButton toolStripOfficeButton;
        private ToolStripButton toolStripBridaToButton;
        private ToolStripButton toolStripQKLetterButton;
        private ToolStripButton toolStripQKLabelButton;
        private ToolStripButton toolStripRecallButton;
        private ToolStripButton toolStripEmailButton;
        private ToolStripButton toolStripQuestionnaireButton;
        private ToolStripButton toolStripRxButton;
        private ToolStripButton toolStripJournalButton;
        private ToolStripButton toolStripDocCenterButton;
        private ToolStripButton toolStripTxPlannerButton;
        private ToolStripButton toolStripEdexButton;
        private ToolStripButton toolStripLabCaseButton;
        private ToolStripDropDownButton toolStripVALDETIAButton1;
        private ToolStripMenuItem valdeTia1ToolStripMenuItem;
        private ToolStripMenuItem valdeTia2ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripHealthHistoryButton;
        private ToolStripButton toolStripPatAlertButton;
        private ToolStripButton toolStripPatPicButton;
        private ToolStripButton toolStripMoreInfoButton;
        private ToolStrip toolStrip3;
        private ToolStripButton _prevWeekButton;
        private ToolStripButton toolStripPreviousDayButton;
        private ToolStripLabel toolStripLabel2;
        private ToolStripButton toolStripNextDayButton;
        private ToolStripButton _nextWeekButton;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripLabel ToolStripLabelDateRange;
        private ToolStripButton toolStripEligibilityButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripCopyToClipboardButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripApptListViewButton;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Listed under the "Select List:" label, so despite its name it chooses the list view. Its
        /// items are filled outside this method.
        /// </summary>
        private ToolStripComboBox _themesComboBox;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem healthHistoryToolStripMenuItem;
        private ToolStripMenuItem moreInformationMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem otherAppointToolStripMenuItem;
        private ToolStripMenuItem healthHistoryNotesToolStripMenuItem;
        private ToolStripMenuItem copyListToClipboardToolStripMenuItem;
        /// <summary>
        /// Ctrl+C is bound here, so that key combination copies the selected rows rather than going
        /// to the default copy behaviour of the focused control.
        /// </summary>
        private ToolStripMenuItem copySelectedToClipboardToolStripMenuItem;
        /// <summary>
        /// Shared by every row of _welvavelControl. Its items reuse the same handlers as the File and
        /// Appointment menus, so each action has to read the grid's current selection itself.
        /// </summary>
        private ContextMenuStrip _contextMenuStripMain;
        private ToolStripMenuItem postSetCompleteToolStripMenuItem;
        private ToolStripMenuItem statusToolStripMenuItemContext;
        private ToolStripMenuItem moveToPinboardToolStripMenuItem1;
        private ToolStripMenuItem breakAppointmentToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem otherToolStripMenuItem;
        private ToolStripMenuItem healthHistoryNotesToolStripMenuItem1;
        private ToolStripMenuItem moreInformationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem patientChartToolStripMenuItem1;
        private ToolStripMenuItem familyFileToolStripMenuItem1;
        private ToolStripMenuItem ledgerToolStripMenuItem1;
        private ToolStripMenuItem officeManagerToolStripMenuItem1;
        private ToolStripMenuItem appointmentsToolStripMenuItem1;
        private ToolStripMenuItem eDexToolStripMenuItem1;
        private ToolStripMenuItem braroTixtripMenuItem1;
        private ToolStripMenuItem quickLettersToolStripMenuItem1;
        private ToolStripMenuItem quickLabelsToolStripMenuItem1;
        private ToolStripMenuItem continuingCareToolStripMenuItem1;
        private ToolStripMenuItem sendMessageToolStripMenuItem1;
        private ToolStripMenuItem questionnairesToolStripMenuItem1;
        private ToolStripMenuItem prescriptionsToolStripMenuItem1;
        private ToolStripMenuItem officeJournalToolStripMenuItem1;
        private ToolStripMenuItem documentCenterToolStripMenuItem1;
        private ToolStripMenuItem treatmentPlannerToolStripMenuItem1;
        private ToolStripMenuItem pelneroMarketplaceToolStripMenuItem1;
        private ToolStripMenuItem labCaseManagerToolStripMenuItem1;
        private ToolStripButton toolStripTreatmentManButton;
        private ToolStripMenuItem valdeTiaToolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripButton toolStripPinBoardButton;
        private ToolStripButton toolStripBreakApptButton;
        private ToolStripButton toolStripDelApptButton;
        private ToolStripButton toolStripNewApptButton;
        private ToolStripButton toolStripOtherApptButton;
        private ToolStripButton toolStripAlertNoteButton;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem pelneroResourceCenterToolStripMenuItem;
        private ToolStripMenuItem purgeAppointmentsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem appointmentToolStripMenuItem;
        private ToolStripMenuItem breakAppointmentToolStripMenuItem;
        private ToolStripMenuItem eligibilityToolStripMenuItem;
        private ToolStripMenuItem infoForInsuranceToolStripMenuItem;
        /// <summary>
        /// A marquee bar, so it shows activity, not a percentage. It is anchored bottom-left on top
        /// of statusStrip1, which is why it is added to Controls before the strip.
        /// </summary>
        private ProgressBar progressBarMain;
        private ToolTip _MaxToolTip;
        /// <summary>
        /// Limited to the years 1753 to 9998. The design-time Value is replaced at run time, and
        /// ValueChanged fires ToDateControl_ValueChanged whenever the value is set, including from
        /// code.
        /// </summary>
        private RallatoDateTimePicker _toDatePicker;
        /// <summary>
        /// The main appointment grid. It owns _contextMenuStripMain and is the BoundControl of
        /// searchBarMain. Its columns are added twice, to AllColumns and to Columns, in the same
        /// order. A new column must go into both lists or it will not be available to show.
        /// </summary>
        private WelvavelControl _welvavelControl;
        /// <summary>
        /// Image keys are assigned by index, 0 to 7. Code that picks a glyph by index depends on
        /// this order, so insert new images at the end.
        /// </summary>
        private ImageList imageListWelvavelGlyphs;
        /// <summary>
        /// Only the first seven columns set DisplayIndex. Time, Date, Long Date, Status, Type, Elig
        /// and H take positions 0 to 6, and Name follows at 7, even though Name is declared first.
        /// The remaining columns keep their declaration order.
        /// </summary>
        private OLVColumn olvColName;
        private OLVColumn olvColTime;
        private OLVColumn olvColSDate;
        private OLVColumn olvColLDate;
        private OLVColumn olvColStatus;
        private OLVColumn olvColType;
        private OLVColumn olvColElig;
        private OLVColumn olvColHasHealthHistory;
        private OLVColumn olvColPrefName;
        private OLVColumn olvColChartNum;
        private OLVColumn olvColProv;
        private OLVColumn olvColOp;
        private OLVColumn olvColReason;
        private OLVColumn olvColLength;
        /// <summary>
        /// Hidden by default and anchored bottom-left over the same area as progressBarMain and the
        /// status strip. Its tooltip states the load limit as 7000 in plain text, so that text does
        /// not follow any change to the actual limit.
        /// </summary>
        private Label _MaxRecordsWarningLabel;
        private OLVColumn olvColPhone;
        private OLVColumn olvColAmt;
        private OLVColumn olvColAddlProv;
        private OLVColumn olvColBDate;
        private OLVColumn olvColHasCC;
        private OLVColumn olvColEmail;
        private OLVColumn olvColMPhone;
        private OLVColumn olvColWorkPhone;
        private OLVColumn olvColOthPhone;
        private OLVColumn olvColRefBy;
        private OLVColumn olvColInsurance;
        private OLVColumn olvColGuarantor;
        private OLVColumn olvColSSN;
        private OLVColumn olvColStaff;
        private OLVColumn olvColBillType;
        private OLVColumn olvColLabCase;
        private OLVColumn olvColAge;
        /// <summary>
        /// Shrink-to-fit is on and the list header prints on the first page only. Colours with
        /// alpha 0 are fully transparent, so those backgrounds and borders do not print.
        /// </summary>
        private Rallato.Controls.Welvavel.Printing.ListViewPrinter listViewPrinter1;
        private OLVColumn olvColIsNewPat;
        /// <summary>
        /// ClearSelectionOnSearch drops the grid selection on each search. Selection-based actions
        /// such as break, delete and pin then act on nothing until the user reselects.
        /// </summary>
        private SearchBar searchBarMain;

        /// <summary>
        /// Designer-generated layout. Every click handler wired here is also used by other entries:
        /// the menu bar, the toolbars and the grid's context menu share handlers, so renaming or
        /// removing a handler breaks several entry points at once. The status label's height comes
        /// from SEARCH_BAR_BUFFER in Definitions, not from a literal, so changing that constant
        /// resizes the label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentListForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentPatientNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectPatientNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.purgeAppointmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeUnscheduledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.printRouteSlipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.patientVisitFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDailyHuddleReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.healthHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreInformationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.otherAppointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.healthHistoryNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyListToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySelectedToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveAppointmentsToPinboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.breakAppointmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAppointmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eligibilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentListViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.practiceAppointmentSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.practiceScheduleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.providerSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroResourceCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.chatWithSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remoteAssistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.enhancementRequestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutPelneroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripChartButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripFamilyButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLedgerButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripAppointmentButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripOfficeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripBridaToButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripQKLetterButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripQKLabelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripRecallButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripEmailButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripQuestionnaireButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripRxButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripJournalButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDocCenterButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripTxPlannerButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripEdexButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabCaseButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripVALDETIAButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.valdeTia1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valdeTia2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripHealthHistoryButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripPatAlertButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripPatPicButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripMoreInfoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripEligibilityButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripPinBoardButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripBreakApptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDelApptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripNewApptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripOtherApptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripAlertNoteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripTreatmentManButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripCopyToClipboardButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripApptListViewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this._themesComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this._prevWeekButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripPreviousDayButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripNextDayButton = new System.Windows.Forms.ToolStripButton();
            this._nextWeekButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripLabelDateRange = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabelProduction = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageListWelvavelGlyphs = new System.Windows.Forms.ImageList(this.components);
            this.progressBarMain = new System.Windows.Forms.ProgressBar();
            this._contextMenuStripMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.postSetCompleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusToolStripMenuItemContext = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToPinboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.breakAppointmentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAppointmentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.otherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.healthHistoryNotesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.infoForInsuranceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moreInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.printRouteSlipToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.patientVisitFormToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printDailyHuddleReportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.switchToToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.patientChartToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.familyFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ledgerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.officeManagerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appointmentsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eDexToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.braroTixtripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLettersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.quickLabelsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.continuingCareToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.questionnairesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.prescriptionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.officeJournalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.documentCenterToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.treatmentPlannerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pelneroMarketplaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.labCaseManagerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.valdeTiaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this._MaxRecordsWarningLabel = new System.Windows.Forms.Label();
            this._MaxToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._toDatePicker = new Rallato.Controls.RallatoDateTimePicker();
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColTime = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColSDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColLDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColStatus = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColType = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColElig = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColHasHealthHistory = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColPrefName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColChartNum = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColProv = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColOp = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColReason = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColLength = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColPhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColAmt = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColAddlProv = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColBDate = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColHasCC = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColEmail = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColMPhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColWorkPhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColOthPhone = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColRefBy = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColInsurance = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColGuarantor = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColSSN = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColStaff = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColBillType = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColLabCase = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColAge = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColIsNewPat = new Rallato.Controls.Welvavel.OLVColumn();
            this.searchBarMain = new Rallato.Controls.Welvavel.SearchBar();
            this.listViewPrinter1 = new Rallato.Controls.Welvavel.Printing.ListViewPrinter();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this._contextMenuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.appointmentToolStripMenuItem,
            this.statusToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1041, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentPatientNewToolStripMenuItem,
            this.selectPatientNewToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator7,
            this.purgeAppointmentsToolStripMenuItem,
            this.purgeUnscheduledToolStripMenuItem,
            this.toolStripSeparator8,
            this.printRouteSlipToolStripMenuItem,
            this.patientVisitFormToolStripMenuItem,
            this.printDailyHuddleReportToolStripMenuItem,
            this.toolStripSeparator9,
            this.healthHistoryToolStripMenuItem,
            this.moreInformationMenuItem,
            this.toolStripSeparator1,
            this.otherAppointToolStripMenuItem,
            this.healthHistoryNotesToolStripMenuItem,
            this.switchToToolStripMenuItem,
            this.copyListToClipboardToolStripMenuItem,
            this.copySelectedToClipboardToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // currentPatientNewToolStripMenuItem
            // 
            this.currentPatientNewToolStripMenuItem.Name = "currentPatientNewToolStripMenuItem";
            this.currentPatientNewToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.currentPatientNewToolStripMenuItem.Text = "&Current Patient-New Appointment...";
            this.currentPatientNewToolStripMenuItem.Click += new System.EventHandler(this.CurrentPatientNewToolStripMenuItem_Click);
            // 
            // selectPatientNewToolStripMenuItem
            // 
            this.selectPatientNewToolStripMenuItem.Name = "selectPatientNewToolStripMenuItem";
            this.selectPatientNewToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.selectPatientNewToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.selectPatientNewToolStripMenuItem.Text = "&Select Patient - New Appointment...";
            this.selectPatientNewToolStripMenuItem.Click += new System.EventHandler(this.SelectPatientNewToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("refreshToolStripMenuItem.Image")));
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(279, 6);
            // 
            // purgeAppointmentsToolStripMenuItem
            // 
            this.purgeAppointmentsToolStripMenuItem.Name = "purgeAppointmentsToolStripMenuItem";
            this.purgeAppointmentsToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.purgeAppointmentsToolStripMenuItem.Text = "&Purge Appointments...";
            this.purgeAppointmentsToolStripMenuItem.Click += new System.EventHandler(this.purgeAppointmentsToolStripMenuItem_Click);
            // 
            // purgeUnscheduledToolStripMenuItem
            // 
            this.purgeUnscheduledToolStripMenuItem.Name = "purgeUnscheduledToolStripMenuItem";
            this.purgeUnscheduledToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.purgeUnscheduledToolStripMenuItem.Text = "P&urge Unscheduled Appointments...";
            this.purgeUnscheduledToolStripMenuItem.Click += new System.EventHandler(this.PurgeUnscheduledToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(279, 6);
            // 
            // printRouteSlipToolStripMenuItem
            // 
            this.printRouteSlipToolStripMenuItem.Name = "printRouteSlipToolStripMenuItem";
            this.printRouteSlipToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.printRouteSlipToolStripMenuItem.Text = "Print Ro&ute Slip...";
            this.printRouteSlipToolStripMenuItem.Click += new System.EventHandler(this.PrintRouteSlip_Click);
            // 
            // patientVisitFormToolStripMenuItem
            // 
            this.patientVisitFormToolStripMenuItem.Name = "patientVisitFormToolStripMenuItem";
            this.patientVisitFormToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.patientVisitFormToolStripMenuItem.Text = "Patient Visit &Form...";
            this.patientVisitFormToolStripMenuItem.Click += new System.EventHandler(this.PatientVisitFormToolStripMenuItem_Click);
            // 
            // printDailyHuddleReportToolStripMenuItem
            // 
            this.printDailyHuddleReportToolStripMenuItem.Name = "printDailyHuddleReportToolStripMenuItem";
            this.printDailyHuddleReportToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.printDailyHuddleReportToolStripMenuItem.Text = "Print Daily &Huddle Report...";
            this.printDailyHuddleReportToolStripMenuItem.Click += new System.EventHandler(this.PrintDailyHuddleReportToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(279, 6);
            // 
            // healthHistoryToolStripMenuItem
            // 
            this.healthHistoryToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.med_alerts_22;
            this.healthHistoryToolStripMenuItem.Name = "healthHistoryToolStripMenuItem";
            this.healthHistoryToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.healthHistoryToolStripMenuItem.Text = "&Health History...";
            this.healthHistoryToolStripMenuItem.Click += new System.EventHandler(this.ToolStripHealthHistoryButton_Click);
            // 
            // moreInformationMenuItem
            // 
            this.moreInformationMenuItem.Image = global::Rallato.ApptList.Properties.Resources.infoMore;
            this.moreInformationMenuItem.Name = "moreInformationMenuItem";
            this.moreInformationMenuItem.Size = new System.Drawing.Size(282, 22);
            this.moreInformationMenuItem.Text = "More &Information...";
            this.moreInformationMenuItem.Click += new System.EventHandler(this.ToolStripMoreInfoButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(279, 6);
            // 
            // otherAppointToolStripMenuItem
            // 
            this.otherAppointToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.FamAppointment;
            this.otherAppointToolStripMenuItem.Name = "otherAppointToolStripMenuItem";
            this.otherAppointToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.otherAppointToolStripMenuItem.Text = "&Other Appointments...";
            this.otherAppointToolStripMenuItem.Click += new System.EventHandler(this.ToolStripOtherApptButton_Click);
            // 
            // healthHistoryNotesToolStripMenuItem
            // 
            this.healthHistoryNotesToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.clralert;
            this.healthHistoryNotesToolStripMenuItem.Name = "healthHistoryNotesToolStripMenuItem";
            this.healthHistoryNotesToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.healthHistoryNotesToolStripMenuItem.Text = "Health History/&Notes...";
            this.healthHistoryNotesToolStripMenuItem.Click += new System.EventHandler(this.ToolStripAlertNoteButton_Click);
            // 
            // switchToToolStripMenuItem
            // 
            this.switchToToolStripMenuItem.Name = "switchToToolStripMenuItem";
            this.switchToToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.switchToToolStripMenuItem.Text = "S&witch To";
            // 
            // copyListToClipboardToolStripMenuItem
            // 
            this.copyListToClipboardToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.copy_to_clipboard_22;
            this.copyListToClipboardToolStripMenuItem.Name = "copyListToClipboardToolStripMenuItem";
            this.copyListToClipboardToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.copyListToClipboardToolStripMenuItem.Text = "Copy &List to Clipboard";
            this.copyListToClipboardToolStripMenuItem.Click += new System.EventHandler(this.ToolStripCopyToClipboardButton_Click);
            // 
            // copySelectedToClipboardToolStripMenuItem
            // 
            this.copySelectedToClipboardToolStripMenuItem.Name = "copySelectedToClipboardToolStripMenuItem";
            this.copySelectedToClipboardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copySelectedToClipboardToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.copySelectedToClipboardToolStripMenuItem.Text = "Copy Selected to Clipboard";
            this.copySelectedToClipboardToolStripMenuItem.Click += new System.EventHandler(this.CopySelectedToClipboardToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // appointmentToolStripMenuItem
            // 
            this.appointmentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveAppointmentsToPinboardToolStripMenuItem,
            this.breakAppointmentToolStripMenuItem,
            this.deleteAppointmentToolStripMenuItem,
            this.eligibilityToolStripMenuItem});
            this.appointmentToolStripMenuItem.Name = "appointmentToolStripMenuItem";
            this.appointmentToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.appointmentToolStripMenuItem.Text = "&Appointment";
            // 
            // moveAppointmentsToPinboardToolStripMenuItem
            // 
            this.moveAppointmentsToPinboardToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.RALLATO_move_selected_appts;
            this.moveAppointmentsToPinboardToolStripMenuItem.Name = "moveAppointmentsToPinboardToolStripMenuItem";
            this.moveAppointmentsToPinboardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
            this.moveAppointmentsToPinboardToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.moveAppointmentsToPinboardToolStripMenuItem.Text = "&Move Appointment(s) to Pinboard...";
            this.moveAppointmentsToPinboardToolStripMenuItem.Click += new System.EventHandler(this.PinboardSelectedAppointmentsToolStripMenuItem_Click);
            // 
            // breakAppointmentToolStripMenuItem
            // 
            this.breakAppointmentToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.break_appt_22;
            this.breakAppointmentToolStripMenuItem.Name = "breakAppointmentToolStripMenuItem";
            this.breakAppointmentToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            this.breakAppointmentToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.breakAppointmentToolStripMenuItem.Text = "&Break Appointment(s)...";
            this.breakAppointmentToolStripMenuItem.Click += new System.EventHandler(this.BreakAppointmentToolStripMenuItem_Click);
            // 
            // deleteAppointmentToolStripMenuItem
            // 
            this.deleteAppointmentToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.delete_22;
            this.deleteAppointmentToolStripMenuItem.Name = "deleteAppointmentToolStripMenuItem";
            this.deleteAppointmentToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteAppointmentToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.deleteAppointmentToolStripMenuItem.Text = "&Delete Appointment(s)...";
            this.deleteAppointmentToolStripMenuItem.Click += new System.EventHandler(this.DeleteAppointmentToolStripMenuItem_Click);
            // 
            // eligibilityToolStripMenuItem
            // 
            this.eligibilityToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.insurance_eligibility22;
            this.eligibilityToolStripMenuItem.Name = "eligibilityToolStripMenuItem";
            this.eligibilityToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.eligibilityToolStripMenuItem.Text = "&Eligibility";
            this.eligibilityToolStripMenuItem.Click += new System.EventHandler(this.EligibilityToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.statusToolStripMenuItem.Text = "S&tatus";
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appointmentListViewToolStripMenuItem,
            this.practiceAppointmentSetupToolStripMenuItem,
            this.practiceScheduleToolStripMenuItem,
            this.providerSetupToolStripMenuItem});
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.setupToolStripMenuItem.Text = "&Setup";
            // 
            // appointmentListViewToolStripMenuItem
            // 
            this.appointmentListViewToolStripMenuItem.Image = global::Rallato.ApptList.Properties.Resources.view_22;
            this.appointmentListViewToolStripMenuItem.Name = "appointmentListViewToolStripMenuItem";
            this.appointmentListViewToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.appointmentListViewToolStripMenuItem.Text = "&Appointment List View...";
            this.appointmentListViewToolStripMenuItem.Click += new System.EventHandler(this.AppointmentListViewToolStripMenuItem_Click);
            // 
            // practiceAppointmentSetupToolStripMenuItem
            // 
            this.practiceAppointmentSetupToolStripMenuItem.Name = "practiceAppointmentSetupToolStripMenuItem";
            this.practiceAppointmentSetupToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.practiceAppointmentSetupToolStripMenuItem.Text = "&Practice Appointment Setup...";
            this.practiceAppointmentSetupToolStripMenuItem.Click += new System.EventHandler(this.PracticeAppointmentSetupToolStripMenuItem_Click);
            // 
            // practiceScheduleToolStripMenuItem
            // 
            this.practiceScheduleToolStripMenuItem.Name = "practiceScheduleToolStripMenuItem";
            this.practiceScheduleToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.practiceScheduleToolStripMenuItem.Text = "Practice &Schedule...";
            this.practiceScheduleToolStripMenuItem.Click += new System.EventHandler(this.PracticeScheduleToolStripMenuItem_Click);
            // 
            // providerSetupToolStripMenuItem
            // 
            this.providerSetupToolStripMenuItem.Name = "providerSetupToolStripMenuItem";
            this.providerSetupToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.providerSetupToolStripMenuItem.Text = "Pro&vider Setup...";
            this.providerSetupToolStripMenuItem.Click += new System.EventHandler(this.ProviderSetupToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pelneroResourceCenterToolStripMenuItem,
            this.pelneroHelpToolStripMenuItem,
            this.toolStripSeparator10,
            this.chatWithSupportToolStripMenuItem,
            this.remoteAssistanceToolStripMenuItem,
            this.toolStripSeparator11,
            this.enhancementRequestToolStripMenuItem,
            this.toolStripSeparator6,
            this.aboutPelneroToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // pelneroResourceCenterToolStripMenuItem
            // 
            this.pelneroResourceCenterToolStripMenuItem.Name = "pelneroResourceCenterToolStripMenuItem";
            this.pelneroResourceCenterToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroResourceCenterToolStripMenuItem.Text = "Pelnero &Resource Center";
            this.pelneroResourceCenterToolStripMenuItem.Click += new System.EventHandler(this.pelneroResourceCenterToolStripMenuItem_Click);
            // 
            // pelneroHelpToolStripMenuItem
            // 
            this.pelneroHelpToolStripMenuItem.Name = "pelneroHelpToolStripMenuItem";
            this.pelneroHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.pelneroHelpToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pelneroHelpToolStripMenuItem.Text = "Pelnero &Help";
            this.pelneroHelpToolStripMenuItem.Click += new System.EventHandler(this.pelneroHelpToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(198, 6);
            // 
            // chatWithSupportToolStripMenuItem
            // 
            this.chatWithSupportToolStripMenuItem.Name = "chatWithSupportToolStripMenuItem";
            this.chatWithSupportToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.chatWithSupportToolStripMenuItem.Text = "Chat with &Support";
            this.chatWithSupportToolStripMenuItem.Click += new System.EventHandler(this.ChatWithSupportToolStripMenuItem_Click);
            // 
            // remoteAssistanceToolStripMenuItem
            // 
            this.remoteAssistanceToolStripMenuItem.Name = "remoteAssistanceToolStripMenuItem";
            this.remoteAssistanceToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.remoteAssistanceToolStripMenuItem.Text = "Re&mote Assistance";
            this.remoteAssistanceToolStripMenuItem.Click += new System.EventHandler(this.RemoteAssistanceToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(198, 6);
            // 
            // enhancementRequestToolStripMenuItem
            // 
            this.enhancementRequestToolStripMenuItem.Name = "enhancementRequestToolStripMenuItem";
            this.enhancementRequestToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.enhancementRequestToolStripMenuItem.Text = "&Enhancement Request";
            this.enhancementRequestToolStripMenuItem.Click += new System.EventHandler(this.EnhancementRequestToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(198, 6);
            // 
            // aboutPelneroToolStripMenuItem
            // 
            this.aboutPelneroToolStripMenuItem.Name = "aboutPelneroToolStripMenuItem";
            this.aboutPelneroToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.aboutPelneroToolStripMenuItem.Text = "&About Pelnero...";
            this.aboutPelneroToolStripMenuItem.Click += new System.EventHandler(this.AboutPelneroToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripChartButton,
            this.toolStripFamilyButton,
            this.toolStripLedgerButton,
            this.toolStripAppointmentButton,
            this.toolStripOfficeButton,
            this.toolStripBridaToButton,
            this.toolStripQKLetterButton,
            this.toolStripQKLabelButton,
            this.toolStripRecallButton,
            this.toolStripEmailButton,
            this.toolStripQuestionnaireButton,
            this.toolStripRxButton,
            this.toolStripJournalButton,
            this.toolStripDocCenterButton,
            this.toolStripTxPlannerButton,
            this.toolStripEdexButton,
            this.toolStripLabCaseButton,
            this.toolStripVALDETIAButton1,
            this.toolStripSeparator5,
            this.toolStripHealthHistoryButton,
            this.toolStripPatAlertButton,
            this.toolStripPatPicButton,
            this.toolStripMoreInfoButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1041, 29);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip1_MouseUp);
            // 
            // toolStripChartButton
            // 
            this.toolStripChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripChartButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripChartButton.Image")));
            this.toolStripChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripChartButton.Name = "toolStripChartButton";
            this.toolStripChartButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripChartButton.Text = "Patient Chart";
            this.toolStripChartButton.Click += new System.EventHandler(this.ToolStripChartButton_Click);
            // 
            // toolStripFamilyButton
            // 
            this.toolStripFamilyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFamilyButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFamilyButton.Image")));
            this.toolStripFamilyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFamilyButton.Name = "toolStripFamilyButton";
            this.toolStripFamilyButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripFamilyButton.Text = "Family File";
            this.toolStripFamilyButton.Click += new System.EventHandler(this.ToolStripFamilyButton_Click);
            // 
            // toolStripLedgerButton
            // 
            this.toolStripLedgerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLedgerButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLedgerButton.Image")));
            this.toolStripLedgerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLedgerButton.Name = "toolStripLedgerButton";
            this.toolStripLedgerButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripLedgerButton.Text = "Ledger";
            this.toolStripLedgerButton.Click += new System.EventHandler(this.ToolStripLedgerButton_Click);
            // 
            // toolStripAppointmentButton
            // 
            this.toolStripAppointmentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripAppointmentButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAppointmentButton.Image")));
            this.toolStripAppointmentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripAppointmentButton.Name = "toolStripAppointmentButton";
            this.toolStripAppointmentButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripAppointmentButton.Text = "Appointments";
            this.toolStripAppointmentButton.ToolTipText = "Appointments";
            this.toolStripAppointmentButton.Click += new System.EventHandler(this.ToolStripAppointmentButton_Click);
            // 
            // toolStripOfficeButton
            // 
            this.toolStripOfficeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOfficeButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripOfficeButton.Image")));
            this.toolStripOfficeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOfficeButton.Name = "toolStripOfficeButton";
            this.toolStripOfficeButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripOfficeButton.Text = "Office Manager";
            this.toolStripOfficeButton.ToolTipText = "Office Manager";
            this.toolStripOfficeButton.Click += new System.EventHandler(this.ToolStripOfficeButton_Click);
            // 
            // toolStripBridaToButton
            // 
            this.toolStripBridaToButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBridaToButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBridaToButton.Image")));
            this.toolStripBridaToButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBridaToButton.Name = "toolStripBridaToButton";
            this.toolStripBridaToButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripBridaToButton.Text = "BridaTo";
            this.toolStripBridaToButton.Click += new System.EventHandler(this.ToolStripBridaToButton_Click);
            // 
            // toolStripQKLetterButton
            // 
            this.toolStripQKLetterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripQKLetterButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripQKLetterButton.Image")));
            this.toolStripQKLetterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripQKLetterButton.Name = "toolStripQKLetterButton";
            this.toolStripQKLetterButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripQKLetterButton.Text = "Quick Letters";
            this.toolStripQKLetterButton.Click += new System.EventHandler(this.ToolStripQKLetterButton_Click);
            // 
            // toolStripQKLabelButton
            // 
            this.toolStripQKLabelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripQKLabelButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripQKLabelButton.Image")));
            this.toolStripQKLabelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripQKLabelButton.Name = "toolStripQKLabelButton";
            this.toolStripQKLabelButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripQKLabelButton.Text = "Quick Labels";
            this.toolStripQKLabelButton.Click += new System.EventHandler(this.ToolStripQKLabelButton_Click);
            // 
            // toolStripRecallButton
            // 
            this.toolStripRecallButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRecallButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRecallButton.Image")));
            this.toolStripRecallButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRecallButton.Name = "toolStripRecallButton";
            this.toolStripRecallButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripRecallButton.Text = "Continuing Care";
            this.toolStripRecallButton.Click += new System.EventHandler(this.ToolStripRecallButton_Click);
            // 
            // toolStripEmailButton
            // 
            this.toolStripEmailButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEmailButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripEmailButton.Image")));
            this.toolStripEmailButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEmailButton.Name = "toolStripEmailButton";
            this.toolStripEmailButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripEmailButton.Text = "Send Message";
            this.toolStripEmailButton.Click += new System.EventHandler(this.ToolStripEmailButton_Click);
            // 
            // toolStripQuestionnaireButton
            // 
            this.toolStripQuestionnaireButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripQuestionnaireButton.Image = global::Rallato.ApptList.Properties.Resources.patient_questionaire_22;
            this.toolStripQuestionnaireButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripQuestionnaireButton.Name = "toolStripQuestionnaireButton";
            this.toolStripQuestionnaireButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripQuestionnaireButton.Text = "Questionnaires";
            this.toolStripQuestionnaireButton.Click += new System.EventHandler(this.ToolStripQuestionnaireButton_Click);
            // 
            // toolStripRxButton
            // 
            this.toolStripRxButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRxButton.Image = global::Rallato.ApptList.Properties.Resources.RX_no_perscriptions_22;
            this.toolStripRxButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRxButton.Name = "toolStripRxButton";
            this.toolStripRxButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripRxButton.Text = "Prescriptions";
            this.toolStripRxButton.Click += new System.EventHandler(this.ToolStripRxButton_Click);
            // 
            // toolStripJournalButton
            // 
            this.toolStripJournalButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripJournalButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripJournalButton.Image")));
            this.toolStripJournalButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripJournalButton.Name = "toolStripJournalButton";
            this.toolStripJournalButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripJournalButton.Text = "Office Journal";
            this.toolStripJournalButton.Click += new System.EventHandler(this.ToolStripJournalButton_Click);
            // 
            // toolStripDocCenterButton
            // 
            this.toolStripDocCenterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDocCenterButton.Image = global::Rallato.ApptList.Properties.Resources.doc_center_22;
            this.toolStripDocCenterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDocCenterButton.Name = "toolStripDocCenterButton";
            this.toolStripDocCenterButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripDocCenterButton.Text = "Document Center";
            this.toolStripDocCenterButton.Click += new System.EventHandler(this.ToolStripDocCenterButton_Click);
            // 
            // toolStripTxPlannerButton
            // 
            this.toolStripTxPlannerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTxPlannerButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripTxPlannerButton.Image")));
            this.toolStripTxPlannerButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripTxPlannerButton.Name = "toolStripTxPlannerButton";
            this.toolStripTxPlannerButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripTxPlannerButton.Text = "Treatment Planner";
            this.toolStripTxPlannerButton.Click += new System.EventHandler(this.ToolStripTxPlannerButton_Click);
            // 
            // toolStripEdexButton
            // 
            this.toolStripEdexButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEdexButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripEdexButton.Image")));
            this.toolStripEdexButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEdexButton.Name = "toolStripEdexButton";
            this.toolStripEdexButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripEdexButton.Text = "eDex";
            this.toolStripEdexButton.ToolTipText = "eDex";
            this.toolStripEdexButton.Click += new System.EventHandler(this.ToolStripEdexButton_Click);
            // 
            // toolStripLabCaseButton
            // 
            this.toolStripLabCaseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabCaseButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabCaseButton.Image")));
            this.toolStripLabCaseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLabCaseButton.Name = "toolStripLabCaseButton";
            this.toolStripLabCaseButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripLabCaseButton.Text = "Lab Case Manager";
            this.toolStripLabCaseButton.Click += new System.EventHandler(this.ToolStripLabCaseButton_Click);
            // 
            // toolStripVALDETIAButton1
            // 
            this.toolStripVALDETIAButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripVALDETIAButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.valdeTia1ToolStripMenuItem,
            this.valdeTia2ToolStripMenuItem});
            this.toolStripVALDETIAButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripVALDETIAButton1.Image")));
            this.toolStripVALDETIAButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripVALDETIAButton1.Name = "toolStripVALDETIAButton1";
            this.toolStripVALDETIAButton1.Size = new System.Drawing.Size(35, 26);
            this.toolStripVALDETIAButton1.Text = "VALDETIA";
            // 
            // valdeTia1ToolStripMenuItem
            // 
            this.valdeTia1ToolStripMenuItem.Name = "valdeTia1ToolStripMenuItem";
            this.valdeTia1ToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.valdeTia1ToolStripMenuItem.Text = "&New VALDETIA Lab Case Prescription";
            this.valdeTia1ToolStripMenuItem.Click += new System.EventHandler(this.VALDETIA1ToolStripMenuItem_Click);
            // 
            // valdeTia2ToolStripMenuItem
            // 
            this.valdeTia2ToolStripMenuItem.Name = "valdeTia2ToolStripMenuItem";
            this.valdeTia2ToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.valdeTia2ToolStripMenuItem.Text = "&View VALDETIA Lab Case List";
            this.valdeTia2ToolStripMenuItem.Click += new System.EventHandler(this.VALDETIA2ToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripHealthHistoryButton
            // 
            this.toolStripHealthHistoryButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripHealthHistoryButton.Image = global::Rallato.ApptList.Properties.Resources.med_alerts_W_22;
            this.toolStripHealthHistoryButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripHealthHistoryButton.Name = "toolStripHealthHistoryButton";
            this.toolStripHealthHistoryButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripHealthHistoryButton.Text = "Health History";
            this.toolStripHealthHistoryButton.Click += new System.EventHandler(this.ToolStripHealthHistoryButton_Click);
            // 
            // toolStripPatAlertButton
            // 
            this.toolStripPatAlertButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPatAlertButton.Image = global::Rallato.ApptList.Properties.Resources.patient_alert_W_22;
            this.toolStripPatAlertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPatAlertButton.Name = "toolStripPatAlertButton";
            this.toolStripPatAlertButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripPatAlertButton.Text = "Patient Alerts";
            this.toolStripPatAlertButton.Click += new System.EventHandler(this.ToolStripPatAlertButton_Click);
            // 
            // toolStripPatPicButton
            // 
            this.toolStripPatPicButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPatPicButton.Image = global::Rallato.ApptList.Properties.Resources.patient_pic_22;
            this.toolStripPatPicButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPatPicButton.Name = "toolStripPatPicButton";
            this.toolStripPatPicButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripPatPicButton.Text = "Patient Picture";
            this.toolStripPatPicButton.Click += new System.EventHandler(this.ToolStripPatPicButton_Click);
            // 
            // toolStripMoreInfoButton
            // 
            this.toolStripMoreInfoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMoreInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMoreInfoButton.Image")));
            this.toolStripMoreInfoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMoreInfoButton.Name = "toolStripMoreInfoButton";
            this.toolStripMoreInfoButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripMoreInfoButton.Text = "More Information";
            this.toolStripMoreInfoButton.Click += new System.EventHandler(this.ToolStripMoreInfoButton_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEligibilityButton,
            this.toolStripPinBoardButton,
            this.toolStripBreakApptButton,
            this.toolStripDelApptButton,
            this.toolStripNewApptButton,
            this.toolStripOtherApptButton,
            this.toolStripAlertNoteButton,
            this.toolStripTreatmentManButton,
            this.toolStripSeparator2,
            this.toolStripCopyToClipboardButton,
            this.toolStripSeparator3,
            this.toolStripApptListViewButton,
            this.toolStripButtonRefresh,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this._themesComboBox});
            this.toolStrip2.Location = new System.Drawing.Point(0, 53);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1041, 29);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            this.toolStrip2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStrip2_MouseUp);
            // 
            // toolStripEligibilityButton
            // 
            this.toolStripEligibilityButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEligibilityButton.Image = global::Rallato.ApptList.Properties.Resources.insurance_eligibility22;
            this.toolStripEligibilityButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEligibilityButton.Name = "toolStripEligibilityButton";
            this.toolStripEligibilityButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripEligibilityButton.Text = "Eligibility";
            this.toolStripEligibilityButton.Click += new System.EventHandler(this.ToolStripEligibilityButton_Click);
            // 
            // toolStripPinBoardButton
            // 
            this.toolStripPinBoardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPinBoardButton.Image = global::Rallato.ApptList.Properties.Resources.RALLATO_move_selected_appts;
            this.toolStripPinBoardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPinBoardButton.Name = "toolStripPinBoardButton";
            this.toolStripPinBoardButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripPinBoardButton.Text = "Pin Appointment";
            this.toolStripPinBoardButton.Click += new System.EventHandler(this.ToolStripPinBoardButton_Click);
            // 
            // toolStripBreakApptButton
            // 
            this.toolStripBreakApptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBreakApptButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBreakApptButton.Image")));
            this.toolStripBreakApptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBreakApptButton.Name = "toolStripBreakApptButton";
            this.toolStripBreakApptButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripBreakApptButton.Text = "Break Appointment";
            this.toolStripBreakApptButton.Click += new System.EventHandler(this.ToolStripBreakApptButton_Click);
            // 
            // toolStripDelApptButton
            // 
            this.toolStripDelApptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDelApptButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDelApptButton.Image")));
            this.toolStripDelApptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDelApptButton.Name = "toolStripDelApptButton";
            this.toolStripDelApptButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripDelApptButton.Text = "Delete Appointment";
            this.toolStripDelApptButton.Click += new System.EventHandler(this.ToolStripDelApptButton_Click);
            // 
            // toolStripNewApptButton
            // 
            this.toolStripNewApptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNewApptButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNewApptButton.Image")));
            this.toolStripNewApptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewApptButton.Name = "toolStripNewApptButton";
            this.toolStripNewApptButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripNewApptButton.Text = "New Appointment";
            this.toolStripNewApptButton.Click += new System.EventHandler(this.ToolStripNewApptButton_Click);
            // 
            // toolStripOtherApptButton
            // 
            this.toolStripOtherApptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOtherApptButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripOtherApptButton.Image")));
            this.toolStripOtherApptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOtherApptButton.Name = "toolStripOtherApptButton";
            this.toolStripOtherApptButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripOtherApptButton.Text = "Other Appointments";
            this.toolStripOtherApptButton.Click += new System.EventHandler(this.ToolStripOtherApptButton_Click);
            // 
            // toolStripAlertNoteButton
            // 
            this.toolStripAlertNoteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripAlertNoteButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlertNoteButton.Image")));
            this.toolStripAlertNoteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripAlertNoteButton.Name = "toolStripAlertNoteButton";
            this.toolStripAlertNoteButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripAlertNoteButton.Text = "Alert/Notes";
            this.toolStripAlertNoteButton.Click += new System.EventHandler(this.ToolStripAlertNoteButton_Click);
            // 
            // toolStripTreatmentManButton
            // 
            this.toolStripTreatmentManButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTreatmentManButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripTreatmentManButton.Image")));
            this.toolStripTreatmentManButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripTreatmentManButton.Name = "toolStripTreatmentManButton";
            this.toolStripTreatmentManButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripTreatmentManButton.Text = "Treatment Manager";
            this.toolStripTreatmentManButton.Click += new System.EventHandler(this.ToolStripTreatmentManButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripCopyToClipboardButton
            // 
            this.toolStripCopyToClipboardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCopyToClipboardButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCopyToClipboardButton.Image")));
            this.toolStripCopyToClipboardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCopyToClipboardButton.Name = "toolStripCopyToClipboardButton";
            this.toolStripCopyToClipboardButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripCopyToClipboardButton.Text = "Copy List to Clipboard";
            this.toolStripCopyToClipboardButton.Click += new System.EventHandler(this.ToolStripCopyToClipboardButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripApptListViewButton
            // 
            this.toolStripApptListViewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripApptListViewButton.Image = global::Rallato.ApptList.Properties.Resources.view_22;
            this.toolStripApptListViewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripApptListViewButton.Name = "toolStripApptListViewButton";
            this.toolStripApptListViewButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripApptListViewButton.Text = "Appointment List View";
            this.toolStripApptListViewButton.Click += new System.EventHandler(this.AppointmentListViewToolStripMenuItem_Click);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefresh.Image")));
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(26, 26);
            this.toolStripButtonRefresh.Text = "Refresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.ToolStripButtonRefresh_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(62, 26);
            this.toolStripLabel1.Text = "Select List:";
            // 
            // _themesComboBox
            // 
            this._themesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._themesComboBox.Name = "_themesComboBox";
            this._themesComboBox.Size = new System.Drawing.Size(171, 29);
            this._themesComboBox.SelectedIndexChanged += new System.EventHandler(this.ThemesComboBox_SelectedIndexChanged);
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._prevWeekButton,
            this.toolStripPreviousDayButton,
            this.toolStripLabel2,
            this.toolStripNextDayButton,
            this._nextWeekButton,
            this.toolStripSeparator12,
            this.ToolStripLabelDateRange,
            this.toolStripSeparator16});
            this.toolStrip3.Location = new System.Drawing.Point(0, 82);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(1041, 29);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // _prevWeekButton
            // 
            this._prevWeekButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._prevWeekButton.Image = ((System.Drawing.Image)(resources.GetObject("_prevWeekButton.Image")));
            this._prevWeekButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._prevWeekButton.Name = "_prevWeekButton";
            this._prevWeekButton.Size = new System.Drawing.Size(26, 26);
            this._prevWeekButton.Text = "toolStripButton1";
            this._prevWeekButton.ToolTipText = "Previous Week";
            this._prevWeekButton.Click += new System.EventHandler(this.ToolStripButtonPrevWeek_Click);
            // 
            // toolStripPreviousDayButton
            // 
            this.toolStripPreviousDayButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPreviousDayButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripPreviousDayButton.Image")));
            this.toolStripPreviousDayButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPreviousDayButton.Name = "toolStripPreviousDayButton";
            this.toolStripPreviousDayButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripPreviousDayButton.Text = "Previous Day";
            this.toolStripPreviousDayButton.Click += new System.EventHandler(this.ToolStripPreviousDayButton_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(150, 26);
            // 
            // toolStripNextDayButton
            // 
            this.toolStripNextDayButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNextDayButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNextDayButton.Image")));
            this.toolStripNextDayButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNextDayButton.Name = "toolStripNextDayButton";
            this.toolStripNextDayButton.Size = new System.Drawing.Size(26, 26);
            this.toolStripNextDayButton.Text = "Next Day";
            this.toolStripNextDayButton.Click += new System.EventHandler(this.ToolStripNextDayButton_Click);
            // 
            // _nextWeekButton
            // 
            this._nextWeekButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._nextWeekButton.Image = ((System.Drawing.Image)(resources.GetObject("_nextWeekButton.Image")));
            this._nextWeekButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._nextWeekButton.Name = "_nextWeekButton";
            this._nextWeekButton.Size = new System.Drawing.Size(26, 26);
            this._nextWeekButton.Text = "toolStripButton2";
            this._nextWeekButton.ToolTipText = "Next Week";
            this._nextWeekButton.Click += new System.EventHandler(this.ToolStripButtonNextWeek_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 29);
            // 
            // ToolStripLabelDateRange
            // 
            this.ToolStripLabelDateRange.Name = "ToolStripLabelDateRange";
            this.ToolStripLabelDateRange.Size = new System.Drawing.Size(67, 26);
            this.ToolStripLabelDateRange.Text = "Date Range";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 29);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabelProduction});
            this.statusStrip1.Location = new System.Drawing.Point(0, 555);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(1041, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ToolStripStatusLabelProduction
            // 
            this.ToolStripStatusLabelProduction.Name = "ToolStripStatusLabelProduction";
            this.ToolStripStatusLabelProduction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ToolStripStatusLabelProduction.Size = new System.Drawing.Size(327, SEARCH_BAR_BUFFER);
            this.ToolStripStatusLabelProduction.Text = "Production for Selected Appointments:        Total Production:";
            this.ToolStripStatusLabelProduction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imageListWelvavelGlyphs
            // 
            this.imageListWelvavelGlyphs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListWelvavelGlyphs.ImageStream")));
            this.imageListWelvavelGlyphs.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListWelvavelGlyphs.Images.SetKeyName(0, "transparentIcon.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(1, "med-alert.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(2, "labcase.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(3, "eligibility.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(4, "no-eligibility.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(5, "unknown.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(6, "CC-Attached.png");
            this.imageListWelvavelGlyphs.Images.SetKeyName(7, "new-patient.png");
            // 
            // progressBarMain
            // 
            this.progressBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBarMain.Location = new System.Drawing.Point(0, 558);
            this.progressBarMain.MarqueeAnimationSpeed = 25;
            this.progressBarMain.Name = "progressBarMain";
            this.progressBarMain.Size = new System.Drawing.Size(452, 18);
            this.progressBarMain.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarMain.TabIndex = 7;
            // 
            // _contextMenuStripMain
            // 
            this._contextMenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.postSetCompleteToolStripMenuItem,
            this.statusToolStripMenuItemContext,
            this.moveToPinboardToolStripMenuItem1,
            this.breakAppointmentToolStripMenuItem1,
            this.deleteAppointmentToolStripMenuItem1,
            this.toolStripSeparator13,
            this.otherToolStripMenuItem,
            this.healthHistoryNotesToolStripMenuItem1,
            this.infoForInsuranceToolStripMenuItem,
            this.moreInformationToolStripMenuItem,
            this.toolStripSeparator14,
            this.printRouteSlipToolStripMenuItem1,
            this.patientVisitFormToolStripMenuItem1,
            this.printDailyHuddleReportToolStripMenuItem1,
            this.toolStripSeparator15,
            this.switchToToolStripMenuItem1});
            this._contextMenuStripMain.Name = "_contextMenuStripMain";
            this._contextMenuStripMain.Size = new System.Drawing.Size(218, 308);
            // 
            // postSetCompleteToolStripMenuItem
            // 
            this.postSetCompleteToolStripMenuItem.Name = "postSetCompleteToolStripMenuItem";
            this.postSetCompleteToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.postSetCompleteToolStripMenuItem.Text = "Post/Set &Complete...";
            this.postSetCompleteToolStripMenuItem.Click += new System.EventHandler(this.PostSetCompleteToolStripMenuItem_Click);
            // 
            // statusToolStripMenuItemContext
            // 
            this.statusToolStripMenuItemContext.Name = "statusToolStripMenuItemContext";
            this.statusToolStripMenuItemContext.Size = new System.Drawing.Size(217, 22);
            this.statusToolStripMenuItemContext.Text = "&Status";
            // 
            // moveToPinboardToolStripMenuItem1
            // 
            this.moveToPinboardToolStripMenuItem1.Name = "moveToPinboardToolStripMenuItem1";
            this.moveToPinboardToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.moveToPinboardToolStripMenuItem1.Text = "Move to &Pinboard...";
            this.moveToPinboardToolStripMenuItem1.Click += new System.EventHandler(this.PinboardSelectedAppointmentsToolStripMenuItem_Click);
            // 
            // breakAppointmentToolStripMenuItem1
            // 
            this.breakAppointmentToolStripMenuItem1.Name = "breakAppointmentToolStripMenuItem1";
            this.breakAppointmentToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.breakAppointmentToolStripMenuItem1.Text = "&Break Appointment...";
            this.breakAppointmentToolStripMenuItem1.Click += new System.EventHandler(this.BreakAppointmentToolStripMenuItem_Click);
            // 
            // deleteAppointmentToolStripMenuItem1
            // 
            this.deleteAppointmentToolStripMenuItem1.Name = "deleteAppointmentToolStripMenuItem1";
            this.deleteAppointmentToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.deleteAppointmentToolStripMenuItem1.Text = "&Delete Appointment...";
            this.deleteAppointmentToolStripMenuItem1.Click += new System.EventHandler(this.DeleteAppointmentToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(214, 6);
            // 
            // otherToolStripMenuItem
            // 
            this.otherToolStripMenuItem.Name = "otherToolStripMenuItem";
            this.otherToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.otherToolStripMenuItem.Text = "&Other Appointments...";
            this.otherToolStripMenuItem.Click += new System.EventHandler(this.ToolStripOtherApptButton_Click);
            // 
            // healthHistoryNotesToolStripMenuItem1
            // 
            this.healthHistoryNotesToolStripMenuItem1.Name = "healthHistoryNotesToolStripMenuItem1";
            this.healthHistoryNotesToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.healthHistoryNotesToolStripMenuItem1.Text = "Health History/&Notes...";
            this.healthHistoryNotesToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripAlertNoteButton_Click);
            // 
            // infoForInsuranceToolStripMenuItem
            // 
            this.infoForInsuranceToolStripMenuItem.Name = "infoForInsuranceToolStripMenuItem";
            this.infoForInsuranceToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.infoForInsuranceToolStripMenuItem.Text = "&Info for Insurance...";
            this.infoForInsuranceToolStripMenuItem.Click += new System.EventHandler(this.infoForInsuranceToolStripMenuItem_Click);
            // 
            // moreInformationToolStripMenuItem
            // 
            this.moreInformationToolStripMenuItem.Name = "moreInformationToolStripMenuItem";
            this.moreInformationToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.moreInformationToolStripMenuItem.Text = "Mo&re Information...";
            this.moreInformationToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMoreInfoButton_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(214, 6);
            // 
            // printRouteSlipToolStripMenuItem1
            // 
            this.printRouteSlipToolStripMenuItem1.Name = "printRouteSlipToolStripMenuItem1";
            this.printRouteSlipToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.printRouteSlipToolStripMenuItem1.Text = "Print Ro&ute Slip...";
            this.printRouteSlipToolStripMenuItem1.Click += new System.EventHandler(this.PrintRouteSlip_Click);
            // 
            // patientVisitFormToolStripMenuItem1
            // 
            this.patientVisitFormToolStripMenuItem1.Name = "patientVisitFormToolStripMenuItem1";
            this.patientVisitFormToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.patientVisitFormToolStripMenuItem1.Text = "Patient Visit &Form...";
            this.patientVisitFormToolStripMenuItem1.Click += new System.EventHandler(this.PatientVisitFormToolStripMenuItem_Click);
            // 
            // printDailyHuddleReportToolStripMenuItem1
            // 
            this.printDailyHuddleReportToolStripMenuItem1.Name = "printDailyHuddleReportToolStripMenuItem1";
            this.printDailyHuddleReportToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.printDailyHuddleReportToolStripMenuItem1.Text = "Print Daily &Huddle Report...";
            this.printDailyHuddleReportToolStripMenuItem1.Click += new System.EventHandler(this.PrintDailyHuddleReportToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(214, 6);
            // 
            // switchToToolStripMenuItem1
            // 
            this.switchToToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.patientChartToolStripMenuItem1,
            this.familyFileToolStripMenuItem1,
            this.ledgerToolStripMenuItem1,
            this.officeManagerToolStripMenuItem1,
            this.appointmentsToolStripMenuItem1,
            this.eDexToolStripMenuItem1,
            this.braroTixtripMenuItem1,
            this.quickLettersToolStripMenuItem1,
            this.quickLabelsToolStripMenuItem1,
            this.continuingCareToolStripMenuItem1,
            this.sendMessageToolStripMenuItem1,
            this.questionnairesToolStripMenuItem1,
            this.prescriptionsToolStripMenuItem1,
            this.officeJournalToolStripMenuItem1,
            this.documentCenterToolStripMenuItem1,
            this.treatmentPlannerToolStripMenuItem1,
            this.pelneroMarketplaceToolStripMenuItem1,
            this.labCaseManagerToolStripMenuItem1,
            this.valdeTiaToolStripMenuItem1});
            this.switchToToolStripMenuItem1.Name = "switchToToolStripMenuItem1";
            this.switchToToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.switchToToolStripMenuItem1.Text = "S&witch To";
            // 
            // patientChartToolStripMenuItem1
            // 
            this.patientChartToolStripMenuItem1.Name = "patientChartToolStripMenuItem1";
            this.patientChartToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.patientChartToolStripMenuItem1.Text = "Patient &Chart";
            this.patientChartToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripChartButton_Click);
            // 
            // familyFileToolStripMenuItem1
            // 
            this.familyFileToolStripMenuItem1.Name = "familyFileToolStripMenuItem1";
            this.familyFileToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.familyFileToolStripMenuItem1.Text = "&Family File";
            this.familyFileToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripFamilyButton_Click);
            // 
            // ledgerToolStripMenuItem1
            // 
            this.ledgerToolStripMenuItem1.Name = "ledgerToolStripMenuItem1";
            this.ledgerToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.ledgerToolStripMenuItem1.Text = "&Ledger";
            this.ledgerToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripLedgerButton_Click);
            // 
            // officeManagerToolStripMenuItem1
            // 
            this.officeManagerToolStripMenuItem1.Name = "officeManagerToolStripMenuItem1";
            this.officeManagerToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.officeManagerToolStripMenuItem1.Text = "&Office Manager";
            this.officeManagerToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripOfficeButton_Click);
            // 
            // appointmentsToolStripMenuItem1
            // 
            this.appointmentsToolStripMenuItem1.Name = "appointmentsToolStripMenuItem1";
            this.appointmentsToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.appointmentsToolStripMenuItem1.Text = "&Appointments";
            this.appointmentsToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripAppointmentButton_Click);
            // 
            // eDexToolStripMenuItem1
            // 
            this.eDexToolStripMenuItem1.Name = "eDexToolStripMenuItem1";
            this.eDexToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.eDexToolStripMenuItem1.Text = "&eDex";
            this.eDexToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripEdexButton_Click);
            // 
            // braroTixtripMenuItem1
            // 
            this.braroTixtripMenuItem1.Name = "braroTixtripMenuItem1";
            this.braroTixtripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.braroTixtripMenuItem1.Text = "DX&Web";
            this.braroTixtripMenuItem1.Click += new System.EventHandler(this.ToolStripBridaToButton_Click);
            // 
            // quickLettersToolStripMenuItem1
            // 
            this.quickLettersToolStripMenuItem1.Name = "quickLettersToolStripMenuItem1";
            this.quickLettersToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.quickLettersToolStripMenuItem1.Text = "Quic&k Letters";
            this.quickLettersToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripQKLetterButton_Click);
            // 
            // quickLabelsToolStripMenuItem1
            // 
            this.quickLabelsToolStripMenuItem1.Name = "quickLabelsToolStripMenuItem1";
            this.quickLabelsToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.quickLabelsToolStripMenuItem1.Text = "Q&uick Labels";
            this.quickLabelsToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripQKLabelButton_Click);
            // 
            // continuingCareToolStripMenuItem1
            // 
            this.continuingCareToolStripMenuItem1.Name = "continuingCareToolStripMenuItem1";
            this.continuingCareToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.continuingCareToolStripMenuItem1.Text = "Conti&nuing Care";
            this.continuingCareToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripRecallButton_Click);
            // 
            // sendMessageToolStripMenuItem1
            // 
            this.sendMessageToolStripMenuItem1.Name = "sendMessageToolStripMenuItem1";
            this.sendMessageToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.sendMessageToolStripMenuItem1.Text = "Send Messa&ge";
            this.sendMessageToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripEmailButton_Click);
            // 
            // questionnairesToolStripMenuItem1
            // 
            this.questionnairesToolStripMenuItem1.Name = "questionnairesToolStripMenuItem1";
            this.questionnairesToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.questionnairesToolStripMenuItem1.Text = "&Questionnaires";
            this.questionnairesToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripQuestionnaireButton_Click);
            // 
            // prescriptionsToolStripMenuItem1
            // 
            this.prescriptionsToolStripMenuItem1.Name = "prescriptionsToolStripMenuItem1";
            this.prescriptionsToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.prescriptionsToolStripMenuItem1.Text = "&Prescriptions";
            this.prescriptionsToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripRxButton_Click);
            // 
            // officeJournalToolStripMenuItem1
            // 
            this.officeJournalToolStripMenuItem1.Name = "officeJournalToolStripMenuItem1";
            this.officeJournalToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.officeJournalToolStripMenuItem1.Text = "Office &Journal";
            this.officeJournalToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripJournalButton_Click);
            // 
            // documentCenterToolStripMenuItem1
            // 
            this.documentCenterToolStripMenuItem1.Name = "documentCenterToolStripMenuItem1";
            this.documentCenterToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.documentCenterToolStripMenuItem1.Text = "Docu&ment Center";
            this.documentCenterToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripDocCenterButton_Click);
            // 
            // treatmentPlannerToolStripMenuItem1
            // 
            this.treatmentPlannerToolStripMenuItem1.Name = "treatmentPlannerToolStripMenuItem1";
            this.treatmentPlannerToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.treatmentPlannerToolStripMenuItem1.Text = "Tre&atment Planner";
            this.treatmentPlannerToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripTxPlannerButton_Click);
            // 
            // pelneroMarketplaceToolStripMenuItem1
            // 
            this.pelneroMarketplaceToolStripMenuItem1.Name = "pelneroMarketplaceToolStripMenuItem1";
            this.pelneroMarketplaceToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.pelneroMarketplaceToolStripMenuItem1.Text = "Pelnero Ma&rketplace";
            this.pelneroMarketplaceToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripMarketplaceButton_Click);
            // 
            // labCaseManagerToolStripMenuItem1
            // 
            this.labCaseManagerToolStripMenuItem1.Name = "labCaseManagerToolStripMenuItem1";
            this.labCaseManagerToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.labCaseManagerToolStripMenuItem1.Text = "La&b Case Manager";
            this.labCaseManagerToolStripMenuItem1.Click += new System.EventHandler(this.ToolStripLabCaseButton_Click);
            // 
            // valdeTiaToolStripMenuItem1
            // 
            this.valdeTiaToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.valdeTiaToolStripMenuItem1.Name = "valdeTiaToolStripMenuItem1";
            this.valdeTiaToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.valdeTiaToolStripMenuItem1.Text = "VALDETIA";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(240, 22);
            this.toolStripMenuItem1.Text = "&New VALDETIA Lab Case Prescription";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.VALDETIA1ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(240, 22);
            this.toolStripMenuItem2.Text = "&View VALDETIA Lab Case List";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.VALDETIA2ToolStripMenuItem_Click);
            // 
            // _MaxRecordsWarningLabel
            // 
            this._MaxRecordsWarningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._MaxRecordsWarningLabel.AutoSize = true;
            this._MaxRecordsWarningLabel.ForeColor = System.Drawing.Color.Red;
            this._MaxRecordsWarningLabel.Location = new System.Drawing.Point(4, 561);
            this._MaxRecordsWarningLabel.Name = "_MaxRecordsWarningLabel";
            this._MaxRecordsWarningLabel.Size = new System.Drawing.Size(259, 13);
            this._MaxRecordsWarningLabel.TabIndex = 9;
            this._MaxRecordsWarningLabel.Text = "Maximum number of appointments have been loaded.";
            this._MaxToolTip.SetToolTip(this._MaxRecordsWarningLabel, "7000 Records have been loaded that meet the search filters in the view.  There ma" +
        "y be additional records that meet the search filters but that are not displayed" +
        ".");
            this._MaxRecordsWarningLabel.Visible = false;
            // 
            // _toDatePicker
            // 
            this._toDatePicker.Checked = true;
            this._toDatePicker.CustomFormat = "";
            this._toDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._toDatePicker.Location = new System.Drawing.Point(68, 87);
            this._toDatePicker.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this._toDatePicker.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this._toDatePicker.Name = "_toDatePicker";
            this._toDatePicker.ShowCheckBox = false;
            this._toDatePicker.Size = new System.Drawing.Size(127, 21);
            this._toDatePicker.TabIndex = 8;
            this._toDatePicker.Value = new System.DateTime(2016, 10, 4, 10, 45, 1, 878);
            this._toDatePicker.ValueChanged += new System.EventHandler(this.ToDateControl_ValueChanged);
            // 
            // _welvavelControl
            // 
            this._welvavelControl.AllColumns.Add(this.olvColName);
            this._welvavelControl.AllColumns.Add(this.olvColTime);
            this._welvavelControl.AllColumns.Add(this.olvColSDate);
            this._welvavelControl.AllColumns.Add(this.olvColLDate);
            this._welvavelControl.AllColumns.Add(this.olvColStatus);
            this._welvavelControl.AllColumns.Add(this.olvColType);
            this._welvavelControl.AllColumns.Add(this.olvColElig);
            this._welvavelControl.AllColumns.Add(this.olvColHasHealthHistory);
            this._welvavelControl.AllColumns.Add(this.olvColPrefName);
            this._welvavelControl.AllColumns.Add(this.olvColChartNum);
            this._welvavelControl.AllColumns.Add(this.olvColProv);
            this._welvavelControl.AllColumns.Add(this.olvColOp);
            this._welvavelControl.AllColumns.Add(this.olvColReason);
            this._welvavelControl.AllColumns.Add(this.olvColLength);
            this._welvavelControl.AllColumns.Add(this.olvColPhone);
            this._welvavelControl.AllColumns.Add(this.olvColAmt);
            this._welvavelControl.AllColumns.Add(this.olvColAddlProv);
            this._welvavelControl.AllColumns.Add(this.olvColBDate);
            this._welvavelControl.AllColumns.Add(this.olvColHasCC);
            this._welvavelControl.AllColumns.Add(this.olvColEmail);
            this._welvavelControl.AllColumns.Add(this.olvColMPhone);
            this._welvavelControl.AllColumns.Add(this.olvColWorkPhone);
            this._welvavelControl.AllColumns.Add(this.olvColOthPhone);
            this._welvavelControl.AllColumns.Add(this.olvColRefBy);
            this._welvavelControl.AllColumns.Add(this.olvColInsurance);
            this._welvavelControl.AllColumns.Add(this.olvColGuarantor);
            this._welvavelControl.AllColumns.Add(this.olvColSSN);
            this._welvavelControl.AllColumns.Add(this.olvColStaff);
            this._welvavelControl.AllColumns.Add(this.olvColBillType);
            this._welvavelControl.AllColumns.Add(this.olvColLabCase);
            this._welvavelControl.AllColumns.Add(this.olvColAge);
            this._welvavelControl.AllColumns.Add(this.olvColIsNewPat);
            this._welvavelControl.AllowColumnReorder = true;
            this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CheckBoxes = false;
            this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColName,
            this.olvColTime,
            this.olvColSDate,
            this.olvColLDate,
            this.olvColStatus,
            this.olvColType,
            this.olvColElig,
            this.olvColHasHealthHistory,
            this.olvColPrefName,
            this.olvColChartNum,
            this.olvColProv,
            this.olvColOp,
            this.olvColReason,
            this.olvColLength,
            this.olvColPhone,
            this.olvColAmt,
            this.olvColAddlProv,
            this.olvColBDate,
            this.olvColHasCC,
            this.olvColEmail,
            this.olvColMPhone,
            this.olvColWorkPhone,
            this.olvColOthPhone,
            this.olvColRefBy,
            this.olvColInsurance,
            this.olvColGuarantor,
            this.olvColSSN,
            this.olvColStaff,
            this.olvColBillType,
            this.olvColLabCase,
            this.olvColAge,
            this.olvColIsNewPat});
            this._welvavelControl.ContextMenuStrip = this._contextMenuStripMain;
            this._welvavelControl.FocusedItem = null;
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.Location = new System.Drawing.Point(0, 111);
            this._welvavelControl.MultiRowSelect = true;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.ShowGroups = true;
            this._welvavelControl.ShowPreviewPanel = true;
            this._welvavelControl.Size = new System.Drawing.Size(1041, 441);
            this._welvavelControl.SortGroupItemsByPrimaryColumn = true;
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 4;
            this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._welvavelControl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this._welvavelControl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this._welvavelControl.UseAlternatingBackColors = true;
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            this._welvavelControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.WelvavelControl_CellEditStarting);
            this._welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
            this._welvavelControl.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.WelvavelControl_ItemDrag);
            this._welvavelControl.BeforeCreatingGroups += new System.EventHandler<Rallato.Controls.Welvavel.CreateGroupsEventArgs>(this.WelvavelControl_BeforeCreatingGroups);
            // 
            // olvColName
            // 
            this.olvColName.AspectName = "DisplayName";
            this.olvColName.DisplayIndex = 7;
            this.olvColName.MinimumWidth = 3;
            this.olvColName.Text = "Name";
            this.olvColName.ToolTipText = "Name";
            this.olvColName.Width = 135;
            // 
            // olvColTime
            // 
            this.olvColTime.AspectName = "DisplayTime";
            this.olvColTime.AspectToStringFormat = "";
            this.olvColTime.DisplayIndex = 0;
            this.olvColTime.MinimumWidth = 3;
            this.olvColTime.Text = "Time";
            this.olvColTime.ToolTipText = "Time";
            // 
            // olvColSDate
            // 
            this.olvColSDate.AspectName = "ApptDate";
            this.olvColSDate.AspectToStringFormat = "{0:d}";
            this.olvColSDate.DisplayIndex = 1;
            this.olvColSDate.MinimumWidth = 3;
            this.olvColSDate.Text = "Date";
            this.olvColSDate.ToolTipText = "Date";
            // 
            // olvColLDate
            // 
            this.olvColLDate.AspectName = "LongDate";
            this.olvColLDate.AspectToStringFormat = "";
            this.olvColLDate.DisplayIndex = 2;
            this.olvColLDate.MinimumWidth = 3;
            this.olvColLDate.Text = "Long Date";
            this.olvColLDate.ToolTipText = "Full Date";
            this.olvColLDate.Width = 100;
            // 
            // olvColStatus
            // 
            this.olvColStatus.AspectName = "DisplayStatus";
            this.olvColStatus.DisplayIndex = 3;
            this.olvColStatus.MinimumWidth = 3;
            this.olvColStatus.Text = "Status";
            this.olvColStatus.ToolTipText = "Status";
            this.olvColStatus.Width = 45;
            // 
            // olvColType
            // 
            this.olvColType.AspectName = "DisplayType";
            this.olvColType.DisplayIndex = 4;
            this.olvColType.MinimumWidth = 3;
            this.olvColType.Text = "Type";
            this.olvColType.ToolTipText = "Type";
            this.olvColType.Width = 50;
            // 
            // olvColElig
            // 
            this.olvColElig.AspectName = "Eligibility";
            this.olvColElig.DisplayIndex = 5;
            this.olvColElig.MinimumWidth = 3;
            this.olvColElig.Text = "Elig";
            this.olvColElig.ToolTipText = "Eligibility";
            this.olvColElig.Width = 40;
            // 
            // olvColHasHealthHistory
            // 
            this.olvColHasHealthHistory.AspectName = "Hashealthhistory";
            this.olvColHasHealthHistory.DisplayIndex = 6;
            this.olvColHasHealthHistory.MinimumWidth = 3;
            this.olvColHasHealthHistory.Text = "H";
            this.olvColHasHealthHistory.ToolTipText = "Health History";
            this.olvColHasHealthHistory.Width = 20;
            // 
            // olvColPrefName
            // 
            this.olvColPrefName.AspectName = "PatName_Pref";
            this.olvColPrefName.MinimumWidth = 3;
            this.olvColPrefName.Text = "Pref Name";
            this.olvColPrefName.ToolTipText = "Preferred Name";
            // 
            // olvColChartNum
            // 
            this.olvColChartNum.AspectName = "ChartNumber";
            this.olvColChartNum.MinimumWidth = 3;
            this.olvColChartNum.Text = "Chart #";
            this.olvColChartNum.ToolTipText = "Chart Number";
            this.olvColChartNum.Width = 100;
            // 
            // olvColProv
            // 
            this.olvColProv.AspectName = "ProviderId";
            this.olvColProv.MinimumWidth = 3;
            this.olvColProv.Text = "Prov";
            this.olvColProv.ToolTipText = "Appointment Provider";
            this.olvColProv.Width = 50;
            // 
            // olvColOp
            // 
            this.olvColOp.AspectName = "OperatoryId";
            this.olvColOp.MinimumWidth = 3;
            this.olvColOp.Text = "Op";
            this.olvColOp.ToolTipText = "Operatory";
            this.olvColOp.Width = 40;
            // 
            // olvColReason
            // 
            this.olvColReason.AspectName = "ApptReason";
            this.olvColReason.MinimumWidth = 3;
            this.olvColReason.Text = "Reason";
            this.olvColReason.ToolTipText = "Reason";
            this.olvColReason.Width = 150;
            // 
            // olvColLength
            // 
            this.olvColLength.AspectName = "ApptLength";
            this.olvColLength.MinimumWidth = 3;
            this.olvColLength.Text = "Ln";
            this.olvColLength.ToolTipText = "Appointment Length";
            this.olvColLength.Width = 30;
            // 
            // olvColPhone
            // 
            this.olvColPhone.AspectName = "DisplayPhone";
            this.olvColPhone.MinimumWidth = 3;
            this.olvColPhone.Text = "Phone";
            this.olvColPhone.ToolTipText = "Phone";
            this.olvColPhone.Width = 80;
            // 
            // olvColAmt
            // 
            this.olvColAmt.AspectName = "Amount";
            this.olvColAmt.AspectToStringFormat = "{0:c}";
            this.olvColAmt.MinimumWidth = 3;
            this.olvColAmt.Text = "Amount";
            this.olvColAmt.ToolTipText = "Production Amount";
            // 
            // olvColAddlProv
            // 
            this.olvColAddlProv.AspectName = "AddlProv";
            this.olvColAddlProv.MinimumWidth = 3;
            this.olvColAddlProv.Text = "Add\'l Prov";
            this.olvColAddlProv.ToolTipText = "Additional Appointment Provider";
            // 
            // olvColBDate
            // 
            this.olvColBDate.AspectName = "Birthdate";
            this.olvColBDate.AspectToStringFormat = "{0:d}";
            this.olvColBDate.MinimumWidth = 3;
            this.olvColBDate.Text = "Birthdate";
            this.olvColBDate.ToolTipText = "Birthdate";
            // 
            // olvColHasCC
            // 
            this.olvColHasCC.AspectName = "Hasrecall";
            this.olvColHasCC.MinimumWidth = 3;
            this.olvColHasCC.Text = "CC Attached";
            this.olvColHasCC.ToolTipText = "Continuing Care Attached";
            // 
            // olvColEmail
            // 
            this.olvColEmail.AspectName = "DisplayEmail";
            this.olvColEmail.MinimumWidth = 3;
            this.olvColEmail.Text = "Email";
            this.olvColEmail.ToolTipText = "Email";
            // 
            // olvColMPhone
            // 
            this.olvColMPhone.AspectName = "DisplayMobilePhone";
            this.olvColMPhone.MinimumWidth = 3;
            this.olvColMPhone.Text = "Mobile Phone";
            this.olvColMPhone.ToolTipText = "Mobile Phone";
            // 
            // olvColWorkPhone
            // 
            this.olvColWorkPhone.AspectName = "DisplayWorkPhone";
            this.olvColWorkPhone.MinimumWidth = 3;
            this.olvColWorkPhone.Text = "Work Phone";
            this.olvColWorkPhone.ToolTipText = "Work Phone";
            // 
            // olvColOthPhone
            // 
            this.olvColOthPhone.AspectName = "DisplayOtherPhone";
            this.olvColOthPhone.MinimumWidth = 3;
            this.olvColOthPhone.Text = "Other Phone";
            this.olvColOthPhone.ToolTipText = "Other Phone";
            // 
            // olvColRefBy
            // 
            this.olvColRefBy.AspectName = "RefName_LF";
            this.olvColRefBy.MinimumWidth = 3;
            this.olvColRefBy.Text = "Referred By";
            this.olvColRefBy.ToolTipText = "Referred By";
            // 
            // olvColInsurance
            // 
            this.olvColInsurance.AspectName = "CarrierNameAndGroup";
            this.olvColInsurance.MinimumWidth = 3;
            this.olvColInsurance.Text = "Insurance";
            this.olvColInsurance.ToolTipText = "Insurance Carrier and Group";
            // 
            // olvColGuarantor
            // 
            this.olvColGuarantor.AspectName = "GuarName_LF";
            this.olvColGuarantor.MinimumWidth = 3;
            this.olvColGuarantor.Text = "Guarantor";
            this.olvColGuarantor.ToolTipText = "Guarantor";
            // 
            // olvColSSN
            // 
            this.olvColSSN.AspectName = "DisplayMaskedSSN";
            this.olvColSSN.MinimumWidth = 3;
            this.olvColSSN.Text = "SSN";
            this.olvColSSN.ToolTipText = "Social Security Number";
            // 
            // olvColStaff
            // 
            this.olvColStaff.AspectName = "StaffId";
            this.olvColStaff.MinimumWidth = 3;
            this.olvColStaff.Text = "Staff";
            this.olvColStaff.ToolTipText = "Appointment Staff";
            // 
            // olvColBillType
            // 
            this.olvColBillType.AspectName = "BillingType";
            this.olvColBillType.MinimumWidth = 3;
            this.olvColBillType.Text = "BT";
            this.olvColBillType.ToolTipText = "Billing Type";
            // 
            // olvColLabCase
            // 
            this.olvColLabCase.AspectName = "HasLabCase";
            this.olvColLabCase.MinimumWidth = 3;
            this.olvColLabCase.Text = "Lab Case";
            this.olvColLabCase.ToolTipText = "Lab Case Attached";
            // 
            // olvColAge
            // 
            this.olvColAge.AspectName = "Age";
            this.olvColAge.MinimumWidth = 3;
            this.olvColAge.Text = "Age";
            this.olvColAge.ToolTipText = "Age";
            // 
            // olvColIsNewPat
            // 
            this.olvColIsNewPat.AspectName = "IsNewPatientAppointment";
            this.olvColIsNewPat.MinimumWidth = 3;
            this.olvColIsNewPat.Text = "New Pat";
            this.olvColIsNewPat.ToolTipText = "New Patient Appointment";
            // 
            // searchBarMain
            // 
            this.searchBarMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBarMain.BoundControl = this._welvavelControl;
            this.searchBarMain.ClearSelectionOnSearch = true;
            this.searchBarMain.CueText = "Search";
            this.searchBarMain.Location = new System.Drawing.Point(484, 87);
            this.searchBarMain.Name = "searchBarMain";
            this.searchBarMain.Size = new System.Drawing.Size(211, 21);
            this.searchBarMain.TabIndex = 6;
            // 
            // listViewPrinter1
            // 
            this.listViewPrinter1.CellFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.CellFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.BottomBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.CanWrap = true;
            this.listViewPrinter1.CellFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.listViewPrinter1.CellFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.LeftBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.CellFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.RightBorderWidth = 0.5F;
            this.listViewPrinter1.CellFormat.TextColor = System.Drawing.Color.Empty;
            this.listViewPrinter1.CellFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.CellFormat.TopBorderWidth = 0.5F;
            this.listViewPrinter1.FooterFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Italic);
            this.listViewPrinter1.FooterFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.FooterFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.FooterFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.FooterFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.listViewPrinter1.FooterFormat.TopBorderWidth = 0.2F;
            this.listViewPrinter1.GroupHeaderFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.BottomBorderWidth = 3F;
            this.listViewPrinter1.GroupHeaderFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.listViewPrinter1.GroupHeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.GroupHeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.GroupHeaderFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.GroupHeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.Font = new System.Drawing.Font("Verdana", 24F);
            this.listViewPrinter1.HeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.HeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.HeaderFormat.TextColor = System.Drawing.Color.WhiteSmoke;
            this.listViewPrinter1.HeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listViewPrinter1.IsListHeaderOnEachPage = false;
            this.listViewPrinter1.IsShrinkToFit = true;
            this.listViewPrinter1.ListFont = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.listViewPrinter1.ListGridColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.listViewPrinter1.ListHeaderFormat.BackgroundColor = System.Drawing.Color.LightGray;
            this.listViewPrinter1.ListHeaderFormat.BottomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.BottomBorderWidth = 0.5F;
            this.listViewPrinter1.ListHeaderFormat.CanWrap = true;
            this.listViewPrinter1.ListHeaderFormat.Font = new System.Drawing.Font("Verdana", 12F);
            this.listViewPrinter1.ListHeaderFormat.LeftBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.LeftBorderWidth = 1.5F;
            this.listViewPrinter1.ListHeaderFormat.MinimumTextHeight = 0F;
            this.listViewPrinter1.ListHeaderFormat.RightBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.RightBorderWidth = 1.5F;
            this.listViewPrinter1.ListHeaderFormat.TextColor = System.Drawing.Color.Black;
            this.listViewPrinter1.ListHeaderFormat.TopBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.listViewPrinter1.ListHeaderFormat.TopBorderWidth = 0.5F;
            this.listViewPrinter1.WatermarkColor = System.Drawing.Color.Empty;
            // 
            // AppointmentListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 577);
            this.Controls.Add(this._MaxRecordsWarningLabel);
            this.Controls.Add(this._toDatePicker);
            this.Controls.Add(this.progressBarMain);
            this.Controls.Add(this._welvavelControl);
            this.Controls.Add(this.searchBarMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(597, 285);
            this.Name = "AppointmentListForm";
            this.Text = "Pelnero Appointment List";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AppointmentList_FormClosed);
            this.Load += new System.EventHandler(this.ApptList_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this._contextMenuStripMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
