using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Controls.Core.Buttons;


namespace Rallato.Controls.Core.Range
{
    [
    Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner)),
    ]
    public class RangeOrEntityControl : UserControl
    {
        /// <summary>
        /// Use to signify the range of all elements is to be used.
        /// </summary>
        public const string ALL_DELIMITER = "<ALL>";

        private string _text;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton _rangeRB;
        protected CueTextBox _toCueTextBox;
        private Rallato.Controls.Core.Buttons.CheveronButton _entityCheveronButton;
        private System.Windows.Forms.GroupBox _groupBox;
        protected CueTextBox _fromCueTextBox;
        private System.Windows.Forms.Label _labelTo;
        private System.Windows.Forms.RadioButton _specificRB;
        private System.Windows.Forms.Label _labelFrom;
        protected CueTextBox _specificEnityTextBox;

        public RangeOrEntityControl()
        {
            InitializeComponent();
            // Setup the look/feel of the control
            EnableControls();
        }
        /// <summary>
        /// CheveronButton_Click invokes this event directly and uses its return value, so a handler
        /// must be attached before that method runs.
        /// </summary>
        [Category("Behavior")]
        public event RangeCheveronClicked OnCheveronClicked;

        [Category("Appearance")]
        [Description("Text")]
        public string GroupText
        {
            get { return _text; }
            set
            {
                _text = value;
                _groupBox.Text = value;
            }
        }

        /// <summary>
        /// Raises OnCheveronClicked and places the returned name, if any, in the
        /// specific entity text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void CheveronButton_Click(object sender, EventArgs e)
        {
            // Whitespace-only or empty names leave the specific text box unchanged.
            string theName = this.OnCheveronClicked(this, new SimpleCheveronButtonEventArgs(true, string.Empty));
            if (!string.IsNullOrWhiteSpace(theName))
            {
                _specificEnityTextBox.Text = theName.Trim();
            }
        }

        /// <summary>
        /// The kind of entity the user has requested to display.
        /// </summary>
        /// <remarks>Changes the groupbox text based on the entity type.</remarks>
        public virtual EAttachmentEntityType EntityType
        {
            get { return _entityType; }
            set
            {
                // The group caption is rewritten only when the value changes and the control's
                // Text is non-empty.
                if (value != this.EntityType)
                {
                    if (this.Text != string.Empty)
                    {
                        _groupBox.Text = "Se&lect " + value.StringValue();
                    }
                    _entityType = value;
                }
            }
        }
        [DefaultValue(typeof(int), "0")]
        public int EntityId { get; set; }

        [DefaultValue(EAttachmentEntityType.Current)]
        private EAttachmentEntityType _entityType = EAttachmentEntityType.Current;

        /// <summary>
        ///  The handler to open the form the sets the Document Specific Entity.
        /// </summary>
        private void EntityCheveronButton_Click(object sender, EventArgs e)
        {
            this.HandleChevronClick();
        }

        /// <summary>
        /// Can be overridden in derived classes.
        /// </summary>
        /// <remarks>Byt default, this handler will call the SelectEntityForm and attempt to 
        /// populate the results in the SpecificEntityControl.  Because there are many implmentations
        /// by different clients, this method can be overriden so as to make it generic.</remarks>
        protected virtual void HandleChevronClick()
        {
            // Loads the assembly by file name through Assembly.LoadFrom and calls its static
            // Launch with the current entity type. A null result means nothing was chosen, and
            // both the text and EntityId stay as they were.
            IDocumentAttachmentEntity theResults =
                (IDocumentAttachmentEntity)
                DynamicallyLoadProvider("Document.CommonUtils.dll",
                                        "Rallato.Document.CommonUtils.HelperForms.SelectEntityForm")
                    .InvokeMember("Launch", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] { _entityType });
            if (theResults != null)
            {
                _specificEnityTextBox.Text = theResults.Name_AttachmentNode;
                // EntityId is what IsInValidState checks in specific mode, so it has to be set
                // together with the displayed name.
                this.EntityId = theResults.AttachmentKey.ForiegnKey;
            }
        }

        /// <summary>
        /// Loads the named assembly and returns the requested type from it.
        /// </summary>
        protected System.Type DynamicallyLoadProvider(string assemblyName, string className)
        {
            return Assembly.LoadFrom(assemblyName).GetType(className);
        }
        /// <summary>
        /// Perform radio button manipulation on every invocation based on the
        /// check state of _rangeRB.
        /// </summary>
        private void RangeRB_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Range mode enables only the from/to pair and specific mode only the entity box and
        /// chevron. The constructor calls this so the initial state matches the default-checked
        /// range radio.
        /// </summary>
        private void EnableControls()
        {
            bool rbState = _rangeRB.Checked;
            _labelFrom.Enabled = rbState;
            _labelTo.Enabled = rbState;
            _fromCueTextBox.Enabled = rbState;
            _toCueTextBox.Enabled = rbState;
            _specificEnityTextBox.Enabled = !rbState;
            _entityCheveronButton.Enabled = !rbState;
        }


        /// <summary>
        /// Perform radio button manipulation on every invocation based on the
        /// check state of _specificRB.
        /// </summary>
        private void SpecificRB_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }
        /// <summary>
        /// The text to get/set for the From part of the Range.
        /// </summary>
        public string FromText
        {
            get { return GetRangeText(_fromCueTextBox); }
            set { SetRangeText(_fromCueTextBox, value); }
        }

        /// <summary>
        /// The text to get/set for the To part of the Range.
        /// </summary>
        public string ToText
        {
            get { return GetRangeText(_toCueTextBox); }
            set { SetRangeText(_toCueTextBox, value); }
        }

        /// <summary>
        /// If the UI control's text is blank return ALL_DELIMITER; otherwise, return
        /// the text with leading and trailing whitespace removed.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private string GetRangeText(CueTextBox control)
        {
            // Never returns an empty string: a blank box reads as ALL_DELIMITER.
            if (string.IsNullOrWhiteSpace(control.Text.Trim()))
                return ALL_DELIMITER;
            return control.Text.Trim();
        }

        /// <summary>
        /// Sets the specified UI control to be used with range-type data.  If
        /// the text is blank and the specified UI control is disabled, ALL_DELIMITER
        /// is used for the displayed text; ALL_DELIMITER itself is shown as empty text;
        /// otherwise, the trimmed text parameter will be assigned to the control.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        protected virtual void SetRangeText(CueTextBox control, string text)
        {
            // A blank box shows the literal ALL_DELIMITER only while disabled. When enabled it is
            // left empty so the cue text shows instead.
            if (string.IsNullOrWhiteSpace(text))
            {
                if (control.Enabled == false)
                {
                    control.Text = ALL_DELIMITER;
                    return;
                }
                control.Text = string.Empty;
                return;
            }
            // The comparison ignores case, so " <all> " also clears the box. This round-trips with
            // GetRangeText, which turns the empty box back into ALL_DELIMITER.
            if (string.Compare(text.Trim(), ALL_DELIMITER, true) == 0)
            {
                control.Text = string.Empty;
                return;
            }
            control.Text = text.Trim();
        }

        /// <summary>
        /// The text to get/set for the specific entity when radio button
        /// SpecificRB is checked.
        /// </summary>
        public string SpecificEnityText
        {
            get
            {
                return this._specificEnityTextBox.Text;
            }
            set
            {
                this._specificEnityTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets _specificRB with a value.
        /// </summary>
        public bool ByRange
        {
            get
            {
                return _rangeRB.Checked;
            }
            set
            {
                // Both radios are set explicitly, and EnableControls is called even when Checked
                // does not change.
                _rangeRB.Checked = value;
                _specificRB.Checked = !value;

                EnableControls();
            }
        }
        /// <summary>
        /// False only in specific mode with no entity chosen, i.e. EntityId 0. Range mode is always
        /// valid, including blank from and to.
        /// </summary>
        public bool IsInValidState
        {
            get
            {
                if (!this.ByRange && this.EntityId == 0)
                    return false;
                return true;
            }
        }
        private void CueTextBox_Leave(object sender, EventArgs e)
        {
            // The range is reordered before the texts are normalised, while ALL_DELIMITER can
            // still be told apart from an empty box.
            InvertRangeOnInvalidSelection();
            SetRangeText(_fromCueTextBox, _fromCueTextBox.Text);
            SetRangeText(_toCueTextBox, _toCueTextBox.Text);
        }

        /// <summary>
        /// Sets the value of ToText and FromText in a correct range order, as appropriate.
        /// </summary>
        protected virtual void InvertRangeOnInvalidSelection()
        {
            // Ordering applies only when both ends are non-blank. A one-sided range such as from
            // "M" to all is kept as entered.
            if (this.FromText != ALL_DELIMITER && this.ToText != ALL_DELIMITER)
            {
                // The comparison is culture-sensitive and case-sensitive. From "Z" to "A" is
                // swapped to from "A" to "Z".
                if (string.Compare(_fromCueTextBox.Text.Trim(), _toCueTextBox.Text.Trim()) > 0)
                    InvertRange();
            }
        }

        /// <summary>
        /// Changes the contents of the from and to cuetextboxes.
        /// </summary>
        protected void InvertRange()
        {
            // Save off the to value 
            string fromValue = _toCueTextBox.Text.Trim();

            // Set the from value to the to textbox
            _toCueTextBox.Text = _fromCueTextBox.Text.Trim();

            // Set the from textbox to the saved off to text value
            _fromCueTextBox.Text = fromValue;
        }

        /// <summary>
        /// Resize text boxes + labels based on size of control.  Position the toCueLabel and textbox accordingly.
        /// </summary>
        private void RangeOrEntityControl_SizeChanged(object sender, EventArgs e)
        {
            // Two equal text boxes share the width left after the From label's offset and width,
            // the To label and 20 px of gaps. At the designed width of 254: (254 - (30 + 35 + 26 +
            // 20)) / 2 = 71.
            int newTextBoxWidth = (this.Size.Width -
                (_labelFrom.Location.X + _labelFrom.Width + _labelTo.Width + 20)) / 2;

            _fromCueTextBox.Size = new Size(newTextBoxWidth, _fromCueTextBox.Height);

            // Continuing the example, the To label sits at 71 + 71 + 5 = 147 and the To box at 147
            // + 26 + 2 = 175.
            _labelTo.Location = new Point(_fromCueTextBox.Location.X + newTextBoxWidth + 5,
                _labelTo.Location.Y);

            _toCueTextBox.Location = new Point(_labelTo.Location.X + _labelTo.Size.Width + 2,
                _toCueTextBox.Location.Y);

            _toCueTextBox.Size = new Size(newTextBoxWidth, _toCueTextBox.Height);
        }

        private void CueTextBox_Enter(object sender, EventArgs e)
        {
            TextBox textbox = sender as TextBox;

            // This handler is also attached to the group box's Enter, where the sender is not a
            // TextBox and nothing happens.
            if (textbox != null)
            {
                // SelectAll is deferred with BeginInvoke until the focus change and any mouse
                // click have been processed. A direct call would be undone by the click placing
                // the caret.
                this.BeginInvoke(new Action(() => textbox.SelectAll()));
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

        private void InitializeComponent()
        {
            this._rangeRB = new System.Windows.Forms.RadioButton();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._fromCueTextBox = new CueTextBox();
            this._entityCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._labelTo = new System.Windows.Forms.Label();
            this._specificRB = new System.Windows.Forms.RadioButton();
            this._toCueTextBox = new CueTextBox();
            this._labelFrom = new System.Windows.Forms.Label();
            this._specificEnityTextBox = new CueTextBox();
            this._groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _rangeRB
            // 
            this._rangeRB.AutoSize = true;
            this._rangeRB.Checked = true;
            this._rangeRB.Location = new System.Drawing.Point(9, 20);
            this._rangeRB.Name = "_rangeRB";
            this._rangeRB.Size = new System.Drawing.Size(72, 17);
            this._rangeRB.TabIndex = 0;
            this._rangeRB.TabStop = true;
            this._rangeRB.Text = "By Ran&ge";
            this._rangeRB.UseVisualStyleBackColor = true;
            this._rangeRB.CheckedChanged += new System.EventHandler(this.RangeRB_CheckedChanged);
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(this._fromCueTextBox);
            this._groupBox.Controls.Add(this._rangeRB);
            this._groupBox.Controls.Add(this._entityCheveronButton);
            this._groupBox.Controls.Add(this._labelTo);
            this._groupBox.Controls.Add(this._specificRB);
            this._groupBox.Controls.Add(this._toCueTextBox);
            this._groupBox.Controls.Add(this._labelFrom);
            this._groupBox.Controls.Add(this._specificEnityTextBox);
            this._groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(254, 102);
            this._groupBox.TabIndex = 0;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "Se&lect Entity";
            this._groupBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            // 
            // _fromCueTextBox
            // 
            this._fromCueTextBox.CueText = "<ALL>  ";
            this._fromCueTextBox.Location = new System.Drawing.Point(71, 43);
            this._fromCueTextBox.MaxLength = 30;
            this._fromCueTextBox.Name = "_fromCueTextBox";
            this._fromCueTextBox.Size = new System.Drawing.Size(71, 20);
            this._fromCueTextBox.TabIndex = 2;
            this._fromCueTextBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            this._fromCueTextBox.Leave += new System.EventHandler(this.CueTextBox_Leave);
            // 
            // _entityCheveronButton
            // 
            this._entityCheveronButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._entityCheveronButton.Location = new System.Drawing.Point(214, 73);
            this._entityCheveronButton.Name = "_entityCheveronButton";
            this._entityCheveronButton.Size = new System.Drawing.Size(33, 23);
            this._entityCheveronButton.TabIndex = 7;
            this._entityCheveronButton.UseVisualStyleBackColor = true;
            this._entityCheveronButton.Click += new System.EventHandler(this.EntityCheveronButton_Click);
            // 
            // _labelTo
            // 
            this._labelTo.Location = new System.Drawing.Point(146, 46);
            this._labelTo.Name = "_labelTo";
            this._labelTo.Size = new System.Drawing.Size(26, 18);
            this._labelTo.TabIndex = 3;
            this._labelTo.Text = "&To:";
            this._labelTo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _specificRB
            // 
            this._specificRB.AutoSize = true;
            this._specificRB.Location = new System.Drawing.Point(9, 75);
            this._specificRB.Name = "_specificRB";
            this._specificRB.Size = new System.Drawing.Size(81, 17);
            this._specificRB.TabIndex = 5;
            this._specificRB.Text = "By S&pecific:";
            this._specificRB.UseVisualStyleBackColor = true;
            this._specificRB.CheckedChanged += new System.EventHandler(this.SpecificRB_CheckedChanged);
            // 
            // _toCueTextBox
            // 
            this._toCueTextBox.CueText = "<ALL>  ";
            this._toCueTextBox.Location = new System.Drawing.Point(176, 43);
            this._toCueTextBox.MaxLength = 30;
            this._toCueTextBox.Name = "_toCueTextBox";
            this._toCueTextBox.Size = new System.Drawing.Size(71, 20);
            this._toCueTextBox.TabIndex = 4;
            this._toCueTextBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            this._toCueTextBox.Leave += new System.EventHandler(this.CueTextBox_Leave);
            // 
            // _labelFrom
            // 
            this._labelFrom.Location = new System.Drawing.Point(30, 46);
            this._labelFrom.Name = "_labelFrom";
            this._labelFrom.Size = new System.Drawing.Size(35, 18);
            this._labelFrom.TabIndex = 1;
            this._labelFrom.Text = "&From:";
            this._labelFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _specificEnityTextBox
            // 
            this._specificEnityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._specificEnityTextBox.Location = new System.Drawing.Point(90, 74);
            this._specificEnityTextBox.Name = "_specificEnityTextBox";
            this._specificEnityTextBox.Size = new System.Drawing.Size(120, 20);
            this._specificEnityTextBox.TabIndex = 6;
            this._specificEnityTextBox.CueText = "<ALL>   ";
            this._specificEnityTextBox.Enter += new System.EventHandler(this.CueTextBox_Enter);
            this._specificEnityTextBox.ReadOnly = true;
            // 
            // RangeOrEntityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox);
            this.MaximumSize = new System.Drawing.Size(1024, 102);
            this.MinimumSize = new System.Drawing.Size(180, 102);
            this.Name = "RangeOrEntityControl";
            this.Size = new System.Drawing.Size(254, 102);
            this.SizeChanged += new System.EventHandler(this.RangeOrEntityControl_SizeChanged);
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
