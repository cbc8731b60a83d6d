/*
 * Wraps a Provider for binding. The constructor copies its id, name, status, title, inactive flag
 * and secondary flag into change-notifying properties and keeps the original object in Provider.
 * Edits to these properties are not written back to Provider, and IsSelected exists only on the
 * view model.
 */
using Rallato.Controls.WPF.MVVM;
using Report.Common.Models;
using Report.Common.Services;
using System;

namespace Report.Common.ViewModels
{
    public class ProviderViewModel : BaseViewModel, IHaveInactiveProperty, IHaveIdProperty
    {
        private bool _isSelected;
        private bool _isInactive;
        private string _id;
        private string _name;
        private string _title;
        private string _status;
        private bool _isSecondary;

        /// <summary>
        /// Leaves Provider null and every property at its default.
        /// </summary>
        public ProviderViewModel()
        {
        }

        public ProviderViewModel(Provider provider)
        {
            // A null provider is rejected before any property is copied.
            if (provider == null)
            {
                throw new ArgumentNullException(nameof(provider));
            }

            Provider = provider;
            Id = provider.Id;
            Name = provider.Name;
            Status = provider.Status;
            Title = provider.Title;
            IsInactive = provider.IsInactive;
            IsSecondary = provider.IsSecondary;
        }

        /// <summary>
        /// Set only by the Provider constructor; null when the parameterless constructor is used.
        /// </summary>
        public Provider Provider { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetValue(ref _isSelected, value);
        }

        public bool IsInactive
        {
            get => _isInactive;
            set => SetValue(ref _isInactive, value);
        }

        public bool IsSecondary
        {
            get => _isSecondary;
            set => SetValue(ref _isSecondary, value);
        }

        public string Id
        {
            get => _id;
            set => SetValue(ref _id, value);
        }

        public string Name
        {
            get => _name;
            set => SetValue(ref _name, value);
        }

        public string Title
        {
            get => _title;
            set => SetValue(ref _title, value);
        }

        public string Status
        {
            get => _status;
            set => SetValue(ref _status, value);
        }
    }
}
