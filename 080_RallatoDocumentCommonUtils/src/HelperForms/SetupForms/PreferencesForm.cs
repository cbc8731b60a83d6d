/*
 * Shows a modal preferences dialog for three settings: the image format for e-mailed attachments,
 * the signature capture device, and the default state of the document tree. The image format and
 * tree state are loaded from DCSettingsManager when the form is built and written back only if the
 * user presses OK. The signature device works differently. It is switched as soon as a new entry
 * is picked in its combo box, after a test that the device's driver loads and reports it is
 * connected. DeviceListItem wraps each device's information so the combo box can show it and the
 * form can read its id and driver path.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Controls;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
	/// <summary>
	/// PreferencesForm is a form that allows the user to set various miscellaneous configuration options
	/// for DocumentCenter, such as the format used when e-mailing previews, and the signing pad device.
	/// </summary>
	public class PreferencesForm : RallatoForm
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox exportFileTypeComboBox;
		private Infragistics.Win.Misc.UltraButton buttonCancel;
		private Infragistics.Win.Misc.UltraButton buttonOK;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox SignatureDeviceCB;
        private System.Windows.Forms.ComboBox treeStateComboBox;
        private System.Windows.Forms.Label labelTreeState;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Id of the built-in pointing device entry; DeviceIsConnected treats this id as always
        /// available.
        /// </summary>
        private const string m_inkDevice_DefaultDeviceID = "DEFAULT";
        private const string m_inkDevice_DefaultDeviceDesc = "Pointing Device";
        /// <summary>
        /// True while LoadSignatureDevices fills the device combo box, so the SelectedIndexChanged
        /// handler does not try to switch devices during setup.
        /// </summary>
        private bool m_InitializingCombo;

        /// <summary>
        /// Created in LoadSignatureDevices and used later by the selection handler to test and
        /// switch devices.
        /// </summary>
        private SignatureDevice signatureDevice;

		/// <summary>
		/// Private so the form is only created through Launch, after the rights check.
		/// </summary>
		private PreferencesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.Populate();
        }

		/// <summary>
		/// Does nothing unless the user has the DocCenterSetup right; settings are applied only
		/// when the dialog closes with OK.
		/// </summary>
		public static void Launch()
		{
			if(Password.CheckRights(EPermission.DocCenterSetup))
			{
				PreferencesForm dlg = new PreferencesForm();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    dlg.Apply();
				}
			}
		}

		/// <summary>
		/// The order of the three format items must match the index mapping in Apply: 0 is JPEG, 1
		/// is BMP, 2 is PNG.
		/// </summary>
		private void Populate() {
            this.exportFileTypeComboBox.Items.Add("JPEG");
            this.exportFileTypeComboBox.Items.Add("Windows BMP"); 
            this.exportFileTypeComboBox.Items.Add("PNG");
            switch(DCSettingsManager.ExportImageFormat) {
                case EImageExportFormat.Bmp: this.exportFileTypeComboBox.SelectedIndex = 1; break;
                case EImageExportFormat.Png: this.exportFileTypeComboBox.SelectedIndex = 2; break;
                case EImageExportFormat.Jpeg:
                // Any format not listed here falls back to JPEG (index 0).
                default: this.exportFileTypeComboBox.SelectedIndex = 0; break;
            }

            // Enum.GetValues returns the values sorted, so an item's index equals the enum value
            // only if ETreeState runs 0, 1, 2 in order; both this line and Apply rely on that.
            treeStateComboBox.DataSource = Enum.GetValues(typeof(ETreeState));
            treeStateComboBox.SelectedIndex = (int)DCSettingsManager.TreeState;

            LoadSignatureDevices();
        }
        /// <summary>
        /// Called only after OK; the signature device is not handled here because the selection
        /// handler has already switched it.
        /// </summary>
        private void Apply() {
            DCSettingsManager.TreeState = (ETreeState) treeStateComboBox.SelectedIndex;
            switch (this.exportFileTypeComboBox.SelectedIndex) {
                case 1: DCSettingsManager.ExportImageFormat = EImageExportFormat.Bmp; break;
                case 2: DCSettingsManager.ExportImageFormat = EImageExportFormat.Png; break;
                case 0:
                // A selected index of -1 or any other value saves JPEG.
                default: DCSettingsManager.ExportImageFormat = EImageExportFormat.Jpeg; break;
            }
        }

        private void LoadSignatureDevices()
        {
            // The default pointing-device entry always goes in first, at index 0; registered
            // devices follow in the order they are returned.
            signatureDevice = new SignatureDevice();
            ArrayList arrayOfDevices = new ArrayList();
            int selectedIndex = 0;

            // get the current signing device Guid -- this should NEVER be null OR
            // an empty string (any calling module should have ensured that it has
            // an appropriate value stored in the settings file)
            String CurrentSigningDevice = signatureDevice.GetCurrentSigningDeviceId();

            // Setting DataSource and SelectedIndex below raises SelectedIndexChanged; this flag
            // stops the handler from testing and switching devices during loading.
            m_InitializingCombo = true;

            // set up the default device info device
            arrayOfDevices.Add(new DeviceListItem(m_inkDevice_DefaultDeviceDesc, m_inkDevice_DefaultDeviceID, String.Empty));

            SignatureDevice.DeviceInfo[] registeredDevices = signatureDevice.GetRegisteredDevices();
            if (registeredDevices.Length > 0)
            {
                foreach (var regDevice in registeredDevices)
                {
                    arrayOfDevices.Add(new DeviceListItem(regDevice));
                }
            }

            // now, the list of devices has been constructed -- see which
            // one is the current device and set it as the selected index
            for (int index = 0; index < arrayOfDevices.Count; index++)
            {
                // Only the first entry whose id matches is chosen; if no id matches, selectedIndex
                // stays 0 and the default device is shown.
                if (((DeviceListItem)arrayOfDevices[index]).DeviceId == CurrentSigningDevice)
                {
                    selectedIndex = index;
                    break;
                }
            }

            SignatureDeviceCB.DataSource = arrayOfDevices;
            SignatureDeviceCB.SelectedIndex = selectedIndex;

            m_InitializingCombo = false;
        }

        /// <summary>
        /// set current signing device to the specified device.
        /// </summary>
        /// <param name="devItem">device item</param>
        /// <returns></returns>
        private Boolean SetSigningDevice(DeviceListItem devItem)
        {
            if (this.DeviceIsConnected(devItem))
            {
                signatureDevice.SetCurrentSigningDevice(devItem.DeviceId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The default device passes without a check. Other devices fail with a message box if the
        /// driver path is empty, if no driver instance can be created, if it reports not connected,
        /// or if reading Connected throws.
        /// </summary>
        private Boolean DeviceIsConnected(DeviceListItem devItem)
        {
            if (devItem.DeviceId == m_inkDevice_DefaultDeviceID)
                return true;
            else if ((devItem.DriverPath == null) || (devItem.DriverPath == ""))
            {
                System.Windows.Forms.MessageBox.Show("The Devices driver path is not set.  Unable to load driver.",
                "Pelnero Document Center");
                return false;
            }
            else
            {
                // This instance is created only to probe the device's Connected state.
                PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignatureDevice testSigDevice = signatureDevice.CreateDeviceInstance(devItem.DriverPath);
                if (testSigDevice == null)
                {
                    System.Windows.Forms.MessageBox.Show("There was a problem loading the driver for this device.",
                        "Pelnero Document Center");
                    return false;
                }

                try
                {
                    if (testSigDevice.Connected == false)
                    {
                        System.Windows.Forms.MessageBox.Show("The selected signature device is not attached to this workstation.",
                            "Pelnero Document Center");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("There was a problem detecting the device.",
                        "Pelnero Document Center");
                    System.Console.WriteLine("There was a problem detecting the device: " + e.Message);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// On failure the selection goes back to index 0. That raises this handler again, which
        /// sets the default device because it always passes the connection test.
        /// </summary>
        private void SignatureDeviceCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_InitializingCombo && !SetSigningDevice(SignatureDeviceCB.Items[SignatureDeviceCB.SelectedIndex] as DeviceListItem))
                SignatureDeviceCB.SelectedIndex = 0;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose frees the designer container; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label2 = new System.Windows.Forms.Label();
            this.exportFileTypeComboBox = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.label4 = new System.Windows.Forms.Label();
            this.SignatureDeviceCB = new System.Windows.Forms.ComboBox();
            this.treeStateComboBox = new System.Windows.Forms.ComboBox();
            this.labelTreeState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(181, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "&E-mail Image Attachment File Format:";
            // 
            // exportFileTypeComboBox
            // 
            this.exportFileTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.exportFileTypeComboBox.FormattingEnabled = true;
            this.exportFileTypeComboBox.Location = new System.Drawing.Point(224, 8);
            this.exportFileTypeComboBox.Name = "exportFileTypeComboBox";
            this.exportFileTypeComboBox.Size = new System.Drawing.Size(179, 21);
            this.exportFileTypeComboBox.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(370, 101);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(289, 101);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(13, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(175, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Select Electronic Signature Device:";
            // 
            // SignatureDeviceCB
            // 
            this.SignatureDeviceCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SignatureDeviceCB.FormattingEnabled = true;
            this.SignatureDeviceCB.Items.AddRange(new object[] {
            "Mouse/Light Pen"});
            this.SignatureDeviceCB.Location = new System.Drawing.Point(224, 38);
            this.SignatureDeviceCB.Name = "SignatureDeviceCB";
            this.SignatureDeviceCB.Size = new System.Drawing.Size(179, 21);
            this.SignatureDeviceCB.TabIndex = 6;
            this.SignatureDeviceCB.SelectedIndexChanged += new System.EventHandler(this.SignatureDeviceCB_SelectedIndexChanged);
            // 
            // treeStateComboBox
            // 
            this.treeStateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.treeStateComboBox.FormattingEnabled = true;
            this.treeStateComboBox.Location = new System.Drawing.Point(224, 65);
            this.treeStateComboBox.Name = "treeStateComboBox";
            this.treeStateComboBox.Size = new System.Drawing.Size(179, 21);
            this.treeStateComboBox.TabIndex = 6;
            // 
            // labelTreeState
            // 
            this.labelTreeState.AutoSize = true;
            this.labelTreeState.BackColor = System.Drawing.Color.Transparent;
            this.labelTreeState.Location = new System.Drawing.Point(13, 68);
            this.labelTreeState.Name = "labelTreeState";
            this.labelTreeState.Size = new System.Drawing.Size(195, 13);
            this.labelTreeState.TabIndex = 5;
            this.labelTreeState.Text = "Default State of Document Center Tree:";
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 127);
            this.ControlBox = false;
            this.Controls.Add(this.treeStateComboBox);
            this.Controls.Add(this.SignatureDeviceCB);
            this.Controls.Add(this.labelTreeState);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.exportFileTypeComboBox);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowIcon = false;
            this.Text = "Document Center Preferences";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

    }

    /// <summary>
    /// Wraps a SignatureDevice.DeviceInfo so it can be used as a combo box item; the form reads its
    /// DeviceId and DriverPath.
    /// </summary>
    internal class DeviceListItem
    {
        private SignatureDevice.DeviceInfo m_device;

        /// <summary>
        /// Builds an entry that has no registered device behind it; the form uses it for the
        /// default device with an empty driver path.
        /// </summary>
        public DeviceListItem(String Desc, String DeviceId, String DllPath)
        {
            m_device = new SignatureDevice.DeviceInfo { Description = Desc, DeviceId = DeviceId, DriverPath = DllPath };
        }

        public DeviceListItem(SignatureDevice.DeviceInfo Device)
        {
            m_device = Device;
        }

         public String Description
        {
            get 
            {
                return m_device.Description; 
            }
        }

        public String DeviceId
        {
            get 
            {
                return m_device.DeviceId; 
            }
        }

        public String DriverPath
        {
            get 
            {
                return m_device.DriverPath; 
            }
        }

        /// <summary>
        /// Implements ToString() override -- this lets the calling combobox use this object
        /// as the items in its list, showing the device description.
        /// </summary>
        public override string ToString()
        {
            return m_device.Description;
        }
    }
}
