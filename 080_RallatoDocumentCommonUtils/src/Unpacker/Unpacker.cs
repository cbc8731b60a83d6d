/*
 * Exports every attached document into folders named by entity type, entity name and document id.
 * The static Unpack checks a setting, the node type, a permission and a warning dialog before it
 * shows the export form. On an instance, Begin loads all entities on the calling thread and then
 * starts a BackgroundWorker. The worker walks each entity's documents. Progress goes to the
 * callback on the parent form's thread every third document and once more at completion. Abort and
 * Dispose only request cancellation, which takes effect between documents.
 */
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using Rallato.Common;
using Rallato.Document.CommonUtils.Unpacker;
using Rallato.Common.Helpers;

namespace Rallato.Document.CommonUtils.Unpacker
{
    /// <summary>
    /// Represents Unpacker class
    /// </summary>
    public class Unpacker : IDisposable
    {
        #region Private Variables
        private readonly string _unpackBaseDirectory;
        private ProgressNotificationDelegate _callback;
        private Form _parentForm;
        private BackgroundWorker _worker;
        private DocumentEntityArray _itemsToProcess;
        #endregion

        #region Static

        /// <summary>
        /// Call to process all the documents
        /// </summary>
        public static void Unpack()
        {
            // The conditions are evaluated left to right, so the warning dialog appears only when
            // the tool is enabled and the user holds the export permission.
            if (IsEnabled() && Password.CheckRights(EPermission.DocCenterExport) && 
                UnpackWarningForm.Launch() == DialogResult.Yes)
            {
                UnpackForm dlg = new UnpackForm();
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true if the tool is turned on in the settings
        /// and this machine is a server node.
        /// </summary>
        /// <returns></returns>
        public static bool IsEnabled()
        {
            // Two things must both be true. First, the UnpackAll setting must equal "All",
            // ignoring case. Second, NodeType, upper-cased, must contain "SERVER". The default
            // "WORKSTATION" gives false. For example, "all" together with "Primary Server" gives
            // true.
            return
                (string.Compare("All",
                    RegFuncs.GetAppSettingsString("DocCenter", "UnpackAll", string.Empty),
                    true, System.Globalization.CultureInfo.InvariantCulture) == 0) &&
                System.Convert.ToString(RegFuncs.ReadAppSettings("General", "NodeType", "WORKSTATION", true))
                    .ToUpperInvariant().Contains("SERVER");
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a Document Unpacker
        /// </summary>
        /// <param name="baseDirectory">Directory the documents are exported to</param>
        public Unpacker(string baseDirectory)
        {
            this._unpackBaseDirectory = baseDirectory;
        }

        /// <summary>
        /// Items are loaded before RunWorkerAsync so that DoWork and the callbacks see a filled
        /// collection. This load blocks the calling thread until every record and name lookup is
        /// done.
        /// </summary>
        public void Begin(Form parentForm, ProgressNotificationDelegate callback)
        {
            //initializes
            _callback = callback;
            _parentForm = parentForm;
            _worker = new BackgroundWorker();
            _worker.DoWork += this.Worker_DoWork;
            _worker.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
            _worker.WorkerSupportsCancellation = true;
            LoadItemToProcess();
            this._worker.RunWorkerAsync();
        }

        /// <summary>
        /// Requests cancellation and waits one second; the export loop stops before its
        /// next document.
        /// </summary>
        public void Abort()
        {
            // The one-second sleep blocks the caller. It does not wait for the worker to finish.
            if (this._worker != null && _worker.IsBusy)
            {
                _worker.CancelAsync();
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion


        #region Load

        /// <summary>
        /// Loads all items to be processed
        /// </summary>
        void LoadItemToProcess()
        {
            _itemsToProcess = new DocumentEntityArray();
        }
        #endregion

        #region Callback
        
        /// <summary>
        /// The callback receives the file text, the position and the total count, in that order.
        /// Nothing is sent when either the form or the callback is null. Invoke is synchronous, so
        /// the worker waits while the UI runs the callback.
        /// </summary>
        void InvokeCallback(int position, string ZEDFile)
        {
            if (this._parentForm != null && this._callback != null)
            {
                if (this._parentForm.InvokeRequired)
                {
                    this._parentForm.Invoke( (MethodInvoker)(()=>{_callback(ZEDFile, position, _itemsToProcess.TotalCount);}));
                }
                else
                {
                    _callback(ZEDFile, position, _itemsToProcess.TotalCount);
                }
            }
        }
        #endregion

        #region Event Handlers

        void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on cancellation as well as on success. It always reports TotalCount as the
            // position, with "Export Completed" in the file slot.
            InvokeCallback(_itemsToProcess.TotalCount, "Export Completed");
        }

        void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int ctr = 0;
            foreach (KeyValuePair<Rallato.Common.Documents.DocumentAttachmentKey, DocumentEntity> pair 
                in this._itemsToProcess)
            {
                foreach (var documentId in pair.Value.DocumentIds)
                {
                    // Checked before each document, so a cancel request stops the loop at the next
                    // document boundary.
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    try
                    {
                        string ZEDFile;
                        string exportDirectory = GenerateExportDirectory(pair.Value, documentId);
                        if (!DCDocDumper.DumpFile(documentId, exportDirectory, out ZEDFile))
                        {
                            System.Console.WriteLine("There was an error unpacking : " + ZEDFile);
                        }
                        // Counts every document for which DumpFile returned, whether true or
                        // false. Reports go out at 3, 6, 9 and so on. With a TotalCount of 7,
                        // callbacks fire at 3 and 6, and the completion handler then reports 7.
                        ctr++;
                        if ((ctr % 3) == 0)
                        {
                            InvokeCallback(ctr, ZEDFile);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A failure on one document is logged and the loop continues with the next
                        // one. That document is not counted.
                        System.Console.WriteLine("Error extracting document " + 
                            documentId.ToString() + " for " + pair.Value.EntityName + " Reason : " +
                            exc.Message);
                    }
                }
            }
        }
        #endregion

        #region Helper Methods

        string GenerateExportDirectory(DocumentEntity entity, int documentId)
        {
            // The layout is base, then entity type name, then entity name passed through
            // MakeFileNameLegit, then document id. Documents sharing a key land under the same
            // entity folder.
            string directory = Path.Combine(_unpackBaseDirectory,
                entity.Key.Type.ToString(),
                PathHelper.MakeFileNameLegit(entity.EntityName, '_', 200),
                documentId.ToString());
            // CreateDirectory also creates any missing parent folders, such as the type and entity
            // levels.
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            return directory;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Unlike Abort, this returns without sleeping. The worker stops before its next
            // document.
            if (this._worker != null && _worker.IsBusy)
            {
                _worker.CancelAsync();
                // The worker is disposed once it has finished, and only when it was busy.
                _worker.RunWorkerCompleted += (s, a) => ((BackgroundWorker)s).Dispose();
            }
        }
        #endregion

    }
}
