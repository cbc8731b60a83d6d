/*
 * Editable panel of attachment metadata: a note, an attachment type, an image orientation, an
 * acquired date and a read-only attached date. SetBroker must run before the control is shown,
 * because it queries the broker for the type list and fills both combo boxes. Until then the type
 * and orientation getters fall back to 0 and Vertical. Most public properties read and write the
 * child controls directly. AcquiredDate instead is cached in a field that the acquired picker's
 * ValueChanged handler keeps in step, and that handler also raises PropertyChanged for that
 * property alone.
 */
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.UI
{
    public class AttachmentInfoControl : UserControl, INotifyPropertyChanged
    {
        private IStandardBroker _broker;
        /// <summary>
        /// Cached acquired date. It starts as today and is overwritten by the AcquiredDate setter
        /// or by the picker's ValueChanged handler.
        /// </summary>
        private DateTime acquiredDate = DateTime.Today;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label4;
        private Rallato.Controls.Core.Text.RichTextEditor _attachmentNoteEditor;
        private System.Windows.Forms.ComboBox _attachmentTypeCombo;
        private System.Windows.Forms.ComboBox comboBoxOrientation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Rallato.Controls.RallatoDateTimePicker rallatoDateTimeAttached;
        private System.Windows.Forms.Label label3;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider;
        /// <summary>
        /// Internal, so it is reachable from elsewhere in the assembly. SetErrorProviderText places
        /// its error icon next to this picker.
        /// </summary>
        internal Rallato.Controls.RallatoDateTimePicker dateTimePickerAcquired;
        private System.Windows.Forms.Panel DpiPanel;

        public event PropertyChangedEventHandler PropertyChanged;

        public AttachmentInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Note for the image. Bound to text box.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string Note
        {
            get { return _attachmentNoteEditor.Text; }
            set { _attachmentNoteEditor.Text = value; }
        }

        /// <summary>
        /// Read-only state of the Note editor.
        /// </summary>
        public bool ReadOnly
        {
            get { return _attachmentNoteEditor.ReadOnly; }
            // Making the note read-only also disables the type combo, so the two change together.
            // The orientation combo and the dates are left as they are.
            set
            {
                _attachmentNoteEditor.ReadOnly = value;
                _attachmentTypeCombo.Enabled = value == false;
            }
        }

        /// <summary>
        /// Exposes the error provider set text method.
        /// </summary>
        /// <param name="text">The text to display on error.</param>
        public void SetErrorProviderText(string text)
        {
            // The error is always shown against the acquired-date picker, whatever the text refers
            // to.
            rallatoErrorProvider.SetError(dateTimePickerAcquired, text);
        }

        /// <summary>
        /// X12 Id for attachment type. Bound to attachment type combo box.
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public byte X12Id
        {
            get
            {
                // Returns 0 when nothing is selected or the selected item does not implement
                // IX12AttachmentData, for example before SetBroker has filled the list.
                return _attachmentTypeCombo.SelectedItem is IX12AttachmentData
                    ? (_attachmentTypeCombo.SelectedItem as IX12AttachmentData).X12Id
                    : (byte)0;
            }
            set
            {
                // Each item is cast to IX12AttachmentData, and the first with a matching id is
                // selected. If none matches, the current selection is kept.
                foreach (IX12AttachmentData elementType in _attachmentTypeCombo.Items)
                {
                    if (elementType.X12Id == value)
                    {
                        _attachmentTypeCombo.SelectedItem = elementType;
                        break;
                    }
                }
            }
        }

        [DefaultValue(EImageOrientation.Vertical)]
        [
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public EImageOrientation Orientation
        {
            get
            {
                // SelectedValue is null until SetBroker binds the list, so the getter then reports
                // Vertical, matching the DefaultValue attribute.
                return comboBoxOrientation.SelectedValue != null
                    ? (EImageOrientation)comboBoxOrientation.SelectedValue
                    : EImageOrientation.Vertical;
            }
            set
            {
                // Through ValueMember, the value is matched against the enum Value of each bound
                // key/value pair.
                comboBoxOrientation.SelectedValue = value;
            }
        }

        public DateTime AcquiredDate
        {
            get { return acquiredDate; }
            set
            {
                // The field is set first, so the getter returns the new value even if the picker's
                // ValueChanged handler runs during the next line and writes the picker's value
                // back.
                acquiredDate = value;
                dateTimePickerAcquired.Value = acquiredDate;
            }
        }

        public DateTime AttachedDate
        {
            get { return rallatoDateTimeAttached.Value; }
            set { rallatoDateTimeAttached.Value = value; }
        }

        /// <summary>
        /// This call MUST be made before the control is shown.
        /// </summary>
        /// <param name="broker"></param>
        public void SetBroker(IStandardBroker broker)
        {
            _broker = broker;
            // Synchronous "ElectronicTypes"/"Query" request with no argument, passing this control
            // as the requester.
            IBrokerRequestResult result = broker.MakeRequest(
                this
                , "ElectronicTypes"
                , "Query"
                , null);

            // On failure both combo boxes are left without data, so X12Id stays 0 and Orientation
            // stays Vertical.
            if (result.Success)
            {
                // Only the first result set is used as the type list, and its items are shown by
                // their Description member.
                _attachmentTypeCombo.DataSource = result.Results[0].Data;
                _attachmentTypeCombo.DisplayMember = "Description";
                // Selects the first type, so a caller reading X12Id straight afterwards gets that
                // type's id rather than 0.
                _attachmentTypeCombo.SelectedIndex = 0;

                // Keyed by each orientation's display string, so two orientations with the same
                // StringValue would throw while this dictionary is built.
                var orientations = new System.Collections.Generic.Dictionary<string, EImageOrientation>
                {
                    { EImageOrientation.Vertical.StringValue(), EImageOrientation.Vertical },
                    { EImageOrientation.Horizontal.StringValue(), EImageOrientation.Horizontal },
                    { EImageOrientation.VerticalMirrored.StringValue(), EImageOrientation.VerticalMirrored },
                    { EImageOrientation.HorizontalMirrored.StringValue(), EImageOrientation.HorizontalMirrored },
                    { EImageOrientation.Rotate180.StringValue(), EImageOrientation.Rotate180 },
                    { EImageOrientation.Rotate90.StringValue(), EImageOrientation.Rotate90 },
                    { EImageOrientation.Rotate270.StringValue(), EImageOrientation.Rotate270 },
                };

                // ToList turns the dictionary into KeyValuePair items. Key is the text shown, and
                // Value is what SelectedValue and the Orientation getter return.
                comboBoxOrientation.DataSource = orientations.ToList();
                comboBoxOrientation.DisplayMember = "Key";
                comboBoxOrientation.ValueMember = "Value";
            }
        }

        private void DateTimePickerAcquired_ValueChanged(object sender, EventArgs e)
        {
            // If the sender is not a DateTimePicker, neither the cached date nor PropertyChanged
            // is updated.
            var datePicker = sender as DateTimePicker;
            if (datePicker != null)
            {
                acquiredDate = datePicker.Value;
                // Only AcquiredDate raises PropertyChanged. Changes to the note, type or
                // orientation are not announced.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AcquiredDate)));
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentInfoControl));
            this.label4 = new System.Windows.Forms.Label();
            this._attachmentTypeCombo = new System.Windows.Forms.ComboBox();
            this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._attachmentNoteEditor = new Rallato.Controls.Core.Text.RichTextEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerAcquired = new Rallato.Controls.RallatoDateTimePicker();
            this.rallatoDateTimeAttached = new Rallato.Controls.RallatoDateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.DpiPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Attachment &Type:";
            // 
            // _attachmentTypeCombo
            // 
            this._attachmentTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._attachmentTypeCombo.FormattingEnabled = true;
            this._attachmentTypeCombo.Location = new System.Drawing.Point(98, 124);
            this._attachmentTypeCombo.Name = "_attachmentTypeCombo";
            this._attachmentTypeCombo.Size = new System.Drawing.Size(185, 21);
            this._attachmentTypeCombo.Sorted = true;
            this._attachmentTypeCombo.TabIndex = 3;
            // 
            // comboBoxOrientation
            // 
            this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrientation.FormattingEnabled = true;
            this.comboBoxOrientation.Location = new System.Drawing.Point(98, 151);
            this.comboBoxOrientation.Name = "comboBoxOrientation";
            this.comboBoxOrientation.Size = new System.Drawing.Size(185, 21);
            this.comboBoxOrientation.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 154);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "&Orientation:";
            // 
            // _attachmentNoteEditor
            // 
            this._attachmentNoteEditor.LabelText = "&Attachment Note:";
            this._attachmentNoteEditor.Location = new System.Drawing.Point(2, 4);
            this._attachmentNoteEditor.Margin = new System.Windows.Forms.Padding(4);
            this._attachmentNoteEditor.MaxLength = 255;
            this._attachmentNoteEditor.Name = "_attachmentNoteEditor";
            this._attachmentNoteEditor.Size = new System.Drawing.Size(288, 113);
            this._attachmentNoteEditor.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 181);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Ac&quired:";
            // 
            // dateTimePickerAcquired
            // 
            this.dateTimePickerAcquired.Checked = true;
            this.dateTimePickerAcquired.CustomFormat = "";
            this.dateTimePickerAcquired.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerAcquired.Location = new System.Drawing.Point(61, 178);
            this.dateTimePickerAcquired.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerAcquired.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dateTimePickerAcquired.Name = "dateTimePickerAcquired";
            this.dateTimePickerAcquired.ShowCheckBox = false;
            this.dateTimePickerAcquired.Size = new System.Drawing.Size(79, 22);
            this.dateTimePickerAcquired.TabIndex = 7;
            this.dateTimePickerAcquired.Value = new System.DateTime(2018, 12, 17, 10, 59, 52, 970);
            this.dateTimePickerAcquired.ValueChanged += new System.EventHandler(DateTimePickerAcquired_ValueChanged);
            // 
            // rallatoDateTimeAttached
            // 
            this.rallatoDateTimeAttached.Checked = true;
            this.rallatoDateTimeAttached.CustomFormat = "";
            this.rallatoDateTimeAttached.Enabled = false;
            this.rallatoDateTimeAttached.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.rallatoDateTimeAttached.Location = new System.Drawing.Point(204, 178);
            this.rallatoDateTimeAttached.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.rallatoDateTimeAttached.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.rallatoDateTimeAttached.Name = "rallatoDateTimeAttached";
            this.rallatoDateTimeAttached.ShowCheckBox = false;
            this.rallatoDateTimeAttached.Size = new System.Drawing.Size(79, 22);
            this.rallatoDateTimeAttached.TabIndex = 9;
            this.rallatoDateTimeAttached.TabStop = false;
            this.rallatoDateTimeAttached.Value = new System.DateTime(2018, 12, 17, 10, 59, 52, 970);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(146, 181);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Attached:";
            // 
            // rallatoErrorProvider
            // 
            this.rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider.ContainerControl = this;
            this.rallatoErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider.Icon")));
            // 
            // DpiPanel
            // 
            this.DpiPanel.Controls.Add(this.rallatoDateTimeAttached);
            this.DpiPanel.Controls.Add(this.label3);
            this.DpiPanel.Controls.Add(this.dateTimePickerAcquired);
            this.DpiPanel.Controls.Add(this.label2);
            this.DpiPanel.Controls.Add(this.comboBoxOrientation);
            this.DpiPanel.Controls.Add(this.label1);
            this.DpiPanel.Controls.Add(this._attachmentTypeCombo);
            this.DpiPanel.Controls.Add(this.label4);
            this.DpiPanel.Controls.Add(this._attachmentNoteEditor);
            this.DpiPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DpiPanel.Location = new System.Drawing.Point(0, 0);
            this.DpiPanel.Name = "DpiPanel";
            this.DpiPanel.Size = new System.Drawing.Size(293, 207);
            this.DpiPanel.TabIndex = 10;
            // 
            // AttachmentInfoControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.DpiPanel);
            this.Name = "AttachmentInfoControl";
            this.Size = new System.Drawing.Size(293, 207);
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    
    }

    #endregion
}
