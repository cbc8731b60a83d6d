using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.PORep.Finance;

namespace Rallato.Shared.Forms.SelectFeeSchedule
{
    /// <summary>
    /// Picks one of the practice's fee schedules 1..999 (names from admin.feeschedulenames), listed
    /// as "001.Standard". The selection is 1-based, so SelectedItemIndex is the schedule's number
    /// (1, the default schedule; 0 is none); FindStringInList gives the 0-based position of an entry.
    /// </summary>
    public class SelectFeeScheduleForm : PickListForm
    {
        private readonly List<FeeScheduleNamesRecord> _schedules;

        public SelectFeeScheduleForm()
            : base("Select Fee Schedule", new Size(280, 320), false)
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            _schedules = FeeScheduleNamesRecord.s_LoadAll(true).Values.Where(s => s.FeeScheduleId >= 1).OrderBy(s => s.FeeScheduleId).ToList();
            foreach (FeeScheduleNamesRecord schedule in _schedules)
                _list.Items.Add(Entry(schedule));
            _list.DoubleClick += delegate { if (_list.SelectedIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };
        }

        /// <summary>The position (0-based) of the first schedule from startIndex on whose name is the text (case ignored); -1 if none.</summary>
        public int FindStringInList(string text, int startIndex)
        {
            for (int i = Math.Max(startIndex, 0); i < _schedules.Count; i++)
            {
                if (string.Equals(Entry(_schedules[i]), (text ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>The selected schedule, 1-based; 0 (or out of range) selects none.</summary>
        public int SelectedItemIndex
        {
            get { return _list.SelectedIndex + 1; }
            set { _list.SelectedIndex = value >= 1 && value <= _schedules.Count ? value - 1 : -1; }
        }

        /// <summary>The selected schedule's entry ("001.Standard"); null when none is selected.</summary>
        public string SelectedItem
        {
            get { return _list.SelectedIndex >= 0 ? Entry(_schedules[_list.SelectedIndex]) : null; }
        }

        /// <summary>The selected schedule's entry as the list shows it; empty when none is selected.</summary>
        public string SelectedItemString
        {
            get { return SelectedItem ?? string.Empty; }
        }

        private static string Entry(FeeScheduleNamesRecord schedule)
        {
            return schedule.FeeScheduleId.ToString("000") + "." + (schedule.Name ?? string.Empty).Trim();
        }

        /// <summary>The selected schedule's number; 0 when none is selected.</summary>
        public int SelectedFeeID
        {
            get { return _list.SelectedIndex >= 0 ? _schedules[_list.SelectedIndex].FeeScheduleId : 0; }
        }
    }
}
