// Stand-in for Infragistics' editor buttons on an UltraTextEditor: each button in ButtonsRight is
// a small WinForms Button docked at the editor's right edge, and its click raises EditorButtonClick.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class EditorButton
	{
		internal Button Button = new Button();

		public string Text { get { return Button.Text; } set { Button.Text = value; } }
		public bool Enabled { get { return Button.Enabled; } set { Button.Enabled = value; } }
	}

	public class EditorButtonEventArgs : EventArgs
	{
		public EditorButtonEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}

	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	public partial class EditorButtonsCollection : Collection<EditorButton>
	{
		private readonly UltraTextEditor owner;

		internal EditorButtonsCollection(UltraTextEditor owner) { this.owner = owner; }

		protected override void InsertItem(int index, EditorButton item)
		{
			base.InsertItem(index, item);
			item.Button.Dock = DockStyle.Right;
			item.Button.Width = 20;
			item.Button.Cursor = Cursors.Default;
			item.Button.Click += delegate { owner.OnEditorButtonClick(item); };
			owner.Controls.Add(item.Button);
		}
	}

	public partial class UltraTextEditor
	{
		private EditorButtonsCollection buttonsRight;

		public event EditorButtonEventHandler EditorButtonClick;

		public EditorButtonsCollection ButtonsRight
		{
			get { return buttonsRight ?? (buttonsRight = new EditorButtonsCollection(this)); }
		}

		internal void OnEditorButtonClick(EditorButton button)
		{
			if (EditorButtonClick != null)
				EditorButtonClick(this, new EditorButtonEventArgs(button));
		}
	}
}
