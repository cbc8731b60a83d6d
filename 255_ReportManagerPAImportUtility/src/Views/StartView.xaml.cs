/*
 * Code-behind for the start screen. When its data context becomes an IInitializableViewModel, it
 * runs the model's InitCommand. On load, it sorts the ImportRange choices by their
 * DisplayAttribute order and then runs PreviousRunHandleCommand. Each command runs only when
 * CanExecute(null) returns true. Clicking the import button turns off the window's Topmost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Rallato.Common.Helpers;
using ReportManager.PAImportUtility.Models;
using ReportManager.PAImportUtility.ViewModels;

namespace ReportManager.PAImportUtility.Views {
	/// <summary>
	/// Interaction logic for StartView.xaml
	/// </summary>
	public partial class StartView : UserControl {
		public StartView() {
			InitializeComponent();
			DataContextChanged += OnDataContextChanged;
			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e) {
			// Sorting list of values by displayAttribute order
			var view = (ListCollectionView)((CollectionViewSource)Resources["ImportRangeSource"]).View;
			view.CustomSort = new DisplayOrderSorter();

			if (DataContext is IInitializableViewModel vm) {
				if (vm.PreviousRunHandleCommand.CanExecute(null)) {
					vm.PreviousRunHandleCommand.Execute(null);
				}
			}
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			if (e.NewValue is IInitializableViewModel vm) {
				if (vm.InitCommand.CanExecute(null)) {
					vm.InitCommand.Execute(null);
				}
			}
		}

		private void OnImportButtonClick(object sender, RoutedEventArgs e) {
			var window = Window.GetWindow(this);
			if (window != null) {
				window.Topmost = false;
			}
		}

		private class DisplayOrderSorter : IComparer {
			public int Compare(object x, object y) {
				// Two ImportRange values are ordered by DisplayAttribute.Order; for example,
				// Orders 2 and 1 give a positive result, so the second value sorts first. Each
				// value needs a DisplayAttribute with Order set, since reading an unset Order
				// throws.
				if (x is ImportRange first && y is ImportRange second) {
					DisplayAttribute firstDisplay = first.GetCustomAttribute<DisplayAttribute>();
					DisplayAttribute secondDisplay = second.GetCustomAttribute<DisplayAttribute>();

					return firstDisplay.Order.CompareTo(secondDisplay.Order);
				}

				// Any other pair falls back to the default comparer, which needs the items to be
				// IComparable.
				return Comparer.Default.Compare(x, y);
			}
		}
	}
}
