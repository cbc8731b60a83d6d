/*
 * A settings row pairing a toggle button with a description label for one hover detail element.
 * ShowElement stores the flag and relabels the button "Shown" or "Hidden". Clicking the button
 * does not flip the flag itself but only raises ButtonClicked, so a subscriber must set
 * ShowElement to change the state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.ApptBook.API.Controls
{
    public class ShowHidePreviewElementControl : UserControl
    {
        private IContainer components;

        private Button _hideShowButton;
        private Label label1;

        private bool _showElement = true;

        public ShowHidePreviewElementControl()
        {
            InitializeComponent();
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Gets/Sets the text for the hide/show button")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool ShowElement
        {
            get => _showElement;
            set
            {
                // Skips relabeling when unchanged; since the field starts true and the designer
                // text is "Shown", the button text and the flag stay in step.
                if (ShowElement == value)
                    return;
                _showElement = value;
                if (value)
                    _hideShowButton.Text = @"Shown";
                else
                    _hideShowButton.Text = @"Hidden";
            }
        }

        [Category("Appearance")]
        [DefaultValue("Hover Detail Element")]
        [Description("gets/sets the description part of the control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Description
        {
            get => label1.Text;
            set => label1.Text = value;
        }

        [Category("Action")]
        [Description("notification that the hide show button was clicked")]
        public event EventHandler ButtonClicked;

        private void HideShowButton_Click(object sender, EventArgs e)
        {
            // Forwards the inner button as sender, not this control, so handlers that need the row
            // itself must look past sender.
            ButtonClicked?.Invoke(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _hideShowButton = new Button();
            label1 = new Label();
            SuspendLayout();
            // 
            // _hideShowButton
            // 
            _hideShowButton.Location = new System.Drawing.Point(1, 0);
            _hideShowButton.Name = "_hideShowButton";
            _hideShowButton.Size = new System.Drawing.Size(75, 23);
            _hideShowButton.TabIndex = 0;
            _hideShowButton.Text = "Shown";
            _hideShowButton.UseVisualStyleBackColor = true;
            _hideShowButton.Click += HideShowButton_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(82, 5);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(66, 13);
            label1.TabIndex = 1;
            label1.Text = "Hover Detail";
            // 
            // ShowHidePreviewElementControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(_hideShowButton);
            Margin = new Padding(1);
            Name = "ShowHidePreviewElementControl";
            Size = new System.Drawing.Size(181, 23);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
