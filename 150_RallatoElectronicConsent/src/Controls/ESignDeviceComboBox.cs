/*
 * Lets the user pick which signature device this workstation signs with, and stores the choice
 * through a SignatureDevice instance owned by the control. On Load, outside design mode, the combo
 * is filled with a fixed default entry followed by every registered device, and the entry whose id
 * matches the stored current device is selected. When the user changes the selection, the chosen
 * device must have a driver path, a loadable driver and an attached tablet before its id is
 * stored. A failed check shows a message and moves the selection back to the default entry. The
 * m_InitializingCombo flag keeps selection changes made while filling the combo from being stored.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Shared.Nondb;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.ElectronicConsent.Controls {
    /// <summary>
    /// Combo box for picking the electronic signature device.
    /// </summary>
    public class ESignDeviceComboBox : UserControl {
        #region Windows Form Designer generated code

        private IContainer components;
        private const string DEFAULTDEVICE = "Pointing Device";
        /// <summary>
        /// Id of the default entry; DeviceIsConnected accepts it without loading a driver, so it
        /// always works as the fallback selection.
        /// </summary>
        private const string DEFAULTDEVICEID = "DEFAULT";
        /// <summary>
        /// True only while LoadSignatureDevices fills the combo; binding DataSource and setting
        /// SelectedIndex raise SelectedIndexChanged, and this flag stops those events from writing
        /// the device back.
        /// </summary>
        private bool m_InitializingCombo;
        private readonly SignatureDevice signatureDevice;
        private ComboBox cbSignatureDevice;
        private Label ComboLabel;
        public ESignDeviceComboBox () {
            InitializeComponent();
            signatureDevice = new SignatureDevice();
        }

        /// <summary>
        /// Shown in the designer's Properties window under Appearance, so the label text can be set
        /// per use of the control.
        /// </summary>
        [Category("Appearance"), Browsable(true)]
        public string ComboLabelText {
            get {
                return ComboLabel.Text;
            }
            set {
                ComboLabel.Text = value;
            }
        }

        /// <summary>
        /// Load the tablet device(s) into the combo and pick the current one
        /// </summary>
        private void LoadSignatureDevices () {
            var items = new ArrayList();
            SignatureDevice.DeviceInfo[] devices = null;
            int idx;
            // Get the current device
            string currentDevice = signatureDevice.GetCurrentSigningDeviceId();
            m_InitializingCombo = true;
            // First device is the default
            items.Add(new DeviceListItem(DEFAULTDEVICE, DEFAULTDEVICEID, string.Empty));
            // Get all registered signature devices
            try {
                // A failure here is only written to the console; the combo then holds just the
                // default entry.
                devices = signatureDevice.GetRegisteredDevices();
            } catch (Exception ex) {
                Console.WriteLine("Unable to get registered signature devices: " + ex.Message);
            }
            // Add them to the list
            if ((devices != null) && (devices.Length > 0)) {
                foreach (SignatureDevice.DeviceInfo device in devices) {
                    items.Add(new DeviceListItem(device));
                }
            }
            // Pick the selected one
            idx = 0;
            // The first entry whose id equals the stored id wins; if none matches, for example
            // because the stored device is no longer registered, idx stays 0 and the default entry
            // is shown.
            for (int i = 0; i < items.Count; i++) {
                if (((DeviceListItem)items[i]).DeviceId == currentDevice) {
                    idx = i;
                    break;
                }
            }
            // Binding replaces the combo's items with this list, and the index is set afterwards
            // so that it points into the bound list.
            cbSignatureDevice.DataSource = items;
            cbSignatureDevice.SelectedIndex = idx;
            m_InitializingCombo = false;
        }

        /// <summary>
        /// Designer mode if the Current Process is the DevEnv
        /// </summary>
        public bool DesignMode {
            get {
                // Compares the running process's name with the IDE's; Load uses this to skip
                // device lookup when the control is hosted in the designer.
                return Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

        /// <summary>
        /// Sets the currently selected signing device
        /// </summary>
        /// <param name="devItem"></param>
        /// <returns></returns>
        private bool SetSigningDevice (DeviceListItem devItem) {
            // The device id is stored only after DeviceIsConnected passes; false tells the caller
            // the stored device was left unchanged.
            if (DeviceIsConnected(devItem)) {
                signatureDevice.SetCurrentSigningDevice(devItem.DeviceId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the selected device is connected to this workstation
        /// </summary>
        /// <param name="devItem"></param>
        /// <returns></returns>
        private bool DeviceIsConnected (DeviceListItem devItem) {
            if (devItem.DeviceId == DEFAULTDEVICEID) {
                // Always ok to use the pointing device
                return true;
            }
            // Checks run in order: driver path set, driver created, then the Connected query; each
            // failure shows a message box and returns false.
            if ((devItem.DriverPath == null) || (devItem.DriverPath == string.Empty)) {
                Msg("The Devices driver path is not set.  Unable to load driver.");
                return false;
            }
            // Create the device driver
            IESignatureDevice dev = signatureDevice.CreateDeviceInstance(devItem.DriverPath);
            if (dev == null) {
                Msg("There was a problem loading the driver for this device.");
                return false;
            }
            // See if its plugged in
            try {
                if (!dev.Connected) {
                    Msg("The selected signature device is not attached to this workstation.");
                    return false;
                }
            } catch (Exception ex) {
                // A Connected query that throws counts as not attached, so the selection cannot
                // stay on a device whose driver fails.
                Msg("There was a problem detecting the device.");
                Console.WriteLine("There was a problem detecting the device: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fires when the Signature device is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbSignatureDevice_SelectedIndexChanged (object sender, EventArgs e) {
            // If were not initializing the combo, then set the new signing device
            if (!m_InitializingCombo) {
                // After a failed check, setting index 0 raises this handler again with the default
                // entry, which passes DeviceIsConnected and so stores DEFAULTDEVICEID as the
                // current device.
                if (!SetSigningDevice(cbSignatureDevice.Items[cbSignatureDevice.SelectedIndex] as DeviceListItem)) {
                    cbSignatureDevice.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Load the combo on form load, unless were in design mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ESignDeviceComboBox_Load (object sender, EventArgs e) {
            if (!DesignMode) {
                LoadSignatureDevices();
            }
        }

        private void Msg (string message) {
            MessageBox.Show(message, "Pelnero Dental Systems");
        }

        protected override void Dispose (bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent () {
            this.cbSignatureDevice = new System.Windows.Forms.ComboBox();
            this.ComboLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbSignatureDevice
            // 
            this.cbSignatureDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // DropDownList stops free typing, so the selected item is always one of the bound
            // DeviceListItem entries.
            this.cbSignatureDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSignatureDevice.Location = new System.Drawing.Point(6, 16);
            this.cbSignatureDevice.Name = "cbSignatureDevice";
            this.cbSignatureDevice.Size = new System.Drawing.Size(203, 21);
            this.cbSignatureDevice.TabIndex = 8;
            this.cbSignatureDevice.SelectedIndexChanged += new System.EventHandler(this.cbSignatureDevice_SelectedIndexChanged);
            // 
            // ComboLabel
            // 
            this.ComboLabel.Location = new System.Drawing.Point(3, 0);
            this.ComboLabel.Name = "ComboLabel";
            this.ComboLabel.Size = new System.Drawing.Size(192, 23);
            this.ComboLabel.TabIndex = 7;
            this.ComboLabel.Text = "Label";
            // 
            // ESignDeviceComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSignatureDevice);
            this.Controls.Add(this.ComboLabel);
            this.Name = "ESignDeviceComboBox";
            this.Size = new System.Drawing.Size(216, 44);
            // This Load subscription is what runs LoadSignatureDevices when the control is first
            // loaded.
            this.Load += new System.EventHandler(this.ESignDeviceComboBox_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
