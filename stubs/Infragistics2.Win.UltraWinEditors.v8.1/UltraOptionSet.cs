// Stand-in for Infragistics' UltraOptionSet: a column of radio buttons, one for each value list
// item; CheckedIndex and CheckedItem are the chosen one, ValueChanged is raised when it changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraOptionSet : Panel, ISupportInitialize
	{
		private readonly List<RadioButton> buttons = new List<RadioButton>();
		private int checkedIndex = -1;

		public UltraOptionSet()
		{
			Items = new OptionSetItems(this);
		}

		public event EventHandler ValueChanged;

		public OptionSetItems Items { get; private set; }
		public int ItemSpacingVertical { get; set; }

		public new UIElementBorderStyle BorderStyle
		{
			set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public int CheckedIndex
		{
			get { return checkedIndex; }
			set
			{
				if (value >= 0 && value < buttons.Count)
					buttons[value].Checked = true;
				else
					SetChecked(-1);
			}
		}

		public ValueListItem CheckedItem
		{
			get { return checkedIndex < 0 ? null : Items[checkedIndex]; }
		}

		internal void Rebuild()
		{
			foreach (RadioButton b in buttons)
				Controls.Remove(b);
			buttons.Clear();
			int y = 0;
			for (int i = 0; i < Items.Count; i++)
			{
				int index = i;
				var button = new RadioButton { Text = Items[i].ToString(), Left = 2, Top = y, AutoSize = true };
				button.CheckedChanged += delegate { if (button.Checked) SetChecked(index); };
				buttons.Add(button);
				Controls.Add(button);
				y += button.PreferredSize.Height + ItemSpacingVertical / 3;
			}
		}

		private void SetChecked(int index)
		{
			if (index == checkedIndex)
				return;
			checkedIndex = index;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class OptionSetItems : List<ValueListItem>
	{
		private readonly UltraOptionSet owner;

		internal OptionSetItems(UltraOptionSet owner)
		{
			this.owner = owner;
		}

		public new void AddRange(IEnumerable<ValueListItem> items)
		{
			base.AddRange(items);
			owner.Rebuild();
		}
	}
}
