/*
 * Runs the update-selection dialog. It fills the list view from m_info.LocalUpdateList, hiding
 * suspended and installed packages unless their check boxes are ticked, and sorts rows into the
 * available, service-plan-required and installed groups. Each row's Tag holds its PKGCODE, which
 * is the only link back to the LocalUpdateList entry. ItemCheck and Select All keep check marks
 * within the rules for critical, installed and unavailable updates. Highlighting a row loads its
 * about text or web page. Install and Download copy the checked rows into m_info.ActionList as
 * LocalUpdateList indices, set ActionListState and DialogExit, and close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelnero.Common.Services;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
  public partial class PelneroUpdater : BaseProxyForm
  {
    /// <summary>
    /// Learn More target used when no row is highlighted or the highlighted update has a blank
    /// LEARNMOREURL.
    /// </summary>
    private const string DEFAULT_LEARN_MORE_URL_PELNERO = ("http://www.vendor.example/support/updates");
    /// <summary>
    /// The three group keys are also assigned as group Names in InitializeComponent; every
    /// UpdatesView.Groups[...] lookup here depends on them matching.
    /// </summary>
    private const string LISTVIEW_AVAILABLE_GROUP_NAME = "AvailableGroup";
    private const string LISTVIEW_CSP_REQUIRED_GROUP_NAME = "SrvPlanReqGroup";
    private const string LISTVIEW_ALREADY_INST_GROUP_NAME = "AlreadyInstalledGroup";
    /// <summary>
    /// Sentinel for "no highlighted row"; FindLocalUpdateListIndex also returns it when no PKGCODE
    /// matches.
    /// </summary>
    private const int INVALID_LISTVIEW_INDEX = -1;
    /// <summary>
    /// {0} is filled with SettingsProvider.COMMONPath whenever a suspend, postpone or resume write
    /// returns 0.
    /// </summary>
    private const string SUSPEND_WRITE_FAIL_MSGFORMAT = "The Update Manager was unable to process the request.\n\n" +
                                                        "This may be caused by an interrupted network connection or " +
                                                        "incorrect rights to the '{0}' directory or one of its sub-directories.";

    /// <summary>
    /// Shared with the caller: read for the update list, phone and status flags, and written with
    /// ActionList, ActionListState and DialogExit as the dialog's result.
    /// </summary>
    private readonly InstallationInfo m_info;

    /// <summary>
    /// References to the rows as they were before the last rebuild, so GetListViewItemCheckedState
    /// can carry check marks across by PKGCODE; null until Init_UpdatesView first runs.
    /// </summary>
    private List<ListViewItem> previous_list_state = null;
    /// <summary>
    /// List view index of the highlighted row, set by ReadLearnMoreLink and reset to -1 after a
    /// suspend.
    /// </summary>
    private int SelectedItem = (INVALID_LISTVIEW_INDEX);
    /// <summary>
    /// NOTEURL of the highlighted update; whether it contains .HTM decides between the web browser
    /// and downloaded text.
    /// </summary>
    private string SelectedUpdateURL = (string.Empty);

    private readonly Color CRITICAL_TXTCOLOR = Color.DarkRed;
    private readonly Color CRITICAL_BACKCOLOR = Color.Empty;
    private readonly Color INACTIVE_TXTCOLOR = Color.DarkGray;
    private readonly Color INACTIVE_BACKCOLOR = Color.Empty;
    /// <summary>
    /// Holds the postponement of automatic update checks in the settings file;
    /// InitAutoUpdatesSection reads it, Apply and Resume write it.
    /// </summary>
    private readonly AutoDownloadSettingsProvider autoDLSettingsProvider;
    /// <summary>
    /// Per-package suspensions keyed by PKGCODE, consulted during every rebuild and check decision.
    /// </summary>
    private readonly SuspendedUpdatesProvider suspendedUpdatesProvider;
    private readonly ILaunchApplicationService LaunchApplicationService;
    private readonly IProductSpecificSettings ProductSettings;
    private readonly IMessageService MessageService;
    private readonly ILogger Logger;
    private readonly ISettingsProvider SettingsProvider;

    /// <summary>
    /// Read by AboutUpdateWebBrowser_Navigating: false while OpenWebPage loads a page so the
    /// navigation is allowed, true afterwards so link clicks are cancelled.
    /// </summary>
    private bool isOutsideNavigationEnababled;
    /// <summary>
    /// Last state set by this code; ProcessCyclingChangeOfSelectAllState cycles from it, not from
    /// the state the three-state box advanced to on its own.
    /// </summary>
    private CheckState previousSelectAllCheckState = CheckState.Unchecked;
    /// <summary>
    /// Built on demand by CreateWebBrowserControl for the first HTML about page; stays null until
    /// then.
    /// </summary>
    private WebBrowser AboutUpdateWebBrowser;
    #region Construction
    /// <summary>
    /// Order matters: controls must exist before anything else runs, services must be resolved
    /// before Init_UpdatesView and InitControls use them, and the suspension provider must be
    /// initialized before the list is built.
    /// </summary>
    public PelneroUpdater(InstallationInfo info)
    {
      InitializeComponent();

      FormID = EFormIDs.PelneroUpdater;

      ProductSettings = info.IocContainer.ResolveProductSpecificSettings();
      LaunchApplicationService = info.IocContainer.ResolveLaunchApplicationService();
      MessageService = info.IocContainer.ResolveMessageService();
      Logger = info.IocContainer.ResolveDefaultLogger();
      SettingsProvider = info.IocContainer.ResolveSettingsProvider();

      m_info = info;
      suspendedUpdatesProvider = new SuspendedUpdatesProvider(m_info.SettingsFile, this.m_info.IocContainer);
      this.suspendedUpdatesProvider.Initialize(this.m_info.LocalUpdateList);

      autoDLSettingsProvider = new AutoDownloadSettingsProvider(m_info.SettingsFile, this.m_info.IocContainer);
      // Repairs the postponement settings only when a postponement is recorded but fails
      // validation, before InitAutoUpdatesSection reads them.
      if (autoDLSettingsProvider.IsAutoCheckForUpdatesPostponed() &&
         !autoDLSettingsProvider.IsPostponeAutoCheckForUpdatesSettingsValid())
      {
        autoDLSettingsProvider.RepairPostponeAutoCheckForUpdatesSettings();
      }

      Init_UpdatesView();

      InitControls();

      InitAutoUpdatesSection();
    }

    /// <summary>
    /// Picks one banner message from the first failing check, in this order: serial number,
    /// internet connection, eligibility service, service plan. Only the missing-plan message
    /// carries links; each error branch clears links and the tooltip.
    /// </summary>
    private void InitControls()
    {
      LearnMoreLinkLabel.Links.Add(0, 12, "http://www.vendor.example/support/updates/index.asp");
      toolTip1.SetToolTip(LearnMoreLinkLabel, "http://www.vendor.example/support/updates/index.asp");

      if (!m_info.ValidSerialNumber)
      {
        NotificationLinkLabel.Links.Clear();
        toolTip1.SetToolTip(NotificationLinkLabel, null);
        NotificationLinkLabel.Text =
          "Unable to verify the " + ProductSettings.PMName + " serial number. If this problem persists contact Support at " + m_info.Phone + ".";
      }
      else if (!m_info.HasInternetConnection)
      {
        toolTip1.SetToolTip(NotificationLinkLabel, null);
        NotificationLinkLabel.Links.Clear();
        NotificationLinkLabel.Text =
          "Unable to connect to the " + ProductSettings.PMName +
          " update service. Check your internet connection. If this problem persists call " + m_info.Phone +
          ". Previously downloaded updates can be installed below.";
      }
      else if (m_info.HasInternetConnection && m_info.EligibilityExceptionThrown)
      {
        toolTip1.SetToolTip(NotificationLinkLabel, null);
        NotificationLinkLabel.Links.Clear();
        NotificationLinkLabel.Text =
          "Unable to connect to the " + ProductSettings.PMName +
          " eligibility service to check Service Plan status. If this problem persists call " + m_info.Phone + ". Previously downloaded updates can be installed below.";
      }
      else
      {
        if (!m_info.OfficeHasCSP)
        {
          NotificationLinkLabel.Links.Clear();
          NotificationLinkLabel.Text = "An active Service Plan cannot be verified. A Support Representative can be contacted at " + m_info.Phone + ".";
          // Link ranges are character offsets into the text set just above: "An active " is 10
          // characters, so (10, 12) covers "Service Plan", and (45, 22) covers "Support
          // Representative". Change them whenever the text changes.
          NotificationLinkLabel.Links.Add(10, 12, "http://www.vendor.example/support/customer-service-plan");
          NotificationLinkLabel.Links.Add(45, 22, "http://www.vendor.example/support/contact");
          toolTip1.SetToolTip(NotificationLinkLabel, "http://www.vendor.example/support/customer-service-plan\n  or\nhttp://www.vendor.example/support/contact");
        }
        else
        {
          // When everything checks out, the banner is left blank.
          NotificationLinkLabel.Text = string.Empty;
        }
      }
      // Resets the about pane to an empty rich text box; a row must be highlighted before the
      // suspend button is enabled.
      AboutUpdateRichTextBox.Text = string.Empty;
      AboutUpdateRichTextBox.Visible = true;
      HideWebBrowser();
      SuspendSelectedButton.Enabled = false;

      // Replaces the designer's window title with the product name.
      this.Text = ProductSettings.ProductName;
    }

    /// <summary>
    /// The browser is created lazily, so it may not exist yet.
    /// </summary>
    private void HideWebBrowser()
    {
      if (this.AboutUpdateWebBrowser != null)
      {
        this.AboutUpdateWebBrowser.Visible = false;
      }
    }
    #endregion Construction
    #region AutoUpdates Section
    /// <summary>
    /// Exactly one of two group boxes is shown; both sit at the same location. When not postponed,
    /// the interval defaults to the first entry. This runs again after Apply or Resume succeeds.
    /// </summary>
    private void InitAutoUpdatesSection()
    {
      if (!autoDLSettingsProvider.IsAutoCheckForUpdatesPostponed())
      {
        comboBoxSuspendInterval.SelectedIndex = 0;
        groupBoxPostponeControls.Visible = true;
        groupBoxResumeControls.Visible = false;
      }
      else
      {
        groupBoxPostponeControls.Visible = false;
        groupBoxResumeControls.Visible = true;
        string suspendDate = autoDLSettingsProvider.GetResumeDateString();
        labelResumeText.Text = string.Format("Automatic check for updates suspended until: {0}", suspendDate);
      }
    }
    #endregion AutoUpdates Section
    #region Update-list Operations
    /// <summary>
    /// Rebuilds the list from LocalUpdateList. Example: A is available, B is suspended with Include
    /// Suspended off, C is installed with Include Installed on. That gives two rows (A, C), one
    /// counted as available, and the header "… has found 1 update".
    /// </summary>
    private void Init_UpdatesView()
    {
      int availableUpdatesCount = 0;

      // Handlers are detached so Clear and the added pre-checked rows do not fire ItemCheck,
      // ItemChecked or SelectedIndexChanged mid-rebuild.
      BeginUpdateListOfUpdates();

      // The snapshot must be taken before Clear empties the view.
      CreateCopyOfListViewItems();

      UpdatesView.Items.Clear();

      foreach (LocalUpdateItem lui in m_info.LocalUpdateList)
      {
        // Runs for every package before the IsSuspended test.
        suspendedUpdatesProvider.CheckSuspendExpired(lui.PKGCODE);
        if (suspendedUpdatesProvider.IsSuspended(lui.PKGCODE) && !this.IncludeSuspendCheckBox.Checked)
        {
          continue;
        }

        if (!lui.Installed || (lui.Installed && IncludeInstalledCheckBox.Checked))
        {
          bool isLuiAvailable = GetCanItemBeChecked(lui);
          ListViewItem item = PrepareNewListViewItem(lui, isLuiAvailable);

          UpdatesView.Items.Add(item);

          if (isLuiAvailable)
            availableUpdatesCount++;
        }
      }

      // With fewer than 4 rows the Update Name column is 197 wide; with 4 or more it stays at 180.
      UpdatesView.Columns[1].Width = UpdatesView.Items.Count >= 4 ? (180) : (197);
      UpdatesView.Select();

      EndUpdateListOfUpdates();

      label1.Text = string.Format("{0} has found {1} {2}",
                    ProductSettings.PMName,
                    availableUpdatesCount,
                    availableUpdatesCount == 1 ? "update" : "updates");

      // Handlers are attached again by now, so selecting row 0 fires SelectedIndexChanged and
      // loads that row's about content. Row 0 is the first row added.
      if (availableUpdatesCount > 0)
        UpdatesView.Items[0].Selected = true;
      else
      {
        // With nothing available, the about pane and suspend button are reset as InitControls
        // does.
        AboutUpdateRichTextBox.Text = string.Empty;
        AboutUpdateRichTextBox.Visible = true;
        SuspendSelectedButton.Enabled = false;
        HideWebBrowser();
      }
    }

    /// <summary>
    /// Stores the ListViewItem references themselves; after Clear removes them from the view, their
    /// Checked values can still be read.
    /// </summary>
    private void CreateCopyOfListViewItems()
    {
      previous_list_state = new List<ListViewItem>();
      foreach (ListViewItem lvi in UpdatesView.Items)
      {
        previous_list_state.Add(lvi);
      }
    }

    /// <summary>
    /// Must pair with BeginUpdateListOfUpdates. Without the matching removal, each handler would be
    /// subscribed twice and run twice per event.
    /// </summary>
    private void EndUpdateListOfUpdates()
    {
      UpdatesView.EndUpdate();
      UpdatesView.ItemCheck += UpdatesView_ItemCheck;
      UpdatesView.ItemChecked += UpdatesView_ItemChecked;
      UpdatesView.SelectedIndexChanged += UpdatesView_SelectedIndexChanged;
    }

    private void BeginUpdateListOfUpdates()
    {
      UpdatesView.ItemCheck -= UpdatesView_ItemCheck;
      UpdatesView.ItemChecked -= UpdatesView_ItemChecked;
      UpdatesView.SelectedIndexChanged -= UpdatesView_SelectedIndexChanged;

      UpdatesView.BeginUpdate();
    }

    /// <summary>
    /// Builds a row whose five texts follow the column order: severity (blank, shown by the icon),
    /// name, status, server-first and size. Available rows go to the available group, critical ones
    /// in dark red. Other rows are gray in the installed or service-plan group.
    /// </summary>
    private ListViewItem PrepareNewListViewItem(LocalUpdateItem lui, bool isLuiAvailable)
    {
      ListViewItem item;
      string status = lui.Downloaded ? "Downloaded" : "Available for Download";
      string serverFirst = lui.ServerReq ? "Yes" : "No";
      string imageKey = lui.GetImageKey();

      if (isLuiAvailable)
      {
        ListViewGroup group = UpdatesView.Groups[LISTVIEW_AVAILABLE_GROUP_NAME];
        if (lui.IsCriticalUpdate)
        {
          item = new ListViewItem(new[] { " ", lui.DisplayName, status, serverFirst, lui.PatchSize }, imageKey,
                  CRITICAL_TXTCOLOR, CRITICAL_BACKCOLOR, null, group);
        }
        else
        {
          item = new ListViewItem(new[] { " ", lui.DisplayName, status, serverFirst, lui.PatchSize }, imageKey, group);
        }
        item.ToolTipText = string.Format("{0} and {1}", lui.Severity, status);
      }
      else
      {
        ListViewGroup group;
        // Installed rows reach here only when Include Installed is on; any other unavailable row
        // is labelled as needing a Service Plan.
        if (lui.Installed && IncludeInstalledCheckBox.Checked)
        {
          status = "Already Installed";
          group = UpdatesView.Groups[LISTVIEW_ALREADY_INST_GROUP_NAME];
        }
        else
        {
          status = "Service Plan Required";
          group = UpdatesView.Groups[LISTVIEW_CSP_REQUIRED_GROUP_NAME];
        }
        item = new ListViewItem(new[] { " ", lui.DisplayName, status, serverFirst, lui.PatchSize }, imageKey,
                INACTIVE_TXTCOLOR, INACTIVE_BACKCOLOR, null, group)
        {
          // The tooltip follows lui.Installed alone.
          ToolTipText = (lui.Installed) ? ("This update has been previously installed.") : ("Not available without an active Service Plan.")
        };
      }
      // PKGCODE in Tag is the key FindLocalUpdateListIndex, TransferUpdatesViewToActionList and
      // the snapshot lookup all match on.
      item.Tag = lui.PKGCODE;
      // Restores the row's previous check mark; packages not in the snapshot start unchecked.
      item.Checked = GetListViewItemCheckedState(lui.PKGCODE);

      return item;
    }

    /// <summary>
    /// Linear search of the snapshot by Tag; the first match wins, and it returns false when
    /// absent.
    /// </summary>
    private bool GetListViewItemCheckedState(string packageCode)
    {
      bool isChecked = false;
      foreach (ListViewItem lvi in this.previous_list_state)
      {
        if (lvi.Tag as string == packageCode)
        {
          isChecked = lvi.Checked;
          break;
        }
      }

      return isChecked;
    }

    /// <summary>
    /// On first display with rows present, setting Select All to Checked fires its handler. That
    /// checks every checkable row and refreshes the buttons. With no rows, only the buttons and the
    /// "0 of 0" label are refreshed.
    /// </summary>
    private void PelneroUpdater_Shown(object sender, EventArgs e)
    {
      if (UpdatesView.Items.Count == 0)
      {
        UpdateButtonStates();
      }
      else
      {
        SelectAllCheckBox.CheckState = CheckState.Checked;
      }
    }
    #endregion Update-list Operations

    #region Command Buttons
    /// <summary>
    /// Non-interactive path: selects all, then picks the result. AutoDL with AutoInstall installs
    /// (OK), AutoDL alone downloads (Yes). Anything else, or an empty ActionList, leaves
    /// DialogResult None.
    /// </summary>
    internal void SilentlyProcessList(bool AutoDL, bool AutoInstall)
    {
      SelectAllCheckBox.CheckState = CheckState.Checked;
      TransferUpdatesViewToActionList();

      if (m_info.ActionList.Count == 0) { DialogResult = DialogResult.None; return; }

      if (AutoDL & AutoInstall)
      {
        DialogResult = DialogResult.OK;
        m_info.ActionListState = ActionListStates.INSTALL;
        m_info.DialogExit = DialogExitType.SUCCESS;
      }
      else if (AutoDL)
      {
        DialogResult = DialogResult.Yes;
        m_info.ActionListState = ActionListStates.DOWNLOAD;
        m_info.DialogExit = DialogExitType.SUCCESS;
      }
      else { DialogResult = DialogResult.None; }
    }

    /// <summary>
    /// Lets the bare catch below also catch corrupted-state exceptions thrown during the permission
    /// check, on .NET Framework.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    private void InstallButton_Click(object sender, EventArgs e)
    {
      TransferUpdatesViewToActionList();

      if (m_info.ActionList.Count == 0)
      {
        MessageService.ShowError("No Updates have been selected.");
        DialogResult = DialogResult.None;
        return;
      }

      // TopMost is turned off for the permission check and its error box, and turned back on only
      // when the dialog stays open.
      TopMost = false;

      var isUpdaterAuthorized = false;
      try
      {
        // Any exception leaves isUpdaterAuthorized false after the error message.
        isUpdaterAuthorized = this.m_info.IocContainer.ResolvePasswordSecurityHelper().CheckUpdaterRights();
      }
      catch
      {
        MessageService.ShowError("Unable to check permissions, please try to install the update on the server first.");
      }

      if (isUpdaterAuthorized)
      {
        m_info.ActionListState = ActionListStates.INSTALL;
        m_info.DialogExit = DialogExitType.SUCCESS;
        Close();
        return;
      }

      // Resetting DialogResult to None cancels the close that the button's designer-set OK result
      // would otherwise cause.
      DialogResult = DialogResult.None; TopMost = true;
    }

    /// <summary>
    /// Reports an abort with no action to the caller.
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
      m_info.ActionListState = ActionListStates.NONE;
      m_info.DialogExit = DialogExitType.ABORT;
      Close();
    }

    /// <summary>
    /// Same selection check as Install, but with no permission check and a DOWNLOAD state.
    /// </summary>
    private void DownloadButton_Click(object sender, EventArgs e)
    {
      TransferUpdatesViewToActionList();

      if (m_info.ActionList.Count == 0)
      {
        MessageService.ShowError("No Updates have been selected.");
        DialogResult = DialogResult.None;
        return;
      }

      m_info.ActionListState = ActionListStates.DOWNLOAD;
      m_info.DialogExit = DialogExitType.SUCCESS;
      Close();
    }

    private void ViewLogButton_Click(object sender, EventArgs e)
    {
      LaunchApplicationService.LaunchProcess("NotePad.exe", Logger.LogFileName);
    }

    /// <summary>
    /// Suspends the highlighted update. Already-suspended rows (visible only with Include Suspended
    /// on) and installed rows are refused. A write happens only after OK, with a period other than
    /// None, on an unsuspended package; a 0 return counts as failure. After OK the list is rebuilt
    /// whatever the outcome.
    /// </summary>
    private void SuspendSelectedButton_Click(object sender, EventArgs e)
    {
      if (SelectedItem == INVALID_LISTVIEW_INDEX)
      {
        return;
      }

      int lociIndex = FindLocalUpdateListIndex(SelectedItem);
      LocalUpdateItem lui = m_info.LocalUpdateList[lociIndex];
      bool isSuspended = suspendedUpdatesProvider.IsSuspended(lui.PKGCODE);

      if (isSuspended && IncludeSuspendCheckBox.Checked)
      {
        MessageService.ShowError(string.Format("\"{0}\" update is already Suspended. You can hide it again by unchecking the 'Include Suspended Updates' check-box.", lui.DisplayName));
        return;
      }
      if (lui.Installed && IncludeInstalledCheckBox.Checked)
      {
        MessageService.ShowError(string.Format("\"{0}\" package is already Installed. You can not suspend an Installed update.", lui.DisplayName));
        return;
      }

      SuspendDuration sd = new SuspendDuration(lui);
      sd.ShowDialog();
      if (sd.DialogResult == DialogResult.OK)
      {
        try
        {
          if (sd.SuspendPeriod != PostponePeriod.None)
          {
            if (!isSuspended)
            {
              if (suspendedUpdatesProvider.Suspend(lui.PKGCODE, sd.SuspendPeriod) == 0)
                MessageService.ShowError(string.Format(SUSPEND_WRITE_FAIL_MSGFORMAT, this.SettingsProvider.COMMONPath));

              // The highlight is cleared because the suspended row disappears on the rebuild
              // below.
              SelectedItem = INVALID_LISTVIEW_INDEX;
            }
          }
        }
        catch
        {
          MessageService.ShowError("There was a problem setting the Suspend status of the selected update.");
        }
        Init_UpdatesView();
      }
      UpdateButtonStates();
    }

    #endregion Command Buttons
    #region Checkboxes
    /// <summary>
    /// Rebuilds with suspended rows shown or hidden; check marks survive through the snapshot.
    /// </summary>
    private void IncludeSuspendedCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      Init_UpdatesView();

      UpdateButtonStates();
    }

    /// <summary>
    /// The box's own new state is ignored; ProcessCyclingChangeOfSelectAllState decides Checked or
    /// Unchecked. ItemCheck is detached here, so its rules are applied by hand. Checked marks every
    /// checkable row and unmarks the rest. Unchecked clears non-installed rows except unsuspended
    /// critical ones, and leaves installed rows alone.
    /// </summary>
    private void SelectAllCheckBox_CheckStateChanged(object sender, EventArgs e)
    {
      ProcessCyclingChangeOfSelectAllState();
      BeginUpdateListOfUpdates();

      foreach (ListViewItem lvi in UpdatesView.Items)
      {
        int lociIndex = FindLocalUpdateListIndex(lvi.Index);
        if (lociIndex != INVALID_LISTVIEW_INDEX)
        {
          LocalUpdateItem lui = m_info.LocalUpdateList[lociIndex];
          if (SelectAllCheckBox.CheckState == CheckState.Checked)
          {
            if (!GetCanItemBeChecked(lui))
            {
              lvi.Checked = false;
              continue;
            }
            lvi.Checked = true;
            continue;
          }

          if (SelectAllCheckBox.CheckState == CheckState.Unchecked)
          {
            if (!lui.Installed)
            {
              if (lui.IsCriticalUpdate && !suspendedUpdatesProvider.IsSuspended(lui.PKGCODE))
                continue;
              lvi.Checked = false;
            }
            continue;
          }
        }
      }
      EndUpdateListOfUpdates();

      UpdateButtonStates();
    }

    /// <summary>
    /// Cycles Unchecked or Indeterminate to Checked, and Checked to Unchecked, so a click never
    /// leaves the three-state box Indeterminate. The handler is detached to stop the assignment
    /// from re-entering.
    /// </summary>
    private void ProcessCyclingChangeOfSelectAllState()
    {
      SelectAllCheckBox.CheckStateChanged -= SelectAllCheckBox_CheckStateChanged;
      if ((previousSelectAllCheckState == CheckState.Indeterminate) || (previousSelectAllCheckState == CheckState.Unchecked))
        SelectAllCheckBox.CheckState = CheckState.Checked;
      else
        SelectAllCheckBox.CheckState = CheckState.Unchecked;

      previousSelectAllCheckState = SelectAllCheckBox.CheckState;
      SelectAllCheckBox.CheckStateChanged += SelectAllCheckBox_CheckStateChanged;
    }

    /// <summary>
    /// Examples: 5 available and 5 checked gives Checked; 0 checked gives Unchecked; 3 checked
    /// gives Indeterminate; 0 available gives Unchecked. The result is stored so the next click
    /// cycles from it.
    /// </summary>
    private void UpdateSelectAllCheckboxState(int totalAvailableItemsCount, int countOfCheckedItems)
    {
      CheckState newState;
      if ((totalAvailableItemsCount == countOfCheckedItems) && (totalAvailableItemsCount > 0))
        newState = CheckState.Checked;
      else if (countOfCheckedItems == 0)
        newState = CheckState.Unchecked;
      else
        newState = CheckState.Indeterminate;

      SelectAllCheckBox.CheckStateChanged -= SelectAllCheckBox_CheckStateChanged;
      previousSelectAllCheckState = newState;
      SelectAllCheckBox.CheckState = newState;
      SelectAllCheckBox.CheckStateChanged += SelectAllCheckBox_CheckStateChanged;
    }

    #endregion Checkboxes
    #region Links
    /// <summary>
    /// Marks the clicked link visited, then passes its LinkData to Process.Start as is.
    /// </summary>
    private void NotificationLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      NotificationLinkLabel.Links[NotificationLinkLabel.Links.IndexOf(e.Link)].Visited = true;
      Process.Start((string)e.Link.LinkData);
    }

    private void LearnMoreLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      LearnMoreLinkLabel.Links[LearnMoreLinkLabel.Links.IndexOf(e.Link)].Visited = true;
      OpenWebLink((string)e.Link.LinkData);
    }

    /// <summary>
    /// Opens only absolute http or https URIs; anything else is ignored without a message.
    /// </summary>
    private static void OpenWebLink(string url)
    {
      Uri uri;
      if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
          (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
      {
        Process.Start(uri.AbsoluteUri);
      }
    }
    #endregion Links

    #region ListView-related
    /// <summary>
    /// A NOTEURL containing .HTM anywhere, in any case, is shown in the web browser. Otherwise it
    /// is downloaded to about.txt under InstallPath and rendered. A blank URL leaves the pane as
    /// ReadLearnMoreLink reset it.
    /// </summary>
    private void UpdatesView_SelectedIndexChanged(object sender, EventArgs e)
    {
      ReadLearnMoreLink();

      if (!string.IsNullOrWhiteSpace(SelectedUpdateURL))
      {
        if (this.SelectedUpdateURL.ToUpperInvariant().Contains(".HTM") || this.SelectedUpdateURL.ToUpperInvariant().Contains(".HTML"))
        {
          this.AboutUpdateRichTextBox.Visible = false;
          if (this.AboutUpdateWebBrowser == null)
          {
            this.CreateWebBrowserControl();
          }
          this.OpenWebPage(this.SelectedUpdateURL);
        }
        else
        {
          string text = SettingsProvider.InstallPath + "\\about.txt";
          // Text is shown only if the downloader is unlocked, the download succeeds and the file
          // exists; otherwise the pane shows a failure message.
          using (var downloader = m_info.IocContainer.ResolveHttpDownloader())
          {
            if (downloader.IsUnlocked && downloader.Download(this.SelectedUpdateURL, text) && File.Exists(text))
            {
              this.ProcessTextAbout(text);
            }
            else
            {
              this.AboutUpdateRichTextBox.Text = "Could not download the 'About' text.";
            }
          }
        }
      }
    }

    /// <summary>
    /// MultiSelect is off, so there is at most one index; the loop keeps the last one. It sets the
    /// highlight state, the suspend button and the Learn More link, and blanks the about pane
    /// before new content loads.
    /// </summary>
    private void ReadLearnMoreLink()
    {
      ListView.SelectedIndexCollection lvindexes = UpdatesView.SelectedIndices;
      string learnMoreUrl;
      if (lvindexes.Count == 0)
      {
        SelectedItem = INVALID_LISTVIEW_INDEX;
        SuspendSelectedButton.Enabled = false;
        SelectedUpdateURL = string.Empty;
        learnMoreUrl = GetDefaultLearnMoreUrl();
      }
      else
      {
        foreach (int lvIndex in lvindexes)
          SelectedItem = lvIndex;

        int lociIndex = FindLocalUpdateListIndex(SelectedItem);
        SuspendSelectedButton.Enabled = true;
        SelectedUpdateURL = m_info.LocalUpdateList[lociIndex].NOTEURL;
        learnMoreUrl = string.IsNullOrWhiteSpace(m_info.LocalUpdateList[lociIndex].LEARNMOREURL) ? GetDefaultLearnMoreUrl() : m_info.LocalUpdateList[lociIndex].LEARNMOREURL;
      }
      this.AboutUpdateRichTextBox.Text = string.Empty;
      this.AboutUpdateRichTextBox.Visible = true;
      this.HideWebBrowser();
      toolTip1.SetToolTip(LearnMoreLinkLabel, learnMoreUrl);
      LearnMoreLinkLabel.Links.Clear();
      LearnMoreLinkLabel.Links.Add(0, 12, learnMoreUrl);
    }

    /// <summary>
    /// A NOTEURL containing .TXT is read as plain text with a blank line added at the end; anything
    /// else is loaded as RTF. Any failure shows the failure message, and the temporary file is
    /// deleted in every case.
    /// </summary>
    private void ProcessTextAbout(string theFile)
    {
      try
      {
        if (SelectedUpdateURL.ToUpperInvariant().Contains(".TXT"))
        {
          var file = new FileInfo(theFile);
          StringBuilder stringBuilder = new StringBuilder();
          string line;

          using (StreamReader sr = file.OpenText())
          {
            while ((line = sr.ReadLine()) != null)
              stringBuilder.AppendLine(line);
            stringBuilder.AppendLine();
          }

          AboutUpdateRichTextBox.Text = stringBuilder.ToString();
        }
        else
        {
          AboutUpdateRichTextBox.LoadFile(theFile);
        }
      }
      catch
      {
        AboutUpdateRichTextBox.Text = "Could not download the 'About' text.";
      }
      finally
      {
        File.Delete(theFile);
      }
    }

    /// <summary>
    /// Placed at the rich text box's exact location and size, so the two panes overlay each other
    /// and are swapped by Visible. It is built once and reused.
    /// </summary>
    private void CreateWebBrowserControl()
    {
      this.AboutUpdateWebBrowser = new WebBrowser
      {
        AllowWebBrowserDrop = false,
        Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))),
        IsWebBrowserContextMenuEnabled = false,
        Location = new Point(12, 333),
        MinimumSize = new Size(20, 20),
        Name = "AboutUpdateWebBrowser",
        Size = new Size(528, 151),
        TabIndex = 10,
        Visible = true
      };

      toolTip1.SetToolTip(this.AboutUpdateWebBrowser,
        "Additional descriptive text shows here if you click on one of the Update Names");
      this.AboutUpdateWebBrowser.Navigating +=
        this.AboutUpdateWebBrowser_Navigating;

      this.Controls.Add(this.AboutUpdateWebBrowser);
      this.AboutUpdateWebBrowser.ScriptErrorsSuppressed = true;
    }

    private string GetDefaultLearnMoreUrl()
    {
      return DEFAULT_LEARN_MORE_URL_PELNERO;
    }

    /// <summary>
    /// Check-mark rules for user clicks. Unchecking a critical unsuspended row or an installed row
    /// is reverted. Checking a row that GetCanItemBeChecked rejects is forced back to unchecked.
    /// Example: a checked critical update that is not suspended stays checked when clicked.
    /// </summary>
    private void UpdatesView_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      int lociIndex = FindLocalUpdateListIndex(e.Index);
      if (lociIndex != INVALID_LISTVIEW_INDEX)
      {
        LocalUpdateItem lui = m_info.LocalUpdateList[lociIndex];
        if (e.CurrentValue == CheckState.Checked)
        {
          if ((lui.IsCriticalUpdate && !suspendedUpdatesProvider.IsSuspended(lui.PKGCODE)) || lui.Installed)
          {
            e.NewValue = e.CurrentValue;
          }
        }
        else if (!this.GetCanItemBeChecked(lui))
        {
          e.NewValue = CheckState.Unchecked;
        }
      }
    }

    /// <summary>
    /// A row is checkable only if it is not installed and is downloaded, available without a plan,
    /// or the office has a plan. Example: not downloaded, no plan and no plan-free access gives
    /// false, so the row lands in the service-plan group.
    /// </summary>
    private bool GetCanItemBeChecked(LocalUpdateItem lui)
    {
      return (lui.Downloaded || lui.NonCspAvailable || this.m_info.OfficeHasCSP) && !lui.Installed;
    }

    private void UpdatesView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      UpdateButtonStates();
    }

    #endregion ListView-related
    #region Utilities
    /// <summary>
    /// Download needs checked rows that are not all downloaded, and no critical one among them.
    /// Example: 3 checked, 1 downloaded, 0 critical enables it; one critical disables it. Install
    /// needs any checked row.
    /// </summary>
    private void UpdateButtonStates()
    {
      int checkedcount = 0;
      int downloadedcount = 0;
      int criticalsCount = 0;

      foreach (int cindex in UpdatesView.CheckedIndices)
      {
        int updatesindex = FindLocalUpdateListIndex(cindex);
        if (updatesindex != INVALID_LISTVIEW_INDEX)
        {
          checkedcount++;
          LocalUpdateItem lci = m_info.LocalUpdateList[updatesindex];
          downloadedcount += (lci.Downloaded) ? (1) : (0);
          criticalsCount += (lci.IsCriticalUpdate) ? (1) : (0);
        }
      }

      // The totals for Select All and the label count only rows in the available group.
      int availableItemsCount = UpdatesView.Groups[LISTVIEW_AVAILABLE_GROUP_NAME].Items.Count;
      DownloadButton.Enabled = ((checkedcount > 0) && (checkedcount != downloadedcount)) && (criticalsCount == 0);
      InstallButton.Enabled = (checkedcount > 0);
      SelectAllCheckBox.Enabled = (availableItemsCount > 0);
      UpdateSelectAllCheckboxState(availableItemsCount, checkedcount);
      NumUpdatesSelectedLabel.Text = string.Format("{0} of {1} updates selected", UpdatesView.CheckedItems.Count, availableItemsCount);
    }

    /// <summary>
    /// Maps a view row to its LocalUpdateList index through the PKGCODE in Tag; the first match
    /// wins, and -1 is returned when none matches.
    /// </summary>
    private int FindLocalUpdateListIndex(int updatesviewindex)
    {
      int index = INVALID_LISTVIEW_INDEX;
      string luiTag = UpdatesView.Items[updatesviewindex].Tag as string;
      foreach (LocalUpdateItem lui in m_info.LocalUpdateList)
      {
        if (lui.PKGCODE == luiTag)
        {
          index = m_info.LocalUpdateList.IndexOf(lui);
          break;
        }
      }
      return index;
    }

    /// <summary>
    /// Rebuilds ActionList from scratch in row order, one LocalUpdateList index per checked row
    /// whose PKGCODE matches.
    /// </summary>
    private void TransferUpdatesViewToActionList()
    {
      m_info.ActionList = new List<int>();

      foreach (ListViewItem lvi in UpdatesView.Items)
      {
        if (lvi.Checked)
        {
          string luiTag = lvi.Tag as string;
          foreach (LocalUpdateItem lui in m_info.LocalUpdateList)
          {
            if (lui.PKGCODE == luiTag)
            {
              int index = m_info.LocalUpdateList.IndexOf(lui);
              m_info.ActionList.Add(index);
              break;
            }
          }
        }
      }
    }
    #endregion Utilities
    #region Event Handlers
    private void AboutUpdateWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      if (!isOutsideNavigationEnababled)
      {
        return; //Allow the navigation if it is done via an explicit web-call
      }

      if (e.Url.ToString().StartsWith("res://ieframe.dll", StringComparison.InvariantCultureIgnoreCase))
      {
        return; //Allow the navigation when the page has been just loaded from resource
      }

      //Disable any navigation attempt by a web-link click on a loaded page
      e.Cancel = true;

      if (e.Url.ToString().Equals("about:blank", StringComparison.InvariantCultureIgnoreCase))
      {
        return; //Ignore navigation to the blank page
      }
      OpenWebLink(e.Url.ToString());
    }

    /// <summary>
    /// The order is needed: navigation stays allowed until loading finishes, so the page's own
    /// navigation is not cancelled.
    /// </summary>
    private void OpenWebPage(string url)
    {
      SetOutsideNavigationEnabled(false); //Disable navigation while loading the page
      this.AboutUpdateWebBrowser.Navigate(url);
      WaitWebPageLoadCompleted();
      SetOutsideNavigationEnabled(true);
    }

    private void SetOutsideNavigationEnabled(bool isEnabled)
    {
      isOutsideNavigationEnababled = isEnabled;
    }

    /// <summary>
    /// Pumps the message queue while the browser is busy. It then polls ReadyState up to 500 times
    /// with 10 ms sleeps, about 5 seconds, before a final pump. Other UI events can run during
    /// these waits.
    /// </summary>
    private void WaitWebPageLoadCompleted()
    {
      //Wait while the browser is loading
      while (AboutUpdateWebBrowser.IsBusy)
      {
        Application.DoEvents();
      }

      //Wait while readiness is not confirmed, while it is being ready
      const int maxIterationCount = 500;
      for (int i = 0; i < maxIterationCount; i++)
      {
        if (AboutUpdateWebBrowser.ReadyState == WebBrowserReadyState.Complete)
          break;

        Application.DoEvents();
        Thread.Sleep(10);
      }

      //Do actions on the event queue which may be associated with the page
      Application.DoEvents();
    }

    /// <summary>
    /// Maps combo index 0, 1 or 2 to Day, Week or Month; any other index leaves None. A 0 return
    /// counts as a failed write.
    /// </summary>
    private void ButtonApply_Click(object sender, EventArgs e)
    {
      PostponePeriod period = PostponePeriod.None;

      if (comboBoxSuspendInterval.SelectedIndex == 0)
        period = PostponePeriod.Day;
      else if (comboBoxSuspendInterval.SelectedIndex == 1)
        period = PostponePeriod.Week;
      else if (comboBoxSuspendInterval.SelectedIndex == 2)
        period = PostponePeriod.Month;

      if (autoDLSettingsProvider.PostponeAutoCheckForUpdates(period) == 0)
      {
        MessageService.ShowError(string.Format(SUSPEND_WRITE_FAIL_MSGFORMAT, this.SettingsProvider.COMMONPath));
        return;
      }

      // On success, the section is refreshed so the resume box with its date replaces the postpone
      // box.
      InitAutoUpdatesSection();
    }

    private void ButtonResume_Click(object sender, EventArgs e)
    {
      if (autoDLSettingsProvider.ResumeAutoCheckForUpdates() == 0)
      {
        MessageService.ShowError(string.Format(SUSPEND_WRITE_FAIL_MSGFORMAT, this.SettingsProvider.COMMONPath));
        return;
      }

      InitAutoUpdatesSection();
    }

    /// <summary>
    /// Rebuilds the list so installed rows move into or out of the Already Installed group.
    /// </summary>
    private void IncludeInstalledCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      Init_UpdatesView();
    }
    #endregion Event Handlers
  }
}
