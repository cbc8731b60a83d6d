/*
 * Shows one multi-code at a time with a checkable list of its code rows and their replacements,
 * and hands every user action to commands supplied from outside through CommandManager. The caller
 * fills the view properties (codes, progress counts, CDTYear and the four commands), and OnLoad
 * binds the buttons to those commands, so they must be set before the form loads. Each check
 * change goes through OnCheckStatePutter, which refreshes the Update command's state and the
 * tri-state header checkbox. Every close passes SkipAllCommand to CommandManager.Invoke.
 */
using Rallato.Common;
using Rallato.Common.MVPCore.Commands;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Core.Misc;
using Rallato.Controls.Welvavel;
using Rallato.Office.API.ProcedureCodes.ViewModels;
using Rallato.Office.API.Properties;
using Rallato.Shared.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Office.API.ProcedureCodes.Views
{
    public partial class MultiCodeProcedureCodeReplacementForm : FormView,
                                                                  IMultiCodeProcedureCodeReplacementView
    {
        /// <summary>
        /// Both setters below call UpdateProgress, so the progress text stays current whichever
        /// value the caller sets first.
        /// </summary>
        private uint _multiCodesCount;
        private uint _currentMultiCodeNumber;

        public MultiCodeProcedureCodeReplacementForm()
        {
            InitializeComponent();

            // Row checkboxes are bound to IsSelected, and CheckStatePutter runs on each check
            // change.
            _codesWelvavelControl.OwnerDrawnHeader = true;
            _codesWelvavelControl.CheckBoxes = true;
            _codesWelvavelControl.CheckedAspectName = "IsSelected";
            _codesWelvavelControl.CheckStatePutter += OnCheckStatePutter;
            _codesWelvavelControl.UseNotifyPropertyChanged = true;

            _emptyReplacementCodeRallatoErrorProvider.SetIconAlignment(_updateButton, ErrorIconAlignment.MiddleLeft);
        }

        public string CDTYear { get; set; }

        public bool ShowEmptyReplacementCodeWarning
        {
            // True only when the exact warning resource text is set; the setter clears it with an
            // empty string.
            get { return _emptyReplacementCodeRallatoErrorProvider.GetError(_updateButton) == Resources.ReplacementViewEmptyReplacementCodeWarning; }
            set { _emptyReplacementCodeRallatoErrorProvider.SetError(_updateButton, value ? Resources.ReplacementViewEmptyReplacementCodeWarning : string.Empty); }
        }

        public string MultiCodeCode
        {
            get { return _multiCodeTextBox.Text; }
            set { _multiCodeTextBox.Text = value; }
        }

        public string MultiCodeDescription
        {
            get { return _multiCodeDescriptionTextBox.Text; }
            set { _multiCodeDescriptionTextBox.Text = value; }
        }

        public uint MultiCodesCount
        {
            get { return _multiCodesCount; }
            set
            {
                _multiCodesCount = value;
                UpdateProgress();
            }
        }

        public uint CurrentMultiCodeNumber
        {
            get { return _currentMultiCodeNumber; }
            set
            {
                _currentMultiCodeNumber = value;
                UpdateProgress();
            }
        }

        public IEnumerable<CodeReplacementViewModel> Codes
        {
            // Null when the list has no objects yet, so callers must check before enumerating.
            get { return _codesWelvavelControl.Objects == null ? null : _codesWelvavelControl.Objects.OfType<CodeReplacementViewModel>(); }

            set
            {
                // The value must not be null, because Where is called on it. Rows with no
                // replacement codes are shown disabled.
                _codesWelvavelControl.ResetColumnFiltering();
                _codesWelvavelControl.Sort();
                _codesWelvavelControl.Objects = value;
                _codesWelvavelControl.DisabledObjects = value.Where(c => !c.HasReplacementCodes);
                // SelectedCodes reads the objects just assigned, so the highlight moves to the
                // first row with IsSelected set, or to none if no row has it.
                _codesWelvavelControl.SelectedObject = SelectedCodes?.FirstOrDefault();

                UpdateHeaderCheckBoxState();
            }
        }

        public IEnumerable<CodeReplacementViewModel> SelectedCodes
        {
            get { return _codesWelvavelControl.Objects == null ? null : _codesWelvavelControl.Objects.OfType<CodeReplacementViewModel>().Where(c => c.IsSelected); }
        }

        public CodeReplacementViewModel HighlightedCode
        {
            get { return _codesWelvavelControl.SelectedObject as CodeReplacementViewModel; }
        }

        public ICommand SkipCommand { get; set; }

        public ICommand SkipAllCommand { get; set; }

        public ICommand UpdateCommand { get; set; }

        public ICommand SelectReplacementCommand { get; set; }

        public void FinishAsFailedRequest()
        {
            // Abort sets this result apart from the Cancel result of the Skip All button.
            DialogResult = DialogResult.Abort;
            Close();
        }

        public object GetReplacementCode()
        {
            return SelectProcedureCodeDialog.Show(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fills the format placeholders of the designer text, for example "Select Replacement
            // {0} Code" receives the label from RegionSpecificStringGetter.
            _headerLabel.Text = string.Format(_headerLabel.Text, CDTYear, RegionSpecificStringGetter.GetCDTLabel());
            _hintLabel.Text = string.Format(_hintLabel.Text, RegionSpecificStringGetter.GetADACDTLabel());
            Text = string.Format(Text, RegionSpecificStringGetter.GetCDTLabel());

            // The bindings read the command properties at load time, so commands assigned after
            // this are not bound.
            CommandManager.CreateCommandBinding(_updateButton, UpdateCommand);
            CommandManager.CreateCommandBinding(_skipButton, SkipCommand);
            CommandManager.CreateCommandBinding(_skipAllButton, SkipAllCommand);
            CommandManager.CreateCommandBinding(_selectReplacementCodeButton, SelectReplacementCommand);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close, including after FinishAsFailedRequest.
            CommandManager.Invoke(SkipAllCommand);

            base.OnClosing(e);
        }

        private void OnCodeSelectionChanged(object sender, EventArgs e)
        {
            CommandManager.InvalidateCanExecute();
        }

        private void UpdateProgress()
        {
            // With current number 2 and count 5 the box shows "2 / 5", which replaces the
            // designer's "1/0".
            _progresTextBox.Text = string.Format("{0} / {1}", _currentMultiCodeNumber, _multiCodesCount);
        }

        private void OnCodeCellFormat(object sender, FormatCellEventArgs e)
        {
            if (e.Column == _asteriskColumn)
            {
                // Only a cell value of true shows "*"; false or null leave the cell blank.
                e.SubItem.Text = (e.CellValue as bool?) == true ? "*" : string.Empty;
            }
        }

        private void UpdateHeaderCheckBoxState()
        {
            // Compares the rows that have replacement codes with the selected rows. Example with 3
            // such rows: 3 selected gives Checked, 1 gives Indeterminate. When no row has
            // replacement codes and none is selected, 0 equals 0 and the header shows Checked.
            var allAreSelected = Codes.Count(c => c.HasReplacementCodes) == SelectedCodes.Count();

            if (!allAreSelected && SelectedCodes.Any())
            {
                _updateColumn.HeaderCheckState = CheckState.Indeterminate;
            }
            else
            {
                _updateColumn.HeaderCheckState = allAreSelected ? CheckState.Checked : CheckState.Unchecked;
            }

            // The header is owner-drawn, so it must be invalidated for the new state to appear.
            _codesWelvavelControl.HeaderControl.Invalidate(_updateColumn);
        }

        private void OnCodeCellTooltipShowing(object sender, ToolTipShowingEventArgs e)
        {
            var dataObject = e.Model as CodeReplacementViewModel;

            // The tooltip is replaced only on the asterisk column and only for rows that have
            // additional replacements.
            if (e.Column == _asteriskColumn && dataObject.HasAdditionalReplacements)
            {
                e.Text = dataObject.ReplacementCodesString;
            }
        }

        private CheckState OnCheckStatePutter(object rowObject, CheckState newValue)
        {
            UpdateCommand.RaiseCanExecuteChanged();

            var dataObject = rowObject as CodeReplacementViewModel;

            // Checking a row that has no replacement codes resets its IsSelected to false, but
            // newValue is still returned to the list.
            if (newValue == CheckState.Checked && dataObject != null && !dataObject.HasReplacementCodes)
            {
                dataObject.IsSelected = false;
            }

            UpdateHeaderCheckBoxState();

            return newValue;
        }
        
        private void OnCodeMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click anywhere in the list runs the same command as the Select Replacement
            // Code button.
            CommandManager.Invoke(SelectReplacementCommand);
        }
    }
}
