using System;
using System.Windows.Forms;
using Rallato.Common.Contacts;
using eDex.DataRecords;

namespace eDex.HelperForms
{
    /// <summary>Writes an office journal entry (contact type, provider, date, description, note) for the patient.</summary>
    public class AddOfficeJournalForm : Form
    {
        private readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly TextBox _provider = new TextBox { Width = 80 };
        private readonly DateTimePicker _date = new DateTimePicker { Width = 200 };
        private readonly TextBox _description = new TextBox { Width = 300 };
        private readonly TextBox _note = new TextBox { Multiline = true, Width = 300, Height = 100 };

        public AddOfficeJournalForm()
        {
            Text = "Add Office Journal Entry";
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            foreach (EOfficeJournalTypes t in new[] { EOfficeJournalTypes.Letter, EOfficeJournalTypes.Phone, EOfficeJournalTypes.Reminder, EOfficeJournalTypes.Misc, EOfficeJournalTypes.SentEmail })
                _type.Items.Add(t);
            _type.SelectedIndex = 0;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            void Row(string label, Control c)
            {
                table.Controls.Add(new Label { Text = label, AutoSize = true });
                table.Controls.Add(c);
            }
            Row("Contact type", _type);
            Row("Provider", _provider);
            Row("Date", _date);
            Row("Description", _description);
            Row("Note", _note);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Launch(string patientGuid)
        {
            using (AddOfficeJournalForm form = new AddOfficeJournalForm())
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                PelneroConnection.AddOfficeJournalEntry(patientGuid, (byte)(EOfficeJournalTypes)form._type.SelectedItem,
                    form._provider.Text.Trim(), form._date.Value.Date, form._description.Text.Trim(), form._note.Text);
            }
        }
    }
}
