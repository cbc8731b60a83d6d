/*
 * Runs a provider inactivation as an ordered list of commands inside one transactional
 * unit-of-work session, with pause, resume, cancel and two timeouts. InactivateAsync builds the
 * audit log and the command list and starts a one-second timer. On a pool thread it then checks
 * the loaded records for staleness, loads provider totals and runs each command in turn. A lazily
 * built, cached context holds the providers, staff, practice, adjustment types and flags the
 * commands read. Pausing blocks the worker before its next command and shifts both deadlines by
 * the paused time. A hard timeout cancels the run, which rolls the transaction back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Common.Security;
using Rallato.Office.API.InactivateProvider.Actions;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.Office.API.Properties;
using Rallato.POAssist;
using Provider = Rallato.Office.API.InactivateProvider.Models.Provider;
using Rallato.Shared.Legacy;

using Timer = System.Timers.Timer;

namespace Rallato.Office.API.InactivateProvider
{
    public class ProviderInactivator : IProviderInactivator
    {
        private readonly string _providerId;

        /// <summary>
        /// Gates CancelInactivation; it is set true before the run starts and false after the run
        /// returns normally.
        /// </summary>
        private bool _isInactivationStarted = false;
        private bool _isInactivationPaused = false;
        /// <summary>
        /// One-based count of commands started, reported together with _commandsTotal in
        /// ProgressChanged.
        /// </summary>
        private uint _currentCommandIdx;
        private uint _commandsTotal;
        /// <summary>
        /// Ticks every second while a run is active and not paused; each tick compares the
        /// deadlines below with the current time.
        /// </summary>
        private Timer _timeoutTimer;

        /// <summary>
        /// Pause times mark when the clock stopped, so ResumeInactivation can push the matching
        /// deadline forward by the paused duration.
        /// </summary>
        private DateTime _softTimeoutPauseTime;
        private DateTime _hardTimeoutPauseTime;
        /// <summary>
        /// The soft deadline is renewed before each command; the hard deadline is set once for the
        /// whole run.
        /// </summary>
        private DateTime _softTimeoutTime;
        private DateTime _hardTimeoutTime;
        private readonly TimeSpan _stepDelaySpan;
        private readonly TimeSpan _softTimeoutSpan;
        private readonly TimeSpan _hardTimeoutSpan;
        /// <summary>
        /// Signalled means run. PauseInactivation resets it so the worker blocks before its next
        /// command; Resume and Cancel set it again.
        /// </summary>
        private readonly ManualResetEvent _executionResetEvent = new ManualResetEvent(true);
        private readonly ManualResetEvent _cancellationResetEvent = new ManualResetEvent(false);
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Each flag stops its timeout event from firing again on later ticks until the matching
        /// deadline is reset.
        /// </summary>
        private bool _isSoftTimeout;
        private bool _isHardTimeout;

        /// <summary>
        /// Loaded on first access by GetInactivationContext and reused afterwards.
        /// </summary>
        private InactivateProviderContext _context;
        /// <summary>
        /// Zero means not set, so the adjustment id getters fall back to the practice cache values.
        /// </summary>
        private int _defaultCreditAdjustmentId = 0;
        private int _defaultChargeAdjustmentId = 0;
        private readonly IOptionsProviderService _optionsProvider;
        private readonly IPermissionsUseCase _permissions;
        private readonly IAuditLogService _auditService;
        private readonly List<Actions.ICommand> _inactivationCommands;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged = delegate { };
        public event EventHandler StepChanged = delegate { };
        public event EventHandler SoftTimeout = delegate { };
        public event EventHandler HardTimeout = delegate { };

        /// <summary>
        /// The convenience constructors chain downward, filling in a default unit of work, options
        /// provider, audit service, permissions use case and logger.
        /// </summary>
        public ProviderInactivator(string providerId, string replacementProviderId)
            : this(providerId, replacementProviderId, new InactivateProviderUnitOfWork())
        { }

        public ProviderInactivator(string providerId, string replacementProviderId, IInactivateProviderUnitOfWork unitOfWork)
            : this(providerId, replacementProviderId, unitOfWork, OptionsProvider.Default, new AuditProvider.Service.AuditLogService())
        { }
        public ProviderInactivator(string providerId, string replacementProviderId, IInactivateProviderUnitOfWork unitOfWork, IOptionsProviderService optionsProvider, IAuditLogService auditService)
            : this(providerId, replacementProviderId, unitOfWork, optionsProvider, auditService, new PermissionsUseCase(), new InactivateProviderLogger())
        { }

        /// <summary>
        /// Reads the command delay and both timeout spans from settings in milliseconds. The timer
        /// is created stopped and is started only by InactivateAsync.
        /// </summary>
        public ProviderInactivator(string providerId, string replacementProviderId, IInactivateProviderUnitOfWork unitOfWork, IOptionsProviderService optionsProvider, IAuditLogService auditService, IPermissionsUseCase permissionsUseCase, IInactivateProviderLogger logger)
        {
            _timeoutTimer = new Timer(TimeSpan.FromSeconds(1).TotalMilliseconds);
            _timeoutTimer.Elapsed += OnTimeoutTimerElapsed;

            _stepDelaySpan = TimeSpan.FromMilliseconds(Settings.Default.InactivateProviderCommandDelayMs);
            _softTimeoutSpan = TimeSpan.FromMilliseconds(Settings.Default.InactivateProviderSoftTimeoutMs);
            _hardTimeoutSpan = TimeSpan.FromMilliseconds(Settings.Default.InactivateProviderHardTimeoutMs);

            _inactivationCommands = new List<Actions.ICommand>();

            _providerId = providerId;
            ReplacementProviderId = replacementProviderId;
            UnitOfWork = unitOfWork;
            _optionsProvider = optionsProvider;
            _auditService = auditService;
            _permissions = permissionsUseCase;
            Logger = logger;
        }

        /// <summary>
        /// The caller may set this; if it is left null, InactivateAsync falls back as described in
        /// GetSynchronizationContext.
        /// </summary>
        public SynchronizationContext SynchronizationContext { get; set; }
        /// <summary>
        /// Returns the explicitly set id when it is nonzero, otherwise the practice cache value.
        /// For example, after setting 5 the getter returns 5; if it was never set, it returns the
        /// cache id.
        /// </summary>
        public int DefaultCreditAdjustmentId
        {
            get
            {
                if (_defaultCreditAdjustmentId != 0)
                {
                    return _defaultCreditAdjustmentId;
                }
                return RallatoSysCache.Practice.PrePayAdjCreditID;
            }
            set { _defaultCreditAdjustmentId = value; }
        }

        public int DefaultChargeAdjustmentId
        {
            get
            {
                if (_defaultChargeAdjustmentId != 0)
                {
                    return _defaultChargeAdjustmentId;
                }
                return RallatoSysCache.Practice.PrePayAdjDebitID;
            }
            set { _defaultChargeAdjustmentId = value; }
        }

        public IInactivateProviderLogger Logger { get; }
        public IStepNameAware CurrentStepNameAware { get; private set; }

        public IInactivateProviderUnitOfWork UnitOfWork { get; set; }
        /// <summary>
        /// Every access goes through GetInactivationContext, so the first access loads the data and
        /// later accesses return the cached instance.
        /// </summary>
        protected IInactivateProviderContext Context { get { return GetInactivationContext(); } }
        internal string ReplacementProviderId { get; }

        public void Inactivate()
        {
            // Blocks until the async run ends. The run starts on a pool thread, so neither its
            // continuation nor the worker's Send calls need the blocked calling thread.
            Task.Run(() => this.InactivateAsync()).Wait();
        }

        /// <summary>
        /// Order matters here. CreateAuditLog reads Context, so the context is loaded before the
        /// commands are built. Both deadlines are reset before the timer starts, so the first tick
        /// compares against fresh times.
        /// </summary>
        public async Task InactivateAsync()
        {
            var inactivateProviderAuditLog = CreateAuditLog();
            SetupCommands(inactivateProviderAuditLog);

            _commandsTotal = (uint)_inactivationCommands.Count;
            _isInactivationPaused = false;
            _isInactivationStarted = true;

            // A new token source is created for each run. Passing its token to Task.Run also
            // prevents the body from starting if cancellation comes first.
            _cancellationTokenSource = new CancellationTokenSource();
            SynchronizationContext = GetSynchronizationContext();
            _currentCommandIdx = 0;
            ResetHardTimeout();
            ResetSoftTimeout();
            _timeoutTimer.Start();

            await Task.Run(() =>
                {
                    // A short non-transactional session used only for the staleness check and for
                    // loading totals; it ends before the transactional session the commands use.
                    using (UnitOfWork.StartSession(false))
                    {
                        if (CheckIfStale())
                        {
                            // Stops the run before any command executes; the exception surfaces to
                            // the caller from the await below.
                            throw new InvalidOperationException("At least one record has been changed in the DB");
                        }

                        LoadProvidersTotals();
                    }

                    // Passing true runs the commands in a transaction and makes any wrapped
                    // failure critical.
                    ExecuteInactivateCommands(UnitOfWork, _inactivationCommands, true, _cancellationTokenSource.Token);
                    Logger.LogStatus("Inactivation completed.");
                },
                _cancellationTokenSource.Token)
                .ConfigureAwait(true);

            // Reached only when the worker returns normally, because an exception from the await
            // leaves the method before these lines.
            _timeoutTimer.Stop();
            _isInactivationPaused = false;
            _isInactivationStarted = false;
        }

        /// <summary>
        /// Repeated calls are ignored while already paused. Stopping the timer freezes the timeout
        /// checks. The worker blocks only when it reaches the wait before its next command, so a
        /// command already running finishes first.
        /// </summary>
        public void PauseInactivation()
        {
            if (!_isInactivationPaused)
            {
                _softTimeoutPauseTime = DateTime.Now;
                _hardTimeoutPauseTime = DateTime.Now;
                _timeoutTimer?.Stop();
                _isInactivationPaused = true;
                _executionResetEvent.Reset();
            }
        }

        /// <summary>
        /// Shifts each deadline by the paused time. For example, a soft deadline 20 s away at
        /// pause, followed by a 30 s pause, is still 20 s away on resume.
        /// </summary>
        public void ResumeInactivation()
        {
            if (_isInactivationPaused)
            {
                _softTimeoutTime += DateTime.Now - _softTimeoutPauseTime;
                _hardTimeoutTime += DateTime.Now - _hardTimeoutPauseTime;
                _timeoutTimer?.Start();
                _isInactivationPaused = false;
                _executionResetEvent.Set();
            }
        }

        /// <summary>
        /// Sets the execution event first so a paused worker wakes, then cancels the token so the
        /// delay or check in the worker throws. OnCancellation then restores in-memory provider and
        /// practice data. A hard timeout also calls this method, from the timer thread.
        /// </summary>
        public void CancelInactivation()
        {
            if (_isInactivationStarted)
            {
                _timeoutTimer?.Stop();
                _executionResetEvent.Set();
                _cancellationTokenSource?.Cancel();
                OnCancellation();
            }
        }

        /// <summary>
        /// Loads the context once and caches it, so CheckIfStale can later compare these snapshots
        /// with the database. Any load failure is wrapped as a critical
        /// InactivateProviderException, and _context stays unassigned.
        /// </summary>
        public IInactivateProviderContext GetInactivationContext()
        {
            if (_context != null)
            {
                return _context;
            }

            try
            {
                using (UnitOfWork.StartSession(false))
                {
                    var allProviders = UnitOfWork.Staff.LoadProviders().ToList();
                    var allStaff = UnitOfWork.Staff.LoadNonProviders().ToList();
                    var practice = UnitOfWork.GetRepository<Practice>().LoadAll().FirstOrDefault();

                    // FirstOrDefault yields null when the id is not among the loaded providers.
                    Provider provider = allProviders.FirstOrDefault(p => p.Id == _providerId);
                    Provider replacementProvider = allProviders.FirstOrDefault(p => p.Id == ReplacementProviderId);
                    IAdjustmentType defaultOffsettingChargeAdjustment = LoadDefaultOffsettingChargeAdjustmentType();
                    IAdjustmentType defaultOffsettingCreditAdjustment = LoadDefaultOffsettingCreditAdjustmentType();

                    // Both flags are computed once here and kept in the cached context for the
                    // rest of the run.
                    var isProviderTheOnlyPasswordAdmin = CheckIfProviderIsTheOnlyPasswordAdmin();
                    var isTheOnlyPrimaryInPractice = IsProviderTheOnlyPrimaryInPractice(provider, allProviders);

                    var transactionsCurrentProviders = UnitOfWork.GetRepository<Transaction>().Load("ProviderIdFilter", _providerId).ToList();
                    var checkIfShouldUpdatePostDatedCheques = CheckIfShouldUpdatePostDatedCheques();

                    ContextParameters parameters = ContextParameters.New()
                        .WithReplacementProvider(replacementProvider)
                        .WithOffsettingChargeAdjustmentType(defaultOffsettingChargeAdjustment)
                        .WithOffsettingCreditAdjustmentType(defaultOffsettingCreditAdjustment)
                        .WithProviders(allProviders.AsReadOnly())
                        .WithStaff(allStaff.AsReadOnly())
                        .WithPractice(practice)
                        .WithIsProviderTheOnlyPasswordAdministrator(isProviderTheOnlyPasswordAdmin)
                        .WithTheOnlyPrimaryInPractice(isTheOnlyPrimaryInPractice)
                        .WithProviderTransactions(transactionsCurrentProviders.AsReadOnly())
                        .WithShouldUpdatePostDatedCheques(checkIfShouldUpdatePostDatedCheques);

                    _context = new InactivateProviderContext(this, provider, parameters);
                }
            }
            catch (Exception ex)
            {
                throw new InactivateProviderException(ex);
            }

            return _context;
        }

        /// <summary>
        /// Virtual so it can be overridden. It reads Context, which loads the context on first use,
        /// and writes the provider and replacement ids into the audit header.
        /// </summary>
        protected virtual IInactivateProviderAuditLog CreateAuditLog()
        {
            var auditLog = new InactivateProviderComplexAuditElement();
            auditLog.SetHeaderElement(Context.Provider.Id, Context.ReplacementProvider.Id);
            return auditLog;
        }

        /// <summary>
        /// Loads joined entities onto each non-null provider in the cached context; InactivateAsync
        /// calls it inside an open session.
        /// </summary>
        protected virtual void LoadProvidersTotals()
        {
            if (Context.Provider != null)
            {
                UnitOfWork.Staff.LoadJoinedEntities(Context.Provider);
            }

            if (Context.ReplacementProvider != null)
            {
                UnitOfWork.Staff.LoadJoinedEntities(Context.ReplacementProvider);
            }
        }

        /// <summary>
        /// Falls back from the inactivation option to the allocation option when the first is 0.
        /// Returns null when both are 0, or when the loaded type is missing or is not a charge
        /// type. For example, inactivation option 0 and allocation option 12 load type 12.
        /// </summary>
        private IAdjustmentType LoadDefaultOffsettingChargeAdjustmentType()
        {
            int defaultOffsettingChargeAdjustmentTypeId = _optionsProvider.GetOptionValue(OptionKey.DefaultInactivateOffsettingChargeAdjustmentTypeId, 0);
            if (defaultOffsettingChargeAdjustmentTypeId == 0)
            {
                defaultOffsettingChargeAdjustmentTypeId = _optionsProvider.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 0);
                if (defaultOffsettingChargeAdjustmentTypeId == 0)
                {
                    return null;
                }
            }

            var defaultOffsettingChargeAdjustmentType = UnitOfWork.AdjustmentTypes.LoadByID(defaultOffsettingChargeAdjustmentTypeId);

            // Comparing with != true treats a missing type and a non-charge type the same way.
            if (defaultOffsettingChargeAdjustmentType?.IsChargeType != true)
            {
                return null;
            }

            return defaultOffsettingChargeAdjustmentType;
        }

        /// <summary>
        /// Uses the same fallback as the charge lookup, but rejects only a charge type. A missing
        /// type comes back as null and any non-charge type is accepted as a credit.
        /// </summary>
        private IAdjustmentType LoadDefaultOffsettingCreditAdjustmentType()
        {
            int defaultOffsettingCreditAdjustmentTypeId = _optionsProvider.GetOptionValue(OptionKey.DefaultInactivateOffsettingCreditAdjustmentTypeId, 0);
            if (defaultOffsettingCreditAdjustmentTypeId == 0)
            {
                defaultOffsettingCreditAdjustmentTypeId = _optionsProvider.GetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0);
                if (defaultOffsettingCreditAdjustmentTypeId == 0)
                {
                    return null;
                }
            }

            var defaultOffsettingCreditAdjustmentType = UnitOfWork.AdjustmentTypes.LoadByID(defaultOffsettingCreditAdjustmentTypeId);

            if (defaultOffsettingCreditAdjustmentType?.IsChargeType == true)
            {
                return null;
            }

            return defaultOffsettingCreditAdjustmentType;
        }

        /// <summary>
        /// Clears the list first so repeated runs do not duplicate commands. The list order is the
        /// execution order, and every command shares the same unit of work, audit log and logger.
        /// The two audit commands come after InactivateProviderCommand.
        /// </summary>
        private void SetupCommands(IInactivateProviderAuditLog auditLog)
        {
            _inactivationCommands.Clear();
            _inactivationCommands.Add(new ReplacePatientProvidersCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceProviderForPostDatedChequesCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceProviderForTreatmentPlannedProceduresCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceAppointmentsProviderCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceContinuingCareProvidersCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceFutureDuePayPlansProviderCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new ReplaceDefaultInsuranceClaimProviderCommand(UnitOfWork, auditLog, Logger, _optionsProvider));
            _inactivationCommands.Add(new ReplaceDefaultWorkstationProviderCommand(UnitOfWork, auditLog, Logger, _optionsProvider));
            _inactivationCommands.Add(new ReplaceDefaultPrePaymentAllocationProviderCommand(UnitOfWork, auditLog, Logger, _optionsProvider));
            _inactivationCommands.Add(new UpdatePracticeContactsCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new RemoveProviderApptBookSetupCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new RemoveFutureGoalsCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new CreateOffsettingAdjustmentsCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new SaveOffsettingAdjustmentsSettingsCommand(UnitOfWork, auditLog, Logger, _optionsProvider));
            _inactivationCommands.Add(new InactivateProviderCommand(UnitOfWork, auditLog, Logger));
            _inactivationCommands.Add(new AddAuditLogCommand(UnitOfWork, auditLog, Logger, _auditService));
            _inactivationCommands.Add(new AddAuditReportToBatchCommand(UnitOfWork, auditLog, Logger));
        }

        /// <summary>
        /// Opens one session, with the given transaction flag, for all the commands. Cancellation
        /// propagates unchanged; any other error is wrapped with the current step name, using
        /// withTransaction as the critical flag. The finally block rolls back only when
        /// cancellation was requested, and always ends the session.
        /// </summary>
        private void ExecuteInactivateCommands(IInactivateProviderUnitOfWork unitOfWork, IEnumerable<Actions.ICommand> commands, bool withTransaction, CancellationToken cancellationToken)
        {
            // Cleared so that a failure before the first command is reported without a step name.
            CurrentStepNameAware = null;

            try
            {
                unitOfWork.StartSession(withTransaction);

                foreach (var command in commands)
                {
                    // Each command gets a fresh soft deadline, while the hard deadline keeps
                    // running from the start of the whole run.
                    ResetSoftTimeout();
                    // Send blocks the worker until the handlers have run through the
                    // synchronization context.
                    SynchronizationContext.Send(o => StepChanged.Invoke(this, EventArgs.Empty), null);

                    // Blocks here while paused and continues once Resume or Cancel sets the event.
                    _executionResetEvent.WaitOne();
                    // Waiting with the token throws OperationCanceledException if a cancel arrives
                    // during the step delay.
                    Task.Delay(_stepDelaySpan).Wait(cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();

                    // Counted before the command executes; with the 17 commands set up above,
                    // progress goes from 1 of 17 to 17 of 17.
                    _currentCommandIdx++;
                    // For a command that does not implement IStepNameAware this is null, so an
                    // error in that command carries no step name.
                    CurrentStepNameAware = command as IStepNameAware;
                 
                    // Waits for the command to finish even on cancel, so the finally block never
                    // rolls back or ends the session while a command is still running. A cancel
                    // that came meanwhile then ends the run, even after the last command.
                    Task.Run(() =>
                            {
                                // A command whose CanExecute returns false is skipped but still
                                // counts toward progress.
                                if (command.CanExecute(Context))
                                {
                                    command.Execute(Context);
                                }
                            })
                        .Wait();
                    cancellationToken.ThrowIfCancellationRequested();

                    SynchronizationContext.Send(o => ProgressChanged.Invoke(this, new ProgressChangedEventArgs(_currentCommandIdx, _commandsTotal)), null);
                }
            }
            catch (OperationCanceledException)
            {
                // Rethrown unwrapped so a cancellation is not reported as an
                // InactivateProviderException.
                throw;
            }
            catch (Exception ex)
            {
                throw new InactivateProviderException(CurrentStepNameAware, ex, withTransaction);
            }
            finally
            {
                // An explicit rollback happens only on cancellation; otherwise the session is just
                // ended.
                if (cancellationToken.IsCancellationRequested)
                {
                    unitOfWork.Rollback();
                }
                unitOfWork.EndSession();
            }
        }

        /// <summary>
        /// Clears the soft flag so the event can fire again for this step, and sets the deadline
        /// one soft span from now.
        /// </summary>
        private void ResetSoftTimeout()
        {
            _isSoftTimeout = false;
            _softTimeoutPauseTime = DateTime.Now;
            _softTimeoutTime = DateTime.Now + _softTimeoutSpan;
        }

        private void ResetHardTimeout()
        {
            _isHardTimeout = false;
            _hardTimeoutPauseTime = DateTime.Now;
            _hardTimeoutTime = DateTime.Now + _hardTimeoutSpan;
        }

        /// <summary>
        /// Restores in-memory state on the cached context objects; database changes are undone by
        /// the rollback in the worker's finally block.
        /// </summary>
        private void OnCancellation()
        {
            Context.Provider.IsInactive = false;
            Context.Practice.RestoreInitialContactsData();
        }

        /// <summary>
        /// Runs on the timer thread. It cancels the run first and then raises HardTimeout through
        /// the synchronization context, skipping the event if no context is set.
        /// </summary>
        private void OnHardTimeout()
        {
            _isHardTimeout = true;
            CancelInactivation();

            SynchronizationContext?.Send(o => HardTimeout.Invoke(this, EventArgs.Empty), null);
        }

        /// <summary>
        /// Only notifies subscribers; a soft timeout neither pauses nor cancels the run.
        /// </summary>
        private void OnSoftTimeout()
        {
            _isSoftTimeout = true;
            SynchronizationContext?.Send(o => SoftTimeout.Invoke(this, EventArgs.Empty), null);
        }

        /// <summary>
        /// Runs on a thread-pool thread once per second. For example, with a 60000 ms soft span,
        /// the soft event fires on the first tick at least 60 s after the current step reset its
        /// deadline. The flags keep each event to one firing per deadline.
        /// </summary>
        private void OnTimeoutTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!_isSoftTimeout)
            {
                if ((_softTimeoutTime - DateTime.Now).TotalMilliseconds <= 0)
                {
                    OnSoftTimeout();
                }
            }

            if (!_isHardTimeout)
            {
                if ((_hardTimeoutTime - DateTime.Now).TotalMilliseconds <= 0)
                {
                    OnHardTimeout();
                }
            }
        }


        /// <summary>
        /// Returns the negation of CanDeleteUser for this provider checked as a staff user.
        /// </summary>
        private bool CheckIfProviderIsTheOnlyPasswordAdmin()
        {
            if (!_permissions.CanDeleteUser(_providerId, UserType.Staff))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the provider is primary and exactly one active primary exists; for
        /// example, two active primaries give false.
        /// </summary>
        private bool IsProviderTheOnlyPrimaryInPractice(Provider provider, IReadOnlyCollection<Provider> providers)
        {
            if (provider.IsPrimary)
            {
                return providers.Count(p => p.IsPrimary && !p.IsInactive) == 1;
            }

            return false;
        }

        /// <summary>
        /// Post-dated cheques are updated only when the business rule region is Canada.
        /// </summary>
        private bool CheckIfShouldUpdatePostDatedCheques()
        {
            return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;
        }

        /// <summary>
        /// Checks the provider, replacement provider, replacement HIPAA officer, administrative
        /// contact and practice, in that order. Null entries are skipped, and the first stale
        /// record returns true. Returns false when none is stale. It must run inside an open
        /// session.
        /// </summary>
        private bool CheckIfStale()
        {
            bool staleData = true;

            if (null != Context.Provider)
            {
                if (UnitOfWork.Staff.CheckIsDataStale(Context.Provider))
                {
                    return staleData;
                }
            }

            if (null != Context.ReplacementProvider)
            {
                if (UnitOfWork.Staff.CheckIsDataStale(Context.ReplacementProvider))
                {
                    return staleData;
                }
            }

            if (null != Context.ReplacementHipaaOfficer)
            {
                if (UnitOfWork.Staff.CheckIsDataStale(Context.ReplacementHipaaOfficer))
                {
                    return staleData;
                }
            }

            if (null != Context.ReplacementAdministrativeContact)
            {
                if (UnitOfWork.Staff.CheckIsDataStale(Context.ReplacementAdministrativeContact))
                {
                    return staleData;
                }
            }

            if (Context.Practice != null)
            {
                if (UnitOfWork.GetRepository<Practice>().CheckIsDataStale(Context.Practice))
                {
                    return staleData;
                }
            }

            return !staleData;
        }

        /// <summary>
        /// Prefers an explicitly set context, then the current thread's context, then a new default
        /// one whose Send runs handlers inline on the calling thread.
        /// </summary>
        private SynchronizationContext GetSynchronizationContext()
        {
            return SynchronizationContext ?? SynchronizationContext.Current ?? new SynchronizationContext();
        }
    }
}
