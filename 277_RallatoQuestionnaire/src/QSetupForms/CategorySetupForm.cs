using System.Drawing;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// The questionnaire categories (admin.defquestcat through CategoryManager): add, rename, delete (refused while
	/// a listed form uses the category). Written for the part: it was not in the tree.
	/// </summary>
	public class CategorySetupForm : Form
	{
		private readonly CategoryManager _manager;
		private readonly EntityCollection<QFormRecord> _forms;
		private readonly ListBox _list = new ListBox { Location = new Point(12, 12), Size = new Size(240, 186) };
		private readonly TextBox _name = new TextBox { Location = new Point(12, 206), Width = 240 };
		private bool _changed;

		private CategorySetupForm(CategoryManager manager, EntityCollection<QFormRecord> forms)
		{
			_manager = manager;
			_forms = forms;
			Text = "Questionnaire Categories";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			var add = new Button { Text = "&Add", Location = new Point(262, 12) };
			var rename = new Button { Text = "&Rename", Location = new Point(262, 204) };
			var delete = new Button { Text = "&Delete", Location = new Point(262, 42) };
			var close = new Button { Text = "Close", Location = new Point(262, 240) };
			Controls.AddRange(new Control[] { _list, _name, add, rename, delete, close });
			CancelButton = close;
			ClientSize = new Size(348, 274);
			_list.DisplayMember = "Description";
			_list.SelectedIndexChanged += (s, e) =>
			{
				if (_list.SelectedItem is Category category)
				{
					_manager.CurrentCategory = category;
					_name.Text = category.Description;
				}
			};
			add.Click += (s, e) => { if (_manager.AddCategory()) Changed(); };
			rename.Click += (s, e) =>
			{
				if (_list.SelectedItem != null && _name.Text.Trim().Length > 0 && _manager.RenameCategory(_name.Text.Trim()))
					Changed();
			};
			delete.Click += (s, e) =>
			{
				if (_list.SelectedItem is Category category && _manager.DeleteCategory(category, _forms))
					Changed();
			};
			close.Click += (s, e) => Close();
			FillList();
		}

		private void Changed()
		{
			_changed = true;
			FillList();
		}

		private void FillList()
		{
			Category current = _manager.CurrentCategory;
			_list.Items.Clear();
			foreach (Category category in _manager.GetCategories())
				_list.Items.Add(category);
			if (current != null && _list.Items.Contains(current))
				_list.SelectedItem = current;
		}

		/// <summary>OK when a category was added, renamed or deleted.</summary>
		public static DialogResult ShowCategorySetupForm(CategoryManager manager)
		{
			return Show(manager, null);
		}

		/// <summary>The same for the setup's form list: a category that a listed form uses is not deleted.</summary>
		public static DialogResult ShowCategorySetupForm(EntityCollection<QFormRecord> forms)
		{
			return Show(new CategoryManager(), forms);
		}

		private static DialogResult Show(CategoryManager manager, EntityCollection<QFormRecord> forms)
		{
			using (var form = new CategorySetupForm(manager, forms))
			{
				form.ShowDialog();
				return form._changed ? DialogResult.OK : DialogResult.Cancel;
			}
		}
	}
}
