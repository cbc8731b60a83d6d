/*
 * Blocks clicks on the action selector FakeControl while an invalid grid row has the selected
 * action; the constructor argument sets the selector's visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalnoVan.ViewModel;
using CalnoVan.Model;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for OperatoryPageView.xaml
	/// </summary>
	public partial class OperatoryPageView : UserControl
	{
		public OperatoryPageView(Visibility modeVisibility)
		{
			this.InitializeComponent();
			this.Tag = "Operatory Setup";
			this.FakeControl.Visibility = modeVisibility;
		}

		private void FakeControl_SelectionChanged(object sender, MouseButtonEventArgs e)
		{
			if (OperatoryDataGrid == null)
			{
				return;
			}

			// A row blocks only if Validate on its Extension returns a message and its Action
			// matches the selected item's.
			foreach (RscOpRecordDecorator item in OperatoryDataGrid.ItemsSource)
			{
				SpecialChangesEntity entity = ((SpecialChangesEntity)(item.Extension));
				if (!String.IsNullOrEmpty(entity.Validate()))
				{
					if (((ActionPageModel)FakeControl.SelectedItem).Action == entity.Action)
					{
						e.Handled = true;
						return;
					}
				}
			}
		}
	}
}
