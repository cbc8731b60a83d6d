/*
 * Wraps one 30-by-30 StateButtonBase in a UserControl, so a form sees a Checked flag, a
 * CheckedChanged event, an Alt shortcut letter and a state-dependent tooltip. InitializeComponent
 * creates the button and tooltip and wires the button's CheckStateChanged to SetToolTip. The
 * constructor then shrinks the font and calls SetToolTip once, replacing the designer's combined
 * tooltip with the text for the current state.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Rallato.Controls.Core.Buttons
{
    public class ExternalStaffStateButton : System.Windows.Forms.UserControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The only child control; Checked, CheckedChanged, Pneumonic and the tooltip all act on it
        /// directly.
        /// </summary>
        private StateButtonBase _includeExternalStaffRB;
        private System.Windows.Forms.ToolTip toolTip1;

        char _pneumonic = 's';

        #endregion Data Members

        #region Constructors
        public ExternalStaffStateButton()
        {
            InitializeComponent();

            // At 1.1 points the text takes almost no room over the image, while its '&' prefix
            // still gives an Alt shortcut. A failure is logged with its message and the font is
            // left unchanged.
            try
            {
                //make 'S' the pneumonic.
                _includeExternalStaffRB.Font = new Font(System.Drawing.SystemFonts.DialogFont.FontFamily, 1.1f, System.Drawing.FontStyle.Regular);
            }
            catch (Exception e)
            {
                Console.WriteLine("[W]Attempt to make the font tiny failed. : " + e.Message);
            }
            // This call must follow InitializeComponent, which creates toolTip1 and the button
            // that SetToolTip reads.
            SetToolTip();
        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Subscribers attach straight to the inner button's CheckedChanged. The tooltip is kept
        /// current separately, through CheckStateChanged.
        /// </summary>
        public event System.EventHandler CheckedChanged
        {
            add
            {
                _includeExternalStaffRB.CheckedChanged += value;
            }
            remove
            {
                _includeExternalStaffRB.CheckedChanged -= value;
            }
        }

        #endregion Events

        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether the CheckBox is in the checked state.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or set a value indicating whether the System.Windows.Forms.CheckBox is in the checked state.")]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _includeExternalStaffRB.Checked; }
            set { _includeExternalStaffRB.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the pneumonic for the external staff.
        /// </summary>    
        [Description("Gets or set a value indicating whether the System.Windows.Forms.CheckBox is in the checked state.")]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [DefaultValue('x')]
        public char Pneumonic
        {
            get { return _pneumonic; }
            set
            {
                // Only the button text changes: for example, 'x' gives '&x' and Alt+X. The tooltip
                // text does not mention the letter.
                if (value != _pneumonic)
                {
                    _pneumonic = value;
                    _includeExternalStaffRB.Text = string.Format("&{0}", _pneumonic);
                }
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void IncludeExternalStaffRB_CheckStateChanged(object sender, EventArgs e)
        {
            SetToolTip();
        }

        /// <summary>
        /// Picks the tooltip from the current Checked value: checked gives 'Hide External Users',
        /// unchecked gives 'Show External Users'.
        /// </summary>
        private void SetToolTip()
        {
            if (_includeExternalStaffRB.Checked)
            {
                toolTip1.SetToolTip(_includeExternalStaffRB, "Hide External Users");
            }
            else
            {
                toolTip1.SetToolTip(_includeExternalStaffRB, "Show External Users");
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Returns the text currently registered on toolTip1 for the inner button.
        /// </summary>
        public string GetToolTipText()
        {
            return toolTip1.GetToolTip(_includeExternalStaffRB);
        }

        #endregion Public Methods

        #region Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, created with it in InitializeComponent, so disposing the
            // container also releases the tooltip.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._includeExternalStaffRB = new StateButtonBase();
            this.SuspendLayout();
            // 
            // _includeExternalStaffRB
            // 
            this._includeExternalStaffRB.Appearance = System.Windows.Forms.Appearance.Button;
            this._includeExternalStaffRB.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._includeExternalStaffRB.DepressedImage = Rallato.Controls.Core.Properties.Resources.ShowExternalUser;
            this._includeExternalStaffRB.FlatAppearance.BorderSize = 0;
            this._includeExternalStaffRB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._includeExternalStaffRB.ForeColor = System.Drawing.Color.Transparent;
            this._includeExternalStaffRB.Image = global::Rallato.Controls.Core.Properties.Resources.HideExternalUser;
            this._includeExternalStaffRB.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._includeExternalStaffRB.Location = new System.Drawing.Point(0, 0);
            this._includeExternalStaffRB.Name = "_includeExternalStaffRB";
            this._includeExternalStaffRB.Size = new System.Drawing.Size(30, 30);
            this._includeExternalStaffRB.TabIndex = 0;
            this._includeExternalStaffRB.Text = "&s";
            this._includeExternalStaffRB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this._includeExternalStaffRB, "Hide/Show External Users");
            this._includeExternalStaffRB.UseVisualStyleBackColor = true;
            this._includeExternalStaffRB.CheckStateChanged += new System.EventHandler(this.IncludeExternalStaffRB_CheckStateChanged);
            //
            // ExternalStaffStateButton
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._includeExternalStaffRB);
            this.Name = "ExternalStaffStateButton";
            this.Size = new System.Drawing.Size(30, 30);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
        #endregion Generated Code
    }
}
