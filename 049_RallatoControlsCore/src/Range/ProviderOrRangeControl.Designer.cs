using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.Progress;

namespace Rallato.Controls.Core.Range {
    /// <summary>
    /// Control to provide ability to select a provider by a range or specific entity
    /// </summary>
    public class ProviderOrRangeControl : RangeOrEntityControl {
        private System.ComponentModel.IContainer components;

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProviderOrRangeControl() {
            InitializeComponent();
            base.EntityType = EAttachmentEntityType.Provider;
            GroupText = "Select &Provider Range";
            Filter = EUserFilter.PrimarySecondaryStaff;
        }
        #endregion Constructors


        #region Public Properties
        /// <summary>
        /// Entity type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override EAttachmentEntityType EntityType { get; set; }

        /// <summary>
        /// Whether or not to include all, active, or inactive providers.
        /// </summary>
        [DefaultValue(EUserFilter.PrimarySecondaryStaff)]
        [Category("Data")]
        [Description("Specifies type of users to include when chevron button is clicked.")]
        public EUserFilter Filter { get; set; }

        /// <summary>
        /// Provider ID
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string EntityId { get; set; }
        #endregion Public Properties


        #region Overridable Methods
        /// <summary>
        /// Handles clicking of the chevron
        /// </summary>
        protected override void HandleChevronClick() {
            var type = DynamicallyLoadProvider("Rallato.Shared.Forms.dll", "Rallato.Shared.Forms.SelectProvider.SelectProviderStaffForm");
            string specificEntityText = SpecificEnityText;

            object[] args = new Object[] {Filter, false, specificEntityText, false};

            var result = (string)type.InvokeMember("Launch", BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, null, args);
            if (!String.IsNullOrWhiteSpace(result))
                SpecificEnityText = result;
        }

        /// <summary>
        /// Used to set the range text, parse the entity.
        /// </summary>
        /// <param name="control">FromTextBox or ToTextBox</param>
        /// <param name="text">To or From text</param>
        protected override void SetRangeText(CueTextBox control, String text) {
            base.SetRangeText(control, text);
            if (_fromCueTextBox.Text.Trim() == _toCueTextBox.Text.Trim() && _toCueTextBox.Text.Trim().Length == 4 && ByRange) {
                _specificEnityTextBox.Text = _toCueTextBox.Text.Trim();
                ByRange = false;
            }
        }
        #endregion Overridable Methods


        #region Component generated methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        private void InitializeComponent() {
            this.SuspendLayout();

            _toCueTextBox.CharacterCasing = CharacterCasing.Upper;
            _toCueTextBox.Location = new System.Drawing.Point(145, 43);
            _toCueTextBox.MaxLength = 4;
            _toCueTextBox.Size = new System.Drawing.Size(41, 20);

            _fromCueTextBox.CharacterCasing = CharacterCasing.Upper;
            _fromCueTextBox.MaxLength = 4;
            _fromCueTextBox.Size = new System.Drawing.Size(41, 20);

            _specificEnityTextBox.CharacterCasing = CharacterCasing.Upper;
            _specificEnityTextBox.MaxLength = 4;
            _specificEnityTextBox.MinimumSize = new System.Drawing.Size(50, 20);
            _specificEnityTextBox.Size = new System.Drawing.Size(50, 20);

            /* This control's properties */
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            EntityType = EAttachmentEntityType.Provider;
            GroupText = "Select &Provider Range";
            this.Name = "ProviderOrRangeControl";
            this.Size = new System.Drawing.Size(194, 102);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
        #endregion Component generated methods
    }
}
