/*
 * Runs the form's lifecycle and its window-message handling. Load picks the startup entity from
 * the command-line arguments and closes the form if that entity is missing or invalid. Otherwise
 * it builds the acquire and unpack menus, applies the saved layout, joins the clipboard viewer
 * chain and sets the title and status. Shown then prompts about unfiled items and file-watch
 * setup. FormClosed undoes Load: it leaves the clipboard chain, saves the settings and disposes
 * the viewer and the manager. WndProc keeps the clipboard chain intact through
 * _clipboardViewerNext, which RegisterClipboardViewer sets and UnregisterClipboardViewer consumes,
 * and passes registered messages on to the patient refresh handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Rallato.SettingsEngine;
using Rallato.Controls;
using Rallato.Common;
using Rallato.Common.WinInvoke;
using Rallato.POAssist.Documents;
using Rallato.POAssist;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Unpacker;
using Rallato.Document.Viewer;
using Rallato.Document.Viewer.CommonUI;
using Rallato.Document.Viewer.DocumentControls.ToolBars;
using Rallato.Document.Viewer.DocumentControls.DocumentImageManipulation;
using Pelnero.Common.Helpers;
using Pelnero.Common.Interfaces;
using HealthHistoryAlerts;
using Rallato.Document.CommonUtils.AccountingInterface;
using Brivino.Logging.Util;
using Rallato.Shared.StartupInfo;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Brivino.Logging;

namespace DocumentCenter
{
	public partial class DocCtrForm : Form, ISettingEngineAware
	{
		// Events:
		private void DocCtrForm_Load(object sender, System.EventArgs e)
		{
            // TopMost stays true while the startup entity is chosen, which keeps the form in
            // front, and both branches below set it back to false.
            TopMost = true;
            SelectStartupEntity(Environment.GetCommandLineArgs(), true);
			// When there is no valid default entity, the form closes without building menus or
			// joining the clipboard chain, but the password check after this if/else still runs.
			if (_filter.DefaultEntity == null || !_filter.DefaultEntity.IsValid)
            {
                TopMost = false;
				Close();
			}
            else
            {
                // Populate acquire menu
                PopupMenuTool acquireMenu = (PopupMenuTool)ultraToolbarsManager1.Tools["Acquire"];
                // "Acquire" and "AcquireToolbar" are keys of tools defined on
                // ultraToolbarsManager1, and the casts and lookups depend on those keys existing.
                UltraToolbar acquireToolbar = ultraToolbarsManager1.Toolbars["AcquireToolbar"];
                _acquisitionManager.PopulateInfragisticsAcquireMenu(this.ultraToolbarsManager1, acquireMenu, acquireToolbar);

                // FormClosed writes the layout back under the same "DocumentCenter"
                // shared-resource name, so the two names must stay in step.
                SettingsEngine.ApplySettingFile(this, "DocumentCenter", ESettingFileType.SharedResource, "");

                AddUnpackAllMenuItem();

                // Stores the next viewer handle that WndProc forwards to and that FormClosed needs
                // to unhook this window.
                RegisterClipboardViewer();

                this.Text = "Molarix Document Center - " + _filter.FilterDescription;
                ultraStatusBar1.Text = GetStatusString();
                EnableOutputButtons(false);
                EnableToolbarItems();
                TopMost = false;
                this.BringToFront();

                // Apply setings
                ApplyTreeViewStateSettings();
            }

            // check for zeni password
            if (!_filter.Manager.IsThereAValidPasswordForZENI())
            {
                // The warning is shown before the repair attempt, and the user can only
                // acknowledge it.
                MessageBox.Show("Molarix has found an issue that will cause problems creating documents in the Document Center.\n\nThis can happen if a backup has been restored or other changes to the database have occurred.\n\nIf this message persists it could indicate a significant problem and you should contact Molarix Support to correct the issue.\n\nSelect the \"OK\" button below to correct this issue and use the Document Center.", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                _filter.Manager.CreateZeniPassword();

                // The check runs again after the password is created, and if it still fails only a
                // message is shown and the form stays open.
                if (!_filter.Manager.IsThereAValidPasswordForZENI())
                {
                    MessageBox.Show("Unable to reset document center password.", "Document Center");
                }
            }
        }

        /// <summary>
        /// The tool key "Unpack ALL Documents" both registers the button and names it for insertion
        /// at index 5 of the File popup on the first toolbar.
        /// </summary>
        private void AddUnpackAllMenuItem()
        {
            // if unpacker is enabled add a menu item
            if (Unpacker.IsEnabled())
            {
                try
                {
                    ButtonTool unpackAllButtonTool = new ButtonTool("Unpack ALL Documents");
                    unpackAllButtonTool.SharedProps.Caption = "&Unpack ALL Documents";
                    unpackAllButtonTool.SharedProps.Category = "FileMenu";
                    Infragistics.Win.Appearance imageAppearance = new Infragistics.Win.Appearance();
                    unpackAllButtonTool.SharedProps.AppearancesLarge.Appearance = imageAppearance;
                    unpackAllButtonTool.SharedProps.AppearancesSmall.Appearance = imageAppearance;
                    this.ultraToolbarsManager1.Tools.Add(unpackAllButtonTool);

                    (this.ultraToolbarsManager1.Toolbars[0].Tools["File"] as PopupMenuTool).Tools.InsertTool(5, "Unpack ALL Documents");
                }
                catch (Exception e)
                {
                    // A failure is only written to the console, and the form carries on without
                    // the menu item.
                    Console.WriteLine("There was an issue getting the unpack menu item registered with the toolbar. [" + e.Message + "]");
                }
            }
        }
		private void DocCtrForm_Shown(object sender, System.EventArgs e)
		{
            int num = _filter.Manager.UnfiledAttachments.Count;
            // The prompt appears only when the count is strictly greater than BIG_NUM_OF_UNFILED.
            if (num > BIG_NUM_OF_UNFILED)
            {
                if (MessageBox.Show("There are a number of items in the Unfiled Documents that have not been attached.  \n\nDo you want to open the Unfiled Documents now?", "Molarix Software", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    UnfiledForm.Launch(_acquisitionManager.UnfiledCaptureDevice);
            }

            // This runs whatever the answer to the unfiled prompt was.
            if (!_acquisitionManager.FileWatchCaptureDevice.DeviceHasBeenSetup())
            {
                SetupFileWatchAcquireForm.Launch(_acquisitionManager);
            }
		}

		private void DocCtrForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
            UnregisterClipboardViewer();
            // Edit mode is switched off and cached page data cleared before the settings are saved
            // and the viewer control is removed and disposed.
            this.documentViewControl1.EditModeEnabled = false;
            if (this.documentViewControl1.Document != null)
            {
                this.documentViewControl1.Document.ClearCachedPageData();
            }
			SettingsEngine.GenerateSettingFile(this, "DocumentCenter", ESettingFileType.SharedResource, "");

            Controls.Remove(documentViewControl1);
            documentViewControl1.Dispose();

           // The manager is disposed last, so no step after this may use _filter.Manager.
           _filter.Manager.Dispose();
		}

        private void RegisterClipboardViewer()
        {
            // SetClipboardViewer returns the window that follows this one in the chain, and
            // clipboard notifications must be forwarded to it.
            _clipboardViewerNext = User32.SetClipboardViewer(Handle);
        }

        private void UnregisterClipboardViewer()
        {
            // Passing the saved next handle lets Windows relink the chain around this window.
            User32.ChangeClipboardChain(Handle, _clipboardViewerNext);
        }

        /// <summary>
        /// The clipboard and close-modules messages return without reaching base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //Intercept clipboard messages from OTHER applications.
            if (m.Msg == (int)EWinMsgs.WM_DRAWCLIPBOARD)
            {
                _acquisitionManager.UpdateAcquireFromClipboardMenuState(this.ultraToolbarsManager1);
                // Forwarding WM_DRAWCLIPBOARD keeps the later viewers in the chain notified.
                Win32.SendMessage(_clipboardViewerNext, m.Msg, m.WParam, m.LParam);
            }
            else if (m.Msg == (int)EWinMsgs.WM_CHANGECBCHAIN)
            {
                // For WM_CHANGECBCHAIN, wParam is the window leaving the chain and lParam is the
                // window after it.
                if (m.WParam == _clipboardViewerNext)
                {
                    // If the next viewer was closing AWAY from us, update the NEXT link
                    _clipboardViewerNext = m.LParam;
                }
                else
                {
                    // Otherwise, pass this message on to the next link
                    Win32.SendMessage(_clipboardViewerNext, m.Msg, m.WParam, m.LParam);
                }
            }
            else if(m.Msg == StartupInfo.RallatoCloseModulesRegisteredMsgId)
            {
                // The form closes only when DoesFormHaveModalFormUp returns true.
                if(StartupInfo.DoesFormHaveModalFormUp(this))
                    this.Close();
                return;
            }
            else
            {
                // Default processing runs first, so registered messages still get base handling
                // before they are inspected.
                base.WndProc(ref m);

                // Handle the RALLATO registered messages
                ConsumeRegisteredRALLATOMessages(ref m);
            }
        }

        private void ConsumeRegisteredRALLATOMessages(ref Message m)
        {
            // The handler acts only for a single selected patient whose attachment ForiegnKey
            // equals wParam, for example WParam 42 matching ForiegnKey 42. A picture message
            // resets the picture icons and stops, while an alert message refreshes the alert flag
            // and then the alert icons.
            if (SinglePatientSelected && _filter != null && _filter.DefaultEntity != null)
            {
                if ((int)m.WParam == _filter.DefaultEntity.AttachmentKey.ForiegnKey)
                {
                    Rallato.POAssist.Patient pat = _filter.DefaultEntity as Rallato.POAssist.Patient;

                    if (m.Msg == _patientPictureMessage)
                    {
                        ResetPatientPictureIcons(pat);
                        return;
                    }

                    if (m.Msg == _patAlertMessage)
                    {
                        pat.RefreshPatientAlertFlag(false);
                        ResetPatientAlertIcons(pat);
                    }
                }
            }
        }

        private void PostDocCenterMessage()
        {
            // A message id of 0 or a default entity that is not a Patient skips the broadcast.
            // Otherwise the patient id goes out as wParam to all top-level windows, and
            // PostMessage does not wait for them.
            if (_docCenterMessage != 0)
            {
                Rallato.POAssist.Patient pat = _filter.DefaultEntity as Rallato.POAssist.Patient;
                if (pat != null)
                    Win32.PostMessage(Win32.HWND_BROADCAST, _docCenterMessage, pat.PatientId, 0);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit dispose, and not when disposing is false.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    }
}
