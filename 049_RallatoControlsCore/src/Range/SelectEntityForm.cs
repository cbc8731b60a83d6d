/*
 * A modal dialog that lists rows from a multi-column data provider and lets the user pick one.
 * ShowForListDataProvider builds one column per provider column, loads the data, sets the title,
 * sorts, preselects the provider's default item and then shows the dialog; the caller reads
 * SelectedItem afterwards. CustomSorter and ScrollToSelectedItem are read inside
 * ShowForListDataProvider, so they must be set before calling it. After load, the OK button's
 * enabled state follows the list's SelectionChanged event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Controls.Welvavel;

namespace Rallato.Controls.Core.Range {
	/// <summary>
	/// Use for simple form where a user selects an item.
	/// </summary>
	public partial class SelectEntityForm : Form {
		/// <summary>
		/// Pixels added to each measured header width, and once per column when the form is
		/// widened.
		/// </summary>
		private const int _headerMargin = 15;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SelectEntityForm() {
			// These defaults run after InitializeComponent and override designer values; for
			// example, the designer turns AllowGroups on and UseGroups = false turns it off again.
			this.InitializeComponent();
			this.UseMultySelection = false;
			this.UseGroups = false;
			this.ScrollToSelectedItem = true;
			this._allListControl.AllowNoItemSelection = false;
			(this._allListControl.GetWelvavelControl() as WelvavelControl).LastColumnFillsFreeSpace = true;
		}

		/// <summary>
		/// Gets selection item.
		/// </summary>
		public object SelectedItem {
			get { return this._allListControl.SelectedObject; }
		}

		/// <summary>
		/// Multiselect option.
		/// </summary>
		[DefaultValue(false)]
		public bool UseMultySelection {
			get { return this._allListControl.MultiRowSelect; }
			set { this._allListControl.MultiRowSelect = value; }
		}

		/// <summary>
		/// Use groups or not.
		/// </summary>
		[DefaultValue(false)]
		public bool UseGroups {
			get { return this._allListControl.AllowGroups; }
			set { this._allListControl.AllowGroups = value; }
		}

		/// <summary>
		/// Scroll to selected item on view.
		/// </summary>
		[DefaultValue(true)]
		public bool ScrollToSelectedItem { get; set; }

		/// <summary>
		/// Gets/sets custom sorting delegate.
		/// </summary>
		public SortDelegate CustomSorter { get; set; }

		/// <summary>
		/// Gets the underlying list control.
		/// </summary>
		protected WelvavelControl ListControl {
			get { return this._allListControl.GetWelvavelControl() as WelvavelControl; }
		}

		/// <summary>
		/// Display a new SelectEntityForm
		/// </summary>
		/// <param name="parent">Parent window.</param>
		public DialogResult ShowForListDataProvider(IWin32Window parent, IMultiColumnListDataProvider provider) {
			// Columns must exist first because SetSortColumn looks up the sort column by
			// AspectName among them.
			this.BuildColumns(provider.Columns);
			this._allListControl.SetObjects(provider.Data);

			if (!String.IsNullOrWhiteSpace(provider.ListDataName)) {
				this.Text = "Select " + provider.ListDataName;
			}

			// Throws ArgumentException before the dialog is shown if no built column has the
			// provider's DefaultSortAspectName.
			this.SetSortColumn(provider.DefaultSortAspectName);
			this._allListControl.SelectedObject = provider.GetDefaultSelectedItem();

			if (this.ScrollToSelectedItem) {
				this.ListControl.EnsureModelVisible(provider.GetDefaultSelectedItem());
			}

			return this.ShowDialog(parent);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			this.ListControl.SelectionChanged += this.OnListItemSelectionChanged;
		}

		private void OnListItemSelectionChanged(object sender, EventArgs e) {
			// OK is enabled whenever the filtered list holds any object, not according to whether
			// a row is actually selected.
			this._okButton.Enabled = this.ListControl.FilteredObjects.Cast<object>().Any();
		}

		private void SetSortColumn(string sortAspectName) {
			var sortColumn = this._allListControl.Columns.OfType<OLVColumn>()
				.Where(c => c.AspectName == sortAspectName)
				.FirstOrDefault();

			if (this.ListControl == null) {
				return;
			}
			// The custom sorter is assigned before Sort is called, so that call already uses it.
			if (this.CustomSorter != null) {
				this.ListControl.CustomSorter = this.CustomSorter;
			}
			if (sortColumn != null) {
				this.ListControl.PrimarySortColumn = sortColumn;
				this.ListControl.Sort();
			}
			else {
				throw new ArgumentException("No column with " + sortAspectName + " aspect name.", "sortAspectName");
			}
		}

		private void BuildColumns(IEnumerable<IDataProviderColumn> columns) {
			// Header text is measured in the list's font to size each column.
			var g = this.CreateGraphics();
			var totalColumnWidth = 0;
			foreach (var column in columns) {
				var size = g.MeasureString(column.ColumnName, this._allListControl.Font);
				totalColumnWidth += (int)size.Width;

				this._allListControl.Columns.Add(new OLVColumn() {
					AspectName = column.AspectName,
					Text = column.ColumnName,
					FillsFreeSpace = column == columns.Last(),
					IsEditable = false,
					Width = ((int)size.Width) + _headerMargin
				});
			}
			// Example: headers measuring 100, 120 and 90 give 310, which exceeds a width of 279,
			// so the form becomes 310 + 15 × 3 = 355.
			if (totalColumnWidth > this.Width) {
				this.Width = totalColumnWidth + _headerMargin * columns.Count();
			}
		}
	}
}
