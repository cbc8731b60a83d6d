/*
 * Downloads an update on a worker thread while a small dialog shows progress, then saves the
 * received bytes as bridato_<version>.exe in a hidden Update folder under the database path. The
 * constructor only stores the URL and version. The Load handler builds the downloader, subscribes
 * both callbacks and starts the thread. Each callback re-queues itself onto the UI thread before
 * touching controls. Completion removes the previously downloaded version's file, writes the new
 * one, tells the user and closes the form.
 */
using System;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{

	public class DownloadingForm : System.Windows.Forms.Form
	{

		#region Private Variables

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ProgressBar downloadProgressBar;
		private System.Windows.Forms.Label progressLabel;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Zero means no progress report has arrived yet; the first report fixes the bar's maximum
		/// from its total.
		/// </summary>
		private int m_totalDownloadSize = 0;
		private string m_downloadUrl = String.Empty;
		private string m_availableVersion = String.Empty;

		#endregion


		public DownloadingForm(string a_downloadUrl, string a_availableVersion)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The bar's range starts at 1; Maximum is set later from the first progress report,
			// and every Value assignment must fall inside the range.
			downloadProgressBar.Minimum = 1;

			m_downloadUrl = a_downloadUrl;
			m_availableVersion = a_availableVersion;
		}

		#region Private Methods

		private void DownloadProgressCallback(int a_bytesSoFar, int a_totalBytes)
		{
			// Callbacks run on the download thread, so BeginInvoke queues the same call on the UI
			// thread without blocking the downloader, and the return keeps this thread away from
			// the controls.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Rallato.BridaTo.BraroTix.WebDownload.DownloadProgressHandler(this.DownloadProgressCallback), new object[] { a_bytesSoFar, a_totalBytes });
				return;
			}

			// Only the first report sets Maximum, and later totals change only the label; e.g. a
			// first report of (1024, 50000) gives Maximum 50000 and Value 1024.
			if (m_totalDownloadSize == 0)
			{
				m_totalDownloadSize = a_totalBytes;
				downloadProgressBar.Maximum = m_totalDownloadSize;
			}

			string bytesInUnits = String.Format("{0} bytes of {1} bytes.", a_bytesSoFar, a_totalBytes);

			downloadProgressBar.Value = a_bytesSoFar;
			progressLabel.Text = bytesInUnits;

		}

		private void DownloadCompleteCallback(byte[] a_dataDownloaded, string a_version)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Rallato.BridaTo.BraroTix.WebDownload.DownloadCompleteHandler(this.DownloadCompleteCallback), new object[] { a_dataDownloaded, a_version });
				return;
			}

			try
			{
			// Open up the file to save and save it to the hidden protected folder.

			string hiddenFolder = string.Format("{0}Update", Rallato.Shared.Nondb.RegFuncs.GetDatabasePath());
			
			// If the database path is C:\Data\ and the version is 2.1, the folder is
			// C:\Data\Update and the file is C:\Data\Update\bridato_2.1.exe.
			string fileName = string.Format("{0}\\bridato_{1}.exe", hiddenFolder, a_version);

			// The version comes from outside and becomes part of the file name, so any name whose
			// parent is not exactly the Update folder is rejected; the exception lands in the
			// catch below.
			if (!IsDirectlyInFolder(fileName, hiddenFolder))
			{
				throw new System.IO.IOException("The update file name is not valid.");
			}

			if (!System.IO.Directory.Exists(hiddenFolder))
			{
				System.IO.Directory.CreateDirectory(hiddenFolder);
				// The hidden attribute is set only when the folder is first created.
				System.IO.File.SetAttributes(hiddenFolder, System.IO.FileAttributes.Hidden);
			}
			else
			{
				// Clear out the old file potentially
				ulong currentVer = BridaToLegacyLink.GetLatestCurrentlyDownloadedVersion();

				// A result of 0 skips the delete, and a failed delete is swallowed so a missing or
				// locked old file doesn't stop the new save.
				if (currentVer != 0)
				{
					try
					{

						System.IO.File.Delete(string.Format("{0}\\bridato_{1}.exe", hiddenFolder, currentVer));
					}
					catch { }
				
				}

			}
				// FileMode.Create replaces any existing file of the same name.
				System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
				System.IO.BinaryWriter binWriter = new System.IO.BinaryWriter(fileStream);

				binWriter.Write(a_dataDownloaded);

				binWriter.Close();
				fileStream.Close();
			}
			// Some issue with the file writing, tell the user and log it.
			catch
			{
				// Any failure in the block ends here, and the completion message and Close below
				// still run.
				MessageBox.Show("The update couldn't be saved.", "Error"); 
				WebSyncLogging.LogWebSync("The update couldn't be saved.", false);
			}
	
			// Let the Client know where to get the new update.
			MessageBox.Show("You will be prompted to apply the download next time bridato is started.", "Download Complete");

			this.Close();
		}

		/// <summary>
		/// Both paths are resolved with GetFullPath and compared case-insensitively after trailing
		/// separators are trimmed; C:\Data\Update\bridato_2.exe passes, while
		/// C:\Data\Update\..\x.exe resolves to parent C:\Data and fails.
		/// </summary>
		private static bool IsDirectlyInFolder(string a_path, string a_folder)
		{
			string folder = System.IO.Path.GetFullPath(a_folder).TrimEnd('\\', '/');
			string parent = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(a_path));
			return String.Equals(parent, folder, StringComparison.OrdinalIgnoreCase);
		}


		#endregion
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DownloadingForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
			this.progressLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Downloading BridaTo Toolbar Update. ";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 24);
			this.label2.TabIndex = 1;
			this.label2.Text = "Please Wait.";
			// 
			// downloadProgressBar
			// 
			this.downloadProgressBar.Location = new System.Drawing.Point(8, 56);
			this.downloadProgressBar.Name = "downloadProgressBar";
			this.downloadProgressBar.Size = new System.Drawing.Size(208, 23);
			this.downloadProgressBar.TabIndex = 2;
			// 
			// progressLabel
			// 
			this.progressLabel.Location = new System.Drawing.Point(16, 88);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new System.Drawing.Size(200, 16);
			this.progressLabel.TabIndex = 3;
			this.progressLabel.Text = "Bytes of Bytes";
			this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DownloadingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 110);
			this.Controls.Add(this.progressLabel);
			this.Controls.Add(this.downloadProgressBar);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadingForm";
			this.Text = "BridaTo - Download";
			this.Load += new System.EventHandler(this.DownloadingForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both callbacks are subscribed before the thread starts, so no report from the download
		/// can be raised before a handler is attached.
		/// </summary>
		private void DownloadingForm_Load(object sender, System.EventArgs e)
		{
			Rallato.BridaTo.BraroTix.WebDownload.DownloadThread client = new Rallato.BridaTo.BraroTix.WebDownload.DownloadThread(m_downloadUrl, m_availableVersion);

			client.CompleteCallback += new Rallato.BridaTo.BraroTix.WebDownload.DownloadCompleteHandler(this.DownloadCompleteCallback);
			client.ProgressCallback += new Rallato.BridaTo.BraroTix.WebDownload.DownloadProgressHandler(this.DownloadProgressCallback);

			System.Threading.Thread downloadThread = new System.Threading.Thread(new System.Threading.ThreadStart(client.DownloadWebUpdate));

			downloadThread.Start();

		}
	}
}
