/*
 * Wraps one 30-by-30 StateButtonBase in a UserControl, exposing its Checked flag and
 * CheckedChanged event, a one-letter Alt shortcut, and a tooltip reading 'Show' or 'Hide', then
 * 'Inactive', then the configured user type. InitializeComponent builds the button and hooks its
 * CheckedChanged to UpdateToolTip. The UserTypeForToolTip setter also calls UpdateToolTip, so the
 * tooltip tracks both the checked state and the wording.
 */
namespace Rallato.Controls.Core.Buttons
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class InactiveProviderStateButton : System.Windows.Forms.UserControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;

        private StateButtonBase _includeInactiveProvidersRB;
        private System.Windows.Forms.ToolTip toolTip1;

        private char _pneumonic = 's';

        /// <summary>
        /// The last word of the tooltip; UpdateToolTip reads it through UserTypeForToolTip.
        /// </summary>
        private string _toolTipUserText = "Providers";

        #endregion Data Members

        #region Constructors

        public InactiveProviderStateButton()
        {
            InitializeComponent();

            // Shrinks the text to 1.1 points so it takes almost no room over the image, while the
            // '&' prefix keeps the Alt shortcut. A failure is only logged.
            try
            {
                //make 'S' the pneumonic.
                this._includeInactiveProvidersRB.Font = new Font(System.Drawing.SystemFonts.DialogFont.FontFamily, 1.1f, System.Drawing.FontStyle.Regular);
            }
            catch (Exception e)
            {
                Console.WriteLine("[W]Attempt to make the font tiny failed. : " + e.Message);
            }

        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Subscribers go straight onto the inner button's CheckedChanged, alongside the handler
        /// that refreshes the tooltip.
        /// </summary>
        public event System.EventHandler CheckedChanged
        {
            add
            {
                this._includeInactiveProvidersRB.CheckedChanged += value;
            }

            remove
            {
                this._includeInactiveProvidersRB.CheckedChanged -= value;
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
            get { return this._includeInactiveProvidersRB.Checked; }
            set { this._includeInactiveProvidersRB.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the pneumonic for the button
        /// </summary> 
        [Description("Gets or set a value indicating whether the System.Windows.Forms.CheckBox is in the checked state.")]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [DefaultValue('s')]
        public char Pneumonic
        {
            get { return this._pneumonic; }
            set
            {
                // Unchanged values are ignored. Otherwise, for example, 'p' sets the text to '&p',
                // making Alt+P the shortcut, and the tooltip is left alone.
                if (value != this._pneumonic)
                {
                    this._pneumonic = value;
                    this._includeInactiveProvidersRB.Text = String.Format("&{0}", this._pneumonic);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text used in the tool-tip.
        /// </summary> 
        [Description("Gets or set a value for the Inactivate Providers button tool-tip")]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [DefaultValue("Providers")]
        public string UserTypeForToolTip
        {
            get { return this._toolTipUserText; }
            // There is no equality check, so every assignment rebuilds the tooltip, even when the
            // text is the same. A null value formats as empty, giving 'Show Inactive ' with
            // nothing after it when unchecked.
            set
            {
                this._toolTipUserText = value;

                UpdateToolTip();
            }
        }

        #endregion Public Properties


        #region Private Methods
        /// <summary>
        /// Checked with 'Providers' gives 'Hide Inactive Providers'; unchecked gives 'Show Inactive
        /// Providers'. This runs only from the CheckedChanged handler and the UserTypeForToolTip
        /// setter, not from the constructor, so the designer's tooltip shows until one of those
        /// fires.
        /// </summary>
        void UpdateToolTip()
        {
            toolTip1.SetToolTip(this._includeInactiveProvidersRB, String.Format("{0} Inactive {1}", (this.Checked ? "Hide" : "Show"), this.UserTypeForToolTip));
        }

        private void IncludeInactiveProvidersRB_CheckedChanged(object sender, EventArgs e)
        {
            UpdateToolTip();
        }


        #endregion Private Methods




        #region Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it releases the tooltip before base.Dispose
            // disposes the child button.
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
            this._includeInactiveProvidersRB = new StateButtonBase();
            this.SuspendLayout();
            // 
            // _includeInactiveProvidersRB
            // 
            this._includeInactiveProvidersRB.Appearance = System.Windows.Forms.Appearance.Button;
            this._includeInactiveProvidersRB.DepressedImage = global::Rallato.Controls.Core.Properties.Resources.inactive_providers_selected;
            this._includeInactiveProvidersRB.FlatAppearance.BorderSize = 0;
            this._includeInactiveProvidersRB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._includeInactiveProvidersRB.ForeColor = System.Drawing.Color.Transparent;
            this._includeInactiveProvidersRB.Image = global::Rallato.Controls.Core.Properties.Resources.inactive_provider_excluded;
            this._includeInactiveProvidersRB.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._includeInactiveProvidersRB.Location = new System.Drawing.Point(0, 0);
            this._includeInactiveProvidersRB.Name = "_includeInactiveProvidersRB";
            this._includeInactiveProvidersRB.Size = new System.Drawing.Size(30, 30);
            this._includeInactiveProvidersRB.TabIndex = 0;
            this._includeInactiveProvidersRB.Text = "&s";
            this._includeInactiveProvidersRB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this._includeInactiveProvidersRB, "Show Inactivated Providers (Alt + S)");
            this._includeInactiveProvidersRB.UseVisualStyleBackColor = true;
            this._includeInactiveProvidersRB.CheckedChanged += new System.EventHandler(this.IncludeInactiveProvidersRB_CheckedChanged);
            // 
            // InactiveProviderStateButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._includeInactiveProvidersRB);
            this.Name = "InactiveProviderStateButton";
            this.Size = new System.Drawing.Size(30, 30);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
        #endregion Generated Code
    }
}
