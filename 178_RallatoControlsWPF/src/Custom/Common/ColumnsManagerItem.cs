/*
 * Wraps one DataGridColumn as a bindable entry for a columns manager. Refresh copies the column's
 * header text, default visibility, default display index, current visibility and display index
 * into dependency properties. Later changes to IsVisible or DisplayIndex are written back to the
 * column by property-changed callbacks. Header and defaults come first from DataGridColumnsManager
 * attached properties on the column, falling back to values on the column itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom.Common
{
	public class ColumnsManagerItem : DependencyObject
	{
		#region Dependency Properties

		/// <summary>
		/// The callback runs only on a real change. A Hidden column reads as false, and switching
		/// the item back to false later collapses that column. Setting true before Column is
		/// assigned throws, because the callback dereferences Column.
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(ColumnsManagerItem),
				new PropertyMetadata(false,
					(s, e) => ((ColumnsManagerItem)s).OnIsVisibleChanged()));
		public bool IsVisible
		{
			get { return (bool)GetValue(IsVisibleProperty); }
			set { SetValue(IsVisibleProperty, value); }
		}

		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register(nameof(Header), typeof(string), typeof(ColumnsManagerItem),
				new PropertyMetadata(null));
		public string Header
		{
			get { return (string)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}

		public static readonly DependencyProperty DefaultVisibilityProperty =
			DependencyProperty.Register(nameof(DefaultVisibility), typeof(Visibility), typeof(ColumnsManagerItem),
				new PropertyMetadata(Visibility.Visible));
		public Visibility DefaultVisibility
		{
			get { return (Visibility)GetValue(DefaultVisibilityProperty); }
			set { SetValue(DefaultVisibilityProperty, value); }
		}

		/// <summary>
		/// -1 means no default index was supplied as an attached value.
		/// </summary>
		public static readonly DependencyProperty DefaultDisplayIndexProperty =
			DependencyProperty.Register(nameof(DefaultDisplayIndex), typeof(int), typeof(ColumnsManagerItem),
				new PropertyMetadata(-1));
		public int DefaultDisplayIndex
		{
			get { return (int)GetValue(DefaultDisplayIndexProperty); }
			set { SetValue(DefaultDisplayIndexProperty, value); }
		}

		public static readonly DependencyProperty ColumnProperty =
			DependencyProperty.Register(nameof(Column), typeof(DataGridColumn), typeof(ColumnsManagerItem),
				new PropertyMetadata(null));
		public DataGridColumn Column
		{
			get { return (DataGridColumn)GetValue(ColumnProperty); }
			set { SetValue(ColumnProperty, value); }
		}

		/// <summary>
		/// Same write-back as IsVisible: a change here sets Column.DisplayIndex, so Column must be
		/// assigned first.
		/// </summary>
		public static readonly DependencyProperty DisplayIndexProperty =
			DependencyProperty.Register(nameof(DisplayIndex), typeof(int), typeof(ColumnsManagerItem),
				new PropertyMetadata(-1,
					(s, e) => ((ColumnsManagerItem)s).OnDisplayIndexChanged()));
		public int DisplayIndex
		{
			get { return (int)GetValue(DisplayIndexProperty); }
			set { SetValue(DisplayIndexProperty, value); }
		}

		#endregion

		#region Public API

		public ColumnsManagerItem()
		{
		}

		public ColumnsManagerItem(DataGridColumn column)
		{
			Column = column;
			Refresh();
		}

		/// <summary>
		/// Needs Column set. Assigning IsVisible and DisplayIndex from the column fires their
		/// callbacks, which write the column's own values back to it.
		/// </summary>
		public void Refresh()
		{
			Header = GetColumnHeader(Column);
			DefaultVisibility = GetDefaultVisibility(Column);
			DefaultDisplayIndex = GetDefaultDisplayIndex(Column);
			IsVisible = Column.Visibility == Visibility.Visible;
			DisplayIndex = Column.DisplayIndex;
		}

		#endregion

		#region Base Impl

		private void OnIsVisibleChanged()
		{
			Column.SetValue(DataGridColumn.VisibilityProperty, IsVisible ? Visibility.Visible : Visibility.Collapsed);
		}

		private void OnDisplayIndexChanged()
		{
			Column.DisplayIndex = DisplayIndex;
		}

		#endregion

		/// <summary>
		/// Tries, in order, the attached header string, a string Header, a TextBlock's Text, a
		/// ContentControl's string Content and SortMemberPath. Otherwise it builds a 1-based label,
		/// e.g. DisplayIndex 2 gives "&lt;COLUMN&gt; 3".
		/// </summary>
		protected string GetColumnHeader(DataGridColumn column)
		{
			var header = column.GetValue(DataGridColumnsManager.HeaderProperty) as string;
			if (null != header)
				return header;

			var stringHeader = column.Header as string;
			if (null != stringHeader)
				return stringHeader;

			var tbHeader = column.Header as TextBlock;
			if (null != tbHeader)
				return tbHeader.Text;

			var contentHeader = column.Header as ContentControl;
			if (null != contentHeader)
			{
				var content = contentHeader.Content as string;
				if (null != content)
					return content;
			}

			if (null != column.SortMemberPath)
				return column.SortMemberPath;

			return $"<COLUMN> {column.DisplayIndex + 1}";
		}

		/// <summary>
		/// An attached DefaultVisibility wins; without one, the column's current visibility becomes
		/// its default.
		/// </summary>
		protected Visibility GetDefaultVisibility(DataGridColumn column)
		{
			var defaultVisibilityObj = column.GetValue(DataGridColumnsManager.DefaultVisibilityProperty);
			if (defaultVisibilityObj is Visibility)
				return (Visibility)defaultVisibilityObj;

			return column.Visibility;
		}

		protected int GetDefaultDisplayIndex(DataGridColumn column)
		{
			var defaultIndexObj = column.GetValue(DataGridColumnsManager.DefaultDisplayIndexProperty);
			if (defaultIndexObj is int)
				return (int)defaultIndexObj;

			return -1;
		}
	}
}
