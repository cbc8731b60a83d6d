/*
 * Manages a scrollable pane of captured screen images for the presenter window, with each image
 * stored as a numbered PNG in a Snapshots folder under the main form's working folder. Captures
 * come in through Capture, SaveGuruImages or SaveSnapshot, which write the file, and the first two
 * also add a Snapshot control to the pane and advance a shared file counter. Toolbar and
 * popup-menu clicks reach one ToolClick handler, which acts on the pane's selected snapshot or on
 * all of them: display, copy, delete, export, print, or add to the case outline. UpdateToolbar
 * runs after every change to the pane or its selection, enabling each tool from the snapshot count
 * and selection state. Adding to the outline appends a PlayerItem to the PlayerItems list, capped
 * at 35 entries.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Rallato.POAssist;
using Rallato.RptArchitect.Snapshots;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using DradaVia.GuruG3;
using System.ComponentModel;

namespace Rallato.Controls.Presenter
{
    /// <summary>
    /// Summary description for Snapshots.
    /// </summary>
    public class Snapshots : UserControl
    {
        #region Declarations
        private Panel ScrollbarPanel;
        private UltraFlowLayoutManager SnapshotsLayoutManager;
        /// <summary>
        /// Cached path of the snapshot folder, filled by the SnapshotsFolder getter; SaveGuruImages
        /// and SaveSnapshot read this field directly, so they depend on the constructor having
        /// filled it.
        /// </summary>
        private string m_SnapshotsFolder = null;
        private string m_ExportFolder = null;
        /// <summary>
        /// Holds the Snapshot controls; its Controls collection is the list of current snapshots,
        /// and it keeps the selection that most actions use.
        /// </summary>
        private SnapshotsPane SnapshotsPanel;

        private UltraToolbarsDockArea _Snapshots_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _Snapshots_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _Snapshots_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _Snapshots_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsManager SnapshotsToolbarsManager;
        private IContainer components;
        private ScreenCapture sc;
        /// <summary>
        /// Outline list that AddToCaseOutline appends to and UpdateToolbar counts against the
        /// 35-item cap; it stays null until a caller assigns it.
        /// </summary>
        private PlayerItemArray m_PlayerItemArray;

        public PlayerItemArray PlayerItems
        {
            get { return m_PlayerItemArray; }
            set { m_PlayerItemArray = value; }
        }
        #endregion Declarations

        /// <summary>
        /// Numeric suffix for the next snapshot name, starting at 1. It only increases, even after
        /// deletes, so names are not reused within this control's lifetime.
        /// </summary>
        private int m_SnapshotFileNumber = 1;

        #region Constructors
        public Snapshots()
        {
            this.InitializeComponent();

            // Reading the property creates the folder if needed. If creation fails, the getter
            // returns an empty string and this assignment stores it, so later reads return empty
            // without retrying.
            m_SnapshotsFolder = SnapshotsFolder;
            this.UpdateToolbar();
            // Selection changes in the pane refresh the tool states; Dispose removes this handler.
            this.SnapshotsPanel.SnapshotSelectedChanged += new SnapshotsPane.SnapshotSelectedChangedHandler(this.SnapshotSelectedChanged);

        }

        #endregion Constructors
        #region Properties
        /// <summary>
        /// Builds a new list on each read, so callers can change it without affecting the pane; the
        /// foreach cast requires every child of the pane to be a Snapshot.
        /// </summary>
        public ArrayList SnapshotsList
        {
            get
            {
                ArrayList SnapshotsList = new ArrayList();

                foreach (Snapshot sn in this.SnapshotsPanel.Controls)
                {
                    SnapshotsList.Add(sn);
                }
                return SnapshotsList;
            }
        }

        #endregion Properties
		#region Methods
        /// <summary>
        /// Lazily builds the folder path by appending "Snapshots" directly to WorkingFolder, so
        /// WorkingFolder must already end with a separator.
        /// </summary>
        private string SnapshotsFolder
        {
            get
            {
                if (m_SnapshotsFolder == null)
                {
                    m_SnapshotsFolder = PresenterMainForm.WorkingFolder + "Snapshots";
                    if (!Directory.Exists(m_SnapshotsFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(m_SnapshotsFolder);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            MessageBox.Show("Not authorized to create the directory " + m_SnapshotsFolder + ".", "Pelnero Dental Systems",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // An empty return makes callers build paths such as
                            // "\Snapshot001.Png".
                            return String.Empty;
                        }
                        catch (IOException ex)
                        {
                            MessageBox.Show(ex.Message);
                            return String.Empty;
                        }
                    }
                }
                return m_SnapshotsFolder;
            }
        }

        private void Snapshots_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the window behind the handle to the next numbered PNG. The snapshot is added and
        /// the counter advanced only if the file then exists, so a failed capture reuses the same
        /// number next time.
        /// </summary>
        public void Capture(IntPtr handle)
        {
            // The ScreenCapture helper is created on the first capture and reused afterwards.
            if (sc == null)
                sc = new ScreenCapture();

            // save the file 
            string name = "Snapshot" + m_SnapshotFileNumber.ToString().PadLeft(3, '0');
            // ImageFormat.Png.ToString() yields "Png", so with counter 7 the file is
            // "<folder>\Snapshot007.Png"; PadLeft pads to three digits and leaves 1000 as "1000".
            string snapshotFile = SnapshotsFolder + "\\" + name + "." + ImageFormat.Png.ToString();
            sc.CaptureWindowToFile(handle, snapshotFile, ImageFormat.Png);

            if (File.Exists(snapshotFile))
            {
                // add the snapshot control, also pass the filename.
                Snapshot snapshot = new Snapshot(name, snapshotFile);
                this.SnapshotsPanel.Controls.Add(snapshot);
                m_SnapshotFileNumber++;
                this.UpdateToolbar();

            }

        }

        /// <summary>
        /// Saves the thumbnail carried by the event arguments as the next numbered PNG and adds it
        /// to the pane. Unlike Capture, it adds the control without checking that the file exists.
        /// </summary>
        public void SaveGuruImages(SaveSnapshotEventArgs args)
        {
            string name = "Snapshot" + m_SnapshotFileNumber.ToString().PadLeft(3, '0');
            string snapshotFile = m_SnapshotsFolder + "\\" + name + "." + ImageFormat.Png.ToString();
            // Save the thumbnail image to file as specified in snapshot file string
            args.Thumbnail.Image.Save(snapshotFile, ImageFormat.Png);

            // add the snapshot control, also pass the filename.
            Snapshot snapshot = new Snapshot(name, snapshotFile);
            
            this.SnapshotsPanel.Controls.Add(snapshot);
            m_SnapshotFileNumber++;
            this.UpdateToolbar();
        }

        public void CopySnapshotToClipboard()
        {
            if (this.SnapshotsPanel.SelectedSnapshot != null)
            {
                this.SnapshotsPanel.SelectedSnapshot.CopyToClipboard();
            }
        }

        /// <summary>
        /// Removes only the selected control from the pane; its PNG file stays on disk, and the
        /// counter is not changed.
        /// </summary>
        private void DeleteSelectedSnapshots()
        {
            Snapshot snapshot = this.SnapshotsPanel.SelectedSnapshot;
            if (snapshot != null)
            {
                snapshot.Select();
                this.SnapshotsPanel.Controls.Remove(snapshot);
                this.UpdateToolbar();
            }
        }

        /// <summary>
        /// Empties the pane and then deletes every "Snapshot*.Png" file in the folder, including
        /// files from earlier sessions. The counter is not reset, so later captures continue from
        /// its current value.
        /// </summary>
        public void DeleteSnapshots()
        {
            this.SnapshotsPanel.Controls.Clear();
            DirectoryInfo SnapshotsDirectory = new DirectoryInfo(SnapshotsFolder);
            if (!SnapshotsDirectory.Exists)
                return; // No directory

            FileInfo[] SnapshotfileList = SnapshotsDirectory.GetFiles("Snapshot*." + ImageFormat.Png.ToString());
            // One try wraps the whole loop, so the first failed delete ends it and any remaining
            // files are left in place.
            try
            {
                foreach (FileInfo fi in SnapshotfileList)
                {
                    fi.Delete();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error deleting snap shots :" + ex.Message);
            }
        }

        public void DisplaySnapshot()
        {
            if (this.SnapshotsPanel.SelectedSnapshot != null)
            {
                this.SnapshotsPanel.SelectedSnapshot.Display();
            }
        }

        /// <summary>
        /// The first argument is handed to Snapshot.Export as given; ExportSnapshotDialog passes a
        /// full file name chosen by the user.
        /// </summary>
        public void ExportSelectedSnapshots(string exportFolder, ImageFormat format)
        {
            if (this.SnapshotsPanel.SelectedSnapshot != null)
            {
                this.SnapshotsPanel.SelectedSnapshot.Export(exportFolder, format);
            }
        }

        /// <summary>
        /// Writes the selected snapshot as "&lt;exportFolder&gt;\&lt;name&gt;.Png", always in PNG
        /// format.
        /// </summary>
        public void ExportSelectedSnapshotsForCasePresenter(string exportFolder)
        {
            Snapshot snapshot = this.SnapshotsPanel.SelectedSnapshot;
            if (snapshot != null)
            {		
                string snapshotFileName = exportFolder + "\\" + snapshot.Name + "." + ImageFormat.Png.ToString();
                snapshot.Export(snapshotFileName, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Lets the main form turn the Add item on or off for every panel once the outline is full;
        /// a later UpdateToolbar recomputes the state from the selection and the cap.
        /// </summary>
        public void EnableAddMenuItem(bool enable)
        {
            this.SnapshotsToolbarsManager.Tools["Add To Presentation"].SharedProps.Enabled = enable;
        }

        /// <summary>
        /// Exports every snapshot in pane order as "&lt;folder&gt;\&lt;name&gt;.Png".
        /// </summary>
        public void ExportAllSnapshots(string exportFolder)
        {
            foreach (Snapshot snapshot in this.SnapshotsPanel.Controls)
            {
                string snapshotFileName = exportFolder + "\\" + snapshot.Name + "." + ImageFormat.Png.ToString();
                // Stops at the first failed export, so snapshots after it are not written.
                bool Success = snapshot.Export(snapshotFileName, ImageFormat.Png);

                //If an export fails, stop.
                if (!Success)
                    break;
            }

        }

        /// <summary>
        /// Asks for a target file and format for the selected snapshot, then exports it. Nothing
        /// happens when no snapshot is selected or the dialog is cancelled.
        /// </summary>
        public void ExportSnapshotDialog()
        {

            Snapshot snapshot = this.SnapshotsPanel.SelectedSnapshot;
            if (snapshot != null)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                // Falls back to the Personal folder when the My Pictures path does not exist.
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                // For Windows 2000 and earlier
                if (!Directory.Exists(folder))
                {
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                saveDialog.InitialDirectory = folder;
                saveDialog.FileName = "Snapshot";
                // The snapshot's own name replaces the "Snapshot" default set just above.
                saveDialog.FileName = snapshot.Name;
                saveDialog.Filter = "Bitmap (*.bmp;*.dib)|*.bmp;*.dib"
                                             +"|JPEG (*.JPEG;*.JPG;*.JPE;*.JFIF)|*.JPEG;*.JPG;*.JPE;*.JFIF"
                                             + "|GIF (*.GIF)|*.gif"
                                             + "|TIFF (*.TIF,*.TIFF)|*.tif"
                                             + "|PNG (*.PNG)|*.png"
                                             ;
                // FilterIndex is 1-based, so 2 preselects the JPEG entry in the filter list.
                saveDialog.FilterIndex = 2;
                
                // added extension based on the file type chosen to be automatically appended if no extension is provided
                saveDialog.DefaultExt = ".png"; 
                
                saveDialog.Title = "Save As";
                // With AddExtension set, a name typed without an extension gets one added based on
                // the chosen filter, or DefaultExt otherwise.
                saveDialog.AddExtension = true;
                saveDialog.CheckPathExists = true;
                saveDialog.ValidateNames = true;
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    string snapshotFile = saveDialog.FileName;
                    if (snapshotFile!="")
                    {
                        ImageFormat format = ImageFormat.Png;
                        // Maps the filter the user chose to the format of the same position in the
                        // filter string: 1 BMP, 2 JPEG, 3 GIF, 4 TIFF, 5 PNG; any other index
                        // falls back to PNG.
                        switch (saveDialog.FilterIndex)
                        {
                            case 1:
                                format = ImageFormat.Bmp; //".bmp;*.dib|";
                                break;
                            case 2:
                                format = ImageFormat.Jpeg; //"JPEG (*.JPEG;*.JPG;*.JPE;*.JFIF)|";
                                break;
                            case 3: 
                                format = ImageFormat.Gif;//"GIF (*.GIF)|*.gif
                                break;
                            case 4:
                                format = ImageFormat.Tiff;//"TIFF (*.TIF,*.TIFF)|*.tif|"
                                break;
                            case 5:
                                format = ImageFormat.Png; //"PNG (*.PNG)|";
                                break;
                            
                            default:
                                format = ImageFormat.Png; //"Png (*.Png)|";
                                break;
                        }
                        this.ExportSelectedSnapshots(snapshotFile, format);                        
                    }
                }
            }
        }

        /// <summary>
        /// Exports all snapshots to a folder picked in a folder browser; nothing happens if the
        /// dialog is cancelled.
        /// </summary>
        public void ExportSnapshotsDialog()
        {
            FolderBrowserDialog saveDialog = new FolderBrowserDialog();
            Directory.Exists("%HOMEPATH%\\My Pictures");
            saveDialog.SelectedPath = m_ExportFolder;
            saveDialog.Description = "Browse For Folder";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                string exportFolder = saveDialog.SelectedPath;
                this.ExportAllSnapshots(exportFolder);
            }
        }

        /// <summary>
        /// Prints only the selected snapshot by wrapping its picture in a one-item list.
        /// </summary>
        public void PrintSelectedSnapshots()
        {
            Snapshot snapshot = this.SnapshotsPanel.SelectedSnapshot;
            if (snapshot != null)
            {
                ArrayList snapshotList = new ArrayList();
                // Assumes each snapshot's Picture is a Bitmap; the cast throws otherwise.
                snapshotList.Add((System.Drawing.Bitmap)snapshot.Picture);
                this.PrintSnapshotList(snapshotList);
            }
        }

        public void PrintSnapshots()
        {
            // send a list to the report architect report writer
            ArrayList snapshotList = new ArrayList();

            foreach (Snapshot snapshot in this.SnapshotsPanel.Controls)
            {
                snapshotList.Add((System.Drawing.Bitmap)snapshot.Picture);
            }
            this.PrintSnapshotList(snapshotList);
        }

        /// <summary>
        /// Runs the snapshot report only when the list is not empty and the parent form's patient
        /// is valid and a case is open; otherwise it does nothing.
        /// </summary>
        public void PrintSnapshotList(ArrayList snapshotList)
        {
            if (snapshotList.Count > 0)
            {
                SnapshotsBiz sd = new SnapshotsBiz();
                // The parent form must be a PresenterMainForm; any other parent yields null here
                // and the member access throws.
                Patient pat = ((this.ParentForm as PresenterMainForm).Patient as Patient);
                if (pat != null && pat.IsValid && (this.ParentForm as PresenterMainForm).CurrentCase != null)
                {
                    sd.RunReport(pat, (this.ParentForm as PresenterMainForm).CurrentCase, snapshotList);
                }
            }
        }

        /// <summary>
        /// A click anywhere on the control opens the same popup menu that is attached as its
        /// context menu; errors are only written to the console.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                this.SnapshotsToolbarsManager.ShowPopup("SnapshotsPopupMenu");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in mouse up:" + ex.Message);
            }
        }

        public void SnapshotSelectedChanged(object o, Snapshot snapshotSelected)
        {
            UpdateToolbar();
        }

        /// <summary>
        /// Writes the bitmap as the next numbered PNG only. It neither advances the counter nor
        /// adds a control, so a later capture reuses the same file name.
        /// </summary>
        public void SaveSnapshot(Bitmap bitmap)
        {
            string snapshotFile = m_SnapshotsFolder + "\\" + "Snapshot" + m_SnapshotFileNumber.ToString().PadLeft(3, '0') + "." + ImageFormat.Png.ToString();
            bitmap.Save(snapshotFile, ImageFormat.Png);
        }
        #endregion Methods
        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Detaches the selection handler before base disposal so the pane no longer refers
            // back to this control.
            this.SnapshotsPanel.SnapshotSelectedChanged -= new SnapshotsPane.SnapshotSelectedChangedHandler(this.SnapshotSelectedChanged);
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Overrides
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar snapshotButtons = new Infragistics.Win.UltraWinToolbars.UltraToolbar("SnapshotsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add To Presentation");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDelete = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDisplay = new Infragistics.Win.UltraWinToolbars.ButtonTool("Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy to Clipboard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDelete2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Snapshots));
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print All");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SnapshotsPopupMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDisplay2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyToClipboard = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy to Clipboard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add To Presentation");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDelete3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExportAll2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintAll2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add To Presentation");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.ScrollbarPanel = new System.Windows.Forms.Panel();
            this.SnapshotsPanel = new Rallato.Controls.Presenter.SnapshotsPane();
            this.SnapshotsLayoutManager = new UltraFlowLayoutManager(this.components);
            this.SnapshotsToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._Snapshots_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Snapshots_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Snapshots_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Snapshots_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ScrollbarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SnapshotsLayoutManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SnapshotsToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ScrollbarPanel
            // 
            this.ScrollbarPanel.Controls.Add(this.SnapshotsPanel);
            this.ScrollbarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScrollbarPanel.Location = new System.Drawing.Point(0, 76);
            this.ScrollbarPanel.Name = "ScrollbarPanel";
            this.ScrollbarPanel.Size = new System.Drawing.Size(150, 74);
            this.ScrollbarPanel.TabIndex = 0;
            // 
            // SnapshotsPanel
            // 
            this.SnapshotsPanel.AutoScroll = true;
            this.SnapshotsToolbarsManager.SetContextMenuUltra(this.SnapshotsPanel, "SnapshotsPopupMenu");
            this.SnapshotsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SnapshotsPanel.Location = new System.Drawing.Point(0, 0);
            this.SnapshotsPanel.Name = "SnapshotsPanel";
            this.SnapshotsPanel.SelectedSnapshot = null;
            this.SnapshotsPanel.Size = new System.Drawing.Size(150, 74);
            this.SnapshotsPanel.TabIndex = 2;
            // 
            // SnapshotsLayoutManager
            // 
            this.SnapshotsLayoutManager.ContainerControl = this.SnapshotsPanel;
            this.SnapshotsLayoutManager.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.SnapshotsLayoutManager.WrapItems = false;
            // 
            // SnapshotsToolbarsManager
            // 
            this.SnapshotsToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.SnapshotsToolbarsManager.Appearance = appearance1;
            this.SnapshotsToolbarsManager.DesignerFlags = 1;
            this.SnapshotsToolbarsManager.DockWithinContainer = this;
            this.SnapshotsToolbarsManager.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this.SnapshotsToolbarsManager.MenuSettings.IsSideStripVisible = Infragistics.Win.DefaultableBoolean.False;
            this.SnapshotsToolbarsManager.ShowFullMenusDelay = 0;
            snapshotButtons.DockedColumn = 0;
            snapshotButtons.DockedRow = 0;
            snapshotButtons.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolAdd,
            buttonToolDelete});
            snapshotButtons.Text = "SnapshotsToolbar";
            this.SnapshotsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            snapshotButtons});
            this.SnapshotsToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.SnapshotsToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            buttonToolDisplay.SharedProps.Caption = "Display";
            buttonToolCopy.SharedProps.Caption = "Copy to Clipboard";
            appearance17.Image = ((object)(resources.GetObject("appearance1.Image")));
            buttonToolDelete2.SharedProps.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonToolDelete2.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonToolDelete2.SharedProps.Caption = "Delete";
            buttonToolDelete2.SharedProps.ToolTipText = "Delete Snapshot";
            buttonToolExport.SharedProps.Caption = "Export ...";
            buttonToolExportAll.SharedProps.Caption = "Export All ...";
            buttonToolPrint.SharedProps.Caption = "Print ...";
            buttonToolPrintAll.SharedProps.Caption = "Print All Snapshots ...";
            popupMenuTool.SharedProps.Caption = "SnapshotsPopupMenu";
            buttonToolExport2.InstanceProps.IsFirstInGroup = true;
            buttonToolPrintAll2.InstanceProps.IsFirstInGroup = true;
            popupMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolDisplay2,
            buttonToolCopyToClipboard,
            buttonToolAdd2,
            buttonToolDelete3,
            buttonToolExport2,
            buttonToolExportAll2,
            buttonToolPrintAll2});
            appearance19.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonToolAdd3.SharedProps.AppearancesSmall.Appearance = appearance19;
            buttonToolAdd3.SharedProps.Caption = "Add to Case Presentation Outline";
            buttonToolAdd3.SharedProps.CustomizerCaption = "Add to Case Presentation Outline";
            buttonToolAdd3.SharedProps.ToolTipText = "Add to Case Presentation Outline";
            this.SnapshotsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolDisplay,
            buttonToolCopy,
            buttonToolDelete2,
            buttonToolExport,
            buttonToolExportAll,
            buttonToolPrint,
            buttonToolPrintAll,
            popupMenuTool,
            buttonToolAdd3});
            this.SnapshotsToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.SnapshotsToolbarsManager_ToolClick);
            // 
            // _Snapshots_Toolbars_Dock_Area_Left
            // 
            this._Snapshots_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Snapshots_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._Snapshots_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._Snapshots_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Snapshots_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 76);
            this._Snapshots_Toolbars_Dock_Area_Left.Name = "_Snapshots_Toolbars_Dock_Area_Left";
            this._Snapshots_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 74);
            this._Snapshots_Toolbars_Dock_Area_Left.ToolbarsManager = this.SnapshotsToolbarsManager;
            // 
            // _Snapshots_Toolbars_Dock_Area_Right
            // 
            this._Snapshots_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Snapshots_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._Snapshots_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._Snapshots_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Snapshots_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(150, 76);
            this._Snapshots_Toolbars_Dock_Area_Right.Name = "_Snapshots_Toolbars_Dock_Area_Right";
            this._Snapshots_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 74);
            this._Snapshots_Toolbars_Dock_Area_Right.ToolbarsManager = this.SnapshotsToolbarsManager;
            // 
            // _Snapshots_Toolbars_Dock_Area_Top
            // 
            this._Snapshots_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Snapshots_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._Snapshots_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._Snapshots_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Snapshots_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Snapshots_Toolbars_Dock_Area_Top.Name = "_Snapshots_Toolbars_Dock_Area_Top";
            this._Snapshots_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(150, 76);
            this._Snapshots_Toolbars_Dock_Area_Top.ToolbarsManager = this.SnapshotsToolbarsManager;
            // 
            // _Snapshots_Toolbars_Dock_Area_Bottom
            // 
            this._Snapshots_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Snapshots_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._Snapshots_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._Snapshots_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Snapshots_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._Snapshots_Toolbars_Dock_Area_Bottom.Name = "_Snapshots_Toolbars_Dock_Area_Bottom";
            this._Snapshots_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(150, 0);
            this._Snapshots_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.SnapshotsToolbarsManager;
            this.SnapshotsToolbarsManager.SetContextMenuUltra(this, "SnapshotsPopupMenu");
            // 
            // Snapshots
            // 
            this.Controls.Add(this.ScrollbarPanel);
            this.Controls.Add(this._Snapshots_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Snapshots_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Snapshots_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Snapshots_Toolbars_Dock_Area_Bottom);
            this.Name = "Snapshots";
            this.Load += new System.EventHandler(this.Snapshots_Load);
            this.ScrollbarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SnapshotsLayoutManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SnapshotsToolbarsManager)).EndInit();
            this.ResumeLayout(false);

            Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(this.SnapshotsToolbarsManager);
        }
        #endregion
        /// <summary>
        /// One handler serves both the docked toolbar and the popup menu, because both use the same
        /// tool keys.
        /// </summary>
        private void SnapshotsToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Keys are trimmed before matching. Keys not listed, such as the popup menu's own key,
            // do nothing.
            switch (e.Tool.Key.Trim())
            {
                case "Add To Presentation":
                    this.AddToPresentation();
                    break;
                case "Delete":
                    this.DeleteSelectedSnapshots();
                    break;
                case "Display":
                    this.DisplaySnapshot();
                    break;
                case "Copy to Clipboard":
                    this.CopySnapshotToClipboard();
                    break;
                case "Export":
                    this.ExportSnapshotDialog();
                    break;
                case "Export All":
                    this.ExportSnapshotsDialog();
                    break;
                case "Print":
                    this.PrintSelectedSnapshots();
                    break;
                case "Print All":
                    this.PrintSnapshots();
                    break;

            }
        }
        /// <summary>
        /// Recomputes every tool's enabled state from the pane; call it after any add, remove or
        /// selection change.
        /// </summary>
        private void UpdateToolbar()
        {
            int nrOfSnapshots = this.SnapshotsPanel.Controls.Count;
            bool thereIsASnapshotSelected = this.SnapshotsPanel.SelectedSnapshot != null;
            // "Add To Presentation" needs a selection and an outline with fewer than 35 items,
            // matching the limit AddToCaseOutline applies through the main form.
            this.SnapshotsToolbarsManager.Tools["Add To Presentation"].SharedProps.Enabled = thereIsASnapshotSelected && (PlayerItems == null || PlayerItems.Count < 35);
            this.SnapshotsToolbarsManager.Tools["Display"].SharedProps.Enabled = thereIsASnapshotSelected;
            this.SnapshotsToolbarsManager.Tools["Copy to Clipboard"].SharedProps.Enabled = thereIsASnapshotSelected;
            this.SnapshotsToolbarsManager.Tools["Delete"].SharedProps.Enabled = thereIsASnapshotSelected;
            this.SnapshotsToolbarsManager.Tools["Export"].SharedProps.Enabled = thereIsASnapshotSelected;
            // Export All and Print All need at least one snapshot but no selection.
            this.SnapshotsToolbarsManager.Tools["Export All"].SharedProps.Enabled = nrOfSnapshots > 0;
            this.SnapshotsToolbarsManager.Tools["Print"].SharedProps.Enabled = thereIsASnapshotSelected;
            this.SnapshotsToolbarsManager.Tools["Print All"].SharedProps.Enabled = nrOfSnapshots > 0;

        }
        /// <summary>
        /// Adds the selected snapshot to the case outline; does nothing without a selection.
        /// </summary>
        public void AddToPresentation()
        {
            Snapshot snapshot = this.SnapshotsPanel.SelectedSnapshot;
            if (snapshot != null)
            {
                this.AddToCaseOutline(snapshot);
            }
        }
        /// <summary>
        /// Builds an outline entry that refers to the snapshot's PNG in the snapshot folder and
        /// appends it only if that file exists.
        /// </summary>
        public void AddToCaseOutline(Snapshot snapshot)
        {
            PlayerItem item = new PlayerItem();
            item.PlayerItemType = EPlayerItemType.SnapShot;
            item.Folder = SnapshotsFolder;
            // The entry's file name is rebuilt from the snapshot name, for example
            // "Snapshot004.Png", so it matches the files written by Capture and SaveGuruImages.
            item.File = snapshot.Name + "." + ImageFormat.Png.ToString();
            item.Description = snapshot.Name;
            item.PlayerItemOrigin = EPlayerItemOrigin.SnapShot;
            item.ImageIndex = 7;
            // Positions the new item after the existing ones; a null list gives position 0.
            item.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);

            if (File.Exists(SnapshotsFolder + "\\" + item.File))
            {
                PlayerItems.Add(item);
                // Only the add that brings the count to exactly 35 disables the Add items in all
                // panels.
                if (PlayerItems.Count == 35)
                {
                    (this.ParentForm as PresenterMainForm).EnableAddMenuItemsInAllPanels(false);
                }
            }
        }

    }
}
