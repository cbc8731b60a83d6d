/*
 * Loads guarantor families, works out per-provider credit balances for each one on a background
 * thread, and publishes the families that have credit into the observable Balances list while
 * updating progress counters. A full refresh runs through RefreshAllAsync, then LoadDataAsync,
 * then LoadBalancesAsync. That chain resolves the settings, cancels any running load, reloads the
 * providers and then walks the filtered guarantors on a worker thread. Workers share
 * _dataLoadCancellationTokenSource, IsCanceled and _hasIncorrectProviders with the UI thread, and
 * add rows through the dispatcher. A single-row refresh recomputes one guarantor and swaps it in
 * place. The copy commands hand a grid export source to the CSV helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using Rallato.AccountAPI.Calculators;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Shared.Forms.Commands;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Business.ProviderBalances;
using ProviderCreditBalancesManager.Commands;
using ProviderCreditBalancesManager.Data;
using ProviderCreditBalancesManager.Models;
using ProviderCreditBalancesManager.MVVMCore;
using ProviderCreditBalancesManager.MVVMCore.Commands;

namespace ProviderCreditBalancesManager.ViewModels
{
    public class MainViewModel : ViewModelBase, IMainViewModel
    {
        private readonly IMainUnitOfWork _unitOfWork;
		private readonly IOptionsProviderService _optionsProvider;
		private readonly IDialogLauncher _dialogLauncher;
		private readonly IDispatcherHelper dispatcherHelper;

		/// <summary>
		/// Non-null only while a load is running. LoadDataAsync creates it and disposes and nulls
		/// it in its finally block, and CancelLoadingAsync polls it for that null.
		/// </summary>
		private CancellationTokenSource _dataLoadCancellationTokenSource;
		private int _familiesProcessed;
        private int _familiesTotal;
        private int _percentDone;
		protected IProviderCreditBalancesSettings _settings;
		private IProviderBalanceInfo _selectedBalanceInfo;
		private int _familiesWithBalanceCount;
		private bool _isLoading;
        private ObservableCollection<IProviderBalanceInfo> _balances;
        private ObservableCollection<Provider> _allProviders;
        /// <summary>
        /// Serializes AddNewBalanceInfoObject, so the provider filtering, the UI-thread add and the
        /// FamiliesWithBalanceCount increment happen together for each balance.
        /// </summary>
        private object _addBalanceLockObject = new object();
        private ICommand _exitCommand;
		private ICommand _copySelectedToClipboardCommand;
		private ICommand _copyAllToClipboardCommand;
        private ICommand _aboutCommand;
        private ICommand _helpCommand;
        private ICommand _allocateCommand;
        private ICommand _refreshCommand;
        private ICommand _viewSetupCommand;
        private ICommand _switchToCommand;
        private ICommand _cancelCommand;
		private bool _isCanceled;
		private string _defaultPrePaymentAllocationProvider;
		private bool _hasIncorrectProviders;

		public MainViewModel(IMainUnitOfWork unitOfWork, IOptionsProviderService optionsProvider,
			IDialogLauncher dialogLauncher, IDispatcherHelper dispatcherHelper)
		{
			_unitOfWork = unitOfWork;
			_optionsProvider = optionsProvider;
			_dialogLauncher = dialogLauncher;
			this.dispatcherHelper = dispatcherHelper;
		}

        public ObservableCollection<IProviderBalanceInfo> Balances
        {
            get
            {
                if (_balances == null) _balances = new ObservableCollection<IProviderBalanceInfo>();
                return _balances;
            }
        }

        public ObservableCollection<Provider> AllProviders
        {
            get
            {
                if (_allProviders == null) _allProviders = new ObservableCollection<Provider>();
                return _allProviders;
            }
        }

        public IProviderBalanceInfo SelectedBalanceInfo
		{
			get { return _selectedBalanceInfo; }
			set { Set(ref _selectedBalanceInfo, value); }
		}

        public int FamiliesProcessed
        {
            get { return _familiesProcessed; }
            private set { Set(ref _familiesProcessed, value); }
        }

        public int FamiliesTotal
        {
            get { return _familiesTotal; }
            private set { Set(ref _familiesTotal, value); }
        }

        public int PercentDone
        {
            get { return _percentDone; }
            private set { Set(ref _percentDone, value); }
        }

        public int FamiliesWithBalanceCount
        {
	        get { return _familiesWithBalanceCount; }
	        private set { Set(ref _familiesWithBalanceCount, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set { Set(ref _isLoading, value); }
        }

		public bool IsCanceled
		{
			get { return _isCanceled; }
			private set { Set(ref _isCanceled, value); }
		}

		/// <summary>
		/// Reads _settings, which stays null until RefreshAllAsync or ViewSetup assigns it, so
		/// binding to this property earlier raises a NullReferenceException.
		/// </summary>
		public bool IsAllProvidersSelected
        {
            get { return _settings.IsAllProvidersSelected; }
        }

		public bool HasIncorrectProviders
		{
			get { return _hasIncorrectProviders; }
			private set { Set(ref _hasIncorrectProviders, value); }
		}

        #region Commands

        public ICommand RefreshCommand
		{
			get
			{
				if (_refreshCommand == null)
				{
					_refreshCommand = new DelegateCommand(CanRefresh, Refresh);
				}
				return _refreshCommand;
			}
		}

		public ICommand AllocateCommand
		{
			get
			{
				if (_allocateCommand == null)
				{
					_allocateCommand = new DelegateCommand(CanAllocateCreditBalances, AllocateCreditBalances);
				}
				return _allocateCommand;
			}
		}

		public ICommand HelpCommand
		{
			get
			{
				if (_helpCommand == null) _helpCommand = new DelegateCommand(new OnlineHelpCommand(null, HelpTopic.ProviderCreditBalancesManager));
				return _helpCommand;
			}
		}

        public ICommand AboutCommand
		{
			get
			{
				if (_aboutCommand == null) _aboutCommand = new DelegateCommand(new AboutMenuCommand(null));
				return _aboutCommand;
			}
		}

		public ICommand CopyAllToClipboardCommand
		{
			get
			{
				if (_copyAllToClipboardCommand == null)
				{
					_copyAllToClipboardCommand = new DelegateCommand(CanCopyAllToClipboard, CopyAllToClipboard);
				}
				return _copyAllToClipboardCommand;
			}
		}

		public ICommand CopySelectedToClipboardCommand
		{
			get
			{
				if (_copySelectedToClipboardCommand == null)
				{
					_copySelectedToClipboardCommand = new DelegateCommand(CanCopySelectedToClipboard, CopySelectedToClipboard);
				}
				return _copySelectedToClipboardCommand;
			}
		}

		public ICommand ExitCommand
        {
            get
            {
                if (_exitCommand == null)
                {
                    _exitCommand = new DelegateCommand(() => Environment.Exit(0));
                }
                return _exitCommand;
            }
        }

		public ICommand ViewSetupCommand
		{
			get
			{
				if (_viewSetupCommand == null)
					_viewSetupCommand = new DelegateCommand(() => !IsLoading, ViewSetup);
				return _viewSetupCommand;
			}
		}

		public ICommand SwitchToCommand
		{
			get
			{
				if (_switchToCommand == null)
				{
					_switchToCommand = new SwitchToMenuCommand();
				}
				return _switchToCommand;
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				if (_cancelCommand == null)
				{
					_cancelCommand = new DelegateCommand(() => IsLoading, async () => await CancelLoadingAsync());
				}
				return _cancelCommand;
			}
		}
        #endregion

        /// <summary>
        /// A balance row as the parameter refreshes just that family; null or anything else reloads
        /// every family.
        /// </summary>
        private async void Refresh(object parameter)
		{
			var balanceInfo = parameter as IProviderBalanceInfo;
            if (balanceInfo != null)
            {
                await RefreshSingleAsync(balanceInfo);
            }
            else
            {
                await RefreshAllAsync();
            }
        }

        private bool CanRefresh(object parameter)
        {
            // With a row parameter, this checks the current SelectedBalanceInfo rather than the
            // parameter, and it is allowed even during a load; otherwise it is allowed only when
            // no load is running.
            return parameter is IProviderBalanceInfo ? SelectedBalanceInfo.GuarantorId != 0 : !IsLoading;
        }

        public async Task LoadDataAsync()
        {
            var stopWatch = new Stopwatch();
            // Stops any earlier run first, so two loads never share the token source or the
            // Balances list.
            await CancelLoadingAsync();
            try
            {
                IsLoading = true;
				// Set through the field, so no change notification fires while workers may set it;
				// the finally block publishes it once through the property.
				_hasIncorrectProviders = false;

				AllProviders.Clear();

				foreach (var provider in _unitOfWork.Providers.LoadAll())
				{
                    AllProviders.Add(provider);
				}

                _dataLoadCancellationTokenSource = new CancellationTokenSource();
                
                stopWatch.Start();
				using (_unitOfWork.StartSession(false))
				{
					await LoadBalancesAsync();
				}

			}
            finally
            {
                IsLoading = false;
				HasIncorrectProviders = _hasIncorrectProviders;
				// Nulling the source here is what ends CancelLoadingAsync's wait loop when the
				// worker returns without throwing.
				_dataLoadCancellationTokenSource.Dispose();
                _dataLoadCancellationTokenSource = null;
                stopWatch.Stop();
                Console.WriteLine($"Total: {stopWatch.Elapsed.TotalSeconds} sec.");
                // Makes WPF query CanExecute again, so commands gated on IsLoading (Refresh,
                // ViewSetup, Cancel) update their enabled state.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        private async Task CancelLoadingAsync()
        {
            // Waits until the worker's catch sets IsCanceled, or until the load has finished and
            // released its token source.
            if (_dataLoadCancellationTokenSource != null)
            {
	            // Reset before cancelling, so a true left over from an earlier cancel cannot end
	            // this wait immediately.
	            IsCanceled = false;
                _dataLoadCancellationTokenSource.Cancel(true);
                // The worker loop checks the token and returns without throwing, so IsCanceled
                // often stays false; the wait then ends when LoadDataAsync nulls the source.
                while (!IsCanceled && _dataLoadCancellationTokenSource != null)
                {
                    await Task.Delay(50);
                }
            }
        }

        private async Task LoadBalancesAsync()
        {
	        var stopWatch = new Stopwatch();

			stopWatch.Start();

			// Empty unless pre-payment allocation is enabled; this value is copied into every
			// balance info built during this load.
			_defaultPrePaymentAllocationProvider = _optionsProvider.GetOptionValue(OptionKey.IsPrePaymentAllocationEnabled, false) ? _optionsProvider.GetOptionValue(OptionKey.AutoPrePaymentAllocationProvider, string.Empty) : string.Empty;

            var patientList = await _unitOfWork.Patients.LoadAllGuarantorsAsync();
            // FamiliesTotal counts every guarantor, but PercentDone divides by the filtered count:
            // with 1000 families and 200 matching the filter, 50 processed gives round(100*50/200)
            // = 25.
            int familiesCount = patientList.Count();

			patientList = await _unitOfWork.Patients.LoadGuarantorsByFilterAsync(_settings);
			var guarantors = patientList;
            int guarantorsCount = guarantors.Count();

			FamiliesWithBalanceCount = 0;
			FamiliesProcessed = 0;
            PercentDone = 0;
            FamiliesTotal = familiesCount;

            stopWatch.Stop();
			
            Console.WriteLine($"{FamiliesTotal} Guarantors loaded: {stopWatch.ElapsedMilliseconds} Milliseconds.");

            // The calculation runs on the thread pool, so the counter setters below raise their
            // notifications from that thread, and adding to Balances goes through the dispatcher.
            await Task.Run(() => TryToCalculateBalancesForGuarantors(guarantors, guarantorsCount));
        }

        private void TryToCalculateBalancesForGuarantors(IEnumerable<Patient> guarantors, int guarantorsCount)
        {
            try
            {
                CalculateBalancesForGuarantors(guarantors, guarantorsCount);
            }
            catch (OperationCanceledException)
            {
                IsCanceled = true;
            }
        }

        private void CalculateBalancesForGuarantors(IEnumerable<Patient> guarantors, int guarantorsCount)
        {
            // Each balance is computed lazily when the enumerator advances, so on cancellation the
            // one just computed is thrown away and no further guarantors are loaded.
            foreach (var balance in CalculateProviderBalances(guarantors))
            {
                if (_dataLoadCancellationTokenSource.IsCancellationRequested) return;
                AddNewBalanceInfoObject(balance);
                FamiliesProcessed++;
                // When guarantorsCount is zero the loop body never runs, so there is no division
                // by zero.
                PercentDone = (int) Math.Round(100 * (double) FamiliesProcessed / guarantorsCount);
            }
        }

        private void AddNewBalanceInfoObject(IProviderBalanceInfo balance)
        {
	        try
	        {
				lock (_addBalanceLockObject)
	            {
	                // Families without credit balances are dropped here, yet they still count
	                // toward FamiliesProcessed.
	                if (balance.HasCreditBalances())
	                {
                        // A second provider filter, applied to balance.Providers; it keeps only
                        // the providers whose Id appears in the settings' provider list.
                        if(_settings.Providers.Any())
                            foreach (var provider in balance.Providers.Where(p => !_settings.Providers.Any(fp => fp == p.Id)).ToList())
                                balance.Remove(provider);
                        // Invoke is synchronous: the worker blocks until the UI thread has added
                        // the row, so rows appear in guarantor order.
                        dispatcherHelper.GetDispatcher().Invoke(() => {
		                        Balances.Add(balance);
	                        }
                        );

		                FamiliesWithBalanceCount++;
	                }
                }
			}
	        catch (Exception e)
	        {
		        // Any exception from one family is written to the console and swallowed, so the
		        // load carries on with the next guarantor.
		        Console.WriteLine(e.Message);
	        }
        }

        protected virtual IProviderBalanceInfo CalculateProviderBalances(Patient guarantor, IMainUnitOfWork unitOfWork)
		{
			var unapportionedTransactions = unitOfWork.Transactions.LoadForFamily(guarantor.Id);
			IDictionary<string, decimal> prognProvidersBalances = TransactionBalanceCalculator.CalculateForFamilyByProvider(unapportionedTransactions, includeInsurancePayments: true);
			// The total always comes from the family-wide calculation. It includes providers that
			// are later dropped, and it ignores the per-patient mode chosen below.
			decimal customBalance = prognProvidersBalances.Sum(b => b.Value);

			if (!_settings.CalculateByFamilyAccount)
			{
				prognProvidersBalances = GetProviderSmallestBalancesForFamily(guarantor.GuarantorId, unapportionedTransactions);
			}

			// Provider ids absent from AllProviders are left out of the result but raise
			// _hasIncorrectProviders below; the lazy query runs inside ToDictionary.
			var validProviderBalances = prognProvidersBalances.Where(b => AllProviders.Any(p => p.Id == b.Key));

            var balanceInfo = new ProviderBalanceInfo(guarantor, customBalance,
                validProviderBalances.ToDictionary(b => AllProviders.First(p => p.Id == b.Key), b => b.Value))
            {DefaultPrePaymentAllocationProvider = _defaultPrePaymentAllocationProvider};

            if (prognProvidersBalances.Any(b => !AllProviders.Any(p => p.Id == b.Key)))
            {
				// Written from the worker thread without the lock; LoadDataAsync publishes it once
				// the load is finished.
				_hasIncorrectProviders = true;
            }

            // Null-safe filter: with no providers selected in the settings, every valid provider
            // is kept.
            if (_settings.Providers?.Any() ?? false) 
                foreach (var provider in balanceInfo.Where(b => !_settings.Providers.Contains(b.Key.Id)).Select(b=>b.Key).ToList())
                    balanceInfo.Remove(provider);
            return balanceInfo;
        }

		/// <summary>
		/// Computes each patient's per-provider balance separately and keeps the smallest value for
		/// each provider. For example, provider X at -50 for patient A and 20 for patient B gives X
		/// = -50. Providers that appear for no patient are absent from the result.
		/// </summary>
		private IDictionary<string, decimal> GetProviderSmallestBalancesForFamily(int guarId, IEnumerable<Transaction> transactions)
		{
			// Patients come from PatientId on any transaction plus LinkedToPatientID on financial
			// ones; id 0 is excluded from both sources.
			var patList = transactions.Where(t => t.PatientId != 0).Select(t => t.PatientId).Union(transactions.Where(t => t.ChartStatus == EChartStatus.Financial && t.LinkedToPatientID != 0).Select(t => t.LinkedToPatientID)).Distinct();
			IDictionary<string, decimal> prognProvidersBalances = new Dictionary<string, decimal>();

			foreach (var patId in patList)
			{
				var singlePatProviders = TransactionBalanceCalculator.CalculateForFamilyByProvider(GetSinglePatTransactions(guarId, transactions, patId), includeInsurancePayments: true);

				foreach (var singlePatProvider in singlePatProviders)
				{
					if (!prognProvidersBalances.TryGetValue(singlePatProvider.Key, out decimal value))
					{
						prognProvidersBalances.Add(singlePatProvider);
					}
					else
					{
						if (singlePatProvider.Value < value)
						{
							prognProvidersBalances[singlePatProvider.Key] = singlePatProvider.Value;
						}
					}
				}
			}


			return prognProvidersBalances;
		}

		private static IEnumerable<Transaction> GetSinglePatTransactions(int guarId, IEnumerable<Transaction> transactions, int patId)
		{
			// Financial, non-insurance transactions with no linked patient (LinkedToPatientID 0)
			// count only toward the guarantor's own share.
			return guarId == patId
				? transactions.Where(t => IsNonFinancialTransactionForPatient(t, patId) ||
				                          IsInsurancePaymentForPatient(t, patId) ||
				                          IsGuarantorTransactionForGuarantorPatient(t, patId))
				: transactions.Where(t => IsNonFinancialTransactionForPatient(t, patId) ||
				                          IsInsurancePaymentForPatient(t, patId) ||
				                          IsGuarantorTransactionForNonGuarantorPatient(t, patId));
		}

		private static bool IsNonFinancialTransactionForPatient(Transaction transaction, int patId)
		{
            return transaction.ChartStatus != EChartStatus.Financial && transaction.PatientId == patId;
		}

		private static bool IsInsurancePaymentForPatient(Transaction transaction, int patId)
		{
            return transaction.ChartStatus == EChartStatus.Financial && transaction.ProcLogClass == EProcLogClass.Insurance && transaction.PatientId == patId;
		}

		private static bool IsGuarantorTransactionForGuarantorPatient(Transaction transaction, int guarantorPatId)
		{
			return transaction.ChartStatus == EChartStatus.Financial && transaction.ProcLogClass != EProcLogClass.Insurance && (transaction.LinkedToPatientID == guarantorPatId || transaction.LinkedToPatientID == 0);
		}

		private static bool IsGuarantorTransactionForNonGuarantorPatient(Transaction transaction, int nonGuarantorPatId)
		{
			return transaction.ChartStatus == EChartStatus.Financial && transaction.ProcLogClass != EProcLogClass.Insurance && transaction.LinkedToPatientID == nonGuarantorPatId;
		}

        /// <summary>
        /// While a load is running, the shared _unitOfWork is busy with the worker, so a fresh
        /// MainUnitOfWork serves this single recalculation.
        /// </summary>
        protected virtual async Task<IProviderBalanceInfo> CalculateProviderBalancesAsync(Patient guarantor)
		{
			if (IsLoading)
				return await Task.Run(() => CalculateProviderBalances(guarantor, new MainUnitOfWork()));
			else
				return await Task.Run(() => CalculateProviderBalances(guarantor, _unitOfWork));
		}
        
		/// <summary>
		/// An iterator: each guarantor is calculated only when the consuming foreach asks for it.
		/// </summary>
		protected virtual IEnumerable<IProviderBalanceInfo> CalculateProviderBalances(IEnumerable<Patient> guarantors)
        {
            foreach (var guarantor in guarantors)
            {
                yield return CalculateProviderBalances(guarantor, _unitOfWork);
            }
        }

		private async Task RefreshAllAsync()
		{
			// The first refresh reads the saved filter from options; if none exists, the setup
			// dialog must supply one or the application exits.
			if (_settings == null)
			{
				_settings = ProviderCreditBalancesSettings.LoadFilter(_optionsProvider);
			}
			if (_settings == null)
			{
				// ViewSetup assigns _settings before its first await, so the check below sees the
				// chosen filter; the load itself then runs from ViewSetup's own RefreshAllAsync
				// call.
				ViewSetup();
				if (_settings == null)
				{
					ExitCommand.Execute(null);
				}
				return;
			}
			// LoadDataAsync does not clear the list, so the clear here keeps rows from the
			// previous run from being duplicated.
			Balances.Clear();
        	await LoadDataAsync();
		}

		private async Task RefreshSingleAsync(IProviderBalanceInfo balanceInfo)
		{
			// Uses a fresh unit of work during a background load, for the same reason as
			// CalculateProviderBalancesAsync.
			var guarantorModel = await (IsLoading ? new MainUnitOfWork() : _unitOfWork).Patients.LoadByIDAsync(balanceInfo.Guarantor.Id);
			var newBalanceInfo = await CalculateProviderBalancesAsync(guarantorModel);
			// The old row's position is kept so the recalculated row goes back in the same place;
			// a family that no longer has credit is simply removed.
			int index = Balances.IndexOf(balanceInfo);
			Balances.Remove(balanceInfo);
			if (newBalanceInfo.HasCreditBalances())
			{
				Balances.Insert(index, newBalanceInfo);
				SelectedBalanceInfo = newBalanceInfo;
			}
			
			// Recounted from the list rather than adjusted, since a refresh can either keep or
			// remove a row.
			FamiliesWithBalanceCount = Balances.Count();
		}

        public bool CanAllocateCreditBalances()
        {
            IProviderBalanceInfo selectedBalanceInfo = SelectedBalanceInfo;
            return selectedBalanceInfo != null && selectedBalanceInfo.GuarantorId != 0;
        }

		private async void AllocateCreditBalances()
		{
			IProviderBalanceInfo selectedBalanceInfo = SelectedBalanceInfo;
			// Recalculates only when the dialog reports success; SelectedBalanceInfo is captured
			// first, so a selection change during the dialog does not matter.
			if (_dialogLauncher.LaunchAllocateCreditBalanceDialog(selectedBalanceInfo.GuarantorId))
			{
				await RefreshSingleAsync(selectedBalanceInfo);
			}
		}

        private bool CanCopyAllToClipboard(object parameter)
		{
			return parameter is IDataGridCSVSource;
		}

		private bool CanCopySelectedToClipboard(object parameter)
		{
			return parameter is IDataGridCSVSource && SelectedBalanceInfo != null;
		}

		private void CopyAllToClipboard(object parameter)
		{
			var exportSource = parameter as IDataGridCSVSource;
			if (exportSource != null)
			{
				// Copy-all includes headers and every row; copy-selected below omits headers. Both
				// use tab separators so the output pastes as columns.
				exportSource.ExportHeaders = true;
				exportSource.ExportSelectedItemOnly = false;
				CSVExportHelper.ExportToClipboard(exportSource, "\t");
			}
		}

		private void CopySelectedToClipboard(object parameter)
		{
			var exportSource = parameter as IDataGridCSVSource;
			if (exportSource != null)
			{
				exportSource.ExportHeaders = false;
				exportSource.ExportSelectedItemOnly = true;
				CSVExportHelper.ExportToClipboard(exportSource, "\t");
			}
		}

		private async void ViewSetup()
		{
            var filter = _dialogLauncher.LaunchFilterDialog(_settings);
			// A cancelled dialog returns null, which leaves the settings and the loaded data
			// unchanged.
			if (filter != null)
			{
				_settings = filter;
				await RefreshAllAsync();
			}
		}
 	}
}
