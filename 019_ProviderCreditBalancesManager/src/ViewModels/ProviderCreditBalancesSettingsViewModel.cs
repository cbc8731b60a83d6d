/*
 * Holds the filter options for a provider credit balance report: which balance categories to
 * include, a guarantor name range, a billing type range, the selected providers, archived and
 * inactive flags, and whether balances are computed per family or per patient. Initialize loads
 * providers and billing types from the unit of work, adds an "<All>" billing type with Id 0, then
 * copies the incoming Settings into the bound properties. The Apply command builds a new settings
 * object from those properties and closes the view. OnInteractionFinished then stores that object
 * as the default when the interaction ended with true and IsSaveAsDefault is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rallato.Common;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Business.ProviderBalances;
using ProviderCreditBalancesManager.Data;
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.MVVMCore;
using ProviderCreditBalancesManager.MVVMCore.Commands;
using ICommand = System.Windows.Input.ICommand;
using BillingType = ProviderCreditBalancesManager.Models.BillingType;

namespace ProviderCreditBalancesManager.ViewModels
{
	public class ProviderCreditBalancesSettingsViewModel : ViewModelBase, IProviderCreditbalancesSettingsViewModel
	{
		private readonly IMainUnitOfWork _unitOfWork;
		private readonly IOptionsProviderService _optionsProvider;
		private readonly IDialogLauncher _dialogLauncher;
		private ICommand _applyFilterCommand;
		private ICommand _selectGuarantorCommand;
		/// <summary>
		/// calculateByFamilyAccount is declared here but has its own hand-written setter below,
		/// which raises two notifications.
		/// </summary>
		private bool _includeCreditBalance, calculateByFamilyAccount;
		private bool _includeZeroBalance;
		private bool _includeChargeBalance;
		private bool _includeArchivedPatients;
		private string _guarantorFrom;
		private string _guarantorTo;
		private ObservableCollection<IProviderViewModel> _providers;
		private ObservableCollection<IBillingTypeViewModel> _billingTypes;
		private bool _isSaveAsDefault;
		private bool _hideInactive;
		private IBillingTypeViewModel _billingTypeFrom;
		private IBillingTypeViewModel _billingTypeTo;

		/// <summary>
		/// Command parameter for SelectGuarantorCommand: the typed name, or blank to open the
		/// picker dialog, plus which end of the range to fill.
		/// </summary>
		public class SelectGuarantorParam
		{
			public string NameToSerach;
			public SelectGuarantorRangeOption RangeOption;
		}

		public enum SelectGuarantorRangeOption
		{
			From,
			To
		}

		public ProviderCreditBalancesSettingsViewModel(IProviderCreditBalancesSettings filter, IMainUnitOfWork unitOfWork,
			IOptionsProviderService optionsProvider, IDialogLauncher dialogLauncher)
		{
			this._unitOfWork = unitOfWork;
			this._optionsProvider = optionsProvider;
			this._dialogLauncher = dialogLauncher;
			this.Settings = filter;
		}

		public IProviderCreditBalancesSettings Settings { get; private set; }

		/// <summary>
		/// All returns true on an empty list, so this is true before any providers are loaded.
		/// </summary>
		public bool IsAllSelected
		{
			get { return  Providers.All(p => p.IsSelected); }
		}

		private bool _includeAll = true;
		public bool IncludeAll
		{
			get { return this._includeAll; }
			set
			{
				// Setting IncludeAll writes its negation to the three category flags: checking it
				// clears them, and unchecking it turns all three on.
				Set(ref this._includeAll, value);
				this.IncludeCreditBalance = !IncludeAll;
				this.IncludeZeroBalance = !IncludeAll;
				this.IncludeChargeBalance = !IncludeAll;
			}
		}

		public bool IncludeCreditBalance
		{
			get { return this._includeCreditBalance; }
			set { Set(ref this._includeCreditBalance, value); }
		}

		public bool IncludeZeroBalance
		{
			get { return this._includeZeroBalance; }
			set { Set(ref this._includeZeroBalance, value); }
		}

		public bool IncludeChargeBalance
		{
			get { return this._includeChargeBalance; }
			set { Set(ref this._includeChargeBalance, value); }
		}

		public bool IncludeArchivedPatients
		{
			get { return this._includeArchivedPatients; }
			set { Set(ref this._includeArchivedPatients, value); }
		}

		public string GuarantorFrom
		{
			get { return this._guarantorFrom; }
			set { Set(ref this._guarantorFrom, value); }
		}

		public string GuarantorTo
		{
			get { return this._guarantorTo; }
			set { Set(ref this._guarantorTo, value); }
		}

		public bool IsSaveAsDefault
		{
			get { return this._isSaveAsDefault; }
			set { Set(ref this._isSaveAsDefault, value); }
		}

		public bool HideInactive
		{
			get { return this._hideInactive; }
			set { Set(ref this._hideInactive, value); }
		}

		public ObservableCollection<IBillingTypeViewModel> BillingTypes
		{
			get { return this._billingTypes; }
			set { Set(ref this._billingTypes, value); }
		}

		public ObservableCollection<IProviderViewModel> Providers
		{
			get
			{
				// Created once and never replaced, so views bound to it keep the same instance
				// while Initialize fills it.
				if (this._providers == null)
					this._providers = new ObservableCollection<IProviderViewModel>();
				return this._providers;
			}
		}

		public IEnumerable<IProviderViewModel> SelectedProviders
		{
			// A deferred query that re-reads each provider's IsSelected every time it is
			// enumerated.
			get { return this.Providers.Where(p => p.IsSelected); }
		}

		public IBillingTypeViewModel BillingTypeFrom
		{
			get { return this._billingTypeFrom; }
			set { Set(ref this._billingTypeFrom, value); }
		}

		public IBillingTypeViewModel BillingTypeTo
		{
			get { return this._billingTypeTo; }
			set { Set(ref this._billingTypeTo, value); }
		}

		public string SelectedProvidersCountString
		{
			// Counts on every read, for example three selected providers give "3 selected".
			get { return this.SelectedProviders.Count().ToString() + " selected"; }
		}

		public ICommand ApplyFilterCommand
		{
			get
			{
				if (this._applyFilterCommand == null)
					this._applyFilterCommand = new DelegateCommand(CanApply, Apply);
				return this._applyFilterCommand;
			}
		}

		public ICommand SelectGuarantorCommand
		{
			get
			{
				if (this._selectGuarantorCommand == null)
					this._selectGuarantorCommand = new DelegateCommand(SelectGuarantor);
				return _selectGuarantorCommand;
			}
		}

		public bool CalculateByFamilyAccount
		{
			get { return calculateByFamilyAccount; }
			set
			{
				// Always raises both notifications, even when the value is unchanged, so the
				// description text follows the flag.
				calculateByFamilyAccount = value;
				this.OnPropertyChanged("CalculateByFamilyAccount");
				this.OnPropertyChanged("AccountCalculationOptionDescription");
			}
		}

		public string AccountCalculationOptionDescription
		{
			get
			{
				if (this.CalculateByFamilyAccount)
				{
					return "Compute Balances by Family Account";
				}
				return "Compute Balances by Individual Patient";
			}
		}

		#region Methods

		/// <summary>
		/// ApplyFilter runs last because it looks up billing types and providers, so both lists
		/// must be loaded first.
		/// </summary>
		public void Initialize()
		{
			foreach (var item in this._unitOfWork.Providers.LoadAll())
				this.Providers.Add(new ProviderViewModel(item));
			this.BillingTypes = new ObservableCollection<IBillingTypeViewModel>(_unitOfWork.BillingTypes.LoadAll());
			// The "<All>" entry at index 0 has Id 0, the same value Apply stores when no billing
			// type is chosen and ApplyFilter picks when there are no settings.
			this.BillingTypes.Insert(0, new BillingType
				{
					Id = 0,
					Description = "<All>",
					DisplayString = "<All>"
				});
			ApplyFilter();
		}

		public void OnInteractionFinished(bool? dialogResult)
		{
			// dialogResult is nullable, so only an explicit true saves; a false or null result
			// leaves the stored defaults untouched.
			if (dialogResult == true && IsSaveAsDefault)
			{
				ProviderCreditBalancesSettings.SaveSettings(this.Settings, _optionsProvider);
			}
		}

		#endregion

		#region Private methods

		private void ApplyFilter()
		{
			if (this.Settings != null)
			{
				this.IncludeAll = !this.Settings.FamiliesWithCreditBalance && !this.Settings.FamiliesWithZeroBalance &&
				                  !this.Settings.FamiliesWithChargeBalance;
				this.IncludeChargeBalance = this.Settings.FamiliesWithChargeBalance;
				this.IncludeZeroBalance = this.Settings.FamiliesWithZeroBalance;
				this.IncludeCreditBalance = this.Settings.FamiliesWithCreditBalance;
				this.IncludeArchivedPatients = !this.Settings.ExcludeArchived;
				this.GuarantorFrom = Settings.GuarantorFrom;
				this.GuarantorTo = Settings.GuarantorTo;
				this.HideInactive = !Settings.ShowInactive;
				// An Id not found in BillingTypes yields null, and Apply later turns a null bound
				// into 0.
				this.BillingTypeFrom = this.BillingTypes.FirstOrDefault(t => t.Id == Settings.BillingTypeFrom);
				this.BillingTypeTo = this.BillingTypes.FirstOrDefault(t => t.Id == Settings.BillingTypeTo);
				this.CalculateByFamilyAccount = Settings.CalculateByFamilyAccount;
				// Only marks the stored providers as selected; it does not clear any provider that
				// is already selected.
				foreach (var item in this.Providers.Where(p => this.Settings.Providers.Contains(p.Id)))
					item.IsSelected = true;
			}
			else
			{
				// With no settings, both billing bounds become "<All>" and every provider is
				// selected, while the category flags keep their defaults.
				this.BillingTypeFrom = this.BillingTypes.FirstOrDefault(t => t.Id == 0);
				this.BillingTypeTo = this.BillingTypes.FirstOrDefault(t => t.Id == 0);
				foreach (var item in this.Providers)
					item.IsSelected = true;
			}
		}

		private void SelectGuarantor(object parameter)
		{
			SelectGuarantorParam selectGuarantorParam = parameter as SelectGuarantorParam;
			Patient guarantor = null;
			if (selectGuarantorParam == null)
				return;
			// Typed text that equals the current bound value returns early without searching
			// again; any other text is searched, and a null result clears that bound to an empty
			// string.
			if (!string.IsNullOrWhiteSpace(selectGuarantorParam.NameToSerach))
			{
				if (selectGuarantorParam.NameToSerach ==
				    (selectGuarantorParam.RangeOption == SelectGuarantorRangeOption.From ? GuarantorFrom : GuarantorTo))
					return;
				guarantor = this._unitOfWork.Patients.SearchGuarantorByName(selectGuarantorParam.NameToSerach);
			}
			else
			{
				// Cancelling the picker returns null and leaves both bounds unchanged.
				guarantor = this._dialogLauncher.LaunchSelectGuarantorDialog();
				if (guarantor == null)
					return;
			}
			
			if (selectGuarantorParam.RangeOption == SelectGuarantorRangeOption.From)
				this.GuarantorFrom = guarantor != null ? guarantor.LastName + ", " + guarantor.FirstName : string.Empty;
			else
				this.GuarantorTo = guarantor != null ? guarantor.LastName + ", " + guarantor.FirstName : string.Empty;
		}

		private void Apply(object parameter)
		{
			// Replaces Settings with a new object. When IncludeAll is on, all three category flags
			// are saved as false, which ApplyFilter reads back as IncludeAll. Example: IncludeAll
			// on with Charge still checked saves FamiliesWithChargeBalance false.
			Settings = new ProviderCreditBalancesSettings(true)
				{
					GuarantorFrom = GuarantorFrom,
					GuarantorTo = GuarantorTo,
					FamiliesWithChargeBalance = !IncludeAll && IncludeChargeBalance,
					FamiliesWithZeroBalance = !IncludeAll && IncludeZeroBalance,
					FamiliesWithCreditBalance = !IncludeAll && IncludeCreditBalance,
					ExcludeArchived = !IncludeArchivedPatients,
					IsAllProvidersSelected = IsAllSelected,
					ShowInactive = !HideInactive,
					BillingTypeFrom = BillingTypeFrom != null ? BillingTypeFrom.Id : (byte)0,
					BillingTypeTo = BillingTypeTo != null ? BillingTypeTo.Id : (byte)0,
					CalculateByFamilyAccount=CalculateByFamilyAccount
				};
			// Copies the Id of each currently selected provider into the new settings.
			if (this.SelectedProviders != null)
				foreach (var item in this.SelectedProviders.Select(p => p.Id))
					Settings.Providers.Add(item);
			// The parameter is optional; when it is an ICloseable, the view is closed with a true
			// result.
			ICloseable closable = parameter as ICloseable;
			if (closable != null)
				closable.Close(true);
		}

		private bool CanApply(object parameter)
		{
			// Enabled only when at least one provider is selected and either IncludeAll or at
			// least one balance category is on.
			return SelectedProviders != null && SelectedProviders.Any() && (
					IncludeAll || IncludeChargeBalance || IncludeCreditBalance || IncludeZeroBalance);
		}

		#endregion
	}
}
