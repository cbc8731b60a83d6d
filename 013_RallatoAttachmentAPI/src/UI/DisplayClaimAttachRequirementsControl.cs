/*
 * Read-only, scrollable display of a requirements string. The text box is data-bound to the
 * Requirements property, which raises PropertyChanged only when the string actually changes, and
 * that event refreshes the text box. The key handlers swallow every typed character and every
 * key-down except the left and right arrows. The user can move the caret but cannot edit.
 */
using System.ComponentModel;
using System.Drawing;

namespace Rallato.AttachmentAPI.UI
{
    public class DisplayClaimAttachRequirementsControl : System.Windows.Forms.UserControl, INotifyPropertyChanged
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _textBox;

        #region Construction and Destruction

        public DisplayClaimAttachRequirementsControl()
        {
            InitializeComponent();

            // Binds the text box to this control's own property. It relies on the PropertyChanged
            // events below to push new values into the text box.
            _textBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this, nameof(Requirements)));
        }

        #endregion

        #region accessors
        /// <summary>
        /// Backing store for Requirements, null until first set.
        /// </summary>
        private string requirements { get; set; }
        public string Requirements
        {
            get => requirements;
            set
            {
                // Uses string equality, so assigning the same text again raises no event and
                // leaves the text box as it is.
                if (requirements != value)
                {
                    requirements = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Requirements)));
                }
            }
        }

        public override Color ForeColor
        {
            get => _textBox.ForeColor;
            set
            {
                // Setting base.ForeColor as well keeps the control's own color in step with the
                // text box, which the getter reads from.
                base.ForeColor = value;
                _textBox.ForeColor = value;
                // Raised on every set, even when the color is unchanged, unlike Requirements.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ForeColor)));
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// This control allows only the left and right arrow keys.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // prevent most keys
            if (e.KeyCode != System.Windows.Forms.Keys.Left && e.KeyCode != System.Windows.Forms.Keys.Right)
                e.Handled = true;
        }

        /// <summary>
        /// This control allows only the left and right arrow keys.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // prevent most keys
            e.Handled = true;
        }

        /// <summary>
        /// Raised by Requirements and ForeColor, and the text box binding listens to it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.BackColor = System.Drawing.SystemColors.Menu;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Location = new System.Drawing.Point(3, 3);
            this._textBox.Multiline = true;
            this._textBox.Name = "_textBox";
            this._textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBox.Size = new System.Drawing.Size(144, 144);
            this._textBox.TabIndex = 0;
            this._textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyEvent);
            // 
            // DisplayClaimAttachRequirementsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBox);
            this.Name = "DisplayClaimAttachRequirementsControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
