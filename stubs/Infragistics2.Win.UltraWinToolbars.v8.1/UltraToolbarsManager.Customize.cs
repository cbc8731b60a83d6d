// Stand-in for Infragistics' toolbars manager customizer: the menus' settings, and the customize dialog, which
// shows or hides the toolbars that are listed in it (ShowInToolbarList).
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class MenuSettings
	{
		public Infragistics.Win.Appearance Appearance { get; set; }
	}

	public partial class UltraToolbarsManager
	{
		public MenuSettings MenuSettings { get; } = new MenuSettings();

		public void Customize()
		{
			if ((RuntimeCustomizationOptions & RuntimeCustomizationOptions.AllowCustomizeDialog) == 0)
				return;
			UltraToolbar[] listed = Toolbars.Where(t => t.ShowInToolbarList).ToArray();
			using (var form = new Form { Text = "Customize", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, Width = 300, Height = 320 })
			{
				var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
				foreach (UltraToolbar toolbar in listed)
					list.Items.Add(string.IsNullOrEmpty(toolbar.Text) ? toolbar.Key : toolbar.Text, toolbar.Visible);
				var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
				form.Controls.Add(list);
				form.Controls.Add(close);
				form.AcceptButton = close;
				if (form.ShowDialog(DockWithinContainer) != DialogResult.OK)
					return;
				for (int i = 0; i < listed.Length; i++)
					listed[i].Visible = list.GetItemChecked(i);
			}
		}
	}
}
