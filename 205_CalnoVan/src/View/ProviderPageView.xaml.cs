/*
 * Blocks clicks on the action selector FakeControl while an invalid provider row in the grid has
 * the selected action; the constructor argument sets the selector's visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.Common.Progress;
using CalnoVan.Model;

namespace CalnoVan.View
{
	/// <summary>
	/// Interaction logic for ProviderPageView.xaml
	/// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class ProviderPageView : UserControl
	{
		public ProviderPageView(Visibility modeVisibility)
		{
			this.InitializeComponent();
			this.Tag = "Provider Setup";
			this.FakeControl.Visibility = modeVisibility;
		}

		private void FakeControl_SelectionChanged(object sender, MouseButtonEventArgs e)
		{
			if (ProvidersDataGrid == null)
			{
				return;
			}

			foreach (ProviderRecordDecorator item in ProvidersDataGrid.ItemsSource)
			{
				SpecialChangesEntity entity = ((SpecialChangesEntity)(item.Extension));
				// Rows of other resource types are skipped, so only provider rows can block the
				// click.
				if (item.Type == EResourceType.Provider)
				{
					if (!String.IsNullOrEmpty(entity.Validate()))
					{
						if (((ActionPageModel)FakeControl.SelectedItem).Action == entity.Action)
						{
							// Marking the mouse event handled keeps later handlers of this routed
							// event from acting on the click; the first matching row ends the
							// search.
							e.Handled = true;
							return;
						}
					}
				}
			}
		}

		private void FakeControl_AfterSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}
	}
}
