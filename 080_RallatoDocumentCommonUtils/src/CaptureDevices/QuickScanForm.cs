/*
 * Offers a modal scan dialog with preset templates on top of a TWAIN device wrapper. Launch builds
 * the form, runs Setup to bind the capture device and probe feeder and duplex support, and then
 * reads the device defaults to pick a path. In quick scan mode the dialog is shown; otherwise the
 * OEM handler runs directly without showing it. Both scan handlers map the selected template to a
 * resolution and pixel type, then configure and run the wrapper. They fill _scannedImages, pass it
 * to the capture device's OnImagesAcquired and clean up the wrapper. Setup must come before either
 * handler, since both use myDevices and _scannerCaptureDevice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.POAssist.Documents;
using Vintasoft.Twain;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// QuickScan capture UI
    /// </summary>
    class QuickScanForm : RallatoForm
    {
        /// <summary>
        /// Created fresh in Setup; each scan handler calls Cleanup on it in its finally block.
        /// </summary>
        private VintasoftDevices myDevices;

        private string devName;
        private ScannerCapture _scannerCaptureDevice;
        /// <summary>
        /// Static, so numbering continues across every form instance; a quick scan takes one
        /// number, and the OEM path takes two, one for acquiring and one for saving.
        /// </summary>
        private static int _nextFileNumber;
        private System.ComponentModel.IContainer components;
        private CheckBox duplexScanCB;
        private RallatoGroupBox multiPageGB;
        private RallatoGroupBox selectScanTypeGB;
        private ListView listView1;
        private ImageList imageList1;
        private Button scanButton;
        private Button cancelButton;
        private Button useTwainButton;
        private RallatoGroupBox adjustImageFilterGB;
        /// <summary>
        /// Cleared in Setup and on cancel, filled by the wrapper during acquire or save, and handed
        /// to OnImagesAcquired only when not empty.
        /// </summary>
        private readonly List<string> _scannedImages = new List<string>();
        private CheckBox deskewCB;
        private CheckBox despeckleCB;
        private CheckBox removeBorderCB;
        private Label MultiPageNoteLbl;
        private Button defaultsButton;

        /// <summary>
        /// form initialization that uses the Launch method instead. 
        /// </summary>
        private QuickScanForm()
        {
           
            InitializeComponent();
            // Preselects the first template so SelectedIndices is non-empty; the OEM path started
            // from Launch relies on this since no user selects anything there.
            listView1.Items[0].Selected = true;
        }

        private void CleanUp()
        {
            myDevices.Cleanup();
        }

        /// <summary>
        /// Launch the respective form (auto selected)
        /// </summary>
        /// <param name="scannerCaptureDevice">a ScannerCaptureDevice that we are going to capture from</param>
        /// <returns>The captured images, or empty list if no images were captured</returns>
        internal static List<Image> Launch(
            ScannerCapture scannerCaptureDevice)
        {
            List<Image> finalImages = new List<Image>();
            try
            {
                // A null device skips all work and the empty list is returned.
                if (scannerCaptureDevice != null)
                {
                    QuickScanForm form = new QuickScanForm();

                    form.Setup(scannerCaptureDevice);

                    // load defaults to find out what flow the device want to use
                    DCDeviceDefaults newDeviceDefaults =  new DCDeviceDefaults(scannerCaptureDevice.DeviceName, new DocumentManager());

                    // Any mode other than UseQuickScan never shows the form; the OEM handler runs
                    // with the preselected first template and closes the form itself.
                    if (newDeviceDefaults.ScannerAcquireMode == EScannerAcquireMode.UseQuickScan)
                    {
                        Console.WriteLine("Using Quicksan");
                        form.ShowDialog();
                    }
                    else
                    {
                        Console.WriteLine("Using OEM Dialog");
                        form.UseOEMButton_Click(null, null);
                    }

                    // Runs only when no exception occurred.
                    form.CleanUp();
                }
            }
            catch (Exception error)
            {
                // Exceptions, including those rethrown by Setup, are only logged, so the caller
                // still gets a list back.
                Console.WriteLine("Error acquiring document via quickscan : " + error.Message + "\n");
            }
            return finalImages;
        }

        /// <summary>
        /// Populates a list with valid scanner device names.
        /// </summary>
        /// <param name="populateMe">list to populate</param>
        internal static void PopulateScannerCaptureDeviceList(ScannerCaptureDeviceList populateMe)
        {
            try
            {
                // Enumeration errors are shown to the user instead of being thrown to the caller.
                VintasoftDevices.PopulateScannerCaptureDeviceList(populateMe);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// method that sets up the quickscan form.
        /// </summary>
        /// <param name="scannerCaptureDevice">ScannerCaptureDevice that is calling us</param>
        private bool Setup(
            ScannerCapture scannerCaptureDevice)
        {
            bool result;
            
            try
            {
                _scannerCaptureDevice = scannerCaptureDevice;

                _scannedImages.Clear();

                // Shows and enables the defaults button only when the capture device asks for it.
                defaultsButton.Visible = defaultsButton.Enabled = scannerCaptureDevice.ShowDeviceDefaultInUI;

                myDevices = new VintasoftDevices();
                devName = scannerCaptureDevice.DeviceName;

                // subscribe to TWAIN events (to immediately detect device is scanning)
                myDevices.SubscribeToDeviceEvents();

                // check if feeder is present, and if duplex is supported
                bool hasDuplex;
                // Without a feeder, the duplex box and the all-pages note are disabled; with one,
                // duplex is enabled only if the device reports support.
                if (!myDevices.FeederPresentAndDuplexEnabled(scannerCaptureDevice.DeviceName, out hasDuplex))
                {
                    MultiPageNoteLbl.Enabled = false;
                    duplexScanCB.Enabled = false;
                }
                else
                {
                    MultiPageNoteLbl.Enabled = true;
                    duplexScanCB.Enabled = hasDuplex;

                    // For this one device name, compared exactly, the OEM dialog button is hidden
                    // and disabled, but only when a feeder is present.
                    if (scannerCaptureDevice.DeviceName == "Canon DR-2050C TWAIN")
                    {
                        useTwainButton.Enabled = false;
                        useTwainButton.Visible = false;
                    }
                }
                result = true;
            }
            catch (Exception error)
            {
                Console.WriteLine("QuickScan::Setup() Exception:" + error.Message + "\n");
                throw error;
            }

            return result;
        }

        /// <summary>
        /// Gets the resolution and type info
        /// </summary>
        private void GetResAndTypeInfo(out float hRes, out float vRes, out PixelType pt)
        {
            try
            {
                // Casts the list index straight to EQuickScanTemplate, so the list item order must
                // match the enum values. Values that match no case fall to the default of 240 dpi
                // RGB. Indexing throws if nothing is selected, which is why both callers check
                // Count first.
                switch ((EQuickScanTemplate) listView1.SelectedIndices[0])
                {
                    case (EQuickScanTemplate.BlackAndWhiteText):
                        hRes = 150;
                        vRes = 150;
                        pt = PixelType.BW;
                        break;

                    case (EQuickScanTemplate.TextWithImage):
                        hRes = 240;
                        vRes = 240;
                        pt = PixelType.RGB;
                        break;

                    case (EQuickScanTemplate.Image):
                        hRes = 400;
                        vRes = 400;
                        pt = PixelType.RGB;
                        break;

                    case (EQuickScanTemplate.GSImage):
                        hRes = 400;
                        vRes = 400;
                        pt = PixelType.Gray;
                        break;

                    case (EQuickScanTemplate.HRGSImage):
                        hRes = 900;
                        vRes = 900;
                        pt = PixelType.Gray;
                        break;

                    default:
                        hRes = 240;
                        vRes = 240;
                        pt = PixelType.RGB;
                        break;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine("[E]There was a issue with getting the res and type info. " + error.Message);
                // Logs the failure and rethrows it to the click handler.
                throw error;
            }
        }

        /// <summary>
        /// The designer gives this button a DialogResult of Cancel, so the modal dialog closes
        /// after this handler returns.
        /// </summary>
        private void ScanButton_Click(
            object sender,
            EventArgs e)
        {
            float hRes;
            float vRes;
            PixelType pt;
            if (listView1.SelectedIndices.Count == 0)
            {
                return;
            }
            GetResAndTypeInfo(out hRes, out vRes, out pt);

            try
            {
                // we have to calc this here since the device could be late getting initialized.
                short maxScanBatch = (short) (_scannerCaptureDevice.AllowMultipleSelection ? -1 : 1);

                Console.WriteLine("Scann Button Clicked for Device: " + devName);
                // Passes false where the OEM path passes true, both here and as AcquireImage's
                // first argument; that flag is the only difference in how the two paths call the
                // wrapper.
                myDevices.Setup(devName, false, hRes, vRes, pt, duplexScanCB.Checked, maxScanBatch, 100);

                // The post-increment passes the current number and then advances it. Images are
                // forwarded only if the acquire reports success and at least one entry was added.
                if (myDevices.AcquireImage(false, true, null, _nextFileNumber++, _scannedImages, 100, 
                    deskewCB.Checked, despeckleCB.Checked, removeBorderCB.Checked) && (_scannedImages.Count > 0))
                {
                    _scannerCaptureDevice.OnImagesAcquired(_scannedImages);
                }
            }
            finally
            {
                // No catch here, so exceptions propagate after the wrapper is cleaned up.
                myDevices.Cleanup();
            }
        }

        /// <summary>
        /// Unlike the quick path, this one also calls SaveImages and needs it to succeed before
        /// forwarding. It logs exceptions instead of throwing them, and always closes the form,
        /// whether shown as a dialog or called from Launch.
        /// </summary>
        private void UseOEMButton_Click(
            object sender,
            EventArgs e)
        {
            float hRes;
            float vRes;
            PixelType pt;
            if (listView1.SelectedIndices.Count == 0)
            {
                // Returning here skips the finally block, so the form stays open.
                return;
            }
            GetResAndTypeInfo(out hRes, out vRes, out pt);

            try
            {
                // we have to calc this here since the device could be late getting initialized.
                short maxScanBatch = (short) (_scannerCaptureDevice.AllowMultipleSelection ? -1 : 1);

                myDevices.Setup(devName, true, hRes, vRes, pt, duplexScanCB.Checked, maxScanBatch, 100);

                if (myDevices.AcquireImage(true, true, null, _nextFileNumber++, _scannedImages, 100,
                    deskewCB.Checked, despeckleCB.Checked, removeBorderCB.Checked))
                {
                    if (myDevices.SaveImages(true, _nextFileNumber++, _scannedImages, 100, deskewCB.Checked,
                        despeckleCB.Checked, removeBorderCB.Checked))
                    {
                        if (_scannedImages.Count > 0)
                        {
                            _scannerCaptureDevice.OnImagesAcquired(_scannedImages);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Console.WriteLine("QuickScanForm::useOEMButton_Click Exception: " + error.Message + "\n");
            }
            finally
            {
                myDevices.Cleanup();
                Close();
            }
        }

        private void CancelButton_Click(
            object sender,
            EventArgs e)
        {
            // Discards collected entries so nothing is left over, then closes with Cancel.
            _scannedImages.Clear();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void DefaultsButton_Click(object sender, EventArgs e)
        {
            // Opens the defaults editor for the bound device, passing null for the two other
            // arguments.
            DeviceDefaultSetupForm.Launch(_scannerCaptureDevice, null, null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Black & White Text", 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Text with Graphics", 1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Color Image", 2);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Black & White Image", 3);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("High Quality Black & White", 4);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickScanForm));
            this.duplexScanCB = new System.Windows.Forms.CheckBox();
            this.multiPageGB = new Rallato.Controls.RallatoGroupBox();
            this.MultiPageNoteLbl = new System.Windows.Forms.Label();
            this.selectScanTypeGB = new Rallato.Controls.RallatoGroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.scanButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.useTwainButton = new System.Windows.Forms.Button();
            this.adjustImageFilterGB = new Rallato.Controls.RallatoGroupBox();
            this.removeBorderCB = new System.Windows.Forms.CheckBox();
            this.deskewCB = new System.Windows.Forms.CheckBox();
            this.despeckleCB = new System.Windows.Forms.CheckBox();
            this.defaultsButton = new System.Windows.Forms.Button();
            this.multiPageGB.SuspendLayout();
            this.selectScanTypeGB.SuspendLayout();
            this.adjustImageFilterGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // duplexScanCB
            // 
            this.duplexScanCB.AutoSize = true;
            this.duplexScanCB.Enabled = false;
            this.duplexScanCB.Location = new System.Drawing.Point(7, 24);
            this.duplexScanCB.Name = "duplexScanCB";
            this.duplexScanCB.Size = new System.Drawing.Size(85, 17);
            this.duplexScanCB.TabIndex = 1;
            this.duplexScanCB.Text = "Duplex scan";
            this.duplexScanCB.UseVisualStyleBackColor = true;
            // 
            // multiPageGB
            // 
            this.multiPageGB.BackColor = System.Drawing.Color.Transparent;
            this.multiPageGB.Controls.Add(this.MultiPageNoteLbl);
            this.multiPageGB.Controls.Add(this.duplexScanCB);
            this.multiPageGB.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.multiPageGB.GradientColor2 = System.Drawing.Color.White;
            this.multiPageGB.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.multiPageGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.multiPageGB.Location = new System.Drawing.Point(5, 140);
            this.multiPageGB.Name = "multiPageGB";
            this.multiPageGB.Size = new System.Drawing.Size(221, 65);
            this.multiPageGB.TabIndex = 1;
            this.multiPageGB.TabStop = false;
            this.multiPageGB.Text = "Multi Page Options";
            this.multiPageGB.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.multiPageGB.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.multiPageGB.UseBackgroundGradientInTitle = false;
            // 
            // MultiPageNoteLbl
            // 
            this.MultiPageNoteLbl.AutoSize = true;
            this.MultiPageNoteLbl.Location = new System.Drawing.Point(7, 44);
            this.MultiPageNoteLbl.Name = "MultiPageNoteLbl";
            this.MultiPageNoteLbl.Size = new System.Drawing.Size(206, 13);
            this.MultiPageNoteLbl.TabIndex = 2;
            this.MultiPageNoteLbl.Text = "NOTE: All pages in feeder will be scanned";
            // 
            // selectScanTypeGB
            // 
            this.selectScanTypeGB.BackColor = System.Drawing.Color.Transparent;
            this.selectScanTypeGB.Controls.Add(this.listView1);
            this.selectScanTypeGB.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.selectScanTypeGB.GradientColor2 = System.Drawing.Color.White;
            this.selectScanTypeGB.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.selectScanTypeGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.selectScanTypeGB.Location = new System.Drawing.Point(5, 10);
            this.selectScanTypeGB.Name = "selectScanTypeGB";
            this.selectScanTypeGB.Size = new System.Drawing.Size(458, 124);
            this.selectScanTypeGB.TabIndex = 0;
            this.selectScanTypeGB.TabStop = false;
            this.selectScanTypeGB.Text = "Select Scan type";
            this.selectScanTypeGB.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.selectScanTypeGB.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.selectScanTypeGB.UseBackgroundGradientInTitle = false;
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.listView1.AutoArrange = false;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            listViewItem1.ToolTipText = "Black & White Text";
            listViewItem2.ToolTipText = "Text with embedded images";
            listViewItem3.ToolTipText = "24bit Color Image";
            listViewItem4.ToolTipText = "Gray Scale Image [600dpi]";
            listViewItem5.ToolTipText = "Gray Scale Image [ up to 1200 dpi]";
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5});
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(3, 16);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(452, 105);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "BnWText.png");
            this.imageList1.Images.SetKeyName(1, "TextnGraphics.png");
            this.imageList1.Images.SetKeyName(2, "ColorImage.png");
            this.imageList1.Images.SetKeyName(3, "BnWImage.png");
            this.imageList1.Images.SetKeyName(4, "HQBnWImage.png");
            // 
            // scanButton
            // 
            this.scanButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.scanButton.Location = new System.Drawing.Point(296, 222);
            this.scanButton.Name = "scanButton";
            this.scanButton.Size = new System.Drawing.Size(75, 23);
            this.scanButton.TabIndex = 3;
            this.scanButton.Text = "Quick Scan";
            this.scanButton.UseVisualStyleBackColor = true;
            this.scanButton.Click += new System.EventHandler(this.ScanButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(388, 222);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // useTwainButton
            // 
            this.useTwainButton.Location = new System.Drawing.Point(5, 222);
            this.useTwainButton.Name = "useTwainButton";
            this.useTwainButton.Size = new System.Drawing.Size(117, 23);
            this.useTwainButton.TabIndex = 5;
            this.useTwainButton.Text = "Launch OEM dialog";
            this.useTwainButton.UseVisualStyleBackColor = true;
            this.useTwainButton.Click += new System.EventHandler(this.UseOEMButton_Click);
            // 
            // adjustImageFilterGB
            // 
            this.adjustImageFilterGB.BackColor = System.Drawing.Color.Transparent;
            this.adjustImageFilterGB.Controls.Add(this.removeBorderCB);
            this.adjustImageFilterGB.Controls.Add(this.deskewCB);
            this.adjustImageFilterGB.Controls.Add(this.despeckleCB);
            this.adjustImageFilterGB.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
            this.adjustImageFilterGB.GradientColor2 = System.Drawing.Color.White;
            this.adjustImageFilterGB.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
            this.adjustImageFilterGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.adjustImageFilterGB.Location = new System.Drawing.Point(242, 140);
            this.adjustImageFilterGB.Name = "adjustImageFilterGB";
            this.adjustImageFilterGB.Size = new System.Drawing.Size(221, 65);
            this.adjustImageFilterGB.TabIndex = 2;
            this.adjustImageFilterGB.TabStop = false;
            this.adjustImageFilterGB.Text = "Auto Image Adjust Filters";
            this.adjustImageFilterGB.TextOrientation = Rallato.Controls.ETextOrientation.Left;
            this.adjustImageFilterGB.TitleBarColor = System.Drawing.SystemColors.ControlDark;
            this.adjustImageFilterGB.UseBackgroundGradientInTitle = false;
            // 
            // removeBorderCB
            // 
            this.removeBorderCB.AutoSize = true;
            this.removeBorderCB.Location = new System.Drawing.Point(100, 24);
            this.removeBorderCB.Name = "removeBorderCB";
            this.removeBorderCB.Size = new System.Drawing.Size(99, 17);
            this.removeBorderCB.TabIndex = 2;
            this.removeBorderCB.Text = "Remove border";
            this.removeBorderCB.UseVisualStyleBackColor = true;
            // 
            // deskewCB
            // 
            this.deskewCB.AutoSize = true;
            this.deskewCB.Location = new System.Drawing.Point(7, 23);
            this.deskewCB.Name = "deskewCB";
            this.deskewCB.Size = new System.Drawing.Size(65, 17);
            this.deskewCB.TabIndex = 0;
            this.deskewCB.Text = "Deskew";
            this.deskewCB.UseVisualStyleBackColor = true;
            // 
            // despeckleCB
            // 
            this.despeckleCB.AutoSize = true;
            this.despeckleCB.Location = new System.Drawing.Point(7, 42);
            this.despeckleCB.Name = "despeckleCB";
            this.despeckleCB.Size = new System.Drawing.Size(77, 17);
            this.despeckleCB.TabIndex = 1;
            this.despeckleCB.Text = "Despeckle";
            this.despeckleCB.UseVisualStyleBackColor = true;
            // 
            // defaultsButton
            // 
            this.defaultsButton.Location = new System.Drawing.Point(128, 222);
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Size = new System.Drawing.Size(117, 23);
            this.defaultsButton.TabIndex = 6;
            this.defaultsButton.Text = "Setup Defaults...";
            this.defaultsButton.UseVisualStyleBackColor = true;
            this.defaultsButton.Click += new System.EventHandler(this.DefaultsButton_Click);
            // 
            // QuickScanForm
            // 
            this.AcceptButton = this.scanButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(470, 254);
            this.ControlBox = false;
            this.Controls.Add(this.defaultsButton);
            this.Controls.Add(this.adjustImageFilterGB);
            this.Controls.Add(this.useTwainButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.scanButton);
            this.Controls.Add(this.selectScanTypeGB);
            this.Controls.Add(this.multiPageGB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickScanForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pelnero Quick Scan";
            this.multiPageGB.ResumeLayout(false);
            this.multiPageGB.PerformLayout();
            this.selectScanTypeGB.ResumeLayout(false);
            this.adjustImageFilterGB.ResumeLayout(false);
            this.adjustImageFilterGB.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }



}
