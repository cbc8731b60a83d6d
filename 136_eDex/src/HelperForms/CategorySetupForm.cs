using System.Windows.Forms;
using eDex.Controls;

namespace eDex.HelperForms
{
    /// <summary>The contact categories' setup (ContactCategoryControl): add, rename, colour, delete.</summary>
    public class CategorySetupForm : Form
    {
        private readonly ContactCategoryControl _control = new ContactCategoryControl { Dock = DockStyle.Fill };

        public CategorySetupForm(Filter filter)
        {
            Text = "Category Setup";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(620, 460);
            Controls.Add(_control);
            _control.Setup(filter);
            FormClosing += (s, e) => e.Cancel = !_control.GetCanExitEditedResult();
        }

        public static void Launch(Filter filter)
        {
            using (CategorySetupForm form = new CategorySetupForm(filter))
            {
                form.ShowDialog();
            }
        }
    }
}
