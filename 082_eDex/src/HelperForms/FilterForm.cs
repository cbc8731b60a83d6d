using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;

namespace eDex
{
    /// <summary>
    /// Chooses the categories that the directory lists. OK loads the chosen ones and drops the
    /// others (Filter.ThreadIncrementalLoad); "Use as default" keeps the choice for the next start.
    /// </summary>
    public class FilterForm : Form
    {
        private readonly CheckedListBox _categories = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox _default = new CheckBox { Text = "Use as default", AutoSize = true };
        private readonly Button _ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public FilterForm(Filter filter)
        {
            Text = "Change Current Filter";
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _default, _ok, _cancel });
            Controls.Add(_categories);
            Controls.Add(buttons);
            AcceptButton = _ok;
            CancelButton = _cancel;
            foreach (IRallatoContactCategory category in filter.GetEdittableCategories())
            {
                _categories.Items.Add(category.Description, category.IncludeInSearches);
            }
        }

        public static void Launch(Filter filter)
        {
            using (FilterForm form = new FilterForm(filter))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                List<string> chosen = form._categories.CheckedItems.Cast<string>().ToList();
                filter.ThreadIncrementalLoad(chosen, form._default.Checked);
            }
        }
    }
}
