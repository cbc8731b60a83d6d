using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Controls.ProcCodeList
{
    /// <summary>
    /// The practice's procedure codes (admin.proccode), ADA code and description; a double-click or
    /// Enter posts the selected codes through ProcessProceduresEvent.
    /// </summary>
    public class ProcCodeList : UserControl
    {
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };

        public ProcCodeList()
        {
            _list.Columns.Add("Code", 70);
            _list.Columns.Add("Description", 260);
            Controls.Add(_list);
            _list.DoubleClick += (s, e) => PostSelected();
            _list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) PostSelected(); };
            VisibleChanged += (s, e) => { if (Visible && _list.Items.Count == 0) LoadCodes(); };
        }

        public event ProcessProcedures ProcessProceduresEvent;

        /// <summary>Reads the codes again from the practice's procedure codes.</summary>
        public void LoadCodes()
        {
            _list.BeginUpdate();
            _list.Items.Clear();
            foreach (var code in RallatoSysCache.ProcedureCodes.All.OrderBy(c => c.ADACode))
                _list.Items.Add(new ListViewItem(new[] { (code.ADACode ?? string.Empty).Trim(), code.Description }));
            _list.EndUpdate();
        }

        public void DeselectAll()
        {
            foreach (ListViewItem item in _list.SelectedItems)
                item.Selected = false;
        }

        /// <summary>Raises ProcessProceduresEvent with the selected codes.</summary>
        public void PostSelected()
        {
            string[] codes = _list.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            if (codes.Length > 0)
                ProcessProceduresEvent?.Invoke(this, codes);
        }
    }
}
