using System;
using System.Data;
using System.Windows.Forms;
using Rallato.PORep.ViewModels;

namespace Rallato.Controls.Selection
{
    /// <summary>
    /// A drop-down list of the practice's fee schedules ("12. Standard"), filled from the fee
    /// schedule list view model. HideUnnamedOption leaves out the schedules without a name; Closed is
    /// raised when the list closes, so the owner can check the schedule picked.
    /// </summary>
    public class SelectFeeScheduleDropMenu : UserControl
    {
        private readonly ComboBox comboBoxSchedules = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private IFeeScheduleListViewModel viewModel;
        private bool hideUnnamedOption;

        public SelectFeeScheduleDropMenu()
        {
            comboBoxSchedules.DropDownClosed += (sender, e) => Closed?.Invoke(this, EventArgs.Empty);
            Controls.Add(comboBoxSchedules);
            Height = comboBoxSchedules.PreferredHeight;
        }

        public event EventHandler Closed;

        /// <summary>The list picks one schedule; the setting is kept as the designers set it.</summary>
        public bool MultiSelect { get; set; }

        public bool HideUnnamedOption
        {
            get { return hideUnnamedOption; }
            set
            {
                hideUnnamedOption = value;
                viewModel?.LoadData(!hideUnnamedOption);
                FillList();
            }
        }

        public IFeeScheduleListViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                viewModel?.LoadData(!hideUnnamedOption);
                FillList();
            }
        }

        /// <summary>The schedule picked; 0 when none is.</summary>
        public int SelectedScheduleID
        {
            get { return comboBoxSchedules.SelectedItem is ScheduleItem item ? item.Id : 0; }
            set
            {
                foreach (ScheduleItem item in comboBoxSchedules.Items)
                {
                    if (item.Id == value)
                    {
                        comboBoxSchedules.SelectedItem = item;
                    }
                }
            }
        }

        public string SelectedScheduleName
        {
            get { return (comboBoxSchedules.SelectedItem as ScheduleItem)?.Name; }
        }

        private void FillList()
        {
            comboBoxSchedules.Items.Clear();
            DataTable schedules = viewModel?.FilteredSchdTable;
            if (schedules == null)
            {
                return;
            }
            foreach (DataRow row in schedules.Rows)
            {
                string name = Convert.ToString(row[FeeScheduleListViewModel.Column2.Item1]);
                if (hideUnnamedOption && string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }
                comboBoxSchedules.Items.Add(new ScheduleItem(Convert.ToInt32(row[FeeScheduleListViewModel.Column1.Item1]), name));
            }
        }

        private class ScheduleItem
        {
            public ScheduleItem(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public int Id { get; }
            public string Name { get; }

            public override string ToString()
            {
                return Id + ". " + Name;
            }
        }
    }
}
