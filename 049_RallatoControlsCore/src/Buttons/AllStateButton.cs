/*
 * Wraps a single 30-by-30 StateButtonBase in a UserControl, so a form sees only a Checked flag, a
 * CheckedChanged event and a one-letter Alt shortcut. The child is drawn as a button with one
 * image when raised and another when depressed. The constructor builds the child in
 * InitializeComponent and then shrinks its font. Checked and the event read and write the child
 * directly, and Pneumonic rewrites the child's text and tooltip.
 */
namespace Rallato.Controls.Core.Buttons
{
    public class AllStateButton : System.Windows.Forms.UserControl
    {
        #region Data Members

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// The only child control. Every public member dereferences it, so it must exist before any
        /// of them is used; the constructor ensures this by calling InitializeComponent first.
        /// </summary>
        private StateButtonBase _allStateButton;

        private char _pneumonic = 's';

        #endregion Data Members

        #region Constructors

        public AllStateButton()
        {
            InitializeComponent();

            try
            {
                // At 1.1 points the text takes almost no room over the image, while the leading
                // '&' in the text still makes its letter an Alt shortcut. If this throws, the
                // failure is only written to the console and the font is left as it was.
                _allStateButton.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DialogFont.FontFamily, 1.1f, System.Drawing.FontStyle.Regular);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine("Attempt to make the font tiny failed.", e.Message);
            }
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Handlers are added to and removed from the inner button's own CheckedChanged, so this
        /// control holds no subscriber list and raises nothing itself.
        /// </summary>
        public event System.EventHandler CheckedChanged
        {
            add
            {
                _allStateButton.CheckedChanged += value;
            }
            remove
            {
                _allStateButton.CheckedChanged -= value;
            }
        }
        #endregion Events

        #region public Properties
        /// <summary>
        /// Gets or sets a value indicating whether the CheckBox is in the checked state.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Gets or set a value indicating whether the System.Windows.Forms.CheckBox is in the checked state.")]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool Checked
        {
            get { return _allStateButton.Checked; }
            set { _allStateButton.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the pneumonic for the button
        /// </summary>    
        [System.ComponentModel.Description("Gets or set a value indicating whether the System.Windows.Forms.CheckBox is in the checked state.")]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.DefaultValue('s')]
        public char Pneumonic
        {
            get { return _pneumonic; }
            set
            {
                // An unchanged value skips both updates. Otherwise, for example, 'q' sets the text
                // to '&q', making Alt+Q the shortcut, and the tooltip ends in '(Alt + q)'.
                if (value != _pneumonic)
                {
                    _pneumonic = value;
                    _allStateButton.Text = string.Format("&{0}", _pneumonic);
                    toolTip1.SetToolTip(_allStateButton, string.Format("Show Inactivated Providers (Alt + {0})", _pneumonic));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on a Dispose call, not from a finalizer; base.Dispose
            // then disposes the child controls.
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
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this._allStateButton = new Rallato.Controls.Core.Buttons.StateButtonBase();
            this.SuspendLayout();
            // 
            // _allStateButton
            // 
            this._allStateButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._allStateButton.DepressedImage = Rallato.Controls.Core.Properties.Resources.RALLATO_all_selected_22;
            this._allStateButton.FlatAppearance.BorderSize = 0;
            this._allStateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._allStateButton.ForeColor = System.Drawing.Color.Transparent;
            this._allStateButton.Image = global::Rallato.Controls.Core.Properties.Resources.ALL_DeSelected_22;
            this._allStateButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._allStateButton.Location = new System.Drawing.Point(0, 0);
            this._allStateButton.Name = "_allStateButton";
            this._allStateButton.Size = new System.Drawing.Size(30, 30);
            this._allStateButton.TabIndex = 1;
            this._allStateButton.Text = "&a";
            this._allStateButton.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip(this._allStateButton, "Select All(Alt + A)");
            this._allStateButton.UseVisualStyleBackColor = true;
            //
            // AllStateButton
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._allStateButton);
            this.Name = "AllStateButton";
            this.Size = new System.Drawing.Size(30, 30);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
        #endregion Methods
    }
}
