using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.PORep.QuickLabel;
using Rallato.Shared.Nondb;

namespace QuickLabelsDll
{
    /// <summary>
    /// Quick Labels setup: every label in the stored order (Report\SortOrder, a comma-terminated
    /// list of keys), with new, edit, copy, delete, show/hide and move up/down. Default labels
    /// ("* ") cannot be edited or deleted; a copy of one is an ordinary label.
    /// </summary>
    public class SetupQuickLabelsForm : Form
    {
        public Patient Patient { get; set; } = new Patient();

        public int AppointmentId { get; set; }

        /// <summary>The list text of the label to select first ("* " or two spaces, then the name).</summary>
        public string SelectedLabelName { get; set; } = string.Empty;

        private readonly ListView LabelListView = new ListView();
        private readonly Button NewButton = new Button();
        private readonly Button EditButton = new Button();
        private readonly Button CopyButton = new Button();
        private readonly Button DeleteButton = new Button();
        private readonly Button ShowHideButton = new Button();
        private readonly Button UpButton = new Button();
        private readonly Button DownButton = new Button();
        private readonly Button CloseButton = new Button();

        public SetupQuickLabelsForm()
        {
            Text = "Quick Labels Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);

            LabelListView.View = View.Details;
            LabelListView.FullRowSelect = true;
            LabelListView.GridLines = true;
            LabelListView.HideSelection = false;
            LabelListView.MultiSelect = false;
            LabelListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            LabelListView.Location = new Point(12, 12);
            LabelListView.Size = new Size(420, 360);
            LabelListView.Columns.Add("Label Name", 330);
            LabelListView.Columns.Add("Shown", 70);
            LabelListView.SelectedIndexChanged += (s, e) => EnableButtons();
            LabelListView.DoubleClick += (s, e) => EditButton.PerformClick();
            Controls.Add(LabelListView);

            int y = 12;
            foreach (var pair in new[]
            {
                Tuple.Create(NewButton, "&New", (EventHandler)NewButton_Click),
                Tuple.Create(EditButton, "&Edit", (EventHandler)EditButton_Click),
                Tuple.Create(CopyButton, "C&opy", (EventHandler)CopyButton_Click),
                Tuple.Create(DeleteButton, "&Delete", (EventHandler)DeleteButton_Click),
                Tuple.Create(ShowHideButton, "&Show/Hide", (EventHandler)ShowHideButton_Click),
                Tuple.Create(UpButton, "Move &Up", (EventHandler)UpButton_Click),
                Tuple.Create(DownButton, "Move Do&wn", (EventHandler)DownButton_Click),
            })
            {
                pair.Item1.Text = pair.Item2;
                pair.Item1.Location = new Point(448, y);
                pair.Item1.Size = new Size(100, 26);
                pair.Item1.Click += pair.Item3;
                Controls.Add(pair.Item1);
                y += 34;
            }

            CloseButton.Text = "&Close";
            CloseButton.Location = new Point(448, 346);
            CloseButton.Size = new Size(100, 26);
            CloseButton.DialogResult = DialogResult.OK;
            Controls.Add(CloseButton);
            CancelButton = CloseButton;

            Load += (s, e) => FillList(SelectedLabelName);
        }

        private QuickLabelRecord SelectedRecord
        {
            get { return LabelListView.SelectedItems.Count == 0 ? null : (QuickLabelRecord)LabelListView.SelectedItems[0].Tag; }
        }

        private static string ListName(QuickLabelRecord record)
        {
            return (record.IsDefault ? "* " : "  ") + record.LabelName;
        }

        /// <summary>All labels: first those the stored order names, then the rest as loaded.</summary>
        private static List<QuickLabelRecord> OrderedLabels()
        {
            List<QuickLabelRecord> all = EntityCollection<QuickLabelRecord>.LoadAll().ToList();
            List<QuickLabelRecord> ordered = new List<QuickLabelRecord>();
            foreach (string key in RegFuncs.GetAppSettingsString("Report", "SortOrder", "").Split(','))
            {
                QuickLabelRecord record = all.FirstOrDefault(r => r.Key.ToString() == key.Trim());
                if (record != null)
                {
                    ordered.Add(record);
                    all.Remove(record);
                }
            }
            ordered.AddRange(all);
            return ordered;
        }

        private void FillList(string selectName)
        {
            LabelListView.BeginUpdate();
            LabelListView.Items.Clear();
            foreach (QuickLabelRecord record in OrderedLabels())
            {
                ListViewItem item = new ListViewItem(ListName(record));
                item.SubItems.Add(record.ShowInList ? "Yes" : "No");
                item.Tag = record;
                LabelListView.Items.Add(item);
            }
            LabelListView.EndUpdate();

            ListViewItem selected = LabelListView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == selectName);
            if (selected == null && LabelListView.Items.Count > 0)
                selected = LabelListView.Items[0];
            if (selected != null)
            {
                selected.Selected = true;
                selected.EnsureVisible();
            }
            EnableButtons();
        }

        private void EnableButtons()
        {
            QuickLabelRecord record = SelectedRecord;
            EditButton.Enabled = record != null && !record.IsDefault;
            DeleteButton.Enabled = record != null && !record.IsDefault;
            CopyButton.Enabled = record != null;
            ShowHideButton.Enabled = record != null;
            UpButton.Enabled = record != null && LabelListView.SelectedIndices[0] > 0;
            DownButton.Enabled = record != null && LabelListView.SelectedIndices[0] < LabelListView.Items.Count - 1;
        }

        /// <summary>Writes the list's order as the stored sort order.</summary>
        private void SaveOrder()
        {
            string order = string.Concat(LabelListView.Items.Cast<ListViewItem>().Select(i => ((QuickLabelRecord)i.Tag).Key + ","));
            RegFuncs.WriteAppSettings("Report", "SortOrder", order);
        }

        private void ShowEditor(NewEditQuickLabelForm.ENewEditMode mode, QuickLabelRecord record)
        {
            using (NewEditQuickLabelForm form = new NewEditQuickLabelForm())
            {
                form.Patient = Patient;
                form.AppointmentId = AppointmentId;
                form.NewEditMode = mode;
                if (record != null)
                    form.EditQuickLabel(record);
                if (form.ShowDialog(this) == DialogResult.OK)
                    FillList(form.LabelName);
                else
                    FillList(record == null ? string.Empty : ListName(record));
            }
        }

        private void NewButton_Click(object sender, EventArgs e)
        {
            SaveOrder();
            ShowEditor(NewEditQuickLabelForm.ENewEditMode.New, null);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            QuickLabelRecord record = SelectedRecord;
            if (record == null || record.IsDefault)
                return;
            ShowEditor(NewEditQuickLabelForm.ENewEditMode.Edit, record);
        }

        /// <summary>
        /// Saves a copy of the selected label under the next free name "Copy of ..." (a default
        /// label's copy gets the fonts that copied defaults use), then opens it for editing.
        /// </summary>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            QuickLabelRecord source = SelectedRecord;
            if (source == null)
                return;

            TokenParser parser = new TokenParser();
            parser.QlRecord = source;

            QuickLabelRecord copy = new QuickLabelRecord(source);
            copy.IsDefault = false;
            copy.ShowInList = true;
            copy.LabelText = parser.SetFontCopiedDefault(source.LabelText ?? string.Empty);

            HashSet<string> names = new HashSet<string>(EntityCollection<QuickLabelRecord>.LoadAll().Select(r => r.LabelName), StringComparer.OrdinalIgnoreCase);
            string name = "Copy of " + source.LabelName;
            for (int n = 2; names.Contains(name); n++)
                name = "Copy (" + n + ") of " + source.LabelName;
            copy.LabelName = name;
            copy.Insert();

            SaveOrder();
            RegFuncs.WriteAppSettings("Report", "SortOrder", RegFuncs.GetAppSettingsString("Report", "SortOrder", "") + copy.Key + ",");
            ShowEditor(NewEditQuickLabelForm.ENewEditMode.Edit, copy);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            QuickLabelRecord record = SelectedRecord;
            if (record == null || record.IsDefault)
                return;
            if (MessageBox.Show("Delete the Quick Label \"" + record.LabelName + "\"?", "Quick Labels", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            int index = LabelListView.SelectedIndices[0];
            record.Delete();
            LabelListView.Items.RemoveAt(index);
            SaveOrder();
            FillList(index < LabelListView.Items.Count ? LabelListView.Items[index].Text : string.Empty);
        }

        private void ShowHideButton_Click(object sender, EventArgs e)
        {
            QuickLabelRecord record = SelectedRecord;
            if (record == null)
                return;
            record.ShowInList = !record.ShowInList;
            record.Update();
            LabelListView.SelectedItems[0].SubItems[1].Text = record.ShowInList ? "Yes" : "No";
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            Move(-1);
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            Move(1);
        }

        private void Move(int step)
        {
            if (LabelListView.SelectedItems.Count == 0)
                return;
            int index = LabelListView.SelectedIndices[0];
            int target = index + step;
            if (target < 0 || target >= LabelListView.Items.Count)
                return;
            ListViewItem item = LabelListView.Items[index];
            LabelListView.Items.RemoveAt(index);
            LabelListView.Items.Insert(target, item);
            SaveOrder();
            item.Selected = true;
            item.EnsureVisible();
            EnableButtons();
        }
    }
}
