/*
 * Shows the unfiled documents of a capture device's filter in a tree and lets the user acquire new
 * ones, view document information, combine, delete, refresh, or reassign one document to the
 * filter's default entity. Only one window exists at a time: Launch stores it in the static _Me or
 * raises the existing one, and CloseWindow saves its layout and clears _Me when the form closes.
 * Every toolbar click goes through one handler keyed by tool name, while tree selection changes
 * and filter info changes enable or retitle those tools. On load the form joins the Windows
 * clipboard viewer chain and leaves it on close, passing chain messages on so the
 * acquire-from-clipboard menu stays current. Deletes run on a BackgroundWorker with filter events
 * suspended until the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Common.WinInvoke;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Persist.Core;
using Rallato.POAssist.Documents;
using Infragistics.Win.UltraWinToolbars;
using ToolTipInfo = Rallato.Shared.Forms.ToolTipInfo;
using Rallato.Common;
using Rallato.SettingsEngine;
using Rallato.POAssist;
using Pelnero.Common.Helpers;

namespace Rallato.Document.CommonUtils.CaptureDevices.CaptureForms
{
    /// <summary>
    /// The settings engine uses GetSaveSettings and ApplySavedSettings to capture and reapply the
    /// form's size and position.
    /// </summary>
    public class UnfiledForm : Form, ISettingEngineAware
    {

        /// <summary>
        /// Built with OnDocumentsAcquired as its callback, so every acquisition started from the
        /// acquire toolbar ends in that method.
        /// </summary>
        StandardAcqusitionManager _acquistionManager;
        /// <summary>
        /// Its Filter supplies the manager, the filter mode, the default entity and the InfoChanged
        /// and suspend/resume events that the rest of the form relies on.
        /// </summary>
        FromUnfiledCapture _device;
        private const string CUST_SIZEANDPOS = "S&P";
        private const string CUST_SHOWPREVPANEL = "ShwPnl";

        /// <summary>
        /// The single open instance. It is set in Launch before Show, which lets UnfiledForm_Load
        /// see it, and it is cleared in CloseWindow so the next Launch builds a new form.
        /// </summary>
        private static UnfiledForm _Me = null;
        public static bool Showing
        {
            get { return _Me != null; }
        }


        /// <summary>
        /// The window that followed this one in the clipboard viewer chain when it registered, or
        /// its replacement after a WM_CHANGECBCHAIN. Chain messages are forwarded to it.
        /// </summary>
        private IntPtr _ClipboardViewerNext;
        /// <summary>
        /// The caption at construction, kept so the delete progress text written into Text can be
        /// undone when the worker finishes.
        /// </summary>
        private string _restoreText;


        public UnfiledForm(FromUnfiledCapture device)
        {
            _device = device;
            _acquistionManager = new StandardAcqusitionManager(this.OnDocumentsAcquired);
            InitializeComponent();

            // The designer sets Manager to null, so the tree only gets its data source here, after
            // InitializeComponent.
            unfiledDocumentTree1.Manager = _device.Filter.Manager;
            unfiledDocumentTree1.SelectionChangedEvent += new EventHandler(UnfiledDocumentTree_SelectionChangedEvent);
            // Unsubscribed in UnfiledForm_FormClosed. Without that, the filter would keep calling
            // into a closed form.
            _device.Filter.InfoChangedEvent += new InfoChanged(OnFilterChanged);

            // Fills the AcquireToolBar created in InitializeComponent with the acquire menu, so
            // this must come after InitializeComponent.
            _acquistionManager.PopulateInfragisticsAcquireMenuExcludePatPicture( ultraToolbarsManager1, null, ultraToolbarsManager1.Toolbars["AcquireToolBar"] );

            // Only SpecificEntity mode has a default entity to name. Other modes keep the generic
            // caption and the disabled state set by the designer.
            if (_device.Filter.Mode.Equals(Rallato.POAssist.Documents.EFilterMode.SpecificEntity))
            {
                ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Caption = $"Attach To {_device.Filter.DefaultEntity.Name_AttachmentNode}.";
            }
            // Read after InitializeComponent has set the designer caption.
            _restoreText = this.Text;
            ToolStripPendoHelper.InitToolbarManager(ultraToolbarsManager1);
        }

        /// <summary>
        /// Turns the acquired images into documents through the filter's manager. On Success the
        /// newest attachment is selected in the tree. UserCanceled passes silently, and any other
        /// result shows an error box.
        /// </summary>
        private void OnDocumentsAcquired(string deviceName, List<CapturedDocument> acquiredImages)
        {
            EDocumentAcquisitionResult result = _acquistionManager.CreateNewDocuments(deviceName, acquiredImages, null,
                                                                                      _device.Filter.Manager);
            if (result == EDocumentAcquisitionResult.Success)
            {
                unfiledDocumentTree1.SelectSingleAttachment(_acquistionManager.MostRecentAttachment);
            }
            else if (result != EDocumentAcquisitionResult.UserCanceled)
            {
                MessageBox.Show(
                                "Error creating attachment",
                                "Pelnero Dental Systems",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        
        /// <summary>
        /// Keeps the form single-instance. A second call restores the window from minimized and
        /// brings it forward instead of opening another one, and the device argument is then
        /// ignored.
        /// </summary>
        public static void Launch(FromUnfiledCapture device)
        {
            if (_Me == null)
            {
                _Me = new UnfiledForm(device);
                _Me.Show();
            }
            else
            {
                if (_Me.WindowState == FormWindowState.Minimized)
                {
                    _Me.WindowState = FormWindowState.Normal;
                }
                _Me.BringToFront();
            }
        }

        /// <summary>
        /// Keeps the attach tool in step with the filter. For example, with two documents selected,
        /// or in a mode other than SpecificEntity, the tool gets the generic caption and is
        /// disabled.
        /// </summary>
        private void OnFilterChanged(object changedObject, POAEventArgs e) 
        {
            // We want to change text when new doc is selected to reflect the entity level
            // we are attaching to.
            if (unfiledDocumentTree1.SelectedAttachments.Count == 1 &&
                _device.Filter.Mode.Equals(Rallato.POAssist.Documents.EFilterMode.SpecificEntity))
            {
                ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Caption =
                    string.Format("Attach To {0}.", _device.Filter.DefaultEntity.Name_AttachmentNode);
                ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Enabled = true;
            }
            else
            {
                ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Caption =
                    "Attach To Selected Document Center Entity";
                ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Enables each tool by selection count: attach needs exactly one and SpecificEntity mode,
        /// information needs exactly one, delete needs at least one, and combine is left to the
        /// tree's own test.
        /// </summary>
        void UnfiledDocumentTree_SelectionChangedEvent(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> selectedDocs = unfiledDocumentTree1.SelectedAttachments;

            ultraToolbarsManager1.Tools["AttachToFilterEntity"].SharedProps.Enabled =
                selectedDocs.Count == 1 && _device.Filter.Mode.Equals(Rallato.POAssist.Documents.EFilterMode.SpecificEntity);
            ultraToolbarsManager1.Tools["Combine Documents"].SharedProps.Enabled =
                unfiledDocumentTree1.CanSelectedDocumentBeCombined;
            ultraToolbarsManager1.Tools["Document Information"].SharedProps.Enabled = (selectedDocs.Count == 1);
            ultraToolbarsManager1.Tools["Delete"].SharedProps.Enabled = (selectedDocs.Count > 0);
        }

        /// <summary>
        /// Moves one unfiled attachment to the filter's default entity, with filter events
        /// suspended so the tree is not rebuilt midway. The device defaults are first copied onto
        /// the original document. Without the information step, the attachment is reassigned
        /// directly, and NoAction counts as success. Otherwise a second attachment is created on
        /// the default entity, and the dialog's result decides which attachment is deleted.
        /// </summary>
        private void HandleAttachToCurrentEntity(DCDocumentAttachment orgAttachment)
        {
            _device.Filter.SuspendEvents();
            try
            {
                // First create a new attachment and/or document on the specified root entity
                DCDocument orgDoc = orgAttachment.Document;
                DCDeviceDefaults defaults = _acquistionManager.GetDeviceDefaults(_device.DeviceName, _device.Filter.Manager);

                // Copy any defaults from the device to the original document
                if (!string.IsNullOrWhiteSpace(defaults.Description))
                {
                    orgDoc.Description = defaults.Description;
                }

                if (defaults.Category != null && defaults.Category.IsValid)
                {
                    orgDoc.Category = defaults.Category;
                }

                // if we are not showing DocInfoForm prior to scanning we need to apply any defaults for
                // category and description. In addition, after applying defaults we want to save the document.
                if (!defaults.ShowDocumentInformation)
                {
                    // The category passed here is the one just taken from the defaults, if any
                    // were valid.
                    DBOpResult r = orgAttachment.RassignUnfiledDocument(_device.Filter.DefaultEntity, orgDoc.Category);
                    if (r.Result != EDBResult.Success && r.Result != EDBResult.NoAction)
                    {
                        MessageBox.Show(
                            "There was an error reassigning the document.",
                            "Pelnero Dental Systems",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        Console.WriteLine($"There was an error reassigning the document: {r.AdditionalInfoText}");
                    }
                }
                else
                {
                    // Else launch document info form to allow the user to change over these defaults.
                    // if they cancel from this form or the original document create form, delete the
                    // new attach node's parent document
                    DCDocumentAttachment newAttachment = orgAttachment.Document.CreateNewAttachment(_device.Filter.DefaultEntity.AttachmentKey);
                    // Cancel deletes the new attachment and anything else deletes the original, so
                    // after the dialog only one of the two attachments remains.
                    if (newAttachment != null)
                    {
                        // An empty description or the placeholder text means the document was
                        // never described, so the full information form opens on the new
                        // attachment. Otherwise the unfiled variant opens on its document.
                        if (string.IsNullOrEmpty(orgDoc.Description) || orgDoc.Description.Equals("Temporary-Document-Description"))
                        {
                            if (DocumentInfoForm.Launch(newAttachment, _device.Filter.Manager) == DialogResult.Cancel)
                            {
                                newAttachment.DbDelete();
                            }
                            else
                            {
                                orgAttachment.DbDelete();
                            }
                        }
                        else if (DocumentInfoForm.LaunchForUnfiled(newAttachment.Document, _device.Filter.Manager) ==
                            DialogResult.Cancel)
                        {
                            newAttachment.DbDelete();
                        }
                        else
                        {
                            orgAttachment.DbDelete();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred while attaching unfiled document to filter's entity. :" + e.Message);
            }
            // Placed after the catch, which does not rethrow, so events resume even when the
            // reassignment threw.
            _device.Filter.ResumeEvents();
        }

        /// <summary>
        /// The keys must match the tool keys created in InitializeComponent. Keys not listed, such
        /// as "Always on Top" and "Acquire", fall to default and do nothing here.
        /// </summary>
        void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            string tool = e.Tool.Key;

            switch (tool)
            {
                case "Document Information":
                    DocumentInfoButton_Click();
                    break;
                case "AttachToFilterEntity":
                    Attach2CurrentEntity_Click();
                    break;
                case "Delete":
                    DeleteButton_Click();
                    break;
                case "Refresh":
                    RefreshButton_Click();
                    break;
                case "Combine Documents":
                    CombineButton_Click();
                    break;
                default:
                    break;
            }
        }

        private void DeleteButton_Click()
        {
            // Short-circuit evaluation shows only the prompt that fits the count. With nothing
            // selected, neither prompt appears and nothing is deleted.
            if ((unfiledDocumentTree1.SelectedAttachments.Count == 1
                    && MessageBox.Show("DELETE document?", "Pelnero Dental Systems",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                || (unfiledDocumentTree1.SelectedAttachments.Count > 1
                    && MessageBox.Show("Delete ALL selected documents?", "Pelnero Dental Systems",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes))
            {
                // The notice appears before the worker starts, for example at 16 selected
                // documents but not at 15.
                if (unfiledDocumentTree1.SelectedAttachments.Count > 15)
                {
                    MessageBox.Show("Deleting a large number of documents can take some time, please be patient.", "Pelnero Dental Systems",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                PerformThreadedDelete(unfiledDocumentTree1.SelectedAttachments);
            }
        }

        /// <summary>
        /// Filter events are suspended here on the UI thread and resumed in
        /// Worker_RunWorkerCompleted, so the tree stays still for the whole background delete.
        /// </summary>
        private void PerformThreadedDelete(List<DCDocumentAttachment> deleteTheseGuys)
        {
            BackgroundWorker wrk = new BackgroundWorker();
            wrk.DoWork += Worker_DoWork;
            wrk.RunWorkerCompleted += Worker_RunWorkerCompleted;
            _device.Filter.SuspendEvents();
            wrk.RunWorkerAsync(deleteTheseGuys);
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so Text
        /// can be set directly.
        /// </summary>
        void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Text = _restoreText;
            _device.Filter.ResumeEvents();
        }

        /// <summary>
        /// Runs on a pool thread. updateUI is true, so PerformDelete writes its progress into the
        /// caption through Invoke.
        /// </summary>
        void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            PerformDelete(e.Argument as List<DCDocumentAttachment>,true);
        }

        /// <summary>
        /// Deletes every attachment over one connection and commits once at the end. If any delete
        /// throws, the exception is logged and Commit is skipped. For three documents the caption
        /// reads "Deleting  1 of 3", then 2 and 3, before each delete.
        /// </summary>
        private void PerformDelete(List<DCDocumentAttachment> deleteTheseGuys, bool updateUI = false)
        {
            _device.Filter.SuspendEvents();
            try
            {
                Manager m = new Manager();
                using (Connection connection = m.CreateConnection())
                {
                    int totalDocs = deleteTheseGuys.Count;
                    int currentDoc = 1;
                    string progress;
                    connection.Open(true);
                    foreach (DCDocumentAttachment a in deleteTheseGuys)
                    {
                        if (updateUI)
                        {
                            progress = $"Deleting  {currentDoc} of {totalDocs}";
                            // Form properties must be set on the UI thread, so calls from the
                            // worker are marshalled with Invoke.
                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(() => { Text = progress; }));
                            }
                            else
                            {
                                Text = progress;
                            }
                            currentDoc++;
                        }
                        a.DbDelete(connection);
                    }
                    connection.Commit();
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error deleting unfiled documents: {e.Message}");
            }
            // Paired with the suspend above and placed after the catch, so it runs whether or not
            // the deletes failed.
            _device.Filter.ResumeEvents();
        }


        private void UnfiledForm_Load(object sender, EventArgs e)
        {
            // _Me is already set when Launch shows the form, so the saved layout is applied to
            // this instance.
            if (_Me != null)
            {
                // Apply the saved size and position for this window however the form setting wil break the "Always on top" functionality
                SettingsEngine.SettingsEngine.ApplySettingFile(_Me, "DCUFF", ESettingFileType.Layout, "");
            }
            // Handle exists by Load, which SetClipboardViewer needs.
            RegisterClipboardViewer();
        }

        /// <summary>
        /// Teardown order: unsubscribe from the filter, drop the selection, save the layout and
        /// clear _Me through CloseWindow, clean up the tree, then leave the clipboard chain while
        /// Handle is still valid.
        /// </summary>
        private void UnfiledForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removal matches by delegate equality, so a new delegate for the same method and
            // target removes the one added in the constructor.
            _device.Filter.InfoChangedEvent -= new InfoChanged(OnFilterChanged);
            if( unfiledDocumentTree1.SelectedAttachments != null )
                unfiledDocumentTree1.SelectedAttachments.Clear();
            unfiledDocumentTree1.SelectedAttachments = null;
            CloseWindow();
            unfiledDocumentTree1.CleanupMembers();
            UnregisterClipboardViewer();
        }

        /// <summary>
        /// Writes the layout file under the same name that UnfiledForm_Load applies, then frees the
        /// singleton. When no form is open it does nothing.
        /// </summary>
        public static void CloseWindow()
        {
            if (_Me != null)
            {
                SettingsEngine.SettingsEngine.GenerateSettingFile(_Me, "DCUFF", ESettingFileType.Layout, "");
                _Me = null;
            }
        }

        public SettingsArray GetSaveSettings()
        {
            SettingsArray tReturn = new SettingsArray();
            // Captures the form's own placement for the settings engine.
            tReturn.AddFormInfo(this, true, false);
            return tReturn;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }


        private void RegisterClipboardViewer()
        {
            // The return value is the window that was first in the chain before this one, and it
            // becomes the forwarding target.
            _ClipboardViewerNext = User32.SetClipboardViewer(Handle);
        }

        private void UnregisterClipboardViewer()
        {
            // Splices this window out by linking it to the stored next window, which keeps the
            // rest of the chain intact.
            User32.ChangeClipboardChain(Handle, _ClipboardViewerNext);
        }

        protected override void WndProc(ref Message m)
        {
            switch ((EWinMsgs)m.Msg)
            {
                // Each clipboard change refreshes the acquire-from-clipboard menu state, then
                // passes the message down the chain so later viewers also see it.
                case EWinMsgs.WM_DRAWCLIPBOARD:
                    _acquistionManager.UpdateAcquireFromClipboardMenuState( ultraToolbarsManager1 );

                    // Send the msg at retrieved address to next clipboard viewer (i.e. the viewer that was next when you were registered)
                    Win32.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    break;
                case EWinMsgs.WM_CHANGECBCHAIN:
                    // WParam is the window leaving the chain and LParam is its successor. If the
                    // leaving window is our next one, we adopt its successor; otherwise the
                    // message is passed on. Neither clipboard case calls base.WndProc.
                    if (m.WParam == _ClipboardViewerNext)
                    {
                        _ClipboardViewerNext = m.LParam;
                    }
                    else
                    {
                        Win32.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void Attach2CurrentEntity_Click()
        {
            // The same single-selection rule that enables the attach tool.
            if (unfiledDocumentTree1.SelectedAttachments.Count == 1)
            {
                DCDocumentAttachment a = (DCDocumentAttachment)unfiledDocumentTree1.SelectedAttachments[0];
                HandleAttachToCurrentEntity(a);
            }
        }

        private void RefreshButton_Click()
        {
            // Reloads through the filter's manager, which the tree is bound to.
            _device.Filter.Manager.Refresh();
        }

        private void DocumentInfoButton_Click()
        {
            if (unfiledDocumentTree1.SelectedAttachments.Count == 1)
            {
                // Only one selected document can be shown in the information form.
                DocumentInfoForm.LaunchForUnfiled(unfiledDocumentTree1.SelectedAttachments[0].Document, _device.Filter.Manager);
            }
        }

        private void CombineButton_Click()
        {
            // The first selected document is the merge target. It is taken out of the list so it
            // is not merged into itself. For A, B and C selected, A.MergeDocuments receives [B,
            // C]. Any result other than Success shows an error.
            List<DCDocument> docs = unfiledDocumentTree1.SelectedDocuments;
            if (docs.Count > 0)
            {
                // Copy info from the first selected document to the other documents
                DCDocument firstSelectedDoc = docs[0];
                docs.Remove(firstSelectedDoc);
                DBOpResult opResult = firstSelectedDoc.MergeDocuments(docs);

                if (opResult.Result != EDBResult.Success)
                {
                    MessageBox.Show( "Unable to merge documents", "Pelnero Dental System", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the toolbars manager, so disposing it disposes the
            // toolbars too.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Combine Documents");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AttachToFilterEntity");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AcquireToolBar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Combine Documents");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Always on Top", "");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AttachToFilterEntity");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraToolbarsManager1_Toolbars_Dock_Area_Left_Tools_Acquire = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Acquire");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnfiledForm));
            this._UnfiledForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._UnfiledForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UnfiledForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UnfiledForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.unfiledDocumentTree1 = new Rallato.Document.CommonUtils.Controls.UnfiledDocumentTree();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Left
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._UnfiledForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UnfiledForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
            this._UnfiledForm_Toolbars_Dock_Area_Left.Name = "_UnfiledForm_Toolbars_Dock_Area_Left";
            this._UnfiledForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 333);
            this._UnfiledForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraToolbarsManager1.Appearance = appearance1;
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 1;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool5.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5});
            ultraToolbar1.Text = "UltraToolbar1";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.Text = "AcquireToolBar";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultraToolbarsManager1.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            appearance2.Image = resources.GetObject("appearance4.Image");
            buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool6.SharedProps.Caption = "Document Information";
            appearance3.Image = resources.GetObject("appearance5.Image");
            buttonTool7.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool7.SharedProps.Caption = "Combine Documents";
            appearance4.Image = resources.GetObject("appearance6.Image");
            buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool8.SharedProps.Caption = "Delete";
            appearance5.Image = resources.GetObject("appearance7.Image");
            buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool9.SharedProps.Caption = "Refresh";
            appearance6.Image = resources.GetObject("appearance22.Image");
            stateButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance6;
            stateButtonTool1.SharedProps.Caption = "Always on Top";
            stateButtonTool1.SharedProps.ToolTipText = "Always on Top";
            appearance7.Image = resources.GetObject("appearance18.Image");
            buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool10.SharedProps.Caption = "Attach To Selected Document Center Entity";
            buttonTool10.SharedProps.Enabled = false;
            ultraToolbarsManager1_Toolbars_Dock_Area_Left_Tools_Acquire.SharedProps.Caption = "&Acquire";
            ultraToolbarsManager1_Toolbars_Dock_Area_Left_Tools_Acquire.SharedProps.CustomizerCaption = "Acquire To Unfiled";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            stateButtonTool1,
            buttonTool10,
            ultraToolbarsManager1_Toolbars_Dock_Area_Left_Tools_Acquire});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager_ToolClick);
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Right
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._UnfiledForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UnfiledForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(591, 24);
            this._UnfiledForm_Toolbars_Dock_Area_Right.Name = "_UnfiledForm_Toolbars_Dock_Area_Right";
            this._UnfiledForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 333);
            this._UnfiledForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Top
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._UnfiledForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UnfiledForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UnfiledForm_Toolbars_Dock_Area_Top.Name = "_UnfiledForm_Toolbars_Dock_Area_Top";
            this._UnfiledForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(591, 24);
            this._UnfiledForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Bottom
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 357);
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Name = "_UnfiledForm_Toolbars_Dock_Area_Bottom";
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(591, 0);
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // unfiledDocumentTree1
            // 
            this.unfiledDocumentTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unfiledDocumentTree1.Location = new System.Drawing.Point(0, 24);
            this.unfiledDocumentTree1.Manager = null;
            this.unfiledDocumentTree1.Name = "unfiledDocumentTree1";
            this.unfiledDocumentTree1.ShowPreviewPanel = true;
            this.unfiledDocumentTree1.Size = new System.Drawing.Size(591, 333);
            this.unfiledDocumentTree1.TabIndex = 5;
            // 
            // UnfiledForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(591, 357);
            this.Controls.Add(this.unfiledDocumentTree1);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UnfiledForm";
            this.Text = "Document Center Unfiled Documents";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UnfiledForm_FormClosed);
            this.Load += new System.EventHandler(this.UnfiledForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Passed to the toolbars manager's constructor, which ties that manager's lifetime to this
        /// container in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Bottom;
        private Rallato.Document.CommonUtils.Controls.UnfiledDocumentTree unfiledDocumentTree1;
        
    }
}
