using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Picks one of the practice's procedure codes (262's CDT update, 278's SelectProcedureCodeWrapper): the
    /// codes by ADA code with their descriptions, narrowed as the user types. Deprecated codes (those with a
    /// replacement code) and multi-codes are listed only when asked for. OK returns the chosen code, Cancel null.
    /// </summary>
    public class SelectProcedureCodeDialog : Form
    {
        private readonly TextBox _searchTextBox = new TextBox();
        private readonly ListView _codesListView = new ListView();
        private readonly Button _okButton = new Button();
        private readonly Button _cancelButton = new Button();
        private readonly List<ProcedureCodeRecord> _codes;

        public SelectProcedureCodeDialog(IEnumerable<ProcedureCodeRecord> codes)
        {
            _codes = codes.OrderBy(c => c.ADACode, StringComparer.OrdinalIgnoreCase).ToList();
            Text = "Select Procedure Code";
            ClientSize = new Size(460, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _searchTextBox.SetBounds(12, 12, 436, 22);
            _searchTextBox.TextChanged += (s, e) => Fill();
            _codesListView.SetBounds(12, 42, 436, 330);
            _codesListView.View = View.Details;
            _codesListView.FullRowSelect = true;
            _codesListView.MultiSelect = false;
            _codesListView.HideSelection = false;
            _codesListView.Columns.Add("Code", 80);
            _codesListView.Columns.Add("Description", 330);
            _codesListView.DoubleClick += (s, e) => { if (SelectedCode != null) { DialogResult = DialogResult.OK; } };
            _okButton.Text = "OK";
            _okButton.SetBounds(292, 382, 75, 26);
            _okButton.DialogResult = DialogResult.OK;
            _cancelButton.Text = "Cancel";
            _cancelButton.SetBounds(373, 382, 75, 26);
            _cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            Controls.AddRange(new Control[] { _searchTextBox, _codesListView, _okButton, _cancelButton });
            Fill();
        }

        public ProcedureCodeRecord SelectedCode =>
            _codesListView.SelectedItems.Count == 1 ? (ProcedureCodeRecord)_codesListView.SelectedItems[0].Tag : null;

        /// <summary>Selects the code with this ADA code, as a user's click does.</summary>
        public void SelectCode(string adaCode)
        {
            foreach (ListViewItem item in _codesListView.Items)
                item.Selected = string.Equals(((ProcedureCodeRecord)item.Tag).ADACode, adaCode, StringComparison.OrdinalIgnoreCase);
        }

        private void Fill()
        {
            string typed = _searchTextBox.Text.Trim();
            _codesListView.BeginUpdate();
            _codesListView.Items.Clear();
            foreach (var code in _codes.Where(c => typed.Length == 0
                || (c.ADACode ?? string.Empty).StartsWith(typed, StringComparison.OrdinalIgnoreCase)
                || (c.Description ?? string.Empty).IndexOf(typed, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                _codesListView.Items.Add(new ListViewItem(new[] { code.ADACode, code.Description }) { Tag = code });
            }
            _codesListView.EndUpdate();
        }

        public static ProcedureCodeRecord Show(IWin32Window owner, bool showDeprecatedCodes = false, bool showMultiCodes = false)
        {
            var codes = RallatoSysCache.ProcedureCodes.All
                .Where(c => showDeprecatedCodes || string.IsNullOrWhiteSpace(c.ReplacementCode))
                .Where(c => showMultiCodes || !c.MultiCodeEnabled);
            using (var dialog = new SelectProcedureCodeDialog(codes))
            {
                return (owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog()) == DialogResult.OK ? dialog.SelectedCode : null;
            }
        }
    }
}
