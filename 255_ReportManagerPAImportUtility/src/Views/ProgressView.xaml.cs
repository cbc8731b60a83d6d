/*
 * Mirrors the progress log into a text box. Once the data context becomes a ProgressViewModel,
 * each string added to its LogItems is appended to LogBox on its own line. When the view is
 * loaded, it keeps the host window on top. Only Add changes are copied, so a removal or reset of
 * LogItems leaves the earlier text in the box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ReportManager.PAImportUtility.ViewModels;

namespace ReportManager.PAImportUtility.Views {
	/// <summary>
	/// Interaction logic for ProgressView.xaml
	/// </summary>
	public partial class ProgressView : UserControl {
		public ProgressView() {
			InitializeComponent();
			Loaded += OnLoaded;
			DataContextChanged += OnDataContextChanged;
		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			Window window = Window.GetWindow(this);
			if (window != null) {
				window.Topmost = true;
			}
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			if (e.NewValue is ProgressViewModel progressViewModel) {
				progressViewModel.LogItems.CollectionChanged += OnLogsCollectionChanged;
			}
		}

		private void OnLogsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if (e.Action != NotifyCollectionChangedAction.Add) {
				return;
			}

			// NewItems may be null, and items that are not strings are skipped; for example,
			// adding "a" and then "b" produces two lines, "a" and "b".
			IEnumerable<string> items = ((IEnumerable)e.NewItems)?.OfType<string>() ?? Array.Empty<string>();
			foreach (string item in items) {
				LogBox.AppendText(item);
				LogBox.AppendText(Environment.NewLine);
			}
		}
	}
}
