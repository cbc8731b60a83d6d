/*
 * Re-encrypts document files, or recompresses image documents to JPEG, on a lowest-priority thread
 * while a modal window shows progress. On load the record list is read, starting after a saved
 * DocId checkpoint if there is one. A two-second WinForms timer then polls for the thread's end,
 * shows a summary and closes the form. The worker updates the counter properties and pushes them
 * to the bar and label through UpdateStatus, which moves to the UI thread. The checkpoint is saved
 * every fifth processed document and reset to 0 after a full pass, so an interrupted run resumes
 * where it stopped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Documents;
using Rallato.Common;
using Rallato.Common.Documents;


namespace Rallato.Document.CompressZed
{
	public partial class CompressionForm : Form
	{
		[DllImport("Rallato32.dll" , EntryPoint="RALLATO_NewDCPW"  , CallingConvention=CallingConvention.StdCall, 
	             CharSet=CharSet.Ansi)]
		private static extern int RALLATO_NewDCPW(string userPassword);
		
		
		
		/// <summary>
		/// Options entry that holds the checkpointed DocId; 0 means start from the first document.
		/// </summary>
		private const string OPTIONS_KEY = "Document.EncryptPoint";
		private const string OPTIONS_SUB_KEY = "LastDocumentId";
			
		private List<DCDocumentRecord> _itemsToProcess;
		private Thread _convertThread;
		private System.Windows.Forms.Timer _timer;
		private bool _compressToJPEG;
		private bool _onlyDoZED;
		private string _password;

		public CompressionForm(bool compressToJPEG , bool onlyDoZED , string usePassword)
		{
			InitializeComponent();
			_compressToJPEG = compressToJPEG;
			_onlyDoZED = onlyDoZED;
			_password = usePassword;
		}
		
		private void UpdateStatus()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(
	             delegate { UpdateStatus(); }));
			}
			else
			{
				_progressBar.Value = NumberFilesProcessed;
				_progressLabel.Text = string.Format("Processing file {0} of {1}" , NumberFilesProcessed , NumberOfZENIFiles);	
			}
			
		}
		
		
		/// <summary>
		/// Passes an empty string instead of the form's password and returns the native result
		/// unchanged.
		/// </summary>
		internal static int NewPassInit()
		{
			return RALLATO_NewDCPW("");
		}

		
		
		private bool LoadItemList()
		{
			bool ok = true;
			try
			{
				using (Connection conn = new Manager().CreateConnection())
				{
					int startId = PORep.Misc.OptionsRecord.GetOptionsValue(OPTIONS_KEY , OPTIONS_SUB_KEY , 0);
					// The native password call happens only on a fresh run that is not in ZED-only
					// mode. Any result other than 1 makes Load show "Unable to load records" and
					// close the form.
					if( startId == 0 && ! _onlyDoZED)
					{
						if ( RALLATO_NewDCPW(_password) != 1)
						{
							return false;
						}
					}
					// With a checkpoint of 2037, only documents with DocId > 2037 are read, in
					// DocId order, so the checkpoint stays meaningful.
					string use = startId == 0 ? " order by DocId" : " WHERE DocId > " + startId.ToString() + " order by DocId";
					string q = conn.GenerateBaseSelectStatementStringForAdhocQuery<DCDocumentRecord>() + use;
					_itemsToProcess = conn.ExecuteSQLQuerySelect<DCDocumentRecord>(q);
					_progressBar.Maximum = _itemsToProcess.Count;
					_progressBar.Value = 0;
					NumberOfZENIFiles = _itemsToProcess.Count;
				}
			}
			catch (Exception ex)
			{
				ok = false;
				Console.WriteLine("Error loading item list : " +ex.Message);
			}
			return ok;
		}
		
		private int NumberOfZENIFiles { get;set;}
		private int NumberFilesProcessed { get;set;}
		private int NumberOfFilesWithErrors { get;set;}
		private int MissingFilesCount { get;set;}
		private int NumberOfFilesSkipped { get;set;}
		private int NumberFileObfuscated { get; set; }

		private void CompressionForm_Load(object sender, EventArgs e)
		{
			this.NumberOfFilesWithErrors = 0;
			this.MissingFilesCount = 0;
			if (LoadItemList())
			{
				_convertThread = new  System.Threading.Thread(ThreadedReEncryption);
				_convertThread.Priority = ThreadPriority.Lowest;
				_convertThread.Start();
				_timer = new System.Windows.Forms.Timer(); 
				_timer.Interval = 2000; 
				_timer.Tick += new EventHandler(TimerTicked);
				_timer.Start(); 
			}
			else
			{
				MessageBox.Show("Unable to load records", "Document Center Obfuscation\u00A0Utility");
				this.Close();
			}
		}
		
		/// <summary>
		/// Once the worker has ended, the timer is stopped first so that the summary box appears
		/// only once.
		/// </summary>
		private void TimerTicked(object sender, EventArgs e)
		{
			if (! _convertThread.IsAlive)
			{
				_timer.Stop();
				DialogResult = DialogResult.OK;
				UpdateStatus();
				Refresh();
				MessageBox.Show( 
				            string.Format("The Document Center File Obfuscation Utility has completed\r\n\r\n\r\n" +
				            "Files Processed\u00A0: {0}\r\n" +
				            "Files Obfuscated\u00A0: {1}\r\n" +
				            "Files Skipped : {2}\r\n" + 
				             "Files Missing : {3}\r\n" +
				            "Files that could not be Obfuscated\u00A0: {4}", NumberFilesProcessed ,  NumberFileObfuscated , NumberOfFilesSkipped , MissingFilesCount , NumberOfFilesWithErrors),
				            "Document Center Obfuscation\u00A0Utility" , MessageBoxButtons.OK);
				this.Close();
			}
		}

		private void ThreadedReEncryption()
		{
			using (var dMan = new POAssist.Documents.DocumentManager())
			{
				foreach( DCDocumentRecord doc in _itemsToProcess)
				{
					// The count is raised before any checks, so missing and skipped files are
					// included in the processed total.
					this.NumberFilesProcessed++;
					dMan.Clear(false);
					POAssist.Documents.DCDocument wDoc = new POAssist.Documents.DCDocument(dMan ,doc.DocId);
					if (!wDoc.ZedFileExists())
					{
						Console.WriteLine("Missing file skipped " + wDoc.ZFileName);
						MissingFilesCount++;
					}
					else
					{
						if (this._onlyDoZED)
						{
							if (! wDoc.ZFileName.Contains(".ZED"))
							{
								this.NumberOfFilesSkipped++;
								// continue skips UpdateStatus, so the display catches up on a
								// later document or in the final timer tick.
								continue;
							}
						}
						this.ReEncrypt(wDoc);
					}
					UpdateStatus();
				}
				// Reached only after the whole list has been processed, so the next run starts
				// from the beginning.
				PORep.Misc.OptionsRecord.SetOptionsValue(OPTIONS_KEY , OPTIONS_SUB_KEY, 0);
			}
		}
		
		private void ReEncrypt(POAssist.Documents.DCDocument doc)
		{
			try
			{
				bool allSaved = false;
				// Images are recompressed only when the JPEG flag is set. Everything else gets the
				// plain re-encryption.
				if (_compressToJPEG && doc.DocumentFormat == EDocumentFormat.Image)
				{
					allSaved = doc.ReCompressImages();
				}
				else
				{
					allSaved = doc.DoSimpleZeniReEncrypt();
				}
				
				if (allSaved)
				{
					this.NumberFileObfuscated++;
				}
				else
				{
					this.NumberOfFilesWithErrors++;
					Console.WriteLine( string.Format("[E]Unable to save pages for {0} DocId = {1}" , doc.Description ,doc.DocumentId));
				}
				
				// For example, if the tenth processed document is DocId 2037, then 2037 is stored.
				// Missing files, skipped files and exceptions never reach this step.
				if ((this.NumberFilesProcessed % 5) == 0)
				{
					PORep.Misc.OptionsRecord.SetOptionsValue(OPTIONS_KEY , OPTIONS_SUB_KEY, doc.DocumentId);
				}
				
				
			}
			catch (Exception ex)
			{
				// An exception counts as an error for this document only, and the loop moves on to
				// the next one.
				this.NumberOfFilesWithErrors++;
				Console.WriteLine("Unable to save page data for " + doc.Description + " :" + doc.DocumentId + " Error : " + ex.Message);
			}
		}
	}
}
