using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.AccountAPI.PaymentAgreements.Business;

namespace Rallato.AccountAPI.PaymentAgreements.Forms
{
    /// <summary>
    /// The practice's predefined agreement terms (finance and late charge templates, admin.pmtagree rows of
    /// a type other than 1) in a grid: pick one for the agreement, or add, edit, save and delete templates.
    /// </summary>
    public class SelectPmtAgreementTemplate : Form
    {
        private readonly BindingList<IPaymentAgreementTemplate> _templates;
        private readonly DataGridView _grid;

        private SelectPmtAgreementTemplate(List<IPaymentAgreementTemplate> templates)
        {
            Text = "Payment Agreement Terms";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(640, 300);
            _templates = new BindingList<IPaymentAgreementTemplate>(templates);
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                DataSource = _templates
            };
            _grid.DataBindingComplete += (s, e) => { if (_grid.Columns.Contains("Id")) _grid.Columns["Id"].Visible = false; };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            var delete = new Button { Text = "Delete" };
            var save = new Button { Text = "Save" };
            var add = new Button { Text = "New" };
            ok.Click += (s, e) => { if (Selected != null) DialogResult = DialogResult.OK; };
            save.Click += SaveClick;
            delete.Click += DeleteClick;
            add.Click += (s, e) => { _templates.Add(new PATemplate { Name = "New Terms" }); };
            buttons.Controls.AddRange(new Control[] { cancel, ok, delete, save, add });
            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private IPaymentAgreementTemplate Selected => _grid.CurrentRow?.DataBoundItem as IPaymentAgreementTemplate;

        /// <summary>OK hands the chosen template back in selected.</summary>
        public static DialogResult Launch(IWin32Window owner, List<IPaymentAgreementTemplate> templates, ref IPaymentAgreementTemplate selected)
        {
            using (var form = new SelectPmtAgreementTemplate(templates))
            {
                DialogResult result = form.ShowDialog(owner);
                if (result == DialogResult.OK)
                    selected = form.Selected;
                return result;
            }
        }

        private void SaveClick(object sender, EventArgs e)
        {
            _grid.EndEdit();
            if (Selected != null && !Selected.Save())
                MessageBox.Show(this, "Unable to save the payment agreement terms.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            IPaymentAgreementTemplate template = Selected;
            if (template == null
                || MessageBox.Show(this, "Delete the payment agreement terms \"" + template.Name + "\"?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // A template never saved is only taken off the list.
            if (template.Id == 0 || template.Delete())
                _templates.Remove(template);
        }
    }
}
