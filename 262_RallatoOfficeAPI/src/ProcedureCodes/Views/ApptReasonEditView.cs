using System;
using System.Linq;

namespace Rallato.Office.API.ProcedureCodes.Views
{
    using System.Windows.Forms;
    using Rallato.Common;
    using Rallato.Common.MVPCore;
    using Rallato.Common.MVPCore.Commands;
    using Rallato.Common.MVPCore.Forms;
    using Rallato.Shared.Forms;

    public partial class ApptReasonEditView : FormView, IApptReasonEditView
    {
        #region Constructors

        public ApptReasonEditView()
        {
            this.InitializeComponent();
        }       

        #endregion

        #region IApptReasonEditView Members

        /// <summary>
        /// Raised to validate the replacement code entered in the view.
        /// </summary>
        public event ViewActionRequestEventHandler ValidateReplacementEvent;

        public string CdtYear { get; set; }

        /// <summary>
        /// Gets or sets the current ADA code set in the appointment reason.
        /// </summary>
        public string CurrentAdaCode
        {
            get { return this._currentAdaCodeTextBox.Text; }
            set { this._currentAdaCodeTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the description for the current ADA code.
        /// </summary>
        public string CurrentDescription
        {
            get { return this._currentDescriptionTextBox.Text; }
            set { this._currentDescriptionTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the replacement ADA code to be used in place of the current one.
        /// </summary>
        public string ReplacementAdaCode
        {
            get { return this._replacementAdaCodeTextBox.Text; }
            set { this._replacementAdaCodeTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the description for the replacement ADA code.
        /// </summary>
        public string ReplacementDescription
        {
            get { return this._replacementDescriptionTextBox.Text; }
            set { this._replacementDescriptionTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the description that will be assigned to the newly created appointment reason.
        /// </summary>
        public string ApptReasonDescription {
            get { return this._apptReasonDescriptionTextBox.Text; }
            set { this._apptReasonDescriptionTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the command that will occur when you use the select replacement button.
        /// </summary>
        public ICommand SelectReplacementCommand { get; set; }
    
        /// <summary>
        /// Gets or sets the command that will occur when you use the OK button.
        /// </summary>
        public ICommand SaveSelectedReplacementCommand { get; set; }
        
        #endregion

        #region FormView

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _replacementAdaCodeTextBox.Select();

            // The designer text holds format placeholders, so CdtYear must be set before the form
            // loads. The code labels use only {0}, so CdtYear has no effect there. The "&" in the
            // replacement label makes the first letter of the region label its access key.
            _headerLabel.Text = string.Format(_headerLabel.Text, RegionSpecificStringGetter.GetCDTLabel(), CdtYear);
            _currentAdaCodeLabel.Text = string.Format(_currentAdaCodeLabel.Text, RegionSpecificStringGetter.GetADALabel(), CdtYear);
            _replacementAdaCodeLabel.Text = string.Format(_replacementAdaCodeLabel.Text, RegionSpecificStringGetter.GetADALabel(), CdtYear);

            // Commands are bound from the values held at load, so both command properties must be
            // assigned before the form is shown.
            this.CommandManager.CreateCommandBinding(this._selectProcedureCodeButton, SelectReplacementCommand);
            this.CommandManager.CreateCommandBinding(this._okButton, SaveSelectedReplacementCommand);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+R matches the shortcut named in the select button's tooltip. Returning true
            // stops any further handling of the key.
            if (keyData == (Keys.Control | Keys.R))
            {
                Rallato.Common.MVPCore.Commands.CommandManager.Invoke(SelectReplacementCommand);
                return true;
            }
            else if(keyData == Keys.Enter)
            {
                // Enter in the replacement code box validates the code. When validation passes,
                // the text is selected and the key is consumed, so it never reaches the OK accept
                // button. Otherwise the key falls through to the base handling.
                if(this._replacementAdaCodeTextBox.ContainsFocus)
                {                    
                    var args = ViewActionRequestEventArgs.Empty;
                    ValidateReplacementEvent(this, args);
                    if (args.CanProceed)
                    {
                        this._replacementAdaCodeTextBox.SelectAll();
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region IApptReasonEditView
        
        public object GetReplacementCode()
        {           
            return SelectProcedureCodeDialog.Show(this);
        }
        #endregion

        #region Event Handler

        private void OnApptReasonDescriptionTextBoxTextChanged(object sender, EventArgs e)
        {
            // Re-evaluating CanExecute lets the OK command's enabled state follow the description
            // as it is typed.
            this.CommandManager.InvalidateCanExecute();
        }

        private void OnReplacementAdaCodeTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // e.Cancel is never set, so focus always leaves the box whatever the validation finds.
            ValidateReplacementEvent(this, ViewActionRequestEventArgs.Empty);
        }
        #endregion
    }
}
