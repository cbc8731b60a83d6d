/*
 * Combines an electronic signature pad with a name box and a date picker into one control that a
 * host fills and reads through SignatureName, SignatureTime and SignatureData. On construction it
 * tries to attach a connected signing device, and it forwards the pad's signature-changed
 * notification as its own SignatureChanged event. ReadOnly locks or unlocks all three inputs
 * together.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Rallato.ESignControl;
using Rallato.Controls;
using Rallato.Shared.Nondb;

namespace Rallato.Document.CommonUtils.Controls
{
    public partial class AttachmentSignatureControl : UserControl
    {
        private bool m_isReadOnly;

        public AttachmentSignatureControl()
        {
            InitializeComponent();

            // Only get the signing device if we're not in design mode.
            if (!this.DesignMode)
            {
                this.GetSigningDevice();
            }
        }

        [Category("Signature Data")]
        [Description("Event to notified registered listeners when the selection has changed.")]
        public event SignatureChangedHandler SignatureChanged;

        [Category("Signature Data"), Description("Sets the text version of the signature")]
        public string SignatureName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        [Category("Signature Data"), Description("Sets the Date tied to the signature")]
        public DateTime SignatureTime
        {
            get { return rallatoDateTimePicker1.Value; }
            set { rallatoDateTimePicker1.Value = value; }
        }

        public object SignatureData 
        {
            get { return this.eSignControl1.SignatureData; }
            set { this.eSignControl1.SignatureData = value; }
        }

        [Category("Behavior"), Description("Locks all the sub controls when in readonly mode.")]
        public bool ReadOnly
        {
            get
            {
                return this.m_isReadOnly;
            }
            set
            {
                // Because of the change check, setting the current value again touches no input;
                // the pad and date picker are disabled while the name box only becomes read-only.
                if (value != this.m_isReadOnly)
                {
                    this.m_isReadOnly = value;
                    this.eSignControl1.Enabled = !this.m_isReadOnly;
                    this.rallatoDateTimePicker1.Enabled = !this.m_isReadOnly;
                    this.nameTextBox.ReadOnly = this.m_isReadOnly;
                }
            }
        }
    
        /// <summary>
        /// Leaves the pad with either a device instance that reports Connected or null: an empty id
        /// or DEFAULT, an empty or missing DLL path, or an unconnected instance all end with no
        /// device.
        /// </summary>
        private void GetSigningDevice()
        {
            SignatureDevice signatureDevice = new SignatureDevice();
            string deviceId = signatureDevice.GetCurrentSigningDeviceId();

            // Cleared first so every early exit below leaves no device rather than an earlier one.
            this.eSignControl1.SignatureDevice = null;
            if (deviceId != string.Empty && deviceId != "DEFAULT")
            {
                string dllPath = signatureDevice.GetSigningDeviceDllPath(deviceId);

                if (dllPath != string.Empty && File.Exists(dllPath))
                {
                    this.eSignControl1.SignatureDevice = signatureDevice.CreateDeviceInstance(dllPath);
                        
                    if (this.eSignControl1.SignatureDevice != null && !this.eSignControl1.SignatureDevice.Connected)
                    {
                        this.eSignControl1.SignatureDevice = null;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the pad's hasSignature flag on unchanged to this control's listeners.
        /// </summary>
        private void eSignControl1_SignatureChanged(bool hasSignature)
        {
            if (this.SignatureChanged != null)
            {
                this.SignatureChanged(hasSignature);
            }
        }
    }
}
