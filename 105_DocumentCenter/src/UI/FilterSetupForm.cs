using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist.Documents;

namespace DocumentCenter.UI
{
    /// <summary>
    /// The Document Center's Filters dialog: the documents' date range (an unchecked end is open) and the
    /// document types shown. OK writes both into the filter as one change.
    /// </summary>
    public class FilterSetupForm : Form
    {
        private readonly DocumentFilter _filter;
        private readonly DateTimePicker _fromPicker = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short, Left = 90, Top = 12, Width = 150 };
        private readonly DateTimePicker _toPicker = new DateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short, Left = 90, Top = 42, Width = 150 };
        private readonly CheckedListBox _typesList = new CheckedListBox { Left = 12, Top = 96, Width = 300, Height = 200, CheckOnClick = true };

        private FilterSetupForm(DocumentFilter filter)
        {
            _filter = filter;
            Text = "Document Center Filters";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(324, 345);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 156, Top = 308, Width = 75 };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 237, Top = 308, Width = 75 };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "From date:", Left = 12, Top = 15, Width = 75 }, _fromPicker,
                new Label { Text = "To date:", Left = 12, Top = 45, Width = 75 }, _toPicker,
                new Label { Text = "Document types:", Left = 12, Top = 76, Width = 200 }, _typesList,
                okButton, cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // An open end (MinValue / MaxValue) shows as an unchecked picker.
            _fromPicker.Checked = filter.FromDate.Date > DateTime.MinValue.Date;
            if (_fromPicker.Checked) _fromPicker.Value = filter.FromDate.Date;
            _toPicker.Checked = filter.ToDate.Date < DateTime.MaxValue.Date;
            if (_toPicker.Checked) _toPicker.Value = filter.ToDate.Date;

            var shown = filter.Categories.Select(c => c.Key).ToList();
            foreach (DCDocumentCategory category in filter.Manager.Categories)
                _typesList.Items.Add(new CategoryItem(category), shown.Contains(category.Key));
        }

        /// <summary>True when the user confirmed with OK and the filter was changed.</summary>
        public static bool Launch(DocumentFilter filter)
        {
            using (var form = new FilterSetupForm(filter))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                form.ApplyChangesToFilter();
                return true;
            }
        }

        private void ApplyChangesToFilter()
        {
            _filter.SuspendEvents();
            try
            {
                _filter.FromDate = _fromPicker.Checked ? _fromPicker.Value.Date : DateTime.MinValue;
                _filter.ToDate = _toPicker.Checked ? _toPicker.Value.Date : DateTime.MaxValue;
                _filter.Categories = _typesList.CheckedItems.Cast<CategoryItem>().Select(i => i.Category).ToArray();
            }
            finally
            {
                _filter.ResumeEvents();
            }
        }

        private sealed class CategoryItem
        {
            public CategoryItem(DCDocumentCategory category)
            {
                Category = category;
            }

            public DCDocumentCategory Category { get; }

            public override string ToString()
            {
                return Category.Name;
            }
        }
    }
}
