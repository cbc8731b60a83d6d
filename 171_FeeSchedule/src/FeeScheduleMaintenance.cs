using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FeeSchedule.Forms;
using Rallato.PORep.Finance;
using Rallato.PORep.ViewModels;

namespace FeeSchedule
{
    /// <summary>
    /// The fee schedule maintenance dialog: lists the practice's fee schedules (filtered by the text
    /// typed), marks the office default, and starts the jobs on the schedules picked: new, view/edit,
    /// automatic changes, copy, clear or delete, export, office default and treatment plan fees.
    /// </summary>
    public class FeeScheduleMaintenance : Form
    {
        private const string Caption = "Fee Schedule Maintenance";
        private readonly FeeScheduleListViewModel viewModel;
        private readonly TextBox textBoxFilter = new TextBox { Name = "textBoxFilter", Dock = DockStyle.Top };
        private readonly ListView listViewSchedules = new ListView { Name = "listViewSchedules", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 150 };

        public FeeScheduleMaintenance(ref FeeScheduleListViewModel viewModel)
        {
            this.viewModel = viewModel;
            Text = Caption;
            ClientSize = new Size(520, 420);
            MinimizeBox = false;
            ShowInTaskbar = false;
            listViewSchedules.Columns.Add(FeeScheduleListViewModel.Column1.Item1, 50);
            listViewSchedules.Columns.Add(FeeScheduleListViewModel.Column2.Item1, 260);
            listViewSchedules.DoubleClick += (sender, e) => RunOnSelected(FeeScheduleBL.View_Edit_BtnClick);
            textBoxFilter.TextChanged += (sender, e) =>
            {
                this.viewModel.ApplyFilter(textBoxFilter.Text);
                FillList();
            };
            AddButton("buttonNew", "&New...", (sender, e) => { FeeScheduleBL.New_BtnClick(); Reload(); });
            AddButton("buttonViewEdit", "&View/Edit...", (sender, e) => RunOnSelected(FeeScheduleBL.View_Edit_BtnClick));
            AddButton("buttonAutoChanges", "&Automatic Changes...", (sender, e) => RunOnSelected(FeeScheduleBL.AutoChanges_BtnClick));
            AddButton("buttonCopy", "&Copy To...", (sender, e) => CopyTo());
            AddButton("buttonClear", "C&lear/Delete...", (sender, e) => Clear());
            AddButton("buttonExport", "&Export...", (sender, e) => Export());
            AddButton("buttonOfficeDefault", "&Office Default", (sender, e) => SetOfficeDefault());
            AddButton("buttonTxPlanFees", "&Treatment Plan Fees...", (sender, e) => FeeScheduleBL.TxPlanFees_BtnClick());
            Button buttonClose = AddButton("buttonClose", "Close", (sender, e) => Close());
            CancelButton = buttonClose;
            Controls.Add(listViewSchedules);
            Controls.Add(textBoxFilter);
            Controls.Add(panelButtons);
            Load += (sender, e) => Reload();
        }

        /// <summary>The schedules picked in the list, by ID.</summary>
        public List<int> SelectedScheduleIds
        {
            get { return listViewSchedules.Items.Cast<ListViewItem>().Where(i => i.Selected).Select(i => (int)i.Tag).ToList(); }
        }

        private Button AddButton(string name, string text, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, Width = 140 };
            button.Click += click;
            panelButtons.Controls.Add(button);
            return button;
        }

        private void Reload()
        {
            viewModel.LoadData(true);
            viewModel.ApplyFilter(textBoxFilter.Text);
            FillList();
        }

        /// <summary>One row a schedule; the office default's name is marked "(Office)".</summary>
        private void FillList()
        {
            var selected = new HashSet<int>(SelectedScheduleIds);
            listViewSchedules.BeginUpdate();
            listViewSchedules.Items.Clear();
            foreach (DataRow row in viewModel.FilteredSchdTable.Rows)
            {
                int id = Convert.ToInt32(row[FeeScheduleListViewModel.Column1.Item1]);
                string name = Convert.ToString(row[FeeScheduleListViewModel.Column2.Item1]);
                var item = new ListViewItem(new[] { id.ToString(), id == viewModel.OfficeDefaultFeeSchedule ? name + " (Office)" : name }) { Tag = id };
                listViewSchedules.Items.Add(item);
                item.Selected = selected.Contains(id);
            }
            listViewSchedules.EndUpdate();
        }

        private void RunOnSelected(Action<int> job)
        {
            List<int> ids = SelectedScheduleIds;
            if (ids.Count != 1)
            {
                MessageBox.Show("Select one fee schedule.", Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            job(ids[0]);
            Reload();
        }

        /// <summary>
        /// Copies the picked schedule's fees into another one and shows the changes to save.
        /// </summary>
        private void CopyTo()
        {
            RunOnSelected(id =>
            {
                using (var form = new CopyToFeeschedule())
                {
                    form.CopyFromName = new AutoFeeScheduleViewModel(id).Name;
                    form.IsFromType = false;
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        FeeScheduleBL.ShowFeeScheduleChanges(form.CopyToID, form.CopyToID, new AutoFeeChangeSettings { CopyFromScheduleID = id }, FeeScheduleChangeResultsFormStyles.AutoChanges);
                    }
                }
            });
        }

        /// <summary>
        /// Sets every fee of the picked schedule to 0.00, or deletes the schedule (fees and name).
        /// </summary>
        private void Clear()
        {
            RunOnSelected(id =>
            {
                using (var form = new ClearFeeScheduleForm())
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    if (form.DeleteType)
                    {
                        FeeScheduleBL.DeleteFeeSchedule(new FeeScheduleNamesRecord((short)id));
                        return;
                    }
                    var fees = new CompareFeeScheduleViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao(), id, id);
                    fees.ClearFees();
                    fees.SaveNewFees();
                }
            });
        }

        private void Export()
        {
            List<int> ids = SelectedScheduleIds;
            if (ids.Count == 0)
            {
                MessageBox.Show("Select the fee schedules to export.", Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ImporterExporter.ExportFSGroup(viewModel, ids);
        }

        private void SetOfficeDefault()
        {
            RunOnSelected(id => viewModel.SetOfficeDefault(id));
        }
    }
}
