/*
 * A portrait block for a patient hover popup: a zoomed picture box on top, with a birthdate line
 * and an age and gender line beneath it. The text properties write straight into the two labels,
 * and each Show flag toggles one child's Visible. The children sit at fixed positions, so hiding
 * the photo leaves its space empty rather than moving the labels up.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.ApptBook.API.Properties;

namespace Rallato.ApptBook.API.Controls
{
    public class HoverWindowPortrait : UserControl
    {
        private IContainer components;

        public Label _birthDateLabel;
        public Label _ageAndGenderLabel;
        public PictureBox _pboxPatPic;

        [Category("Appearance")]
        [DefaultValue("Birthdate")]
        [Description("The Birth date of the patient")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Birthdate
        {
            get => _birthDateLabel.Text;
            set => _birthDateLabel.Text = value;
        }

        [Category("Appearance")]
        [DefaultValue("Age - Gender")]
        [Description("The age and gender of the patient")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string AgeGender
        {
            get => _ageAndGenderLabel.Text;
            set => _ageAndGenderLabel.Text = value;
        }

        public bool ShowPhoto
        {
            // Control.Visible reads false while any parent is hidden, so this can report false
            // before the portrait is shown even after being set to true.
            get => _pboxPatPic.Visible;
            set => _pboxPatPic.Visible = value;
        }
        public bool ShowAge
        {
            get => _ageAndGenderLabel.Visible;
            set => _ageAndGenderLabel.Visible = value;
        }
        public bool ShowBirthdate
        {
            get => _birthDateLabel.Visible;
            set => _birthDateLabel.Visible = value;
        }

        public HoverWindowPortrait()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _birthDateLabel = new Label();
            _ageAndGenderLabel = new Label();
            _pboxPatPic = new PictureBox();
            ((ISupportInitialize)_pboxPatPic).BeginInit();
            SuspendLayout();
            // 
            // _birthDateLabel
            // 
            _birthDateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _birthDateLabel.Location = new System.Drawing.Point(0, 125);
            _birthDateLabel.Name = "_birthDateLabel";
            _birthDateLabel.Size = new System.Drawing.Size(103, 21);
            _birthDateLabel.TabIndex = 29;
            _birthDateLabel.Text = "Birthdate";
            _birthDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _ageAndGenderLabel
            // 
            _ageAndGenderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _ageAndGenderLabel.Location = new System.Drawing.Point(0, 141);
            _ageAndGenderLabel.Name = "_ageAndGenderLabel";
            _ageAndGenderLabel.Size = new System.Drawing.Size(104, 21);
            _ageAndGenderLabel.TabIndex = 30;
            _ageAndGenderLabel.Text = "Age - Gender";
            _ageAndGenderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _pboxPatPic
            // 
            _pboxPatPic.BackColor = System.Drawing.SystemColors.ButtonFace;
            _pboxPatPic.BorderStyle = BorderStyle.FixedSingle;
            _pboxPatPic.Image = Resources.notAvail;
            _pboxPatPic.InitialImage = Resources.notAvail;
            _pboxPatPic.Location = new System.Drawing.Point(3, 3);
            _pboxPatPic.Name = "_pboxPatPic";
            _pboxPatPic.Size = new System.Drawing.Size(100, 120);
            _pboxPatPic.SizeMode = PictureBoxSizeMode.Zoom;
            _pboxPatPic.TabIndex = 27;
            _pboxPatPic.TabStop = false;
            // 
            // HoverWindowPortrait
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_ageAndGenderLabel);
            Controls.Add(_birthDateLabel);
            Controls.Add(_pboxPatPic);
            Name = "HoverWindowPortrait";
            Size = new System.Drawing.Size(104, 174);
            ((ISupportInitialize)_pboxPatPic).EndInit();
            ResumeLayout(false);
        }
    }
}
