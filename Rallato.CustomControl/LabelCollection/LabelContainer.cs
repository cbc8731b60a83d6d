// The suite's own label container (not in the tree): shows the texts of the labels it holds through one
// format string, e.g. "{0}, {1} {2}" for last, first and middle name, and follows their changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.CustomControl.LabelCollection
{
	public class LabelContainer : Label
	{
		private readonly LabelList _labels;
		private string _formatString = string.Empty;

		public LabelContainer()
		{
			_labels = new LabelList(this);
		}

		/// <summary>The labels whose texts fill the format string's places, in order.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<Label> Lables { get { return _labels; } }

		public string FormatString
		{
			get { return _formatString; }
			set { _formatString = value ?? string.Empty; Refresh(); }
		}

		public override void Refresh()
		{
			if (_labels != null && _labels.Count > 0)
			{
				object[] texts = new object[_labels.Count];
				for (int i = 0; i < texts.Length; i++)
					texts[i] = _labels[i].Text;
				try { Text = string.Format(_formatString, texts).Trim(); }
				catch (FormatException) { Text = string.Join(" ", Array.ConvertAll(texts, t => (string)t)); }
			}
			base.Refresh();
		}

		private class LabelList : List<Label>, IList<Label>
		{
			private readonly LabelContainer _owner;

			public LabelList(LabelContainer owner) { _owner = owner; }

			public new void Add(Label label)
			{
				base.Add(label);
				label.TextChanged += (s, e) => _owner.Refresh();
				_owner.Refresh();
			}

			void ICollection<Label>.Add(Label label) { Add(label); }
		}
	}
}
