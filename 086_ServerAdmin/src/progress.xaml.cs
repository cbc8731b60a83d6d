/*
 * Window that runs a database export or restore on a remote snapshot service and shows its
 * progress. On its first activation it starts a BackgroundWorker, and PerformDbOperation then
 * opens a duplex proxy, subscribes and runs PerformExport or PerformRestore on the worker thread.
 * Meanwhile the service calls back through the ISnapshotCallback methods to report percent done,
 * the current file and errors. These callbacks may arrive off the UI thread, so each UI update
 * marshals itself through the dispatcher. The window refuses to close until the operation finishes
 * and the close button is enabled.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Rallato.Shared.Nondb;
using Rallato.Snapshot.Classes;
using Rallato.Shared.Legacy;
using Rallato.Common.Tracker;

namespace ServerAdmin
{

   public partial class DbOperationProgress : Window, ISnapshotCallback
   {
      /// <summary>
      /// Duplex proxy to port 6602 on the server address, with this window as the callback target.
      /// </summary>
      private RallatoTCPDuplexProxy<ISnapshot> snapshotProxy;
      private BackgroundWorker worker = new BackgroundWorker();
      private bool firstTime = true;
#region Private types

      public enum ProgressType { Export, Restore };
      private delegate void EnableCloseButtonDelegate();
      private ProgressType progType;
      private delegate void Set_statusLabelTextCallback( String text );
      private delegate void Set_ProgressbarValueCallback( int percentDone );
      /// <summary>
      /// Written by OnSnapshotErrorEvent while a service call runs and read after it returns to add
      /// detail to the failure text. It is cleared at the start of each export or restore.
      /// </summary>
      string lastBackupRestoreErrorMsg;
#endregion

      /// <summary>
      /// Only EnableCloseButton sets this. Until then OnClosing cancels every close, including from
      /// the title bar.
      /// </summary>
      private bool canClose;

      public DbOperationProgress( ProgressType progressType )
      {
         InitializeComponent();
         this.progType = progressType;
         if( progressType == ProgressType.Export )
            this.Title = "Export Progress";
         else
            this.Title = "Restore Progress";

         this.ProgressStatusLabel.Content = string.Empty;

         this.snapshotProxy = new RallatoTCPDuplexProxy<ISnapshot>( App.serverIpAddress, 6602, "SnapshotFunctions", this );
         worker.WorkerSupportsCancellation = false;
         worker.DoWork += new System.ComponentModel.DoWorkEventHandler( worker_DoWork );
      }

      void Set_statusLabelText( String text )
      {
         // When called from another thread, the method re-posts itself with BeginInvoke, so the
         // label updates later on its own dispatcher.
         if( ProgressStatusLabel.CheckAccess() )
         {
            ProgressStatusLabel.Content = text;
         }
         else
         {
            Set_statusLabelTextCallback cb = new Set_statusLabelTextCallback( Set_statusLabelText );
            ProgressStatusLabel.Dispatcher.BeginInvoke( cb, text );
         }
      }



      void Set_progressValue( int percentDone )
      {
         if( ExportRestoreProgressBar.CheckAccess() )
         {
            ExportRestoreProgressBar.Value = percentDone;
            // The bar and the text show the same number, e.g. 45 becomes "45%".
            this.ProgressPercentLabel.Text = percentDone.ToString() + "%";
         }
         else
         {
            Set_ProgressbarValueCallback cb = new Set_ProgressbarValueCallback( Set_progressValue );
            ExportRestoreProgressBar.Dispatcher.BeginInvoke( cb, percentDone );
         }
      }
      #region ISnapshotCallback Members

      public void OnSnapshotProgressEvent( int percentDone )
      {
         Set_progressValue( percentDone );
      }
      public void OnSnapshotFileDoneEvent( string fileName )
      {
         if( progType == ProgressType.Restore )
            Set_statusLabelText( "Restoring " + fileName );
         else
            Set_statusLabelText( fileName );
      }

      public void OnSnapshotErrorEvent( string errorMsg )
      {
         lastBackupRestoreErrorMsg = errorMsg;
      }

      #endregion

#region Background processing

      /// <summary>
      /// Starts the background operation on the first activation of the window.
      /// </summary>
   private void Window_Activated(object sender, EventArgs e)
   {
		// Activated fires each time the window regains focus, and firstTime makes sure the worker
		// starts only once.
		if (this.firstTime)
		{
			this.firstTime = false;
         if( !this.worker.IsBusy )
         {
            this.worker.RunWorkerAsync();
         }
      }
	}


      void worker_DoWork( object sender, DoWorkEventArgs e )
      {
         this.PerformDbOperation();
      }

      void EnableCloseButton()
      {
         canClose = true;

         if( this.CloseButton.CheckAccess() )
         {
            this.CloseButton.IsEnabled = true;
         }
         else
         {
            EnableCloseButtonDelegate deleg = new EnableCloseButtonDelegate( this.EnableCloseButton );
            this.CloseButton.Dispatcher.BeginInvoke( deleg );
         }
      }
#endregion
      void PerformExport()
      {
         bool connectionCreated = false;
         this.lastBackupRestoreErrorMsg = string.Empty;

         // Just like dual snapshots, leave image files and documents out to make things go much faster.
         // The dialog doesn't support doing this, but the notification for messages is capable of it
         String msg = ( System.Net.Dns.GetHostName() + ";UI;ebackup;excludeimages;ebackup;EBK;noreg;nofile;excludedocs;" );
         // PerformDbOperation normally creates the proxy already, so this creates one only if it
         // is invalid. It closes afterwards only a proxy that it created itself.
         if( !this.snapshotProxy.ProxyIsValid )
         {
            this.snapshotProxy.CreateProxy();
            connectionCreated = true;
         }
         int result = this.snapshotProxy.Proxy.RequestBackup( msg );
         // A result of 0 means success and 1 means success with warnings. Any other value is a
         // failure, reported with the last error message from the callback if one arrived.
         if( result == 0 )
         {
            this.Set_statusLabelText( "Export complete" );
         }
         else if( result == 1 )
         {
            this.Set_statusLabelText( "Export completed with warnings" );
         }
         else
         {
            if( this.lastBackupRestoreErrorMsg.Length != 0 )
               this.Set_statusLabelText( "Error during export: " + this.lastBackupRestoreErrorMsg );
            else
               this.Set_statusLabelText( "Error during export" );
         }

         if( connectionCreated )
         {
            this.snapshotProxy.CloseProxy();
         }
      }


      private bool ShouldRestoreFCSFile()
      {
         // When restoring with /MinimalRestore we want to make sure
         // only to restore the basic data and we don't overwrite
         // the existing paths to images, documents, and reports.
         bool doFullRestore = true;

         String cmdLine = System.Environment.CommandLine;
         // "/MinimalRestore" anywhere in the command line turns off the restore that includes the
         // FCS file.
         if( cmdLine != null && cmdLine.Contains( "/MinimalRestore" ) )
            doFullRestore = false;

         return doFullRestore;
      }


      void PerformRestore()
      {
         bool connectionCreated = false;
         this.lastBackupRestoreErrorMsg = string.Empty;

         // Just like dual snapshots, leave image files and documents out to make things go much faster.
         // The dialog doesn't support doing this, but the notification for messages is capable of it
         String msg = ( System.Net.Dns.GetHostName() + ";UI;ebackup;excludeimages;ebackup;EBK;noreg;nofile;excludedocs;" );

         if( !this.snapshotProxy.ProxyIsValid )
         {
            this.snapshotProxy.CreateProxy();
            connectionCreated = true;
         }

         // A minimal restore skips RestoreBackupIncludeFCS. If that call returns false, execution
         // falls through to plain RestoreBackup, so failure is reported only after both fail. Both
         // success paths record the same tracker event.
         if( this.ShouldRestoreFCSFile() && this.snapshotProxy.Proxy.RestoreBackupIncludeFCS( msg ) )
         {
            this.Set_statusLabelText( "Restore complete" );
            Tracker.TrackEvent( "RestoreDB.Success", null );
         }
         else
         if( this.snapshotProxy.Proxy.RestoreBackup( msg ) )
         {
            this.Set_statusLabelText( "Restore complete" );
            Tracker.TrackEvent( "RestoreDB.Success", null );
         }
         else
         {
            // The failure value is the serial number, the tracker delimiter, then the last error
            // message, which may be empty.
            string restoreDbFailureValue = string.Format( "{0}{1}{2}",
               LegacyFuncs.GetSerialNumber(),
               Tracker.TrackDelimeter,
               this.lastBackupRestoreErrorMsg );
            Tracker.TrackEvent( "RestoreDB.Failure", restoreDbFailureValue );

            if( this.lastBackupRestoreErrorMsg.Length != 0 )
               this.Set_statusLabelText( "Error during restore: " + this.lastBackupRestoreErrorMsg );
            else
               this.Set_statusLabelText( "Error during restore" );
         }

         if( connectionCreated )
         {
            this.snapshotProxy.CloseProxy();
         }
      }

      void PerformDbOperation()
      {
         try
         {
            // Each service call on this channel may run up to five minutes before timing out.
            this.snapshotProxy.CreateProxy();
            (this.snapshotProxy.Proxy as System.ServiceModel.IClientChannel).OperationTimeout = new TimeSpan( 0, 5, 0 );

            // Subscribing before the operation lets progress, file and error callbacks reach this
            // window. If the operation throws, Unsubscribe is skipped, but the finally block still
            // closes the proxy.
            this.snapshotProxy.Proxy.Subscribe();
            if( this.progType == ProgressType.Export )
               this.PerformExport();
            else if( this.progType == ProgressType.Restore )
               this.PerformRestore();

            this.snapshotProxy.Proxy.Unsubscribe();
         }
         finally
         {
            // Runs even when the operation throws, so the window can always be dismissed
            // afterwards.
            this.EnableCloseButton();
            this.snapshotProxy.CloseProxy();
         }
      }

      private void CloseButton_Click( object sender, RoutedEventArgs e )
      {
         this.Close();
      }

      protected override void OnClosing( CancelEventArgs e )
      {
         if( !this.canClose )
         {
            // Blocks closing while the background operation is still running.
            e.Cancel = true;
         }

         base.OnClosing( e );
      }

   }
}
