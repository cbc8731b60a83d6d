/*
 * A modal dialog edits the saved acquisition defaults for each capture device. These defaults are
 * the document category, description, orientation, whether the document-information box is shown
 * and the scanner dialog style. For the file-watch device they also include an import folder and a
 * delay for combining images. The constructor binds the device and category lists from the two
 * managers, and then Populate copies the selected device's defaults into the controls. Edits set a
 * Modified flag and run validators that post messages to three error providers. A blocking error
 * disables both the device list and Save and Close. Switching devices offers to save pending
 * edits, and saving writes the controls back, persists them and updates the live file-watch
 * device.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Properties;
using Rallato.POAssist.Documents;
using System.IO;



namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    public class DeviceDefaultSetupForm :  RallatoForm
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private ComboBox deviceComboBox;
        private RallatoGroupBox rallatoGroupBox1;
        private ComboBox defaultDocumentTypeComboBox;
        private Label orientationLabel;
        private Label label2;
        private Button closeButton;
        private CheckBox dontShowDocInfoBoxCheckBox;
        private TextBox defaultDescriptionTextBox;
        private Label label5;
        private ComboBox orientationComboBox;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;
        private Label acqDialogStyleLabel;
        private RadioButton OEMCheckbox;
        private RadioButton quickScanCheckbox;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider2;
        private Label scannerFolderLabel;
        private Rallato.Controls.Core.Buttons.CheveronButton folderBrowseButton;
        private TextBox scannerFolderTextBox;
        private Label timerDelayLabel;
        private NumericUpDown timerDelaySpinControl;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider3;
        private ToolTip toolTip1;
        private Button _clearSettingsButton;

        /// <summary>
        /// Null managers are replaced with new instances before Prepopulate runs, because
        /// Prepopulate binds to their lists. Populate then has to run after Prepopulate, since it
        /// selects items among those bound entries.
        /// </summary>
        public DeviceDefaultSetupForm(DCAcqusitionManager acquisitionManager = null, DocumentManager man = null, ICaptureDevice device = null)
        {
            InitializeComponent();
            if (acquisitionManager != null)
            {
                this.AcquisitionManager = acquisitionManager;
            }
            else
                this.AcquisitionManager = new DCAcqusitionManager(null);

            if (man == null)
            {
                this.Manager = new DocumentManager();
            }
            else
            {
                this.Manager = man;
            }
            this.Prepopulate();
            // The orientation provider shows an information icon because its message is advisory.
            // HandleEnableDisableOfSaveAndClose checks only providers 1 and 3, so this message
            // never blocks saving.
            this.rallatoErrorProvider2.Icon = Resources.InfoMore16;
            this.Populate(device);
        }

        /// <summary>
        /// Orientation items are stored as the strings from DocumentExtensionHelper.StringValue.
        /// Populate selects by that same string, and ApplyDialogChanges parses it back to the enum
        /// value.
        /// </summary>
        private void Prepopulate()
        {
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.Normal));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.Horizontal));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.Rotate270));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.Rotate90));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.VerticalMirrored));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.HorizontalMirrored));
            orientationComboBox.Items.Add(DocumentExtensionHelper.StringValue(EImageOrientation.Rotate180));

            // DataSource is cleared before Items.Clear because a bound ComboBox does not allow its
            // Items collection to be changed directly.
            defaultDocumentTypeComboBox.DataSource = null;
            defaultDocumentTypeComboBox.Items.Clear();
            defaultDocumentTypeComboBox.DisplayMember = "Name";
            defaultDocumentTypeComboBox.DataSource = this.Manager.SelectableCategories;

            deviceComboBox.DataSource = null;
            deviceComboBox.DisplayMember = "DeviceName";
            deviceComboBox.DataSource = this.AcquisitionManager.AllDevices;

            // The description is capped at 40 characters.
            defaultDescriptionTextBox.MaxLength = 40;
        }

        /// <summary>
        /// Loads one device's stored defaults into every control and then decides which
        /// device-specific controls to show. It is used at startup, after a device switch and after
        /// a reset.
        /// </summary>
        private void Populate(ICaptureDevice defaultSelection)
        {
            // The handler is detached while the selection is set in code. Otherwise
            // deviceComboBox_SelectedIndexChanged would run, prompting to save and calling
            // Populate again recursively.
            deviceComboBox.SelectedIndexChanged -= deviceComboBox_SelectedIndexChanged;
            if (defaultSelection == null)
            {
                // Setting SelectedIndex to 0 assumes AllDevices holds at least one device, because
                // a ComboBox throws ArgumentOutOfRangeException for index 0 when it is empty.
                deviceComboBox.SelectedIndex = 0;
            }
            else
            {
                deviceComboBox.SelectedItem = AcquisitionManager.FindDeviceByName(defaultSelection.DeviceName);
            }
            deviceComboBox.SelectedIndexChanged += deviceComboBox_SelectedIndexChanged;

            // CurrentDeviceDefaults is replaced here, so every later read and every save uses the
            // defaults of the device now selected.
            CurrentDeviceDefaults = AcquisitionManager.GetDeviceDefaults(CurrentlySelectedDevice.DeviceName, Manager);

            // Orientation is offered only for devices restricted to image acquisition, for
            // scanners and for the file watcher.
            if (CurrentlySelectedDevice.RestrictAcqusitionToImageType || CurrentlySelectedDevice is ScannerCapture
                || CurrentlySelectedDevice is FileWatchAcquire)
            {
                orientationLabel.Visible = true;
                orientationComboBox.Enabled = true;
                orientationComboBox.Visible = true;
            }
            else
            {
                orientationLabel.Visible = false;
                orientationComboBox.Enabled = false;
                orientationComboBox.Visible = false;
            }
                
            orientationComboBox.SelectedItem = DocumentExtensionHelper.StringValue(CurrentDeviceDefaults.Orientation);
            defaultDocumentTypeComboBox.SelectedItem = CurrentDeviceDefaults.Category;
            defaultDescriptionTextBox.Text = CurrentDeviceDefaults.Description;
            // The checkbox is the inverse of ShowDocumentInformation: checked means the
            // information box is not shown.
            dontShowDocInfoBoxCheckBox.Checked = !CurrentDeviceDefaults.ShowDocumentInformation;

            //Defaults for all. Will be determine enables
            scannerFolderLabel.Enabled = scannerFolderLabel.Visible = scannerFolderTextBox.Enabled = scannerFolderTextBox.Visible = false;
            folderBrowseButton.Enabled = folderBrowseButton.Visible = false;

            timerDelayLabel.Visible = false;
            timerDelaySpinControl.Visible = false;
            timerDelayLabel.Enabled = false;
            timerDelaySpinControl.Enabled = false;

            // The folder box is blanked so that a path from the previously selected device does
            // not carry over. Assigning Text also raises ScannerFolderTextBox_TextChanged, which
            // clears or sets the folder error.
            scannerFolderTextBox.Text = string.Empty;

            if (CurrentlySelectedDevice is ScannerCapture)
            {
                // The two radio buttons form a pair, so checking one unchecks the other. Any
                // stored mode other than UseQuickScan therefore shows as the OEM dialog.
                if (CurrentDeviceDefaults.ScannerAcquireMode == EScannerAcquireMode.UseQuickScan)
                {
                    quickScanCheckbox.Checked = true;
                }
                else
                {
                    OEMCheckbox.Checked = true;
                }
                quickScanCheckbox.Visible = quickScanCheckbox.Enabled = true;
                OEMCheckbox.Visible = OEMCheckbox.Enabled = true;
                acqDialogStyleLabel.Visible = true;
            }
            else if (CurrentlySelectedDevice is FileWatchAcquire)
            {
                quickScanCheckbox.Visible = quickScanCheckbox.Enabled = false;
                OEMCheckbox.Visible = OEMCheckbox.Enabled = false;
                acqDialogStyleLabel.Visible = false;

                // A stored folder is shown only if it still exists on disk. Otherwise the box
                // stays empty, which passes folder validation.
                if (!string.IsNullOrWhiteSpace(CurrentDeviceDefaults.ScanDirectory) && Directory.Exists(CurrentDeviceDefaults.ScanDirectory))
                {
                    scannerFolderTextBox.Text = CurrentDeviceDefaults.ScanDirectory;
                }
                scannerFolderLabel.Enabled = scannerFolderLabel.Visible = scannerFolderTextBox.Enabled = scannerFolderTextBox.Visible = true;
                folderBrowseButton.Enabled = folderBrowseButton.Visible = true;

                timerDelayLabel.Visible = true;
                timerDelaySpinControl.Visible = true;
                timerDelayLabel.Enabled = true;
                timerDelaySpinControl.Enabled = true;


                // NumericUpDown throws if Value falls outside its range, which the designer sets
                // to 0 through 30. The stored FileDelay must therefore lie in that range.
                timerDelaySpinControl.Value = CurrentDeviceDefaults.FileDelay; 
            }
            else
            {
                quickScanCheckbox.Visible = quickScanCheckbox.Enabled = false;
                OEMCheckbox.Visible = OEMCheckbox.Enabled = false;
                acqDialogStyleLabel.Visible = false;
            }

            // These handlers are called directly to refresh the error icons and button state for
            // the values just loaded. Both handlers, like the change events raised by the
            // assignments above, set Modified, so Modified is reset only after they have run.
            showDocInfoBoxCheckBox_CheckedChanged(this, null);
            orientationComboBox_SelectedIndexChanged(this, null);
            Modified = false;
        }

        /// <summary>
        /// Static entry point that builds the dialog and shows it modally. Save and Close sets the
        /// result to OK.
        /// </summary>
        public static DialogResult Launch(ICaptureDevice device = null,
                                        DCAcqusitionManager acquisitionManager = null,
                                        DocumentManager man = null)
        {
            DeviceDefaultSetupForm frm = new DeviceDefaultSetupForm(acquisitionManager,man, device);
            return frm.ShowDialog();
        }

        /// <summary>
        /// Set by every edit handler and cleared at the end of Populate, SaveCurrentDevice and
        /// ClearCurrentDevice. LoseChangesOrSave reads it to decide whether to prompt.
        /// </summary>
        private bool Modified { get; set; }
        private DocumentManager Manager { get; set; }
        private DCAcqusitionManager AcquisitionManager { get; set; }
        private DCDeviceDefaults CurrentDeviceDefaults { get; set; }

        /// <summary>
        /// Returns null when nothing is selected. Populate and
        /// orientationComboBox_SelectedIndexChanged dereference it without a check, so a device
        /// must be selected when they run.
        /// </summary>
        private ICaptureDevice CurrentlySelectedDevice
        {
            get { return deviceComboBox.SelectedItem as ICaptureDevice; }
        }

        /// <summary>
        /// Prompts only when there are unsaved edits and defaults are loaded. Answering No discards
        /// the edits, because the caller's Populate reloads the controls from the stored defaults.
        /// </summary>
        private void LoseChangesOrSave()
        {
            if (Modified)
            {
                if (CurrentDeviceDefaults != null)
                {
                    if (MessageBox.Show("The changes for the current Acquisition Method has not been saved.  Save Changes?",
                        "Pelnero Dental Systems", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SaveCurrentDevice();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the control values into the given defaults object. Nothing is written to storage
        /// here; SaveCurrentDevice calls Save afterwards.
        /// </summary>
        private void ApplyDialogChanges(DCDeviceDefaults deviceDefaults)
        {
            if (deviceDefaults != null)
            {
                deviceDefaults.Orientation = DocumentExtensionHelper.Parse(orientationComboBox.SelectedItem as string);
                deviceDefaults.Category = defaultDocumentTypeComboBox.SelectedItem as DCDocumentCategory;
                deviceDefaults.Description = defaultDescriptionTextBox.Text.Trim();
                // A blank description forces the information box to be shown, whatever the
                // checkbox says. For example, a description of three spaces trims to "", so
                // ShowDocumentInformation becomes true.
                if (deviceDefaults.Description != "")
                    deviceDefaults.ShowDocumentInformation = !dontShowDocInfoBoxCheckBox.Checked;
                else
                    deviceDefaults.ShowDocumentInformation = true;

                // The acquire mode is decided by CurrentDeviceDefaults' device name. For the
                // file-watch device it is always UseFileWatcher, and for every other device it
                // follows the radio buttons.
                if (CurrentDeviceDefaults.DeviceName == FileWatchAcquire.DEVICE_NAME)
                {
                    deviceDefaults.ScannerAcquireMode = EScannerAcquireMode.UseFileWatcher;
                }
                else
                {
                    if (quickScanCheckbox.Checked)
                    {
                        deviceDefaults.ScannerAcquireMode = EScannerAcquireMode.UseQuickScan;
                    }
                    else
                    {
                        deviceDefaults.ScannerAcquireMode = EScannerAcquireMode.UseOEMScan;
                    }
                }
                // The folder is kept only if it exists at save time; otherwise an empty string is
                // stored. FileDelay is stored for every device type.
                if (Directory.Exists(scannerFolderTextBox.Text))
                {
                    deviceDefaults.ScanDirectory = scannerFolderTextBox.Text;
                }
                else
                {
                    deviceDefaults.ScanDirectory = string.Empty;
                }

                deviceDefaults.FileDelay = (int)timerDelaySpinControl.Value;
            }
        }

        /// <summary>
        /// The order matters: the controls are applied first, then the defaults are persisted, and
        /// only then is the live file-watch device updated, so the watcher receives exactly the
        /// saved values.
        /// </summary>
        private void SaveCurrentDevice()
        {
            ApplyDialogChanges(CurrentDeviceDefaults);

            CurrentDeviceDefaults.Save();

            if (CurrentDeviceDefaults.DeviceName == FileWatchAcquire.DEVICE_NAME)
            {
                AcquisitionManager.FileWatchCaptureDevice.SetWatcherProps(CurrentDeviceDefaults.ScannerAcquireMode,
                                                                          CurrentDeviceDefaults.ScanDirectory, CurrentDeviceDefaults.FileDelay);
            }

            Modified = false;
        }

        /// <summary>
        /// Clear resets the stored defaults, and Populate then reloads the controls by finding the
        /// device by name. That keeps the selection and replaces CurrentDeviceDefaults with a fresh
        /// read.
        /// </summary>
        private void ClearCurrentDevice()
        {
            CurrentDeviceDefaults.Clear();
            Populate(AcquisitionManager.FindDeviceByName(CurrentDeviceDefaults.DeviceName));

            //Clear out file watch capture device
            if (CurrentDeviceDefaults.DeviceName == FileWatchAcquire.DEVICE_NAME)
            {
                // An empty folder is passed to the live file-watch device, so the reset takes
                // effect without saving again.
                AcquisitionManager.FileWatchCaptureDevice.SetWatcherProps(CurrentDeviceDefaults.ScannerAcquireMode, "", CurrentDeviceDefaults.FileDelay);
            }

            Modified = false;
        }

        //
        //Events
        //
        private void deviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When this event fires, the combo already shows the new device. CurrentDeviceDefaults
            // and the other controls, however, still hold the previous device's values, so a Yes
            // in LoseChangesOrSave saves those values before Populate loads the new device.
            LoseChangesOrSave();
            Populate(CurrentlySelectedDevice);
        }

        private void defaultDocumentTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        private void defaultDescriptionTextBox_Validating(object sender, CancelEventArgs e)
        {
            defaultDescriptionTextBox.Text.Trim();
            Modified = true;
            SetErrorProvider();
        }

        private void showDocInfoBoxCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetErrorProvider();
            Modified = true;
        }

        /// <summary>
        /// It is an error to hide the information box while the description is blank. That error is
        /// one of the two that disable saving and device switching.
        /// </summary>
        private void SetErrorProvider()
        {
            if (dontShowDocInfoBoxCheckBox.Checked && defaultDescriptionTextBox.Text.Trim() == "")
            {
                rallatoErrorProvider1.SetError(defaultDescriptionTextBox, "A description must be entered.");
            }
            else
            {
                rallatoErrorProvider1.SetError(defaultDescriptionTextBox, "");
            }
            HandleEnableDisableOfSaveAndClose();
        }

        private void attachmentTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// A warning appears when the device is not restricted to images and the orientation is
        /// neither Normal nor Horizontal. For example, Rotate90 on a device where
        /// RestrictAcqusitionToImageType is false shows the message, while Normal clears it.
        /// </summary>
        private void orientationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var orientation = DocumentExtensionHelper.Parse(orientationComboBox.SelectedItem as string);
            if (CurrentlySelectedDevice.RestrictAcqusitionToImageType == false &&
                (orientation != EImageOrientation.Horizontal && orientation != EImageOrientation.Normal))
            {
                rallatoErrorProvider2.SetError(orientationComboBox, "Orientation will only be applied to Picture (bitmap) documents.");
            }
            else
            {
                rallatoErrorProvider2.SetError(orientationComboBox, "");
            }
            Modified = true;
        }

        private void quickScanCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        private void defaultDescriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            SetErrorProvider();
        }

        /// <summary>
        /// The dialog opens at the current folder text. After OK, the Validated logic is called
        /// directly, because setting Text in code raises TextChanged but not validation, and the
        /// rights check would otherwise be skipped.
        /// </summary>
        private void FolderBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = scannerFolderTextBox.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                scannerFolderTextBox.Text = dlg.SelectedPath;
                ScannerFolderTextBox_Validated(sender, e);
            }
        }

        /// <summary>
        /// The checks run in order. A blank path, a folder with no supported files, or the stored
        /// folder all clear the error. A path that does not exist is reported as invalid, and an
        /// existing folder that holds supported files gets the third message.
        /// </summary>
        private void ScannerFolderTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(scannerFolderTextBox.Text) ||
                IsAutoAcquireDirectoryValidOrEmpty() ||
                scannerFolderTextBox.Text == CurrentDeviceDefaults.ScanDirectory)
            {
                rallatoErrorProvider3.SetError(folderBrowseButton, "");
            }
            else if (!Directory.Exists(scannerFolderTextBox.Text))
            {
                rallatoErrorProvider3.SetError(folderBrowseButton, "Invalid directory");
            }
            else
            {
                rallatoErrorProvider3.SetError(folderBrowseButton, "The selected folder contains one or more files and cannot be selected for the Default Scanner Import Folder.");
            }
            HandleEnableDisableOfSaveAndClose();

            Modified = true;
        }

        /// <summary>
        /// Only the description error and the folder error block. While either one is set, the user
        /// can neither switch devices nor save, so invalid values are never saved or silently
        /// discarded.
        /// </summary>
        private void HandleEnableDisableOfSaveAndClose()
        {
            if (string.IsNullOrWhiteSpace(rallatoErrorProvider1.GetError(defaultDescriptionTextBox)) &&
                string.IsNullOrWhiteSpace(rallatoErrorProvider3.GetError(folderBrowseButton)))
            {
                deviceComboBox.Enabled = true;
                closeButton.Enabled = true;
            }
            else
            {
                deviceComboBox.Enabled = false;
                closeButton.Enabled = false;
            }
        }

        private void TimerDelaySpinControl_ValueChanged(object sender, EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Returns true for a blank path, or for an existing directory whose top level holds no
        /// file matching any SUPPORTED_EXTENSIONS entry. Directory.GetFiles searches only the top
        /// directory by default. A missing directory or any exception returns false.
        /// </summary>
        private bool IsAutoAcquireDirectoryValidOrEmpty()
        {
            bool result = false;

            try
            {
                string filePath = scannerFolderTextBox.Text;

                if (string.IsNullOrWhiteSpace(filePath))
                {
                    result = true;
                }
                else if (Directory.Exists(filePath))
                {
                    bool filesFound = false;
                    // The loop stops at the first extension that finds a file, so a folder is
                    // rejected as soon as any supported file is present.
                    foreach (var ext in DCDocument.SUPPORTED_EXTENSIONS)
                    {
                        if (Directory.GetFiles(filePath, "*" + ext).Length > 0)
                        {
                            filesFound = true;
                            break;
                        }
                    }

                    if (!filesFound)
                    {
                        result = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Checking for valid autofile acquire directory failed : " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Tests write and delete access by creating a fixed-name file in the folder and then
        /// removing it. The result is true only when the file was written, found and deleted
        /// without an exception.
        /// </summary>
        private bool CheckAutoAcquireFolderRights()
        {
            bool result = false;

            try
            {
                string filePath = scannerFolderTextBox.Text;
                if (!string.IsNullOrWhiteSpace(filePath) && Directory.Exists(filePath))
                {
                    string testFilePath = Path.Combine(filePath, "xxx.test");
                    File.WriteAllText(testFilePath, @"Ensure User has delete rights to directory.");
                    if (File.Exists(testFilePath))
                    {
                        File.Delete(testFilePath);
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Checking rights on autofile acquire directory failed : " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Saves unconditionally, even when Modified is false, and then closes with
        /// DialogResult.OK.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            SaveCurrentDevice();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void ClearSettingsButton_Click(object sender, EventArgs e)
        {
            // If confirmed then clear the settings for the current selected device
            var result = MessageBox.Show(@"Are you sure you want to restore all settings to default?",
                                            @"Pelnero Document Center",
                                                MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                ClearCurrentDevice();
            } 
        }

        /// <summary>
        /// The rights check runs only for a non-empty folder that also passes
        /// IsAutoAcquireDirectoryValidOrEmpty. For other text, the error left by
        /// ScannerFolderTextBox_TextChanged stays in place.
        /// </summary>
        private void ScannerFolderTextBox_Validated(object sender, EventArgs e)
        {
            if ((scannerFolderTextBox.Text != string.Empty) && (IsAutoAcquireDirectoryValidOrEmpty()))
            {
                if (!CheckAutoAcquireFolderRights())
                {
                    rallatoErrorProvider3.SetError(folderBrowseButton, "Full access to all users must be granted for the selected folder.");
                }
                else
                {
                    rallatoErrorProvider3.SetError(folderBrowseButton, "");
                }
            }

            HandleEnableDisableOfSaveAndClose();
        }

        #region Override Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if
        /// managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDefaultSetupForm));
            this.label1 = new System.Windows.Forms.Label();
            this.deviceComboBox = new System.Windows.Forms.ComboBox();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.timerDelaySpinControl = new System.Windows.Forms.NumericUpDown();
            this.acqDialogStyleLabel = new System.Windows.Forms.Label();
            this.OEMCheckbox = new System.Windows.Forms.RadioButton();
            this.quickScanCheckbox = new System.Windows.Forms.RadioButton();
            this.dontShowDocInfoBoxCheckBox = new System.Windows.Forms.CheckBox();
            this.defaultDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.orientationComboBox = new System.Windows.Forms.ComboBox();
            this.defaultDocumentTypeComboBox = new System.Windows.Forms.ComboBox();
            this.orientationLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.folderBrowseButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.scannerFolderTextBox = new System.Windows.Forms.TextBox();
            this.scannerFolderLabel = new System.Windows.Forms.Label();
            this.timerDelayLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.rallatoErrorProvider2 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.rallatoErrorProvider3 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._clearSettingsButton = new System.Windows.Forms.Button();
            this.rallatoGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerDelaySpinControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider3)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Acquisition &Method:";
            // 
            // deviceComboBox
            // 
            this.deviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceComboBox.FormattingEnabled = true;
            this.deviceComboBox.Location = new System.Drawing.Point(11, 25);
            this.deviceComboBox.Name = "deviceComboBox";
            this.deviceComboBox.Size = new System.Drawing.Size(285, 21);
            this.deviceComboBox.TabIndex = 1;
            this.deviceComboBox.SelectedIndexChanged += new System.EventHandler(this.deviceComboBox_SelectedIndexChanged);
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.rallatoGroupBox1.Controls.Add(this.timerDelaySpinControl);
            this.rallatoGroupBox1.Controls.Add(this.acqDialogStyleLabel);
            this.rallatoGroupBox1.Controls.Add(this.OEMCheckbox);
            this.rallatoGroupBox1.Controls.Add(this.quickScanCheckbox);
            this.rallatoGroupBox1.Controls.Add(this.dontShowDocInfoBoxCheckBox);
            this.rallatoGroupBox1.Controls.Add(this.defaultDescriptionTextBox);
            this.rallatoGroupBox1.Controls.Add(this.label5);
            this.rallatoGroupBox1.Controls.Add(this.orientationComboBox);
            this.rallatoGroupBox1.Controls.Add(this.defaultDocumentTypeComboBox);
            this.rallatoGroupBox1.Controls.Add(this.orientationLabel);
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.Controls.Add(this.folderBrowseButton);
            this.rallatoGroupBox1.Controls.Add(this.scannerFolderTextBox);
            this.rallatoGroupBox1.Controls.Add(this.scannerFolderLabel);
            this.rallatoGroupBox1.Controls.Add(this.timerDelayLabel);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.GradientInverted;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(11, 58);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(287, 237);
            this.rallatoGroupBox1.TabIndex = 3;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "The settings in this screen will be used for any Document acquired using the sele" +
    "cted method";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // timerDelaySpinControl
            // 
            this.timerDelaySpinControl.Enabled = false;
            this.timerDelaySpinControl.Location = new System.Drawing.Point(170, 208);
            this.timerDelaySpinControl.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.timerDelaySpinControl.Name = "timerDelaySpinControl";
            this.timerDelaySpinControl.Size = new System.Drawing.Size(40, 20);
            this.timerDelaySpinControl.TabIndex = 19;
            this.toolTip1.SetToolTip(this.timerDelaySpinControl, "This delay is used so that multipage image scans can automatically be combined in" +
        "to the same document.");
            this.timerDelaySpinControl.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.timerDelaySpinControl.Visible = false;
            this.timerDelaySpinControl.ValueChanged += new System.EventHandler(this.TimerDelaySpinControl_ValueChanged);
            // 
            // acqDialogStyleLabel
            // 
            this.acqDialogStyleLabel.AutoSize = true;
            this.acqDialogStyleLabel.BackColor = System.Drawing.Color.Transparent;
            this.acqDialogStyleLabel.Location = new System.Drawing.Point(6, 156);
            this.acqDialogStyleLabel.Name = "acqDialogStyleLabel";
            this.acqDialogStyleLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.acqDialogStyleLabel.Size = new System.Drawing.Size(146, 13);
            this.acqDialogStyleLabel.TabIndex = 9;
            this.acqDialogStyleLabel.Text = " Select acqusition dialog &style";
            // 
            // OEMCheckbox
            // 
            this.OEMCheckbox.AutoSize = true;
            this.OEMCheckbox.Location = new System.Drawing.Point(159, 173);
            this.OEMCheckbox.Name = "OEMCheckbox";
            this.OEMCheckbox.Size = new System.Drawing.Size(104, 17);
            this.OEMCheckbox.TabIndex = 14;
            this.OEMCheckbox.TabStop = true;
            this.OEMCheckbox.Text = "Use OEM Dialog";
            this.OEMCheckbox.UseVisualStyleBackColor = true;
            this.OEMCheckbox.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // quickScanCheckbox
            // 
            this.quickScanCheckbox.AutoSize = true;
            this.quickScanCheckbox.Location = new System.Drawing.Point(159, 154);
            this.quickScanCheckbox.Name = "quickScanCheckbox";
            this.quickScanCheckbox.Size = new System.Drawing.Size(106, 17);
            this.quickScanCheckbox.TabIndex = 10;
            this.quickScanCheckbox.TabStop = true;
            this.quickScanCheckbox.Text = "Use Quick Scan ";
            this.quickScanCheckbox.UseVisualStyleBackColor = true;
            this.quickScanCheckbox.CheckedChanged += new System.EventHandler(this.quickScanCheckbox_CheckedChanged);
            // 
            // dontShowDocInfoBoxCheckBox
            // 
            this.dontShowDocInfoBoxCheckBox.AutoSize = true;
            this.dontShowDocInfoBoxCheckBox.Location = new System.Drawing.Point(9, 131);
            this.dontShowDocInfoBoxCheckBox.Name = "dontShowDocInfoBoxCheckBox";
            this.dontShowDocInfoBoxCheckBox.Size = new System.Drawing.Size(255, 17);
            this.dontShowDocInfoBoxCheckBox.TabIndex = 8;
            this.dontShowDocInfoBoxCheckBox.Text = "Acquire &without displaying Document Information";
            this.dontShowDocInfoBoxCheckBox.UseVisualStyleBackColor = true;
            this.dontShowDocInfoBoxCheckBox.CheckedChanged += new System.EventHandler(this.showDocInfoBoxCheckBox_CheckedChanged);
            // 
            // defaultDescriptionTextBox
            // 
            this.defaultDescriptionTextBox.Location = new System.Drawing.Point(98, 71);
            this.defaultDescriptionTextBox.Name = "defaultDescriptionTextBox";
            this.defaultDescriptionTextBox.Size = new System.Drawing.Size(163, 20);
            this.defaultDescriptionTextBox.TabIndex = 3;
            this.defaultDescriptionTextBox.TextChanged += new System.EventHandler(this.defaultDescriptionTextBox_TextChanged);
            this.defaultDescriptionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.defaultDescriptionTextBox_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(6, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "&Description:";
            // 
            // orientationComboBox
            // 
            this.orientationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orientationComboBox.FormattingEnabled = true;
            this.orientationComboBox.Location = new System.Drawing.Point(98, 99);
            this.orientationComboBox.Name = "orientationComboBox";
            this.orientationComboBox.Size = new System.Drawing.Size(163, 21);
            this.orientationComboBox.TabIndex = 7;
            this.orientationComboBox.SelectedIndexChanged += new System.EventHandler(this.orientationComboBox_SelectedIndexChanged);
            // 
            // defaultDocumentTypeComboBox
            // 
            this.defaultDocumentTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultDocumentTypeComboBox.FormattingEnabled = true;
            this.defaultDocumentTypeComboBox.Location = new System.Drawing.Point(98, 42);
            this.defaultDocumentTypeComboBox.Name = "defaultDocumentTypeComboBox";
            this.defaultDocumentTypeComboBox.Size = new System.Drawing.Size(163, 21);
            this.defaultDocumentTypeComboBox.Sorted = true;
            this.defaultDocumentTypeComboBox.TabIndex = 1;
            this.defaultDocumentTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.defaultDocumentTypeComboBox_SelectedIndexChanged);
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoSize = true;
            this.orientationLabel.BackColor = System.Drawing.Color.Transparent;
            this.orientationLabel.Location = new System.Drawing.Point(6, 104);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(61, 13);
            this.orientationLabel.TabIndex = 6;
            this.orientationLabel.Text = "&Orientation:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(6, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Document &Type:";
            // 
            // folderBrowseButton
            // 
            this.folderBrowseButton.Enabled = false;
            this.folderBrowseButton.Location = new System.Drawing.Point(239, 177);
            this.folderBrowseButton.Name = "folderBrowseButton";
            this.folderBrowseButton.Size = new System.Drawing.Size(28, 23);
            this.folderBrowseButton.TabIndex = 17;
            this.folderBrowseButton.Visible = false;
            this.folderBrowseButton.Click += new System.EventHandler(this.FolderBrowseButton_Click);
            // 
            // scannerFolderTextBox
            // 
            this.scannerFolderTextBox.AcceptsReturn = true;
            this.scannerFolderTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.scannerFolderTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.scannerFolderTextBox.Enabled = false;
            this.scannerFolderTextBox.Location = new System.Drawing.Point(6, 179);
            this.scannerFolderTextBox.Name = "scannerFolderTextBox";
            this.scannerFolderTextBox.Size = new System.Drawing.Size(232, 20);
            this.scannerFolderTextBox.TabIndex = 16;
            this.toolTip1.SetToolTip(this.scannerFolderTextBox, "All supported file types in this folder will be imported into the Document Center" +
        " and removed from the folder.  Full access to all users must be granted for the " +
        "selected folder.");
            this.scannerFolderTextBox.Visible = false;
            this.scannerFolderTextBox.TextChanged += new System.EventHandler(this.ScannerFolderTextBox_TextChanged);
            this.scannerFolderTextBox.Validated += new System.EventHandler(this.ScannerFolderTextBox_Validated);
            // 
            // scannerFolderLabel
            // 
            this.scannerFolderLabel.AutoSize = true;
            this.scannerFolderLabel.Enabled = false;
            this.scannerFolderLabel.Location = new System.Drawing.Point(6, 163);
            this.scannerFolderLabel.Name = "scannerFolderLabel";
            this.scannerFolderLabel.Size = new System.Drawing.Size(170, 13);
            this.scannerFolderLabel.TabIndex = 15;
            this.scannerFolderLabel.Text = "&Set Default  Scanner Import Folder";
            this.scannerFolderLabel.Visible = false;
            // 
            // timerDelayLabel
            // 
            this.timerDelayLabel.AutoSize = true;
            this.timerDelayLabel.Enabled = false;
            this.timerDelayLabel.Location = new System.Drawing.Point(6, 209);
            this.timerDelayLabel.Name = "timerDelayLabel";
            this.timerDelayLabel.Size = new System.Drawing.Size(264, 13);
            this.timerDelayLabel.TabIndex = 18;
            this.timerDelayLabel.Text = "Com&bine Images Created within                      seconds.";
            this.toolTip1.SetToolTip(this.timerDelayLabel, "This delay is used so that multipage image scans can be automatically combined int" +
        "o the same document.");
            this.timerDelayLabel.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(182, 301);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(116, 23);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "&Save and Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
            // 
            // rallatoErrorProvider2
            // 
            this.rallatoErrorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider2.ContainerControl = this;
            this.rallatoErrorProvider2.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider2.Icon")));
            // 
            // rallatoErrorProvider3
            // 
            this.rallatoErrorProvider3.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider3.ContainerControl = this;
            this.rallatoErrorProvider3.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider3.Icon")));
            // 
            // _clearSettingsButton
            // 
            this._clearSettingsButton.Location = new System.Drawing.Point(11, 301);
            this._clearSettingsButton.Name = "_clearSettingsButton";
            this._clearSettingsButton.Size = new System.Drawing.Size(116, 23);
            this._clearSettingsButton.TabIndex = 4;
            this._clearSettingsButton.Text = "&Clear/Reset";
            this._clearSettingsButton.UseVisualStyleBackColor = true;
            this._clearSettingsButton.Click += new System.EventHandler(this.ClearSettingsButton_Click);
            // 
            // DeviceDefaultSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ClientSize = new System.Drawing.Size(308, 329);
            this.ControlBox = false;
            this.Controls.Add(this._clearSettingsButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.rallatoGroupBox1);
            this.Controls.Add(this.deviceComboBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceDefaultSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup Acquisition Method Defaults";
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerDelaySpinControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
