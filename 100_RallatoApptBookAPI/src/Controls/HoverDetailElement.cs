/*
 * A single-row detail line for a hover popup: a right-aligned name label, a fixed colon label and
 * a value label that stretches with the control's width through its right anchor. Callers set the
 * two texts through ElementName and ElementValue, which read and write the label Text directly and
 * keep no copy of their own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.ApptBook.API.Controls
{
    public class HoverDetailElement : UserControl
    {
        private IContainer components;

        private Label label1;
        public Label lblIdentifier;
        public Label lblValue;

        [Category("Appearance")]
        [DefaultValue("Element")]
        [Description("The type of element being displayed")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string ElementName
        {
            // Returns whatever the label currently shows, so the designer-time text stays until a
            // caller assigns a name.
            get => lblIdentifier.Text;
            set => lblIdentifier.Text = value;
        }

        [Category("Appearance")]
        [DefaultValue("Value")]
        [Description("The value of the element being displayed")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string ElementValue
        {
            get => lblValue.Text;
            set => lblValue.Text = value;
        }

        public HoverDetailElement()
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
            lblIdentifier = new Label();
            lblValue = new Label();
            label1 = new Label();
            SuspendLayout();
            // 
            // lblIdentifier
            // 
            lblIdentifier.ForeColor = SystemColors.WindowFrame;
            lblIdentifier.Location = new Point(2, 2);
            lblIdentifier.Margin = new Padding(0);
            lblIdentifier.Name = "lblIdentifier";
            lblIdentifier.RightToLeft = RightToLeft.No;
            lblIdentifier.Size = new Size(90, 13);
            lblIdentifier.TabIndex = 0;
            lblIdentifier.Text = "Account Balance";
            lblIdentifier.TextAlign = ContentAlignment.TopRight;
            // 
            // lblValue
            // 
            lblValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblValue.Location = new Point(105, 2);
            lblValue.Margin = new Padding(0);
            lblValue.Name = "lblValue";
            lblValue.Size = new Size(263, 13);
            lblValue.TabIndex = 1;
            lblValue.Text = "label1";
            // 
            // label1
            // 
            label1.Location = new Point(94, 2);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(8, 13);
            label1.TabIndex = 2;
            label1.Text = ":";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // HoverDetailElement
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(label1);
            Controls.Add(lblValue);
            Controls.Add(lblIdentifier);
            DoubleBuffered = true;
            Margin = new Padding(1);
            Name = "HoverDetailElement";
            Size = new Size(368, 17);
            ResumeLayout(false);
        }
    }
}
