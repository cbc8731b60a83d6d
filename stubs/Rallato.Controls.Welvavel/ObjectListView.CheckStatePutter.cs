// Stand-in for Welvavel's ObjectListView (see ObjectListView.cs): a check state putter that answers the new
// state of a row's check box, rows whose models are disabled (greyed, their check box left as it is), rows
// redrawn when their model reports a changed property, and the header redrawn for a column (262's CDT update
// lists set these).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate CheckState CheckStatePutterDelegate(object rowObject, CheckState newValue);

	public partial class ObjectListView
	{
		private CheckStatePutterDelegate _checkStatePutter;
		private HashSet<object> _disabledObjects = new HashSet<object>();
		private bool _useNotifyPropertyChanged;
		private readonly List<INotifyPropertyChanged> _watchedModels = new List<INotifyPropertyChanged>();

		/// <summary>
		/// Answers the state that a row's check box takes when the user ticks it; a disabled row keeps its state.
		/// Where CheckedAspectName set the putter, it starts as that aspect's writer, so a handler added with +=
		/// runs after the aspect is written.
		/// </summary>
		public CheckStatePutterDelegate CheckStatePutter
		{
			get
			{
				if (_checkStatePutter != null || BooleanCheckStatePutter == null)
					return _checkStatePutter;
				var aspectPutter = BooleanCheckStatePutter;
				return (model, newValue) => aspectPutter(model, newValue == CheckState.Checked) ? CheckState.Checked : CheckState.Unchecked;
			}
			set
			{
				_checkStatePutter = value;
				BooleanCheckStatePutter = value == null ? (BooleanCheckStatePutterDelegate)null : (model, newValue) =>
				{
					if (IsDisabled(model))
						return !newValue;
					return _checkStatePutter(model, newValue ? CheckState.Checked : CheckState.Unchecked) == CheckState.Checked;
				};
			}
		}

		/// <summary>The models whose rows are shown greyed and cannot be ticked.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable DisabledObjects
		{
			get { return _disabledObjects.ToList(); }
			set
			{
				_disabledObjects = new HashSet<object>((value ?? new object[0]).Cast<object>());
				foreach (ListViewItem item in Items)
					item.ForeColor = IsDisabled(item.Tag) ? (DisabledItemStyle?.ForeColor ?? SystemColors.GrayText) : ForeColor;
			}
		}

		public bool IsDisabled(object model)
		{
			return model != null && _disabledObjects.Contains(model);
		}

		/// <summary>When set, a model that reports a changed property has its row redrawn.</summary>
		public bool UseNotifyPropertyChanged
		{
			get { return _useNotifyPropertyChanged; }
			set
			{
				if (value && !_useNotifyPropertyChanged)
					ItemsChanged += (s, e) => WatchModels();
				_useNotifyPropertyChanged = value;
				WatchModels();
			}
		}

		private void WatchModels()
		{
			foreach (var model in _watchedModels)
				model.PropertyChanged -= OnModelPropertyChanged;
			_watchedModels.Clear();
			if (!_useNotifyPropertyChanged)
				return;
			foreach (var model in Objects.OfType<INotifyPropertyChanged>())
			{
				model.PropertyChanged += OnModelPropertyChanged;
				_watchedModels.Add(model);
			}
		}

		private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (InvokeRequired)
				BeginInvoke(new System.Action(() => RefreshObject(sender)));
			else
				RefreshObject(sender);
		}

		/// <summary>The header is drawn by the list (its columns' header styles), as its rows are.</summary>
		public bool OwnerDrawnHeader
		{
			get { return OwnerDraw; }
			set { OwnerDraw = value; }
		}

		/// <summary>The list's header, redrawn for one column.</summary>
		public HeaderControl HeaderControl => new HeaderControl(this);
	}

	public class HeaderControl
	{
		private readonly ListView _listView;

		public HeaderControl(ListView listView)
		{
			_listView = listView;
		}

		public void Invalidate(OLVColumn column)
		{
			_listView.Invalidate();
		}
	}
}
