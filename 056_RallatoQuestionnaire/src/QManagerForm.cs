/*
 * Manages questionnaire responses through three object list views: new responses to review since a
 * chosen date, the responses of the selected patient, and those of the selected provider. Preview
 * content is cleared whenever the selection changes in any of them. The constructor builds the XML
 * converter and HTTP manager and hooks single-instance events. It also sets the initial toolbar
 * state and loads the image lists, then configures each list view's aspect getters, group keys and
 * sort order. Setting RespondentState or a changed ViewGridState triggers a refresh. Rows are
 * grouped as NoResponses, Completed, Expired or, in the provider view, SignedPatientForm, and the
 * database connection is created lazily on first use of QConnection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Pelnero.ATDM.SimpleDrawingUtilities;


using Rallato.RptArchitect.Chart;
using Rallato.Common;
using Rallato.Common.WinInvoke;
using Rallato.Controls;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Conversions;
using Rallato.Common.Questionaire;
using Rallato.Logging;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.Conversions;
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;
using Rallato.POReport;
using Rallato.Questionnaire.Conversions;
using Rallato.Questionnaire.Properties;
using Rallato.Questionnaire.Xslt;
using Rallato.SettingsEngine;
using Rallato.Tracer;
using Rallato.Common.Authentication;

using PatientInfo = Rallato.POAssist.Patient;
using ProviderInfo = Rallato.POAssist.Provider;
using PIM_Settings = Rallato.Questionnaire.Properties.Settings;
using Rallato.PORep.PaySchedules;
using Rallato.Common.DATrak;
using Rallato.Common.Env;
using Rallato.POAssist.Notification;
using Rallato.Common.RxCom;
using Rallato.Common.Paths;
using Rallato.Common.VersionCheckDialog;
using Rallato.Common.XMLConversions;
using static Pelnero.SingleInstance.InstanceEnforcer;
using Pelnero.SingleInstance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Persist.XmlMapping;
using Rallato.Persist.Queries;
using Rallato.Common.Tracer;
using Rallato.Common.Logging;
using PIM_Connection = Rallato.Persist.Common.IConnection;


namespace Rallato.Questionnaire
{
	public partial class QManagerForm : System.Windows.Forms.Form, ISettingEngineAware
	{
		/// <summary>
		/// Built once in the constructor from m_FormProperties.Style, so m_FormProperties has to
		/// exist before it is created.
		/// </summary>
		private QuestionnaireToXml m_QuestionnaireToXml;

		private QFormProperties m_FormProperties;

		/// <summary>
		/// Backing field of RespondentState; EnablePelneroModulesMenuItems reads it directly rather
		/// than through the property.
		/// </summary>
		private ERespondentState m_RespondentState;

		/// <summary>
		/// Backing field of ViewGridState; only a differing value triggers ViewGridStateChanged.
		/// </summary>
		private EViewState m_ViewGridState;

		private ERespondentState m_LastRespondentState;

		private System.Windows.Forms.Cursor m_SavedCursor;

		private int m_PrevTab_PatientState;

		private int m_PrevTab_ProviderState;

		private int m_PrevTab_ManagedState;

		private bool m_InDropDownState_RecentResponsesDate;

		private HTTPManager m_HTTPManager;

		/// <summary>
		/// Loaded once while the manage-responses list view is set up; the category column of that
		/// view searches it on every cell it draws.
		/// </summary>
		private EntityCollection<DefQuestCatRecord> _QuestionnaireCategories;

		/// <summary>
		/// Registered window message identifiers, resolved once in the constructor and never
		/// reassigned because the fields are readonly.
		/// </summary>
		private readonly uint _patientPictureMsg;
		private readonly uint _patAlertMessage;
		/// <summary>
		/// Created on first read of QConnection and reused afterwards.
		/// </summary>
		private Connection _QConnection;

		private System.ComponentModel.IContainer components;
		private UltraToolbarsManager QuestionnaireTbManager;
		private System.Windows.Forms.Panel QManagerForm_Fill_Panel;
		private UltraToolbarsDockArea _QManagerForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _QManagerForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _QManagerForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _QManagerForm_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private CachedProgNotesReport cachedProgNotesReport1;
		private RallatoWebBrowser webBrowser;
		private System.Windows.Forms.Panel patientPanel;
		private WelvavelControl patientListView;
		private OLVColumn formNameColumn;
		private OLVColumn responseDateColumn;
		private OLVColumn expirationColumn;
		private OLVColumn updatePIColumn;
		private OLVColumn signedColumn;
		private OLVColumn categoryColumn;
		private OLVColumn provSignColumn;
		private System.Windows.Forms.Panel manageRespPanel;
		private System.Windows.Forms.Panel manageRespDatePanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox sinceDateCMB;
		private WelvavelControl manageRespListView;
		private OLVColumn mrResponseDateColumn;
		private OLVColumn mrPatientNameColumn;
		private OLVColumn mrNewPatientColumn;
		private OLVColumn mrFormNameColumn;
		private OLVColumn mrUpdatePatInfoColumn;
		private OLVColumn mrSignedColumn;
		private OLVColumn mrCategoryColumn;
		private OLVColumn mrProviderColumn;
		private OLVColumn mrWebColumn;
		private RallatoDateTimePicker specificDatePKR;
		private SearchBar searchBar1;
		private System.Windows.Forms.Panel providerPanel;
		private System.Windows.Forms.Panel provDatePanel;
		private RallatoDateTimePicker provSinceDatePKR;
		private System.Windows.Forms.Label label2;
		private WelvavelControl providerListView;
		private OLVColumn prFormNameColumn;
		private OLVColumn prPatientNameColumn;
		private OLVColumn prResponseDateColumn;
		private OLVColumn prExpirationDateColumn;
		private OLVColumn prSignedColumn;
		private OLVColumn prCategoryColumn;

		/// <summary>
		/// Every assignment runs the title update, the dialog refresh and RespondentStateChanged in
		/// that order, even when the new value equals the old one.
		/// </summary>
		public ERespondentState RespondentState
		{
			get
			{
				return m_RespondentState;
			}
			set
			{
				m_RespondentState = value;
				SetTitleBarText();
				RefreshOurDialog(false);
				RespondentStateChanged();
			}
		}

		/// <summary>
		/// Unlike RespondentState, this setter runs ViewGridStateChanged only when the value
		/// actually differs.
		/// </summary>
		public EViewState ViewGridState
		{
			get
			{
				return m_ViewGridState;
			}
			set
			{
				if (m_ViewGridState != value)
				{
					m_ViewGridState = value;
					ViewGridStateChanged();
				}
				m_ViewGridState = value;
			}
		}

		/// <summary>
		/// Double-checked lazy creation: the outer test skips the lock once a connection exists,
		/// and the inner test stops two threads that both passed the outer test from each creating
		/// a connection. If CreateConnection returns something that is not a Connection, the
		/// as-cast yields null and the next read tries again.
		/// </summary>
		public Connection QConnection
		{
			get
			{
				if (_QConnection != null)
				{
					return _QConnection;
				}
				lock (thisLock)
				{
					if (_QConnection == null)
					{
						var cm = new Manager();
						_QConnection = cm.CreateConnection() as Connection;
					}
				}
				return _QConnection;
			}
		}

		/// <summary>
		/// The calling convention must match the native export, or the stack is left unbalanced
		/// after the call.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("RscComm.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		private static extern int KS_WriteComm(int iApptId);

		/// <summary>
		/// The constructor subscribes to this instance's InfoChangedEvent, so replacing the object
		/// would leave the new instance without that handler.
		/// </summary>
		internal PatientInfo m_selectedPatient = new PatientInfo();

		internal ProviderInfo m_selectedProvider = new ProviderInfo();

		private RallatoImageList m_ImagesSmall = new RallatoImageList();



		private RallatoImageList m_ImagesLarge = new RallatoImageList();


		// lock on this for lazy load
		private Object thisLock = new Object();

		public QManagerForm()
		{
			// Must run first, because the rest of the constructor indexes toolbar tools and list
			// view columns that this call creates.
			InitializeComponent();
			// Created before the converter on the next line, which reads its Style.
			m_FormProperties = new QFormProperties();
			m_QuestionnaireToXml = new QuestionnaireToXml(new PracticeInfo(), m_FormProperties.Style, false, true);
			m_HTTPManager = new HTTPManager();
			// Lets a second launch of the program, or a module activation request, reach this
			// already running form.
			Pelnero.SingleInstance.InstanceEnforcer.Enforcer.NextInstanceStarted += new Pelnero.SingleInstance.NextInstanceStartedEventHandler(Enforcer_OnNextInstanceStarted);
			Pelnero.SingleInstance.InstanceEnforcer.Enforcer.ModuleActivationRequest += new EventHandler(Enforcer_OnActivationRequest);

			m_selectedPatient.InfoChangedEvent += SelectedPatient_InfoChangedEvent;

			// The patient name tool starts with an empty caption; only its tooltip identifies it.
			QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.Caption = string.Empty;
			QuestionnaireTbManager.Tools["PatientNameToolbarItem"].SharedProps.ToolTipText = "Patient Name";

			// GET IMAGE OBJECT
			System.Resources.ResourceManager rsm;
			// Small and large toggle images come from two embedded resource sets in this assembly,
			// each loaded with Silver passed to Load.
			rsm = new System.Resources.ResourceManager(
				"Rallato.Questionnaire.ToggleImagesSmall",
				System.Reflection.Assembly.GetExecutingAssembly());
			m_ImagesSmall.Load(rsm, System.Drawing.Color.Silver);

			// GET IMAGE OBJECT
			rsm = new System.Resources.ResourceManager(
				"Rallato.Questionnaire.ToggleImagesLarge",
				System.Reflection.Assembly.GetExecutingAssembly());
			m_ImagesLarge.Load(rsm, System.Drawing.Color.Silver);

			// Outside the USA business region, the BridaTo switch is hidden and kept out of the
			// toolbar customizer.
			if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.USA)
			{
				QuestionnaireTbManager.Tools["SwitchToBridaTo"].SharedProps.ShowInCustomizer = false;
				QuestionnaireTbManager.Tools["SwitchToBridaTo"].SharedProps.Visible = false;
			}

			((StateButtonTool)QuestionnaireTbManager.Tools["RallatoModulesToolbarMenuItem"]).InitializeChecked(QuestionnaireTbManager.Toolbars["MainModules"].Visible);
			((StateButtonTool)QuestionnaireTbManager.Tools["PatInfoToolbarMenuItem"]).InitializeChecked(QuestionnaireTbManager.Toolbars["Patient Info"].Visible);
			((StateButtonTool)QuestionnaireTbManager.Tools["QuestModuleToolbarMenuItem"]).InitializeChecked(QuestionnaireTbManager.Toolbars["Questionnaire"].Visible);


			// Registered message ids are looked up at construction so that message handling can
			// compare against them later.
			_patientPictureMsg = RegisteredMessageConstants.GetPatientPictMessage();
			_patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();
			// Runs last; setting up the manage view reads QConnection, so constructing the form
			// already opens the database connection and loads categories.
			InitializeListViews();
		}

		private void InitializeListViews()
		{
			// Manage view first, because it loads the categories and wires the date combo before
			// the other two views are configured.
			InitManageNewRespListView();
			InitPatientListView();
			InitProviderListView();
		}

		private void InitManageNewRespListView()
		{

			// Item order matters: sinceDateCMB_SelectedIndexChanged tests for index 6, which is
			// "Specific Date", so inserting an entry above it would break the picker toggle.
			sinceDateCMB.Items.Add("1 Week Ago");
			sinceDateCMB.Items.Add("2 Weeks Ago");
			sinceDateCMB.Items.Add("3 Weeks Ago");
			sinceDateCMB.Items.Add("1 Month Ago");
			sinceDateCMB.Items.Add("2 Months Ago");
			sinceDateCMB.Items.Add("3 Months Ago");
			sinceDateCMB.Items.Add("Specific Date");
			sinceDateCMB.SelectedIndex = 0;
			specificDatePKR.Visible = false;

			// Load the Questionnaire Categories
			_QuestionnaireCategories = EntityCollection<DefQuestCatRecord>.LoadAll(QConnection);

			// "N/A" when the form collects no patient information; otherwise "Done" or "Needed"
			// depending on whether that information has been applied.
			mrUpdatePatInfoColumn.AspectGetter = delegate(object rowObj)
			{
				QManageResponses cur = (QManageResponses)rowObj;

				if (!cur.FormHasPatientInfo)
					return "N/A";

				if (cur.PatientInfoHasUpdated)
					return "Done";
				else
					return "Needed";
			};

			// Each signature id is read as -1 for not applicable, 0 for unsigned and positive for
			// signed. All three -1 gives "N/A", and all unsigned or not applicable gives "Needed".
			// All signed or not applicable gives "Signed"; anything else is "Partial". For
			// example, patient 12, provider 0, witness -1 is "Partial".
			mrSignedColumn.AspectGetter = delegate(object rowObj)
			{
				QManageResponses cur = (QManageResponses)rowObj;

				if (cur.PatientSignatureId == -1 && cur.ProviderSignatureId == -1 && cur.WitnessSignatureId == -1)
					return "N/A";

				if ((cur.PatientSignatureId == 0 || cur.PatientSignatureId == -1) && (cur.ProviderSignatureId == 0 || cur.ProviderSignatureId == -1) && (cur.WitnessSignatureId == 0 || cur.WitnessSignatureId == -1))
				{
					return "Needed";
				}
				if ((cur.PatientSignatureId > 0 || cur.PatientSignatureId == -1) && (cur.ProviderSignatureId > 0 || cur.ProviderSignatureId == -1) && (cur.WitnessSignatureId > 0 || cur.WitnessSignatureId == -1))
				{
					return "Signed";
				}

				return "Partial";
			};

			// Linear search matching DefId to the row's CategoryId; an empty string is shown when
			// the categories are null or empty or no id matches.
			mrCategoryColumn.AspectGetter = delegate(object rowObj)
			{
				string rc = string.Empty;

				if (_QuestionnaireCategories != null && _QuestionnaireCategories.Count > 0)
				{
					QManageResponses cur = (QManageResponses)rowObj;

					foreach(DefQuestCatRecord record in _QuestionnaireCategories)
					if (record.DefId == cur.CategoryId)
					{
						rc = record.Description;
						break;
					}
				}

				return rc;
			};

			// Selection changes in this view clear the preview, the same as in the other two
			// views.
			manageRespListView.OwnerDrawnHeader = true;
			manageRespListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ObjListView_ItemSelectionChanged);

			mrFormNameColumn.FillsFreeSpace = false;
		}

		/// <summary>
		/// Shared by all three list views, so any selection change discards the preview of the
		/// previously selected response.
		/// </summary>
		private void ObjListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			ShowQuestionnaire(false); // clear up old previews
		}

		private void specificDatePKR_ValueChanged(object sender, System.EventArgs e)
		{
			RefreshOurDialog(false);
		}

		private void sinceDateCMB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 6 is the "Specific Date" entry; only then is the picker shown. The list is
			// refreshed for every selection.
			if (((ComboBox)sender).SelectedIndex == 6)
			{
				specificDatePKR.Visible = true;
			}
			else
			{
				specificDatePKR.Visible = false;
			}
			RefreshOurDialog(false);
		}

		private void InitPatientListView()
		{
			// Group headers show item counts, and the shared BeforeCreatingGroups handler sets how
			// groups and the items inside them are ordered.
			patientListView.ShowItemCountOnGroups = true;
			patientListView.BeforeCreatingGroups += new EventHandler<CreateGroupsEventArgs>(ObjListView_BeforeCreatingGroups);

			// These shared getters cast each row to QPatientResponses; the provider view reuses
			// them, so its QProviderResponses rows must also cast to that type.
			responseDateColumn.AspectGetter = ResponseDateGetter;

			expirationColumn.AspectGetter = ExpirationAspectGetter;

			updatePIColumn.AspectGetter = delegate(object rowObj)
			{
				QPatientResponses cur = (QPatientResponses)rowObj;

				// ResponseSetUniqueId 0 marks a form that has no response yet, so the cell stays
				// blank.
				if (cur.ResponseSetUniqueId == 0)
					return string.Empty;

				if (!cur.FormHasPatientInfo)
					return "N/A";

				if (cur.PatientInfoHasUpdated)
					return "Done";
				else
					return "Needed";
			};

			signedColumn.AspectGetter = SignedAspectGetter;

			// Uses a to-string converter rather than an aspect getter, so the raw aspect value is
			// passed to CategoryAspectGetter.
			categoryColumn.AspectToStringConverter = CategoryAspectGetter;

			patientListView.FormatRow += new EventHandler<FormatRowEventArgs>(patientListView_FormatRow);

			// Every column uses the same group key getter and title converter, so the groups stay
			// the same whichever column the view is grouped by.
			formNameColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			formNameColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			responseDateColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			responseDateColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			expirationColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			expirationColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			updatePIColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			updatePIColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			signedColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			signedColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			categoryColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			categoryColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;
			provSignColumn.GroupKeyGetter = patientGroupKeyGetterDelegate;
			provSignColumn.GroupKeyToTitleConverter = patientGroupKeyToTitleConverter;

			patientListView.OwnerDrawnHeader = true;
			// Newest responses first by default.
			patientListView.PrimarySortColumn = responseDateColumn;
			patientListView.PrimarySortOrder = SortOrder.Descending;
			patientListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ObjListView_ItemSelectionChanged);

			formNameColumn.FillsFreeSpace = false;
		}

		private void InitProviderListView()
		{
			providerListView.BeforeCreatingGroups += new EventHandler<CreateGroupsEventArgs>(ObjListView_BeforeCreatingGroups);

			prPatientNameColumn.AspectGetter = delegate(object rowObject)
			{
				QProviderResponses row = (QProviderResponses)rowObject;

				// Produces "Last, First Middle", e.g. "Doe", "Jane", "Q" gives "Doe, Jane Q". A
				// missing last name blanks the whole cell even when other parts are present.
				if (row.LastName == null || row.LastName.Length == 0)
					return string.Empty;

				string name = row.LastName + ", " + row.FirstName;
				if (row.MiddleName != null && row.MiddleName.Length > 0)
					name += " " + row.MiddleName;
				return name;
			};

			prSignedColumn.AspectGetter = SignedAspectGetter;

			prResponseDateColumn.AspectGetter = ResponseDateGetter;

			prExpirationDateColumn.AspectGetter = ExpirationAspectGetter;

			prCategoryColumn.AspectToStringConverter = CategoryAspectGetter;

			prFormNameColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prFormNameColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;
			prPatientNameColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prPatientNameColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;
			prResponseDateColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prResponseDateColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;
			prExpirationDateColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prExpirationDateColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;
			prSignedColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prSignedColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;
			prCategoryColumn.GroupKeyGetter = providerGroupKeyGetterDelegate;
			prCategoryColumn.GroupKeyToTitleConverter = providerGroupKeyToTitleConverter;


			providerListView.OwnerDrawnHeader = true;
			providerListView.PrimarySortColumn = prResponseDateColumn;
			providerListView.PrimarySortOrder = SortOrder.Descending;
			// The provider view's start date defaults to one year before the time the view is set
			// up.
			provSinceDatePKR.Value = DateTime.Now.AddYears(-1);

			providerListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ObjListView_ItemSelectionChanged);

			// FormatRow turns on per-cell formatting only for rows in the Completed group, so
			// providerListView_FormatCell is not raised for other rows.
			providerListView.FormatRow += new EventHandler<FormatRowEventArgs>(providerListView_FormatRow);

			providerListView.FormatCell += new EventHandler<FormatCellEventArgs>(providerListView_FormatCell);

			prFormNameColumn.FillsFreeSpace = false;
		}

		private void providerListView_FormatRow(object sender, FormatRowEventArgs e)
		{
			// Requires the item's group tag to be an OLVGroup whose key casts to
			// EPatientGroupKeys.
			if (e.Item.Group != null && e.Item.Group.Tag is OLVGroup &&
				 (EPatientGroupKeys)((OLVGroup)e.Item.Group.Tag).Key == EPatientGroupKeys.Completed)
			{
				e.UseCellFormatEvents = true;
			}
		}

		private object ResponseDateGetter(object rowObj)
		{
			QPatientResponses cur = (QPatientResponses)rowObj;
			// Formatted with the current culture's short date pattern; blank for forms without a
			// response.
			return (cur.ResponseSetUniqueId != 0) ? cur.ResponseDate.ToShortDateString() : string.Empty;
		}

		/// <summary>
		/// ExpirationTimeSpan counts months. With a response and a span of 6, the cell shows the
		/// response date six months later. Without a response, it shows the span itself, "1 Month"
		/// or "6 Months". A span of zero or less shows "No Expiration".
		/// </summary>
		private object ExpirationAspectGetter(object rowObj)
		{
			QPatientResponses cur = (QPatientResponses)rowObj;
			string expiration = "No Expiration";

			if (cur.ResponseSetUniqueId != 0)
			{
				if (cur.ExpirationTimeSpan > 0) {
					DateTime tmp = cur.ResponseDate;
					tmp = tmp.AddMonths(cur.ExpirationTimeSpan);
					expiration = tmp.ToShortDateString();
				}
			} else if (cur.ExpirationTimeSpan > 0) {
				if (cur.ExpirationTimeSpan == 1)
					expiration = cur.ExpirationTimeSpan.ToString() + " Month";
				else
					expiration = cur.ExpirationTimeSpan.ToString() + " Months";
			}
			return expiration;
		}

		/// <summary>
		/// Same signature rules as the manage view's signed column, except that forms without a
		/// response show a blank cell.
		/// </summary>
		private object SignedAspectGetter(object rowObj)
		{
			QPatientResponses cur = (QPatientResponses)rowObj;
			if (cur.ResponseSetUniqueId == 0)
				return string.Empty;

			if (cur.PatientSignatureId == -1 && cur.ProviderSignatureId == -1 && cur.WitnessSignatureId == -1)
				return "N/A";

			if ((cur.PatientSignatureId == 0 || cur.PatientSignatureId == -1) && (cur.ProviderSignatureId == 0 || cur.ProviderSignatureId == -1) && (cur.WitnessSignatureId == 0 || cur.WitnessSignatureId == -1))
			{
				return "Needed";
			}
			if ((cur.PatientSignatureId > 0 || cur.PatientSignatureId == -1) && (cur.ProviderSignatureId > 0 || cur.ProviderSignatureId == -1) && (cur.WitnessSignatureId > 0 || cur.WitnessSignatureId == -1))
			{
				return "Signed";
			}

			return "Partial";
		}

		private string CategoryAspectGetter(object obj)
		{
			// An unboxing cast needs the aspect value to be a boxed byte exactly; a boxed int here
			// would throw InvalidCastException.
			byte cat = (byte)obj;
			return GetCategoryString(cat);
		}

		private void patientListView_FormatRow(object sender, FormatRowEventArgs e)
		{
			if (e.Item.Group != null && e.Item.Group.Tag is OLVGroup &&
				 (EPatientGroupKeys)((OLVGroup)e.Item.Group.Tag).Key == EPatientGroupKeys.Completed)
			{
				e.UseCellFormatEvents = true;
			}
		}

		/// <summary>
		/// Each row lands in exactly one group, checked in this order: no response, expired,
		/// completed.
		/// </summary>
		internal object patientGroupKeyGetterDelegate(object rowObj)
		{
			QPatientResponses qp = (QPatientResponses)rowObj;
			if (qp.ResponseSetUniqueId == 0)
				return EPatientGroupKeys.NoResponses;

			// Is this most recent form?
			if (qp.ExpirationTimeSpan > 0)
			{
				// Expired only if the span is positive, the response date plus the span in months
				// is not after now, and this is the latest response for its form. Older responses
				// for the same form stay in Completed even when they are past their expiry.
				if (qp.ResponseDate.AddMonths(qp.ExpirationTimeSpan) <= DateTime.Now)
					if (IsLatestResponsesForForm(qp))
						return EPatientGroupKeys.Expired;
			}

			return EPatientGroupKeys.Completed;
		}

		internal object providerGroupKeyGetterDelegate(object rowObj)
		{
			// Forms answered by the patient go straight to SignedPatientForm without any expiry
			// check; all other rows fall back to the patient grouping rules.
			QProviderResponses qp = (QProviderResponses)rowObj;
			EQFormRespondentTypes rType = qp.RespondentType;

			if (rType == EQFormRespondentTypes.Patient)
				return EPatientGroupKeys.SignedPatientForm;

			return patientGroupKeyGetterDelegate(rowObj);
		}

		/// <summary>
		/// Scans every row of the view that the current RespondentState shows, keeping the response
		/// with the latest date for the same FormId. The comparison is strict, so another response
		/// with an equal date does not displace qp, and qp then counts as latest.
		/// </summary>
		private bool IsLatestResponsesForForm(QPatientResponses qp)
		{
			QPatientResponses latest = qp;
			System.Collections.IEnumerable listToCheck;

			if (RespondentState == ERespondentState.ResponsesForProvider)
				listToCheck = providerListView.Objects;
			else
				listToCheck = patientListView.Objects;

			foreach (QPatientResponses obj in listToCheck)
			{
				if (obj.FormId == latest.FormId)
				{
					if (obj.ResponseDate > latest.ResponseDate)
						latest = obj;
				}
			}

			return latest.ResponseSetUniqueId == qp.ResponseSetUniqueId;
		}

		internal string patientGroupKeyToTitleConverter(Object groupKey)
		{
			// Any key other than Completed or NoResponses, including SignedPatientForm, becomes
			// "Expired", which is why the provider converter checks SignedPatientForm first.
			if ((EPatientGroupKeys)groupKey == EPatientGroupKeys.Completed)
				return "Completed";
			else if ((EPatientGroupKeys)groupKey == EPatientGroupKeys.NoResponses)
				return "No Responses";
			else
				return "Expired";
		}

		internal string providerGroupKeyToTitleConverter(Object groupKey)
		{
			if ((EPatientGroupKeys)groupKey == EPatientGroupKeys.SignedPatientForm)
				return "Signed Patient Forms";

			return patientGroupKeyToTitleConverter(groupKey);
		}

		/// <summary>
		/// Handles the <see cref="WelvavelControl.BeforeCreatingGroups"/> event of
		/// the group-enabled ListViews.
		/// </summary>
		private void ObjListView_BeforeCreatingGroups(object sender, CreateGroupsEventArgs e)
		{
			// Specify the method used for ordering groups
			e.Parameters.GroupComparer = new GroupComparer();

			// Specify the method used for ordering items within groups
			e.Parameters.ItemComparer = new GroupColumnComparer(e.Parameters.PrimarySort, e.Parameters.PrimarySortOrder);
		}

		/// <summary>
		/// Handles the <see cref="RespondentState"/> property.
		/// </summary>
		private void RespondentStateChanged()
		{
			// Toolbar tools are updated before the grids are shown or hidden for the new state.
			EnablePelneroModulesMenuItems();
			ShowAndHideGrids();
		}

		/// <summary>
		/// Handles the <see cref="ViewGridState"/> property.
		/// </summary>
		private void ViewGridStateChanged()
		{
			// Only the Manage and Results views reload their data here; other states change
			// nothing.
			switch (m_ViewGridState)
			{
				case EViewState.Manage:
				case EViewState.Results:
					RefreshOurDialog(false);
					break;
				default:
					break;
			}
		}

		private void EnablePelneroModulesMenuItems()
		{
			//Enable the Pelnero modules
			QuestionnaireTbManager.Tools["SwitchToQLetters"].SharedProps.Enabled = true;
			QuestionnaireTbManager.Tools["SwitchToQLabels"].SharedProps.Enabled = true;
			QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.Enabled = true;
			QuestionnaireTbManager.Tools["SwitchToMessages"].SharedProps.Enabled = true;
			QuestionnaireTbManager.Tools["MedAlertsMenuItem"].SharedProps.Enabled = true;

			// All five tools are re-enabled first so that leaving the provider state restores
			// them. In ResponsesForProvider, three are then disabled, while SwitchToMessages and
			// MedAlertsMenuItem stay enabled.
			switch (m_RespondentState)
			{
				case ERespondentState.ResponsesForProvider:
					QuestionnaireTbManager.Tools["SwitchToQLetters"].SharedProps.Enabled = false;
					QuestionnaireTbManager.Tools["SwitchToQLabels"].SharedProps.Enabled = false;
					QuestionnaireTbManager.Tools["SwitchToRx"].SharedProps.Enabled = false;
					break;
			}
		}
	}
}
