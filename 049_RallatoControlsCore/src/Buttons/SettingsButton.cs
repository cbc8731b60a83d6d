/*
 * Puts a standard flat Button, docked to fill, inside a UserControl and exposes its text, image
 * and text alignment, text-to-image layout and tooltip as pass-through properties. Clicks on the
 * inner button are re-raised as this control's own Click event, with the control as sender, so
 * callers never deal with the inner button. InitializeComponent creates the button and tooltip and
 * must run before any property is touched.
 */
using System;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Buttons
{
    public class SettingsButton : UserControl
    {
        #region Data Members
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fills the whole control, so it receives the clicks and hovering that the Click event and
        /// tooltip depend on.
        /// </summary>
        private System.Windows.Forms.Button _settingsButton;
        /// <summary>
        /// Created with components, so Dispose releases it. Its text is registered against
        /// _settingsButton, not against this control.
        /// </summary>
        private System.Windows.Forms.ToolTip _toolTip;
        #endregion Data Members

        #region Constructors
        public SettingsButton()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Hides Control.Click. Code holding this object as a Control subscribes to the base event
        /// instead, which Button_Click never raises.
        /// </summary>
        public event EventHandler Click;
        #endregion Events

        #region Event Handlers
        private void Button_Click(object sender, EventArgs e)
        {
            // Raised with this control as sender rather than the inner button; with no
            // subscribers, the null check skips the call.
            Click?.Invoke(this, e);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Reads and writes the inner button's Text, so a leading '&amp;', as in '&amp;Settings',
        /// makes Alt+S click it.
        /// </summary>
        [System.ComponentModel.Description("The text for the label")]
        [System.ComponentModel.DefaultValue(typeof(string), "&Settings")]
        public string LabelText
        {
            get
            {
                return _settingsButton.Text;
            }
            set
            {
                _settingsButton.Text = value;
            }
        }

        /// <summary>
        /// Forwards straight to the inner button's ImageAlign with no checks; the two alignment
        /// properties below work the same way.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.TopLeft)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public System.Drawing.ContentAlignment IconAlign
        {
            get
            {
                return _settingsButton.ImageAlign;
            }
            set
            {
                _settingsButton.ImageAlign = value;
            }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(System.Drawing.ContentAlignment.MiddleLeft)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public System.Drawing.ContentAlignment TextAlign
        {
            get
            {
                return _settingsButton.TextAlign;
            }
            set
            {
                _settingsButton.TextAlign = value;
            }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(System.Windows.Forms.TextImageRelation.ImageBeforeText)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public System.Windows.Forms.TextImageRelation TextImageRelation
        {
            get
            {
                return _settingsButton.TextImageRelation;
            }
            set
            {
                _settingsButton.TextImageRelation = value;
            }
        }

        /// <summary>
        /// Stored in _toolTip against the inner button, which covers the whole control, so the tip
        /// shows wherever the pointer rests over it.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public string ToolTipText
        {
            get
            {
                return _toolTip.GetToolTip(_settingsButton);
            }
            set
            {
                _toolTip.SetToolTip(_settingsButton, value);
            }
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components exists once InitializeComponent has run; disposing it releases _toolTip
            // before base.Dispose disposes the child button.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsButton));
            this._settingsButton = new System.Windows.Forms.Button();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            //
            // _settingsButton
            //
            this._settingsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._settingsButton.FlatAppearance.BorderSize = 0;
            this._settingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._settingsButton.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this._settingsButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this._settingsButton.Location = new System.Drawing.Point(0, 0);
            this._settingsButton.Margin = new System.Windows.Forms.Padding(0);
            this._settingsButton.Name = "button1";
            this._settingsButton.Size = new System.Drawing.Size(99, 23);
            this._settingsButton.TabIndex = 1;
            this._settingsButton.Text = "&Settings";
            this._settingsButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._settingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._settingsButton.UseVisualStyleBackColor = true;
            this._settingsButton.Click += new System.EventHandler(this.Button_Click);
            //
            // SettingsButton
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._settingsButton);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SettingsButton";
            this.Size = new System.Drawing.Size(99, 23);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
