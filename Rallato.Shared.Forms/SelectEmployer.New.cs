using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectEmployer
    {
        /// <summary>
        /// The employer finder opened on the search text, with a "New" button where allowNew: true when New was
        /// pressed (the caller creates the employer); otherwise false, the employer being the one picked on OK
        /// (as Launch) or left as it was.
        /// </summary>
        public static bool LaunchWithNew(ref Employer employer, string searchText, bool allowNew)
        {
            using (var form = new SelectEmployer())
            {
                form._search.Text = searchText ?? string.Empty;
                if (allowNew)
                {
                    var buttons = form.Controls.OfType<FlowLayoutPanel>().First();
                    buttons.Controls.Add(new Button { Text = "New", DialogResult = DialogResult.Yes });
                }
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Yes)
                    return true;
                if (result == DialogResult.OK && form._list.SelectedItem is Item item)
                    employer = new Employer(item.Record.EmployerId);
                return false;
            }
        }
    }
}
