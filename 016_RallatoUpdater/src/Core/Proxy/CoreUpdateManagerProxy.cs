/*
 * Acts as a single shared facade between the updater's UI and its core logic. CoreUpdater_Main
 * reads the command-line switches, builds an IoC container and an InstallationInfo/BusinessLogic
 * pair, stores them in InfoObj and BusinessLogicObj, and hands off to one business-logic routine
 * chosen by switch or mode. The UI-facing methods then read that shared state. They turn package
 * codes into an index-based action list and show a status dialog, suspend updates, or build
 * UpdateItem views with severity, availability and description text. Forms, message services and
 * launch services register here so that their events are raised again through the proxy's own
 * events. InfoObj must be set before the members that read it are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.UpdaterServiceClient;
using Microsoft.Win32;

namespace Rallato.Updater.Core.Proxy
{
    /// <summary>
    /// The constructor is private, so Inst is the only way to get an instance.
    /// </summary>
    public class CoreUpdateManagerProxy
    {
        /// <summary>
        /// Backing field for Inst, created on the first read of Inst.
        /// </summary>
        private static CoreUpdateManagerProxy _inst;
        public delegate void UpdateManagerFormsEventHandler( object sender, UpdateManagerFormsEventArgs e );

        public delegate void UpdateManagerLaunchApplicationEventHandler( object sender , UpdateManagerLaunchApplicationEventArgs e );

        public delegate void UpdateManagerMessagesEventHandler( object sender, UpdateManagerMessageEventArgs e );

        /// <summary>
        /// These two static values are filled only by ProcessTrackerParameter from a
        /// /sendFileToTracker: argument. They stay empty when that argument is absent or its text
        /// cannot be split.
        /// </summary>
        public static string FileToSend { get; private set; } = string.Empty;
        public static string TrackerEventType { get; private set; } = string.Empty;

        private CoreUpdateManagerProxy() { }

        /// <summary>
        /// Replaced by CoreUpdater_Main, CheckAutoInstallUpdates and CheckMustInstallUpdates.
        /// CheckRights, CheckPermission and StartInstallProcess resolve services from whichever
        /// container was set last, and throw NullReferenceException while it is still null.
        /// </summary>
        private IIocContainer _container;
        public event UpdateManagerFormsEventHandler FormShowDialogFired;

        public event UpdateProgressFormEventHandler UpdateProgressEventFired;

        public event UpdateManagerMessagesEventHandler MessageShowFired;

        public event UpdateManagerLaunchApplicationEventHandler LaunchApplicationFired;

        public bool ShowOldForm { get; set; } = true;

        public BusinessLogic BusinessLogicObj { get; private set; }

        public bool HasInternetConnection => InfoObj.HasInternetConnection;

        /// <summary>
        /// Kept equal to InfoObj.ActionListState, because both start methods assign the two in one
        /// statement.
        /// </summary>
        public ActionListStates InfoActionListState { get; set; }

        public InstallationInfo InfoObj { get; private set; }

        public string InfoSettingsFile => InfoObj.SettingsFile;

        public static CoreUpdateManagerProxy Inst => _inst ?? (_inst = new CoreUpdateManagerProxy());

        public bool IsServer => InfoObj.IsRallatoServer;

        public bool OfficeHasCsp => InfoObj.OfficeHasCSP;

        public string Phone => InfoObj.Phone;

        public bool ValidSerialNumber => InfoObj.ValidSerialNumber;

        /// <summary>
        /// Builds a fresh InstallationInfo instead of reading InfoObj, so this and GetCommonPath do
        /// not depend on CoreUpdater_Main having run.
        /// </summary>
        public string GetDatabasePath()
        {
            return new InstallationInfo().GetDatabasePath();
        }

        public string GetCommonPath()
        {
            return new InstallationInfo().GetCommonPath();
        }


        public string GetServerMachineName()
        {
            // Passes hklmOnly as true, so only the machine hive is read. Returns an empty string
            // when the key or value is missing.
            return GetProductRegistryValue("General" , "ServerMachineName" , string.Empty , true);
        }

        public bool StartInstallProcess( List<string> packageCodes )
        {
            IMessageService ms = InfoObj.IocContainer.ResolveMessageService();

            // Rebuilds InfoObj.ActionList from the codes. Codes with no matching local update are
            // dropped, so a count of zero means none of them matched.
            TransferUpdatesViewToActionList( InfoObj , packageCodes );
            if( InfoObj.ActionList.Count == 0 )
            {
                ms.ShowError( "No Updates have been selected." );
                return false;
            }

            var rightsToLaunch = false;
            // If the rights check throws, the error is shown and rightsToLaunch stays false, so
            // the method returns false with no second message.
            try
            {
                rightsToLaunch = _container.ResolvePasswordSecurityHelper().CheckUpdaterRights();
            }
            catch
            {
                ms.ShowError(
                    "Unable to check permissions, please try to install the update on the server first." );
            }

            if( rightsToLaunch )
            {
                //next 2 statements are just to make our InfoActionListState equal the .net implementation of
                //ActionListState
                InfoObj.ActionListState = InfoActionListState = ActionListStates.INSTALL;
                InfoObj.DialogExit = DialogExitType.SUCCESS;
                InfoObj.Feature = UpdaterFeature.ProcessActionList;

                // ShowDialog blocks until the status dialog closes, so true is returned only after
                // processing has run in it.
                UpdateStatusDisplay display = new UpdateStatusDisplay(InfoObj, Inst.BusinessLogicObj );
                display.ShowDialog();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false and shows the same message both when Suspend returns 0 and when any step
        /// throws. Any other return value from Suspend counts as success.
        /// </summary>
        public bool SuspendUpdate( string packageCode , PostponePeriod period )
        {
            IMessageService ms = InfoObj.IocContainer.ResolveMessageService();
            try
            {
                var suspendedProvider = new SuspendedUpdatesProvider( InfoObj.SettingsFile , InfoObj.IocContainer );
                // The provider is loaded with the current local update list before it is queried
                // or changed. GetUpdatesList and GetItem follow the same order.
                suspendedProvider.Initialize( InfoObj.LocalUpdateList );


                var res = suspendedProvider.Suspend( packageCode , period );
                if( res == 0 )

                {
                    ms.ShowError( "The Update Manager was unable to process the request.\n\n" +
                                  "This may be caused by an interrupted network connection or incorrect rights to the '" +
                                  InfoObj.GetCommonPath() + "' directory or one of its sub-directories." );
                    return false;
                }
            }
            catch
            {
                ms.ShowError( "The Update Manager was unable to process the request.\n\n" +
                              "This may be caused by an interrupted network connection or incorrect rights to the '" +
                              InfoObj.GetCommonPath() + "' directory or one of its sub-directories." );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same path as StartInstallProcess, with two differences: critical updates are
        /// not flagged, and there is no rights check before the dialog is shown.
        /// </summary>
        public bool StartDownloadProcess( List<string> packageCodes )
        {
            IMessageService ms = InfoObj.IocContainer.ResolveMessageService();
            TransferUpdatesViewToActionList( InfoObj , packageCodes , false );
            if( InfoObj.ActionList.Count == 0 )
            {
                ms.ShowError( "No Updates have been selected." );
                return false;
            }

            //next 2 statements are just to make our InfoActionListState equal the .net implementation of
            //ActionListState
            InfoObj.ActionListState = InfoActionListState = ActionListStates.DOWNLOAD;
            InfoObj.DialogExit = DialogExitType.SUCCESS;
            InfoObj.Feature = UpdaterFeature.ProcessActionList;

            UpdateStatusDisplay display = new UpdateStatusDisplay(InfoObj, Inst.BusinessLogicObj );
            display.ShowDialog();

            return true;
        }

        public void ProcessUpdates()
        {
            try
            {
                // DoMustInstallOnly mode takes precedence over Feature. Any other Feature does
                // nothing, and every exception is swallowed, so the caller gets no sign of
                // failure.
                if( InfoObj.Mode == InstallationInfoMode.DoMustInstallOnly ) BusinessLogicObj.LaunchUpdatesThatNeedToBeInstalledNow();
                else if( InfoObj.Feature == UpdaterFeature.ProcessActionList )
                {
                    BusinessLogicObj.ProcessActionList();
                }
                else if( InfoObj.Feature == UpdaterFeature.BuildVerifyFilesList )
                {
                    try
                    {
                        BusinessLogicObj.BuildAndProcessVerifyFilesList();
                    }
                    catch( FileNotFoundException )
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// DialogExit is reset to NONE before querying. Features other than the two below do
        /// nothing.
        /// </summary>
        public void CheckUpdates()
        {
            InfoObj.DialogExit = DialogExitType.NONE;

            try
            {
                if( InfoObj.Feature == UpdaterFeature.CheckUpdateList )
                {
                    BusinessLogicObj.QueryUpdatesAvailable();
                }
                else if( InfoObj.Feature == UpdaterFeature.ValidateEligibility )
                {
                    BusinessLogicObj.QueryUserEligibility();
                }
            }
            catch
            {
                // Instead of propagating, a failed query sets ThreadAbortProcess on the business
                // logic object.
                BusinessLogicObj.ThreadAbortProcess = true;
            }
        }

        /// <summary>
        /// For each code, in the order given, the inner loop stops at the first local update whose
        /// PKGCODE matches, and IndexOf supplies that update's position. Example: with local list
        /// [A, B, C] and codes [C, A, X], ActionList becomes [2, 0] and X is ignored. A code given
        /// twice adds its index twice. Returns true only when checkForCritical is set and a matched
        /// update is critical.
        /// </summary>
        private bool TransferUpdatesViewToActionList(
            InstallationInfo info ,
            List<string> packageCodes ,
            bool checkForCritical = true )
        {
            var hasCriticalUpdates = false;
            info.ActionList = new List<int>();
            foreach( var pkgCode in packageCodes )
            foreach( var item in info.LocalUpdateList )
            {
                if( item.PKGCODE == pkgCode )
                {
                    var actionListIndex = info.LocalUpdateList.IndexOf( item );
                    info.ActionList.Add( actionListIndex );
                    if( checkForCritical && item.IsCriticalUpdate )
                    {
                        hasCriticalUpdates = true;
                    }

                    break;
                }
            }

            return hasCriticalUpdates;
        }

        public List<UpdateItem> GetUpdatesList()
        {
            try
            {
                // Produces one UpdateItem per LocalUpdateList entry, in the same order.
                var lui = new List<UpdateItem>();
                var suspendedProvider = new SuspendedUpdatesProvider( InfoObj.SettingsFile , InfoObj.IocContainer );
                suspendedProvider.Initialize( InfoObj.LocalUpdateList );
                foreach( var item in InfoObj.LocalUpdateList )
                {
                    var preparedItem = PrepareUpdateItem( item , suspendedProvider );
                    lui.Add( preparedItem );
                }

                return lui;
            }
            catch( Exception e )
            {
                throw e;
            }
        }

        /// <summary>
        ///     The entry point for the Updater process. It is in charge of ensuring the
        ///     Information object is setup properly, and it interprets the parameters
        ///     sent to the Updater, to decide how the Updater should run.
        /// </summary>
        /// <param name="args">Command line arguments that set the mode of the Installation info object.</param>
        /// <returns>0 upon ending successfully, another value if some other task needs to be completed or a failure occurred.</returns>
        public int CoreUpdater_Main( string[] args )
        {
            int retVal = 0;
            InstallationInfo info = null;
            ILogger logger = null;
            try
            {
                // Contains matches a switch anywhere inside an argument, not only the whole
                // argument. Silent mode decides how the message service and settings provider
                // below are registered.
                var silent = args.Any( x => x.Contains( "/silent" )
                                            || x.Contains( "/service_mustinstall" )
                                            || x.Contains( "/service_autoinstall" )
                                            || x.Contains( "/update_ver" )
                                            || x.Contains( "/sendFileToTracker:" ) );
                // The container must exist before ProcessCommandLineOptions, which registers the
                // app-mode settings provider on it. It must also exist before InstallationInfo is
                // built from it.
                _container = new IocContainer();
                _container.RegisterMessageService( silent );
                _container.RegisterSettingsProvider( silent );

                //Check to see what params were sent over the command line
                ProcessCommandLineOptions( args , _container );

                info = new InstallationInfo( _container );
                InfoObj = info;

                // Return codes: -3 on a critical failure, 0 when initialization ended in FAIL,
                // otherwise the result of ProcessBusinessLogicFeatures.
                if( info.CriticalFailure )
                {
                    return -3;
                }

                if( info.InitializeExit == DialogExitType.FAIL )
                {
                    return 0;
                }

                // The logger is resolved only here. An exception thrown earlier reaches
                // LogLastError with a null logger, and nothing is written.
                logger = _container.ResolveDefaultLogger();

                var processor = new BusinessLogic( info );
                BusinessLogicObj = processor;
                retVal = ProcessBusinessLogicFeatures( args , info , processor );
            }
            catch( Exception e )
            {
                // retVal is not reassigned on this path, so an exception from the dispatch still
                // yields 0.
                LogLastError( logger , e );
                // info is null when the failure happened before InstallationInfo was assigned. In
                // that case no message is shown and no failed flag is set.
                if( info != null )
                {
                    info.IocContainer.ResolveMessageService()
                        .ShowError( $"Error occurred: {e.Message}\n{e.StackTrace}" );

                    info.SetInstallFailedFlag(
                        "N/A" ,
                        "N/A" ,
                        "ProcessUpdatesThatNeedToBeInstalledNow caught the following error: " + e.Message + "\nStack Trace: " +
                        e.StackTrace );
                }
            }

            return retVal;
        }

        /// <summary>
        /// The first matching branch wins. The undetermined state comes first, then /verify_files,
        /// /update_ver and /sendFileToTracker:, and only then the mode. The tracker and UiMode
        /// branches, and modes with no branch here, such as DoDownloadsOnly, return 0.
        /// </summary>
        private static int ProcessBusinessLogicFeatures( string[] args , InstallationInfo info , BusinessLogic bl )
        {
            var retVal = 0;
            var hasVerifyFilesArg = args.Any( x => x.Contains( "/verify_files" ) );
            // hasSilentArg is true only for /update_ver.
            var hasSilentArg = args.Any( x => x.Contains( "/update_ver" ) );
            var hasTrackerParam = args.Any( x => x.Contains( "/sendFileToTracker:" ) );
            if( bl.PelneroInUndeterminedState )
            {
                retVal = -3;
            }
            else if( hasVerifyFilesArg ) retVal = bl.VFwithDialog();
            else if( hasSilentArg ) retVal = bl.QUEwithDialog();
            else if( hasTrackerParam ) bl.SendFileToTracker( TrackerEventType , FileToSend );
            else if( info.Mode == InstallationInfoMode.SettingsDialog )
            {
                bl.ProcessDownloads();
                retVal = bl.SettingsDialog();
            }
            else if( info.Mode == InstallationInfoMode.UiMode ||
                     info.Mode == InstallationInfoMode.UiModeFromCd ) bl.ProcessDownloads();
            else if( info.Mode == InstallationInfoMode.CheckForMustInstallOnly )
                retVal = bl.CheckForUpdatesThatNeedToBeInstalledNow();
            else if( info.Mode == InstallationInfoMode.DoMustInstallOnly )
                retVal = bl.LaunchUpdatesThatNeedToBeInstalledNow();
            else if( info.Mode == InstallationInfoMode.MustInstallFromService )
                retVal = bl.ProcessCheckForMustInstallUpdatesByService();
            else if( info.Mode == InstallationInfoMode.AutoInstallFromService )
            {
                // The flag is set by /critical_only and passed on to ProcessInstallAutoUpdates.
                var hasMinorOnlyArg = args.Any( x => x.Contains( "/critical_only" ) );
                bl.ProcessInstallAutoUpdates( hasMinorOnlyArg );
            }

            return retVal;
        }

        /// <summary>
        /// Each argument is tested in turn, and the last one that matches a switch sets the mode.
        /// Example: ["/downloads", "/settings"] gives SettingsDialog. With no match the mode stays
        /// UiMode. /automatic and /restarting are flags that can appear anywhere.
        /// </summary>
        private static void ProcessCommandLineOptions( string[] args , IIocContainer container )
        {
            var isAutomatic = args.Any( x => x.Contains( "/automatic" ) );
            var isRestarting = args.Any( x => x.Contains( "/restarting" ) );
            var appMode = InstallationInfoMode.UiMode;
            var packageLocation = string.Empty;
            foreach( var param in args )
            {
                if( param.Contains( "/settings" ) ) appMode = InstallationInfoMode.SettingsDialog;
                else if( param.Contains( "/mustinstall" ) ) appMode = InstallationInfoMode.DoMustInstallOnly;
                else if( param.Contains( "/service_mustinstall" ) ) appMode = InstallationInfoMode.MustInstallFromService;
                else if( param.Contains( "/checkforinstall" ) ) appMode = InstallationInfoMode.CheckForMustInstallOnly;
                else if( param.Contains( "/downloads" ) ) appMode = InstallationInfoMode.DoDownloadsOnly;
                else if( param.Contains( "/all" ) ) appMode = InstallationInfoMode.DoDownloadsAndInstalls;
                else if( param.Contains( "/service_autoinstall" ) )
                    appMode = InstallationInfoMode.AutoInstallFromService;
                else if( param.Contains( "/from_CD" ) )
                    appMode = ProcessFromCDParameter( ref packageLocation , param );
                else if( param.Contains( "/sendFileToTracker:" ) ) ProcessTrackerParameter( param );
            }

            container.RegisterAppModeSettingsProvider( appMode , isAutomatic , isRestarting , packageLocation );
        }

        /// <summary>
        /// Always returns UiModeFromCd. packageLocation is set only when the argument contains
        /// "/from_CD:", and it takes the text after the first colon. Example: "/from_CD:D:\Pkg"
        /// gives "D:\Pkg". A bare "/from_CD" leaves it empty.
        /// </summary>
        private static InstallationInfoMode ProcessFromCDParameter( ref string packageLocation , string cmdLineParam )
        {
            var appMode = InstallationInfoMode.UiModeFromCd;
            try
            {
                if( cmdLineParam.Contains( "/from_CD:" ) )
                    packageLocation = cmdLineParam.Substring( cmdLineParam.IndexOf( ":" , StringComparison.InvariantCulture ) + 1 );
            }
            catch
            {
                // ignored
            }

            return appMode;
        }

        /// <summary>
        /// The event type is the text between the first ':' and the next ';', and the file is
        /// everything after that ';'. Example: "/sendFileToTracker:Crash;C:\a.log" gives "Crash"
        /// and "C:\a.log". Without a ';', IndexOf returns -1, Substring throws, and both values
        /// keep their previous contents.
        /// </summary>
        private static void ProcessTrackerParameter(string cmdLineParam)
        {
            try
            {
                int eventTypeBeginIndex = cmdLineParam.IndexOf(":", StringComparison.InvariantCulture);
                int fileSendIndex = cmdLineParam.IndexOf(";", eventTypeBeginIndex, StringComparison.InvariantCulture);
                TrackerEventType = cmdLineParam.Substring(eventTypeBeginIndex + 1, fileSendIndex - eventTypeBeginIndex - 1);
                FileToSend = cmdLineParam.Substring(fileSendIndex + 1);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Runs only when the logger has a non-blank file name that exists on disk. It sends the
        /// settings' workstation name together with a read stream of that file. Upload failures are
        /// appended to the same log.
        /// </summary>
        public static void UploadLogFileToServer( ILogger logger , IIocContainer container )
        {
            if( logger != null && string.IsNullOrWhiteSpace( logger.LogFileName ) == false && File.Exists( logger.LogFileName ) )
                try
                {
                    var client = container.ResolveUpdaterServiceClient();
                    var settings = container.ResolveSettingsProvider();
                    var fsHelper = container.ResolveFileSystemHelper();
                    client.UploadLogFile( new UploadLogFileMessage( settings.WSName , fsHelper.FileOpenRead( logger.LogFileName ) ) );
                }
                catch( Exception e )
                {
                    LogLastError( logger , e );
                }
        }

        /// <summary>
        /// A null logger writes nothing, and any failure while appending is swallowed, so this
        /// never throws.
        /// </summary>
        private static void LogLastError( ILogger logger , Exception exception )
        {
            if( logger != null )
                try
                {
                    File.AppendAllText( logger.LogFileName ,
                        $"Error occurred: {exception.Message}\n{exception.StackTrace}" );
                }
                catch( Exception )
                {
                    //ignored
                }
        }

        /// <summary>
        /// Builds its own silent container, info and business logic. Only _container is replaced;
        /// the info and processor are local, are closed afterwards, and are never stored in InfoObj
        /// or BusinessLogicObj.
        /// </summary>
        public int CheckAutoInstallUpdates( bool isCriticalOnly )
        {
            int retVal;
            try
            {
                // "/silent" matches no mode switch, so the registered mode is UiMode, with
                // automatic and restarting off.
                string[] args = {"/silent"};
                _container = new IocContainer();
                _container.RegisterMessageService( true );
                _container.RegisterSettingsProvider( true );
                ProcessCommandLineOptions( args , _container );

                var info = new InstallationInfo( _container );

                var processor = new BusinessLogic( info );

                retVal = processor.CheckAutoUpdatesAvailable( isCriticalOnly );
                info.Close();
                processor.Close();
            }
            catch( Exception )
            {
                // Failure and "nothing found" both return 0.
                retVal = 0;
            }

            return retVal;
        }

        public int CheckMustInstallUpdates()
        {
            int retVal;
            try
            {
                string[] args = {"/silent"};
                _container = new IocContainer();
                _container.RegisterMessageService( true );
                _container.RegisterSettingsProvider( true );
                ProcessCommandLineOptions( args , _container );

                var info = new InstallationInfo( _container );

                var processor = new BusinessLogic( info );

                // Counts the must-install package IDs only when the stage folder is ready;
                // otherwise the count is 0. Any exception also gives 0.
                retVal = processor.StageFolderReady() ? processor.GetMustInstallUpdatePackageIds().Count : 0;
                info.Close();
                processor.Close();
            }
            catch( Exception )
            {
                retVal = 0;
            }

            return retVal;
        }

        public string GetInstallStatus()
        {
            // Reads only the machine hive and returns an empty string when the value is missing.
            return GetProductRegistryValue( "Install" , "InstallStatus" , "" , true );
        }

        /// <summary>
        /// Uses a plain +=, so adding the same form twice raises each of its events twice. Progress
        /// events are hooked only for forms that implement IUpdateProgressForm.
        /// </summary>
        public void AddForm( IHasProxyForm form )
        {
            form.FormShowDialogFired += ProxyFormShowDialogFired;
            if( form is IUpdateProgressForm fm )
            {
                fm.UpdateProgressEventFired += ProxyUpdateProgressEventFired;
            }
        }

        public void ProxyFormShowDialogFired( object sender , UpdateManagerFormsEventArgs e )
        {
            // Raised again with a null sender, so subscribers cannot tell which form fired.
            FormShowDialogFired?.Invoke( null , e );
        }

        public void ProxyUpdateProgressEventFired( object sender , UpdateProgressFormEventArgs e )
        {
            UpdateProgressEventFired?.Invoke( null , e );
        }

        private UpdateItem PrepareUpdateItem( LocalUpdateItem lui , SuspendedUpdatesProvider suspendedProvider )
        {
            // CheckSuspendExpired runs for the package before IsSuspended is read below.
            suspendedProvider.CheckSuspendExpired( lui.PKGCODE );

            var item = new UpdateItem
            {
                Status = lui.Downloaded ? EItemStatus.Downloaded : EItemStatus.AvailableForDownload ,
                ServerReq = lui.ServerReq ,
                IsInstalled = lui.Installed ,
                Icon = lui.GetImageKey() ,
                Severity = GetSeverity( lui ) ,
                DisplayName = lui.DisplayName ,
                PatchSize = lui.PatchSize ,
                PkCode = lui.PKGCODE ,
                NoteUrl = lui.NOTEURL ,
                IsSuspended = suspendedProvider.IsSuspended( lui.PKGCODE ) ,
                IsAvailable = GetCanItemBeChecked( lui )
            };

            // True only on a workstation that is not itself the server, for an update that needs
            // the server and is not installed.
            item.IsPackageNeedServer = Inst.InfoObj.IsRallatoWorkstation && Inst.InfoObj.IsRallatoServer == false && item.ServerReq &&
                                       item.IsInstalled == false;
            // Computed from the first Status value, before the branch below may replace it.
            item.IsDownloadable = item.Severity != ESeverity.Critical && item.Status != EItemStatus.Downloaded;

            //check service plan required first
            if( item.IsAvailable == false )
            {
                //user is up to date even without service plan
                if( lui.Installed )
                {
                    item.Status = EItemStatus.AlreadyInstalled;
                    item.DescriptionText = GetDescriptionText( item );
                }
                else
                {
                    item.Status = EItemStatus.ServicesPlanRequired;
                    item.DescriptionText = "Not available without an active Service Plan.";
                }
            }
            else
            {
                item.DescriptionText = GetDescriptionText( item );
            }

            return item;
        }

        /// <summary>
        /// Joins an optional "[Server First] " prefix, the severity description and the status
        /// description, separated by a space. If GetAttribute returns null, ?. yields null, which
        /// concatenation treats as empty, leaving only the space.
        /// </summary>
        public string GetDescriptionText( UpdateItem updateItem )
        {
            return ( updateItem.ServerReq ? "[Server First] " : string.Empty ) +
                   updateItem.Severity.GetAttribute<DescriptionAttribute>()?.Description + " " +
                   updateItem.Status.GetAttribute<DescriptionAttribute>()?.Description;
        }

        private bool GetCanItemBeChecked( LocalUpdateItem lui )
        {
            //Available if
            //1. the update is downloaded
            //OR
            //2. the update is not CSP package AND user can auto download updates
            //OR
            //3. the office has CSP

            return ( lui.Downloaded || lui.NonCspAvailable || InfoObj.OfficeHasCSP ) && lui.Installed == false;
        }

        /// <summary>
        /// The first true flag wins, in the order critical, required, optional. Example: an update
        /// flagged both critical and optional is Critical. With no flag set, the result is
        /// Required.
        /// </summary>
        private ESeverity GetSeverity( LocalUpdateItem lui )
        {
            if( lui.IsCriticalUpdate ) return ESeverity.Critical;
            if( lui.IsRequiredUpdate ) return ESeverity.Required;
            if( lui.IsOptionalUpdate ) return ESeverity.Optional;

            return ESeverity.Required;
        }

        public void AddMessageService( BaseProxyMessage messageService )
        {
            // A null service is ignored.
            if( messageService == null ) return;
            //multiple add will turn of multiple calls of handler
            //If we add twise first one will be ignored
            messageService.MessageShowFired -= MessageServices_MessageShowFired;
            messageService.MessageShowFired += MessageServices_MessageShowFired;
        }

        public void AddLaunchApplicationService( BaseProxyLaunchApplication launchService )
        {
            if( launchService == null ) return;
            // Remove-then-add keeps at most one subscription per launch service, as for message
            // services.
            launchService.LaunchApplicationFired -= LaunchService_LaunchApplicationFired;
            launchService.LaunchApplicationFired += LaunchService_LaunchApplicationFired;
        }

        private void LaunchService_LaunchApplicationFired( object sender , UpdateManagerLaunchApplicationEventArgs e )
        {
            // Raised again with the proxy as sender, while form and message events pass null.
            LaunchApplicationFired?.Invoke( this , e );
        }

        private void MessageServices_MessageShowFired( object sender , UpdateManagerMessageEventArgs e )
        {
            MessageShowFired?.Invoke( null , e );
        }

        public UpdateItem GetItem( string itemObjPkCode )
        {
            var suspendedProvider = new SuspendedUpdatesProvider( InfoObj.SettingsFile , InfoObj.IocContainer );
            suspendedProvider.Initialize( InfoObj.LocalUpdateList );

            // An unknown code gives null, and PrepareUpdateItem then throws NullReferenceException
            // when it reads PKGCODE.
            var updateItem = InfoObj.LocalUpdateList.FirstOrDefault( x => x.PKGCODE == itemObjPkCode );
            return PrepareUpdateItem( updateItem , suspendedProvider );
        }

        private PelneroSettings GetSettings()
        {
            return new PelneroSettings();
        }


        /// <summary>
        /// When hklmOnly is false, the current-user hive is tried first and the machine hive is
        /// read only if that gave nothing. A value that is found is returned through ToString;
        /// otherwise defaultValue comes back unchanged. Example: a value present only under the
        /// machine hive, with hklmOnly false, is still returned.
        /// </summary>
        public string GetProductRegistryValue( string section , string value , string defaultValue , bool hklmOnly )
        {
            object retValue = null;

            // The section name is appended directly to RegistrySubKey.
            var fullRegistryPath = GetSettings().RegistrySubKey + section;
            if( hklmOnly == false )
            {
                retValue = GetRegistryObject( Registry.CurrentUser , fullRegistryPath , value );

                if( retValue != null ) defaultValue = retValue.ToString();
            }

            if( retValue == null )
            {
                retValue = GetRegistryObject( Registry.LocalMachine , fullRegistryPath , value );

                if( retValue != null ) defaultValue = retValue.ToString();
            }

            return defaultValue;
        }

        public bool CheckRights()
        {
            return _container.ResolvePasswordSecurityHelper().CheckUpdaterRights();
        }

        public bool CheckPermission( short permission )
        {
            return _container.ResolvePasswordSecurityHelper().CheckUpdatePermission( permission );
        }

        public bool NeedToShowAutoUpdateSettingsWereModified()
        {
            // Falls back to a new container when none has been set yet.
            var dbHelper = ( _container ?? new IocContainer() ).ResolveDbAccessHelper();
            // The && short-circuits, so the two update-setting queries run only when the machine
            // is flagged to show the notice. The result is true only if both major and minor
            // updates are enabled.
            return dbHelper.NeedToShowAutoUpdateSettingsEnabled( Environment.MachineName ) &&
                   AutoUpdatesAreStillTurnedOn( dbHelper );
        }

        private bool AutoUpdatesAreStillTurnedOn( IDbAccessHelper dbHelper )
        {
            return dbHelper.IsMajorUpdatesEnabled() && dbHelper.IsMinorUpdatesEnabled();
        }

        public void UpdateAutoUpdateSettingsShown()
        {
            var dbHelper = ( _container ?? new IocContainer() ).ResolveDbAccessHelper();
            // Records against this machine's name that the notice has been shown.
            dbHelper.SetAutoUpdateSettingsShown( Environment.MachineName );
        }

        private object GetRegistryObject( RegistryKey registryHive , string subKey , string valueName )
        {
            object retValue = null;

            // Returns null when the subkey or the value is missing. The opened key is closed once
            // the value has been read.
            var localKey = registryHive.OpenSubKey( subKey );
            if( localKey != null )
            {
                retValue = localKey.GetValue( valueName );
                localKey.Close();
            }

            return retValue;
        }

        public void Close()
        {
            // Closes info and then business logic, and uploads the log only when running as system
            // on a workstation. Every exception is swallowed, so a failure in one step silently
            // skips the steps after it.
            try
            {
                InfoObj?.Close();
                BusinessLogicObj?.Close();
                if( InfoObj?.IocContainer?.ResolveSystemHelper().IsRunningAsSystem() == true )
                    if( InfoObj?.IocContainer?.ResolveSettingsProvider().IsRallatoWorkstation == true )
                        UploadLogFileToServer( InfoObj.IocContainer.ResolveDefaultLogger() , InfoObj.IocContainer );
            }
            catch
            {
                //ignore
            }
        }
    }
}
