/*
 * Contract for a modal provider picker. The view raises argument-free events for filter, search
 * and selection changes. Whoever handles them reads NameText, IdText, ShowAllClinicsChecked or
 * SelectedProvider back, then pushes results through the setters.
 */
using System;
using System.Windows;
using System.Windows.Data;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface ISelectProviderView
    {
        event EventHandler ShowAllClinicsClicked;
        event EventHandler NameTextChanged;
        event EventHandler IdTextChanged;
        event EventHandler ProviderSelectionChanged;
        event EventHandler SearchClicked;

        bool? ShowDialog(Window parentWindow);

        ProviderListItem SelectedProvider
        {
            get;
        }

        void SetProduct(ProductType productType);

        bool ShowAllClinicsChecked
        {
            get;
        }

        string NameText
        {
            get;
        }

        string IdText
        {
            get;

        }

        /// <summary>
        /// The source is a ListCollectionView, so the shown rows can be filtered or sorted through
        /// the view rather than by passing a new list.
        /// </summary>
        void SetProviderDataGridSource(ListCollectionView providerList);

        void SetSelectButtonEnabled(bool enabled);

        void SetSearchButtonVisible(bool visible);
    }
}
