/*
 * Queues one patient's record in a shared exchange file, pm.xml, and prunes records whose scans
 * have come back. The constructor finds the paths file through the profile PATH setting. It loads
 * the exchange and return folders into the two folder dialogs, whose SelectedPath values are the
 * state every handler reads, and builds the record text. Send saves the paths and reads pm.xml
 * into pmFileData. It then reopens the file truncated and empties the return folder, dropping the
 * entries of patients named by its .xml files. Last, it writes the remaining text back with the
 * new record before the closing tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace iCATClient
{
    public class iCATDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Snapshot of the return folder taken by CheckReturnFolderForCompletedScans.
        /// </summary>
        private    FileInfo[] retFiles;
        /// <summary>
        /// Full path of ExchangePaths.ini; GetRallatoLinkIniFilePath must set it before the paths
        /// are read or written.
        /// </summary>
        string rallatoLinkIniFilePath;
        /// <summary>
        /// Whole text of pm.xml as read by SendBtn_Click; CheckReturnFolderForCompletedScans cuts
        /// records out of it and WriteDataToExchangeFolder writes what is left.
        /// </summary>
        string pmFileData;
        /// <summary>
        /// One-line summary for the Patient box, such as "Last, First M : F : 1980-01-02"; its
        /// order follows the order of elements in the patient file.
        /// </summary>
        StringBuilder patinfo = new StringBuilder(255);
        /// <summary>
        /// The Patient record inserted into pm.xml; LoadICATData only appends to it, so it must be
        /// replaced with an empty builder before a reload.
        /// </summary>
        StringBuilder patInfoXML = new StringBuilder();
        string s_patID;
        string patID;
        string lastName;
        string firstName;
        string middleInitial;
        string birthdate;
        string gender;
        string remarks;
        string returnPath;

        /// <summary>
        /// Fills lpReturnedString with the value of lpValueName in lpSection of group lpGroupName,
        /// or with lpDefault; every caller here passes nSize equal to the buffer's capacity.
        /// </summary>
        [DllImport("Rallato32", EntryPoint = "RALLATO_GetPrivateProfileString", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_GetPrivateProfileString(
                                                                string      lpSection,
                                                                string      lpValueName,
                                                                string      lpDefault,
                                                                StringBuilder    lpReturnedString,
                                                                int         nSize,
                                                                string      lpGroupName
                                                               );


        /// <summary>
        /// Opens fInfo for exclusive writing, either truncated or positioned at the start, and
        /// sleeps sleepTimeMS after every IOException. Once tryCount exceeds tryCountMax it asks
        /// Retry or Cancel: Retry resets the count and Cancel returns false. With the 10 and 500
        /// that SendBtn_Click passes, the prompt comes at the 11th failure after about 5 seconds of
        /// sleeping.
        /// </summary>
        protected bool OpenFileForWriting(ref FileInfo fInfo, ref FileStream fStream, int tryCountMax, int sleepTimeMS, bool truncFile)
        {
            int tryCount = 0;
            bool fileIsReady = false;

            int patIni = pmFileData.Length;
            int patXML = patInfoXML.Length;

            while (!fileIsReady)
            {
                try
                {
                    if (truncFile)
                    {
                        // Truncate needs the file to exist; a missing file raises
                        // FileNotFoundException, an IOException, so it is retried like a locked
                        // one. Other exception types reach the caller.
                        fStream = fInfo.Open(FileMode.Truncate, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        fStream = fInfo.Open(FileMode.Open, FileAccess.Write, FileShare.None);
                    }
                    fileIsReady = true;
                }
                catch (IOException)
                {
                    ++tryCount;
                    if (tryCount > tryCountMax)
                    {
                        string msg = "This File is in use by another application or user.\n  " + 
                                     "(" + ExchangeFolderBrowserDlg.SelectedPath + "\\pm.xml)";

                        if (MessageBox.Show(msg, "pelneRolink", 
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Information) == DialogResult.Retry)
                        {
                            tryCount = 0;
                            // This loop holds the UI thread, so the dialog is repainted by hand
                            // after the message box.
                            this.Refresh();
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The pause also follows a Retry, so the next attempt comes one sleep later.
                    Thread.Sleep(sleepTimeMS);
                }
            }
            return fileIsReady;
        }

        /// <summary>
        /// Builds the new file text and writes it from the stream's start; SendBtn_Click opened the
        /// stream truncated, so the file is replaced. On IOException, or a NullReferenceException
        /// from a null stream, it shows a message and returns false.
        /// </summary>
        private bool WriteDataToExchangeFolder(System.IO.FileStream fStream)
        {

            bool writingCompleted = true;
            int index = 0;
            int pmfileIndex = 0;
            int bytesToAlloc = 0;

            bytesToAlloc = pmFileData.Length + patInfoXML.Length + 100;
            byte[] pmBytes = new byte[bytesToAlloc];
            StringBuilder newPmFileData = new StringBuilder(bytesToAlloc);

            // Only when neither tag is present, as in an empty pm.xml just created by a write
            // probe, is the text replaced by an empty Patients document.
            if (!pmFileData.Contains("<Patients>") && !pmFileData.Contains("</Patients>"))
            {
                pmFileData = "<?xml version=\"1.0\"?>\r\n<Patients>\r\n</Patients>";
            }

            // Text after the first </Patients> is dropped, and the closing tag is written again
            // after the record. For example, "<Patients>\r\n</Patients>" splits at index 12 and
            // becomes "<Patients>\r\n<Patient>...</Patient>\r\n</Patients>".
            pmfileIndex = pmFileData.IndexOf("</Patients>");
            newPmFileData.Append(pmFileData.Substring(0, pmfileIndex));
            newPmFileData.Append(patInfoXML.ToString());
            newPmFileData.Append("</Patients>");
            pmBytes = new byte[newPmFileData.Length];
            // Each char becomes its low byte, one byte per character, with no byte-order mark.
            for (index = 0; index < pmBytes.Length; ++index)
            {
                pmBytes[index] = (byte)newPmFileData[index];
            }

            try
            {
                fStream.Write(pmBytes, 0, pmBytes.Length);
            }
            catch (IOException)
            {
                MessageBox.Show("Error writing to Exchange File.\n  " + "(" + 
                                ExchangeFolderBrowserDlg.SelectedPath + "\\pm.xml)",
                                "pelneRolink", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                writingCompleted =  false;
            }            
            catch (System.NullReferenceException)
            {
                MessageBox.Show("Error writing to Exchange File.\n  " + "(" +
                                ExchangeFolderBrowserDlg.SelectedPath + "\\pm.xml)",
                                "pelneRolink", 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                writingCompleted = false;
            }

            return writingCompleted;
        }

        /// <summary>
        /// Deletes every file in the return folder and removes from pmFileData the Patient record
        /// for each ID found in the names of its .xml files. The ID is the lowercased text between
        /// the last backslash and the last underscore of the full path, so C:\ret\AB12_scan.xml
        /// gives "ab12". At most 100 IDs are kept, and files beyond that are still deleted.
        /// </summary>
        protected void CheckReturnFolderForCompletedScans(FileStream fStream)
        {
            int fileIndex = 0;
            int start = 0;
            int end = 0;
            const int MAX_SCANS = 100;
            string retFileNameLoCase; 
            string[] scanFilesArr = new string[MAX_SCANS];
            DirectoryInfo retDirInfo = new DirectoryInfo(ReturnFolderBrowserDlg.SelectedPath);

            retFiles = retDirInfo.GetFiles();
            foreach (FileInfo retFile in retFiles)
            {
                retFileNameLoCase = retFile.FullName.ToLower();
                // Uses Contains rather than EndsWith, so ".xml" anywhere in the lowercased path
                // counts.
                if (retFileNameLoCase.Contains(".xml"))
                {
                    start = retFileNameLoCase.LastIndexOf('\\') + 1;
                    end = retFileNameLoCase.LastIndexOf('_');
                    // A file name with no underscore after the last backslash gives end < start
                    // and is skipped.
                    if (start > 0 && start < end && fileIndex < MAX_SCANS)
                    {
                        scanFilesArr[fileIndex++] = retFileNameLoCase.Substring(start, end - start);
                    }
                }
                // Every file is deleted, .xml or not, before pmFileData is changed or written.
                retFile.Delete();
            }
            foreach (string ptId in scanFilesArr)
            {
                start = end = 0;
                fileIndex = 0;
                // IDs fill the array from index 0, so the first null ends the list.
                if (ptId == null)
                    break;

                // The lowercased ID is searched for case-sensitively anywhere in the text. A match
                // at index 0 or no match leaves pmFileData as it is.
                end = pmFileData.IndexOf(ptId);
                if (end > 0)
                {
                    while (true)
                    {
                        // Walks to the last "<Patient>" that starts before the match; "<Patients>"
                        // does not match, because an 's' comes before its '>'.
                        start = pmFileData.IndexOf("<Patient>", fileIndex + 1);
                        if ((start > 0) && (start < end))
                        {
                            fileIndex = start;
                        }
                        else
                        {
                            break;
                        }
                    }
                    start = fileIndex;
                    // The cut runs through the first "</Patient>" after that start plus the \r\n
                    // this code writes after it, 12 characters in all.
                    end = pmFileData.IndexOf("</Patient>", start) + "</Patient>\r\n".Length;
                    pmFileData = pmFileData.Remove(start, end - start);
                }
            }
        }

        /// <summary>
        /// True only for an exact "workstation" value; a missing setting reads as "acquisition".
        /// </summary>
        protected bool IsICatModeWorkstation()
        {
            StringBuilder buffer = new StringBuilder(15);
            RALLATO_GetPrivateProfileString("General", "icatmode", "acquisition", buffer, 15, "PELNERO");
            if (!buffer.ToString().Equals("workstation"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds patinfo and the patInfoXML record from the patient file under the profile PATH. A
        /// line's first &lt;...&gt; is its tag, and the value lies between that '&gt;' and the
        /// first "&lt;/". So "  &lt;PatID&gt;123&lt;/PatID&gt;" gives start 2, end 9, tag
        /// "&lt;PatID&gt;", then value "123" from 9 to 12. PatID, MI and BirthDate are rewritten as
        /// ID, MiddleName and a reformatted BirthDate. LastName, FirstName and Gender lines are
        /// copied whole, leading spaces included, and other tags are ignored.
        /// </summary>
        protected void LoadICATData()
        {
            string singleLine;
            string pleft;
            string tag;
            int start;
            int end;
            DateTime time;
            int year;
            string month;
            string day;
            StringBuilder buffer = new StringBuilder(255);

            RALLATO_GetPrivateProfileString("General", "PATH", "", buffer, 255, "PELNERO");
            pleft = buffer.ToString();
            // PATH is joined with no separator added, so it has to end with one.
            pleft += @"RallatoInfo\RallatoPatInfo.xml";

            FileInfo xmlInfo = new FileInfo(pleft);

            // Opens the record; the fixed Remarks and ReturnPath elements and the closing tag
            // follow after the loop.
            patInfoXML.Append("<Patient>\r\n");
            // Expects one element per line. A line with no tag is skipped.
            using (StreamReader sReader = xmlInfo.OpenText())
            {
                while ((singleLine = sReader.ReadLine()) != null)
                {
                    start = singleLine.IndexOf('<');
                    end = singleLine.IndexOf('>') + 1;
                    if (start < 0 || end <= start)
                    {
                        continue;
                    }
                    tag = singleLine.Substring(start, end - start);
                    start = end;
                    end = singleLine.IndexOf("</");
                    // An exception while handling one line is shown and the loop goes on. A
                    // failure to open the file happens outside this try and reaches the caller.
                    try
                    {
                        switch (tag)
                        {
                            case "<PatID>":
                                pleft = (end > start) ? singleLine.Substring(start, end - start) : "";
                                patID = "<ID>" + pleft + "</ID>\r\n";
                                s_patID = pleft;
                                patInfoXML.Append(patID);
                                break;
                            case "<LastName>":
                                patinfo.Append((end > start) ? singleLine.Substring(start, end - start) : "");
                                patinfo.Append(", ");
                                lastName = singleLine;
                                patInfoXML.Append(lastName + "\r\n");
                                break;
                            case "<FirstName>":
                                patinfo.Append((end > start) ? singleLine.Substring(start, end - start) : "");
                                patinfo.Append(" ");
                                firstName = singleLine;
                                patInfoXML.Append(firstName + "\r\n");
                                break;
                            case "<MI>":
                                pleft = (end > start) ? singleLine.Substring(start, end - start) : "";
                                patinfo.Append(pleft);
                                patinfo.Append(" : ");
                                middleInitial = "<MiddleName>" + pleft + "</MiddleName>\r\n";
                                patInfoXML.Append(middleInitial);
                                break;
                            case "<Gender>":
                                pleft = (end > start) ? singleLine.Substring(start, end - start) : "";
                                patinfo.Append(pleft);
                                patinfo.Append(" : ");
                                gender = singleLine;
                                patInfoXML.Append(gender + "\r\n");
                                break;
                            case "<BirthDate>":
                                pleft = (end > start) ? singleLine.Substring(start, end - start) : "";
                                patinfo.Append(pleft);

                                // Parsing follows the current culture. For "1985-03-07" the
                                // element reads 1985/03/07, with month and day zero-padded and the
                                // year not. When TryParse fails, time is DateTime.MinValue and the
                                // element reads 1/01/01.
                                DateTime.TryParse(pleft, out time);
                                year = time.Year;
                                month = (time.Month < 10) ? "0" + time.Month : time.Month.ToString();
                                day = (time.Day < 10) ? "0" + time.Day : time.Day.ToString();
                                birthdate = "<BirthDate>" + year + "/" + month + "/" + day + "</BirthDate>\r\n";
                                patInfoXML.Append(birthdate);
                                break;
                        }
                    }
                    catch (Exception  e)
                    {
                        MessageBox.Show(e.Message); 
                    }
                }
            }

            remarks = "<Remarks></Remarks>\r\n";
            patInfoXML.Append(remarks);
            // The return folder is embedded in the record, which is why ReturnBrowseBtn_Click
            // rebuilds it.
            returnPath = "<ReturnPath>" + ReturnFolderBrowserDlg.SelectedPath + "</ReturnPath>\r\n";
            patInfoXML.Append(returnPath);
            patInfoXML.Append("</Patient>\r\n");
        }

        /// <summary>
        /// Loads the folder paths from the [icat] section into the two folder dialogs, or creates
        /// the file from the current paths when it is missing. The section header is matched
        /// case-insensitively. Inside the section, keys are matched case-sensitively with Contains,
        /// and the value is everything after the first '=', untrimmed. The first later line
        /// containing '[' ends the section, and an empty value leaves the dialog's path unchanged.
        /// </summary>
        public void ReadPathsFromRallatoLinkIni()
        {
            FileInfo linkInfo;
            string singleLineInfo;
            bool foundTag = false;
            int numFound = 0;
     
            linkInfo = new FileInfo(rallatoLinkIniFilePath);
            if (!linkInfo.Exists)
            {
               WriteDataXferPaths();
               return;
            }
            
            using (StreamReader sReader = linkInfo.OpenText())
            {
                while ((singleLineInfo = sReader.ReadLine()) != null)
                {
                    if (singleLineInfo.ToLower().Contains("[icat]"))
                    {
                        foundTag = true;
                        break;
                    }
                }

                int start, end;
                // singleLineInfo is null here when the file ends without a [icat] line, and then
                // no path is set.
                if (singleLineInfo != null)
                {
                    if (foundTag == true)
                    {
                        while ((singleLineInfo = sReader.ReadLine()) != null)
                        {
                            if (singleLineInfo.Contains("iCATExchangeDir"))
                            {
                                start = singleLineInfo.IndexOf('=') + 1;
                                end = singleLineInfo.Length;
                                if (end > start)
                                {
                                    ExchangeFolderBrowserDlg.SelectedPath = singleLineInfo.Substring(start, end - start);
                                }
                                ++numFound;
                            }
                            else if (singleLineInfo.Contains("iCATReturnDir"))
                            {
                                start = singleLineInfo.IndexOf('=') + 1;
                                end = singleLineInfo.Length;
                                if (end > start)
                                {
                                    ReturnFolderBrowserDlg.SelectedPath = singleLineInfo.Substring(start, end - start);
                                }
                                ++numFound;
                            }
                            else if (singleLineInfo.Contains("["))
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The paths file sits in the same RallatoInfo folder under the profile PATH as the patient
        /// file.
        /// </summary>
        private void GetRallatoLinkIniFilePath()
        {					
            StringBuilder buffer = new StringBuilder(255);
            RALLATO_GetPrivateProfileString("General", "PATH", "", buffer, 255, "PELNERO");
            rallatoLinkIniFilePath = buffer.ToString();
            rallatoLinkIniFilePath += @"RallatoInfo\ExchangePaths.ini";
        }

        /// <summary>
        /// Replaces the whole file with a [icat] section that holds the two current paths; any
        /// other content is not kept.
        /// </summary>
        private void WriteDataXferPaths()
        {
            System.IO.TextWriter tWriter = new System.IO.StreamWriter(rallatoLinkIniFilePath);
            tWriter.WriteLine("[icat]");
            tWriter.WriteLine("iCATExchangeDir=" + ExchangeFolderBrowserDlg.SelectedPath);
            tWriter.WriteLine("iCATReturnDir=" + ReturnFolderBrowserDlg.SelectedPath);
            tWriter.Close();
        }

        /// <summary>
        /// The controls must exist before the paths are read into the folder dialogs. The paths
        /// must be loaded before LoadICATData copies the return folder into the record.
        /// </summary>
        public iCATDlg()
        {
            InitializeComponent();

            GetRallatoLinkIniFilePath();
            ReadPathsFromRallatoLinkIni();
            ExchangePathLv.Text = ExchangeFolderBrowserDlg.SelectedPath;
            ReturnPathLv.Text = ReturnFolderBrowserDlg.SelectedPath;
            // Send needs both folders; a FolderBrowserDialog's SelectedPath stays an empty string
            // until it is set.
            if (ExchangeFolderBrowserDlg.SelectedPath.Equals("") || ReturnFolderBrowserDlg.SelectedPath.Equals(""))
            {
                SendBtn.Enabled = false;
            }
            else
            {
                //Check for write access to the iCatExchange directory.
                try
                {
                    // Creates pm.xml if it is missing, so the later OpenText in SendBtn_Click can
                    // find it. An IOException or refused access is ignored and Send stays enabled.
                    System.IO.FileStream fs = new System.IO.FileStream(ExchangeFolderBrowserDlg.SelectedPath + "\\pm.xml",
                            System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write,
                            System.IO.FileShare.None, 255);
                    fs.Close();
                }
                catch (System.IO.IOException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                }
                SendBtn.Enabled = true;
            }


            // Runs even without paths, in which case the record gets an empty ReturnPath until a
            // return folder is chosen.
            LoadICATData();
            PatientInfoLv.Text = patinfo.ToString();
        }

        /// <summary>
        /// Cancelling the folder dialog leaves SelectedPath unchanged. The probe below then creates
        /// pm.xml in the chosen folder if it is missing, so SendBtn_Click can open it.
        /// </summary>
        private void ExchangeBrowseBtn_Click(object sender, EventArgs e)
        {
            ExchangeFolderBrowserDlg.ShowNewFolderButton = true;
            if (ExchangeFolderBrowserDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ExchangePathLv.Text = ExchangeFolderBrowserDlg.SelectedPath;
            }
            if (ExchangeFolderBrowserDlg.SelectedPath.Equals("") || ReturnFolderBrowserDlg.SelectedPath.Equals(""))
            {
                SendBtn.Enabled = false;
            }
            else
            {
                SendBtn.Enabled = true;
            }

            //Check for write access to the selected directory.
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(ExchangeFolderBrowserDlg.SelectedPath + "\\pm.xml",
                        System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write,
                        System.IO.FileShare.None, 255);
                fs.Close();
            }
            catch (System.IO.IOException )
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// A new return folder changes the record's ReturnPath, so patInfoXML is discarded and the
        /// patient file is read again.
        /// </summary>
        private void ReturnBrowseBtn_Click(object sender, EventArgs e)
        {
            ReturnFolderBrowserDlg.ShowNewFolderButton = true;
            if (ReturnFolderBrowserDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ReturnPathLv.Text = ReturnFolderBrowserDlg.SelectedPath;
            }
            if (ExchangeFolderBrowserDlg.SelectedPath.Equals("") || ReturnFolderBrowserDlg.SelectedPath.Equals(""))
            {
                SendBtn.Enabled = false;
            }
            else
            {
                patInfoXML = new System.Text.StringBuilder();
                LoadICATData();
                SendBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Saves the paths, then reads pm.xml before reopening it truncated, because truncation
        /// would lose the text the new file is built from. pm.xml must already exist, or OpenText
        /// throws. If the user cancels the busy-file prompt, the dialog closes without writing.
        /// </summary>
        private void SendBtn_Click(object sender, EventArgs e)
        {
            WriteDataXferPaths();
            FileInfo pmInfo = new FileInfo(ExchangeFolderBrowserDlg.SelectedPath + @"\" + "pm.xml");
            FileStream fs = null;
            StreamReader strReader = pmInfo.OpenText();

            this.Cursor = Cursors.WaitCursor;
            pmFileData = strReader.ReadToEnd();
            strReader.Close();

            if (OpenFileForWriting(ref pmInfo, ref fs, 10, 500, true) == false)
            {
                Close();
                return;
            }

            // The finally block writes the file even if the pruning throws; the exception still
            // escapes after the stream is closed.
            try
            {
                CheckReturnFolderForCompletedScans(fs);
            }
            finally
            {
                WriteDataToExchangeFolder(fs);
                this.Cursor = Cursors.Default;
                if (fs != null)
                {
                    fs.Close();
                }
            }
            Close();
        }

        /// <summary>
        /// Closing the main form ends Application.Run in Program.Main. The form's CancelButton is
        /// this button, so Esc also reaches this handler.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SendBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// These dialogs' SelectedPath values are the only stored copy of the exchange and return
        /// paths; the text boxes just show them.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog ExchangeFolderBrowserDlg;
        private System.Windows.Forms.FolderBrowserDialog ReturnFolderBrowserDlg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ExchangeBrowseBtn;
        private System.Windows.Forms.Button ReturnBrowseBtn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox ExchangePathLv;
        private System.Windows.Forms.TextBox ReturnPathLv;
        private System.Windows.Forms.TextBox PatientInfoLv;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;

        /// <summary>
        /// Setting ControlBox off and making the minimum and maximum sizes equal keep the window
        /// fixed, so Send, Cancel or Esc close it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SendBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ExchangeFolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.ReturnFolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ExchangeBrowseBtn = new System.Windows.Forms.Button();
            this.ReturnBrowseBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.ExchangePathLv = new System.Windows.Forms.TextBox();
            this.ReturnPathLv = new System.Windows.Forms.TextBox();
            this.PatientInfoLv = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SendBtn
            // 
            this.SendBtn.Location = new System.Drawing.Point(455, 219);
            this.SendBtn.Name = "SendBtn";
            this.SendBtn.Size = new System.Drawing.Size(60, 26);
            this.SendBtn.TabIndex = 0;
            this.SendBtn.Text = "Send";
            this.SendBtn.UseVisualStyleBackColor = true;
            this.SendBtn.Click += new System.EventHandler(this.SendBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(521, 219);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(60, 26);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Exchange Folder:";
            // 
            // ExchangeFolderBrowserDlg
            // 
            this.ExchangeFolderBrowserDlg.Description = "pelneRolink - Browse for Exchange Folder";
            // 
            // ReturnFolderBrowserDlg
            // 
            this.ReturnFolderBrowserDlg.Description = "pelneRolink - Browse for Return Folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 166);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Return Folder:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Patient:";
            // 
            // ExchangeBrowseBtn
            // 
            this.ExchangeBrowseBtn.Location = new System.Drawing.Point(521, 132);
            this.ExchangeBrowseBtn.Name = "ExchangeBrowseBtn";
            this.ExchangeBrowseBtn.Size = new System.Drawing.Size(60, 26);
            this.ExchangeBrowseBtn.TabIndex = 2;
            this.ExchangeBrowseBtn.Text = "Browse...";
            this.ExchangeBrowseBtn.UseVisualStyleBackColor = true;
            this.ExchangeBrowseBtn.Click += new System.EventHandler(this.ExchangeBrowseBtn_Click);
            // 
            // ReturnBrowseBtn
            // 
            this.ReturnBrowseBtn.Location = new System.Drawing.Point(521, 178);
            this.ReturnBrowseBtn.Name = "ReturnBrowseBtn";
            this.ReturnBrowseBtn.Size = new System.Drawing.Size(60, 26);
            this.ReturnBrowseBtn.TabIndex = 3;
            this.ReturnBrowseBtn.Text = "Browse...";
            this.ReturnBrowseBtn.UseVisualStyleBackColor = true;
            this.ReturnBrowseBtn.Click += new System.EventHandler(this.ReturnBrowseBtn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 205);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 13);
            this.label4.TabIndex = 9;
            // 
            // ExchangePathLv
            // 
            this.ExchangePathLv.Enabled = false;
            this.ExchangePathLv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExchangePathLv.Location = new System.Drawing.Point(36, 136);
            this.ExchangePathLv.Name = "ExchangePathLv";
            this.ExchangePathLv.Size = new System.Drawing.Size(479, 20);
            this.ExchangePathLv.TabIndex = 10;
            // 
            // ReturnPathLv
            // 
            this.ReturnPathLv.Enabled = false;
            this.ReturnPathLv.Location = new System.Drawing.Point(36, 182);
            this.ReturnPathLv.Name = "ReturnPathLv";
            this.ReturnPathLv.Size = new System.Drawing.Size(479, 20);
            this.ReturnPathLv.TabIndex = 11;
            // 
            // PatientInfoLv
            // 
            this.PatientInfoLv.Enabled = false;
            this.PatientInfoLv.Location = new System.Drawing.Point(36, 34);
            this.PatientInfoLv.Name = "PatientInfoLv";
            this.PatientInfoLv.Size = new System.Drawing.Size(479, 20);
            this.PatientInfoLv.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(33, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(542, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Select the Exchange and Return path to be used by pelneRolink and i-CAT Vision by" +
                " clicking on the corresponding";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(33, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(517, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "\"Browse\" button and selecting the desired folder. The Exchange and Return folder" +
                "s must be shared network";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(457, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "folders that are accessible by this computer and the computer hosting the i-CAT V" +
                "ision software.";
            // 
            // iCATDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(593, 259);
            this.ControlBox = false;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.PatientInfoLv);
            this.Controls.Add(this.ReturnPathLv);
            this.Controls.Add(this.ExchangePathLv);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ReturnBrowseBtn);
            this.Controls.Add(this.ExchangeBrowseBtn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.SendBtn);
            this.MaximumSize = new System.Drawing.Size(601, 293);
            this.MinimumSize = new System.Drawing.Size(601, 293);
            this.Name = "iCATDlg";
            this.Text = "pelneRolink - Send Patient Info to i-CAT Vision";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
