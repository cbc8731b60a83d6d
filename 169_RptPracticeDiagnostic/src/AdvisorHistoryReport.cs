/*
 * Lists saved Practice Advisor and Daily Huddle report files in a dialog tree and lets the user
 * preview or delete one. The constructor reads the two report folders, PopulateTreeView builds two
 * root nodes, and AddNodesToBaseNode adds a level-1 node for each dated subfolder and a level-2
 * node for each file, turning the digits after the "Advisor" or "Huddle" prefix into readable date
 * and time text. Preview and delete work backward from a selected level-2 node:
 * GetReportTypeFromNode finds the root, and GetDateString and GetPathAndFileNameString rebuild a
 * file name and path from the display text, which AdvisorUtilities then acts on. After a delete,
 * RemoveNode prunes the tree and picks a nearby node to select. The Preview and Delete buttons are
 * enabled only while a level-2 node is selected.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using RptDailyHuddle;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Dialog whose tree has two roots at level 0, one node per dated report folder at level 1 and
    /// one node per report file at level 2; only level-2 nodes map to a file.
    /// </summary>
    public class AdvisorHistoryReport : System.Windows.Forms.Form
    {
        private const string CHILKATKEY = "CHILKAT_UNLOCK_KEY_PLACEHOLDER";
        private static readonly string[] PASSWORD_KEYS =
        {
            "PASSWORD_KEY_PLACEHOLDER"
        };
        /// <summary>
        /// Folder scanned for Advisor* subfolders when the tree is built; preview and delete do not
        /// read it but rebuild their paths from RegFuncs.GetDatabasePath in
        /// GetPathAndFileNameString.
        /// </summary>
        private string m_AdvisorReportsFolder;
        /// <summary>
        /// Used three ways: as the glob prefix "Advisor*" for folders and files, as the prefix
        /// ParseFileName strips, and as a path segment and file-name prefix when a selection is
        /// turned back into a path; HUDDLE plays the same role for huddle reports.
        /// </summary>
        private const string ADVISOR = "Advisor";
        private string m_HuddleReportsFolder;
        private const string HUDDLE = "Huddle";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Button btnCancel;
        private TreeView treeViewAdvisor;
        private Button btnPreview;
        private Button btnDeleteReport;
        private Button btnExpandTree;
        private Button btnCollapseTree;
        private Button btnHelp;

        public AdvisorHistoryReport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            #region get reports folder path and file name
            // Both folders must be set before PopulateTreeView runs, because AddNodesToBaseNode
            // reads these fields.
            m_AdvisorReportsFolder = AdvisorUtilities.AdvisorReportFolder();
            m_HuddleReportsFolder = HuddleUtilities.HuddleReportFolder();
            #endregion

            PopulateTreeView();

            // Start disabled; the selections made below land on level-1 day nodes, for which
            // AfterSelect also keeps the buttons disabled.
            this.btnPreview.Enabled = false;
            this.btnDeleteReport.Enabled = false;

            //force the parent node to be expanded
            treeViewAdvisor.SelectedNode = treeViewAdvisor.GetNodeAt(0, 0);
            // GetNodeAt(0, 0) gives the node drawn at the top-left, normally the first root;
            // assigning a child to SelectedNode makes the tree expand its parent so the child is
            // visible.
            if (treeViewAdvisor.SelectedNode != null)
            {
                // Step to the second root and then to its first day node, which expands that root;
                // if it has no day folders FirstNode is null and nothing is selected.
                treeViewAdvisor.SelectedNode = treeViewAdvisor.SelectedNode.NextNode;
                treeViewAdvisor.SelectedNode = treeViewAdvisor.SelectedNode.FirstNode;
                treeViewAdvisor.Select();

                // Then return to the first root's first day node, so both roots end up expanded
                // with a Practice Advisor day selected.
                treeViewAdvisor.SelectedNode = treeViewAdvisor.GetNodeAt(0, 0);
                treeViewAdvisor.SelectedNode = treeViewAdvisor.SelectedNode.FirstNode;
                treeViewAdvisor.Select();
            }
            treeViewAdvisor.Focus();
        }

        /// <summary>
        /// Get the file paths and names
        /// populate the history report tree
        /// display the list to the user
        /// </summary>
        private void PopulateTreeView()
        {
            #region Add a root ("parent") node to the tree view
            // Clearing first lets this run again without duplicating roots. The root texts must
            // match the literals in GetReportTypeFromNode, which maps a node back to its report
            // type by this text.
            this.treeViewAdvisor.Nodes.Clear();
            TreeNode advisorNode = treeViewAdvisor.Nodes.Add("Practice Advisor Report");
            AddNodesToBaseNode(advisorNode, ReportTypes.PracticeAdvisor);

            TreeNode huddleNode = treeViewAdvisor.Nodes.Add("Daily Huddle Report");
            AddNodesToBaseNode(huddleNode, ReportTypes.DailyHuddle);
            #endregion
        }

        /// <summary>
        /// Adds one child per subfolder of the report folder whose name starts with the type
        /// prefix, and under each one child per file in it that also starts with the prefix.
        /// Example: folder "...\Advisor20051003" holding "Advisor200510031430" gives a day node
        /// formatted from 20051003 with the pattern MM/dd/yyyy and a file node formatted from 14:30
        /// with hh:mm tt. Directory.GetDirectories throws DirectoryNotFoundException if reportsPath
        /// does not exist.
        /// </summary>
        private void AddNodesToBaseNode(TreeNode BaseNode, ReportTypes reportType)
        {
            string[] fileNames = null;
            string dayString = string.Empty;
            #region loop through date (month and day) sub-folders
            string[] monthDayFolders = null;
            string reportsPath = string.Empty;
            string reportTypeString = string.Empty;
            // Any report type other than PracticeAdvisor falls to the huddle folder and prefix.
            if (reportType == ReportTypes.PracticeAdvisor)
            {
                reportsPath = m_AdvisorReportsFolder;
                reportTypeString = ADVISOR + "*";
            }
            else
            {
                reportsPath = m_HuddleReportsFolder;
                reportTypeString = HUDDLE + "*";
            }
            monthDayFolders = Directory.GetDirectories(reportsPath, reportTypeString);
            TreeNode dayChildNode;	//first-level node (child of the file-timstamp node)
            string parsedMonthDay = string.Empty;	//need to strip off folder path
            //Reverse the order of the days of the months
            for (int i = monthDayFolders.Length - 1; i >= 0; i--)
            {
                // Both loops run from the last array element to the first, so entries appear in
                // reverse of the order the file system returned them.
                string f = monthDayFolders[i];
                parsedMonthDay = ParseFileName(f, reportType);
                dayString = ConvertFileNameToDayString(f, reportType);
                dayChildNode = BaseNode.Nodes.Add(dayString);
                // The day node's Tag holds the same display text as its label.
                dayChildNode.Tag = dayString;
                fileNames = Directory.GetFiles(f, reportTypeString);
                //reverse the order of the days of the month
                string fileString = string.Empty;
                for (int j = fileNames.Length - 1; j >= 0; j--)
                {
                    // Only the part before the first '.' is converted, so a file extension does
                    // not reach the date parser.
                    fileString = ConvertFileNameToDateString(fileNames[j], reportType);
                    TreeNode fileTimeStampChildNode = dayChildNode.Nodes.Add(fileString);
                    fileTimeStampChildNode.Tag = ParseFileName(fileString, reportType);
                }
            }
            #endregion
        }

        /// <summary>
        /// Also reached by Escape, because the designer sets this button as the form's
        /// CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvisorHistoryReport));
			this.btnCancel = new System.Windows.Forms.Button();
			this.treeViewAdvisor = new System.Windows.Forms.TreeView();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnDeleteReport = new System.Windows.Forms.Button();
			this.btnExpandTree = new System.Windows.Forms.Button();
			this.btnCollapseTree = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(355, 489);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cl&ose";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// treeViewAdvisor
			// 
			this.treeViewAdvisor.Location = new System.Drawing.Point(13, 13);
			this.treeViewAdvisor.Name = "treeViewAdvisor";
			this.treeViewAdvisor.Size = new System.Drawing.Size(325, 499);
			this.treeViewAdvisor.TabIndex = 1;
			this.treeViewAdvisor.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAdvisor_AfterSelect);
			this.treeViewAdvisor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewAdvisor_KeyUp);
			// 
			// btnPreview
			// 
			this.btnPreview.Location = new System.Drawing.Point(355, 192);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(75, 23);
			this.btnPreview.TabIndex = 2;
			this.btnPreview.Text = "Pre&view";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnDeleteReport
			// 
			this.btnDeleteReport.Location = new System.Drawing.Point(355, 312);
			this.btnDeleteReport.Name = "btnDeleteReport";
			this.btnDeleteReport.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteReport.TabIndex = 3;
			this.btnDeleteReport.Text = "&Delete";
			this.btnDeleteReport.UseVisualStyleBackColor = true;
			this.btnDeleteReport.Click += new System.EventHandler(this.btnDeleteReport_Click);
			// 
			// btnExpandTree
			// 
			this.btnExpandTree.Location = new System.Drawing.Point(355, 69);
			this.btnExpandTree.Name = "btnExpandTree";
			this.btnExpandTree.Size = new System.Drawing.Size(75, 23);
			this.btnExpandTree.TabIndex = 4;
			this.btnExpandTree.Text = "&Expand List";
			this.btnExpandTree.UseVisualStyleBackColor = true;
			this.btnExpandTree.Click += new System.EventHandler(this.btnExpandTree_Click);
			// 
			// btnCollapseTree
			// 
			this.btnCollapseTree.Location = new System.Drawing.Point(355, 106);
			this.btnCollapseTree.Name = "btnCollapseTree";
			this.btnCollapseTree.Size = new System.Drawing.Size(75, 23);
			this.btnCollapseTree.TabIndex = 5;
			this.btnCollapseTree.Text = "&Collapse List";
			this.btnCollapseTree.UseVisualStyleBackColor = true;
			this.btnCollapseTree.Click += new System.EventHandler(this.btnCollapseTree_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.BackgroundImage = global::RptPracticeDiagnostic.Properties.Resources.icon_help_with_circle;
			this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnHelp.FlatAppearance.BorderSize = 0;
			this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelp.Location = new System.Drawing.Point(400, 12);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(30, 32);
			this.btnHelp.TabIndex = 15;
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// AdvisorHistoryReport
			// 
			this.AcceptButton = this.btnPreview;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(442, 524);
			this.ControlBox = false;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCollapseTree);
			this.Controls.Add(this.btnExpandTree);
			this.Controls.Add(this.btnDeleteReport);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.treeViewAdvisor);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvisorHistoryReport";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Practice Advisor Report History";
			this.ResumeLayout(false);

        }
        #endregion

        #region file functions
        /// <summary>
        /// parse the file path
        /// return the date prefix of the file (2005 10 03 for Oct. 3, 2005)
        /// </summary>
        /// <param name="pathAndFileName"></param>
        /// <returns></returns>
        private static string ConvertFileNameToDayString(string pathAndFileName, ReportTypes reportType)
        {
            // ParseFileName returns "" when the name lacks the prefix; results of 5 characters or
            // fewer skip conversion and are returned as they are.
            string dateChars = ParseFileName(pathAndFileName, reportType);
            if (dateChars.Length > 5)
            {
                string[] dateString = dateChars.Split('.');
                if (dateString != null)
                {
                    if (dateString.Length > 0)
                    {
                        dateChars = ConvertDateNumbersToDateString(dateString[0]);
                    }
                }
            }
            return dateChars;
        }
        /// <summary>
        /// Same steps as ConvertFileNameToDayString; ConvertDateNumbersToDateString decides from
        /// the digit count whether a date or a time comes out.
        /// </summary>
        private static string ConvertFileNameToDateString(string pathAndFileName, ReportTypes reportType)
        {
            string dateChars = ParseFileName(pathAndFileName, reportType);
            if (dateChars.Length > 5)
            {
                string[] dateString = dateChars.Split('.');
                if (dateString != null)
                {
                    if (dateString.Length > 0)
                    {
                        dateChars = ConvertDateNumbersToDateString(dateString[0]);
                    }
                }
            }
            return dateChars;
        }
        /// <summary>
        /// Eight digits are read as yyyyMMdd and give a date; twelve or more are read as
        /// yyyyMMddHHmm and give a time, with any further characters appended in parentheses.
        /// Example: "200510031430v2" gives 14:30 formatted with hh:mm tt followed by " (v2)". Any
        /// other length, a non-numeric field or an impossible date (month 13 makes the DateTime
        /// constructor throw) returns the input unchanged.
        /// </summary>
        private static string ConvertDateNumbersToDateString(string dateChars)
        {
            string s = dateChars;
            string d = string.Empty;
            int month = 0;
            int day = 0;
            int year = 0;
            try
            {
                if (dateChars.Length == 8)
                {
                    year = Int32.Parse(dateChars.Substring(0, 4));
                    month = Int32.Parse(dateChars.Substring(4, 2));
                    day = Int32.Parse(dateChars.Substring(6, 2));
                    System.DateTime dtParam = new System.DateTime(year, month, day, 1, 1, 1);
                    s = DateUtilities.DateToString(dtParam, "MM/dd/yyyy");
                }
                else if (dateChars.Length > 11)
                {
                    year = Int32.Parse(dateChars.Substring(0, 4));
                    month = Int32.Parse(dateChars.Substring(4, 2));
                    day = Int32.Parse(dateChars.Substring(6, 2));
                    int hour = Int32.Parse(dateChars.Substring(8, 2));
                    int minute = Int32.Parse(dateChars.Substring(10, 2));
                    System.DateTime dtParam = new System.DateTime(year, month, day, hour, minute, 1);
                    s = DateUtilities.DateToString(dtParam, "hh:mm tt");
                    // Characters past the twelve timestamp digits are kept as a suffix;
                    // GetDateString later strips the parentheses off again to rebuild the file
                    // name.
                    if (dateChars.Length > 12)
                    {
                        string dTemp = dateChars.Substring(12);
                        s = s + " (" + dTemp + ")";
                    }
                }
            }
            catch
            {
                // The error is only logged; s still holds the original input because it is
                // assigned only after a successful format.
                Console.WriteLine("unknown format for History Report file");
            }

            return s;
        }
        /// <summary>
        /// Takes the text after the last backslash and, if it starts with the type name
        /// (case-insensitive), returns the rest, otherwise "". Example: "C:\R\Advisor20051003" with
        /// PracticeAdvisor yields "20051003". With no backslash LastIndexOf gives -1, so s becomes
        /// 0 and the whole string is tested; a trailing backslash leaves only its last character.
        /// </summary>
        private static string ParseFileName(string pathAndFileName, ReportTypes reportType)
        {
            int s = pathAndFileName.LastIndexOf('\\');
            s++;
            if (s >= pathAndFileName.Length)
            {
                s = pathAndFileName.Length - 1;
            }
            string fileName = string.Empty;
            if (s >= 0)	//all "HubbleReport" files must have the prefix HubbleReport{time stamp}.
            {
                fileName = pathAndFileName.Substring(s);
            }
            string s1 = string.Empty;
            // The name must be strictly longer than the prefix, so a bare "Advisor" yields "". If
            // GetReportTypeName returns "" for an unlisted type, iLen is 0 and the whole file name
            // is returned.
            int iLen = GetReportTypeName(reportType).Length;
            if (fileName.Length > iLen)	//all "HubbleReport" files must have the prefix HubbleReport{time stamp}.
            {
                if (string.Compare(fileName.Substring(0, iLen),
                    GetReportTypeName(reportType), true) == 0)
                {
                    s1 = fileName.Substring(iLen);	//the length of the date code (yymmdd)
                }
            }
            return s1;
        }
        #endregion

        #region button events
        /// <summary>
        /// Enter reaches here as well, since the designer makes this the form's AcceptButton.
        /// </summary>
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            // 01/12/2017 PAS-1618:
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            TreeNode selectedNode = this.treeViewAdvisor.SelectedNode;
            // Only level-2 file nodes name a report; root and day nodes do nothing here.
            if (selectedNode.Level > 1)
            {
                string path = string.Empty;
                string fileName = string.Empty;
                // Only the path and fileName parts are passed on; the combined return value is
                // only checked for being non-empty.
                if (GetPathAndFileNameString(selectedNode, ref path, ref fileName).Length > 0)
                {
                    var selectedReport = GetReportTypeFromNode(selectedNode);
                    AdvisorUtilities.PreviewReports(path, fileName, selectedReport);
                    treeViewAdvisor.Focus();
                }
            }
            // 04 / 13 / 2017 PAS - 1618:
            Cursor.Current = currentCursor;
        }

        /// <summary>
        /// Climbs Parent links to the level-0 root and maps its text back to a type; unmatched text
        /// defaults to PracticeAdvisor, so these literals must stay equal to those in
        /// PopulateTreeView.
        /// </summary>
        private ReportTypes GetReportTypeFromNode(TreeNode selectedNode)
        {
            var result = ReportTypes.PracticeAdvisor;
            var node = selectedNode;
            var level = selectedNode.Level;
            while (level > 0)
            {
                node = node.Parent;
                level = node.Level;
            }
            switch (node.Text)
            {
                case "Practice Advisor Report":
                    result = ReportTypes.PracticeAdvisor;
                    break;
                case "Daily Huddle Report":
                    result = ReportTypes.DailyHuddle;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Get the path and filename string based on the node selected
        /// </summary>
        /// <param name="selectedNode"></param>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetPathAndFileNameString(TreeNode selectedNode,
            ref string path, ref string fileName)
        {
            // Reverses the listing: the file name is the type prefix plus what GetDateString
            // recovers from the day and time labels, and the folder is the day label run through
            // AdvisorUtilities.ParseMonthYearString, placed under "Reports\AdvisorReports\Advisor"
            // or "Reports\HuddleReports\Huddle" beneath RegFuncs.GetDatabasePath(). Returns path,
            // backslash and name, or "" when either part is one character or empty, which callers
            // treat as nothing to do.
            string fullPathAndName = string.Empty;
            #region build path and filename
            fileName = string.Empty;
            string timeString = GetDateString(selectedNode);	//this is the date stamp
            ReportTypes selectedReport = GetReportTypeFromNode(selectedNode);
            fileName = GetReportTypeName(selectedReport) + timeString;
            // Callers pass only level-2 nodes, so Parent is the day node.
            TreeNode parentNode = selectedNode.Parent;
            path = AdvisorUtilities.ParseMonthYearString(parentNode.Text);
            string applicationPath = "Reports\\" + GetReportTypeName(selectedReport) + "Reports\\" + GetReportTypeName(selectedReport);
            path = RegFuncs.GetDatabasePath() + applicationPath + path;
            System.Diagnostics.Debug.WriteLine("Title = " + selectedNode.Text);
            System.Diagnostics.Debug.WriteLine("   parent = " + parentNode.Text);
            System.Diagnostics.Debug.WriteLine("FilePath = " + path);
            System.Diagnostics.Debug.WriteLine("FileName = " + fileName);
            if (path.Length > 1 && fileName.Length > 1)
            {
                fullPathAndName = path + "\\" + fileName;
            }
            #endregion
            return fullPathAndName;
        }
        /// <summary>
        /// Joins the day and time labels, e.g. "10/03/2005" + " " + "02:30 PM" is 19 characters
        /// when they follow MM/dd/yyyy and hh:mm tt, and hands those 19 to
        /// AdvisorUtilities.ParseDateString. A time label "02:30 PM (v2)" makes the joined string
        /// 24 long; from index 21 that is "v2)", and dropping the last character leaves "v2",
        /// appended to the parsed date. If the string is shorter than 19 or parsing returns "", the
        /// joined label text is returned as it is.
        /// </summary>
        private string GetDateString(TreeNode node)
        {
            string fileDate = string.Empty;	//to return the date string
            string verNum = string.Empty;		//to return the version number if it exists
            string s = string.Empty;
            string s2 = string.Empty;
            // This runs outside the try, so a node without a parent throws to the caller; callers
            // only pass level-2 nodes.
            string dateString = node.Parent.Text + " " + node.Text;
            try
            {
                if (dateString.Length >= 19)
                {
                    #region strip the version number information
                    if (dateString.Length >= 21)
                    {
                        verNum = dateString.Substring(21);	//21 not used
                        if (verNum.Length > 1)
                        {
                            verNum = verNum.Substring(0, verNum.Length - 1);
                        }
                    }
                    #endregion
                    #region format file date or default to functional "showreport"
                    string s4 = dateString.Substring(0, 19);
                    fileDate = AdvisorUtilities.ParseDateString(s4);
                    if (fileDate.Length < 1)
                    {
                        fileDate = dateString;
                    }
                    else
                    {
                        fileDate += verNum;
                    }
                    #endregion
                }
                else
                {
                    fileDate = dateString;
                }
            }
            catch
            {
                // On an exception fileDate keeps whatever was assigned before it, possibly "".
                Console.WriteLine("invalid date string");
            }
            return fileDate;
        }
        private void btnDeleteReport_Click(object sender, System.EventArgs e)
        {
            DeleteNode();
        }
        #endregion

        /// <summary>
        /// Deletion needs a level-2 node, administrator rights from Password.CheckRights and a Yes
        /// answer; the tree node is removed only after AdvisorUtilities.DeleteReport is called with
        /// a non-empty path. Both the Delete button and the Delete key come through here.
        /// </summary>
        private void DeleteNode()
        {
            TreeNode selectedNode = this.treeViewAdvisor.SelectedNode;
            if (selectedNode != null && selectedNode.Level > 1)
            {
                if (Password.CheckRights(EPermission.Administrator))
                {
                    if (MessageBox.Show(
                        "The selected report will be deleted. Continue?",
                        "Practice Advisor",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        #region parse the date
                        string path = string.Empty;
                        string fileName = string.Empty;
                        if (GetPathAndFileNameString(selectedNode, ref path, ref fileName).Length > 0)
                        {
                            AdvisorUtilities.DeleteReport(path, fileName);
                            RemoveNode(selectedNode);
                        }
                        #endregion
                    }
                }
                // Focus returns to the tree whenever a file node was selected, even when rights
                // are lacking or the user answers No.
                treeViewAdvisor.Focus();
            }
        }

        /// <summary>
        /// Removes a file node and selects a neighbour so the tree keeps a useful selection. If
        /// files remain under the same day node, the node now at the removed index is selected, or
        /// the last one if the removed node was last. If the day node is left empty it is removed
        /// too, and selection moves among the remaining day nodes under the root.
        /// </summary>
        private void RemoveNode(TreeNode nodeToDelete)
        {
            #region save the parent of the node to be deleted for later use
            TreeNode dayNode = nodeToDelete.Parent;
            TreeNode monthNode = dayNode.Parent;
            //need to find the last day in month to select after deleting the last day node
            int nodeToDeleteIndex = nodeToDelete.Index;
            nodeToDelete.Remove();
            #endregion
            #region save the day nodes for the month; find the parent day node (a child node of the month node)
            TreeNodeCollection theDays = dayNode.Nodes;
            if (theDays != null && theDays.Count > 0)
            {
                // Example: deleting index 2 of three files leaves two, so the index is clamped to
                // 1, the new last file.
                if (nodeToDeleteIndex >= theDays.Count)
                {	//make sure it's in bounds
                    nodeToDeleteIndex = theDays.Count - 1;
                }
                while (nodeToDeleteIndex >= 0 && theDays[nodeToDeleteIndex] == null)
                {	//walk backwards 'i' until not null
                    nodeToDeleteIndex--;
                }
                treeViewAdvisor.SelectedNode = theDays[nodeToDeleteIndex];
            }
            #endregion
            else
            {	//no more day nodes in this month - find the days in the next month
                // Captured before Remove; tmpDayNodeIndex keeps the unclamped value so the code
                // below can tell whether clamping happened.
                int parentDayNodeIndex = dayNode.Index;
                int tmpDayNodeIndex = parentDayNodeIndex;
                dayNode.Remove();
                TreeNodeCollection theMonths = monthNode.Nodes;
                // If no day nodes are left under the root, nothing is selected here.
                if (theMonths != null && theMonths.Count > 0)
                {
                    #region find the parent day node (a child node of the aDay)
                    if (parentDayNodeIndex >= theMonths.Count)
                    {	//make sure it's in bounds
                        parentDayNodeIndex = theMonths.Count - 1;
                    }
                    while (parentDayNodeIndex >= 0 && theMonths[parentDayNodeIndex] == null)
                    {	//walk backwards 'i' until not null
                        parentDayNodeIndex--;
                    }
                    int monthParentIndex = parentDayNodeIndex;
                    dayNode = theMonths[parentDayNodeIndex];
                    theDays = dayNode.Nodes;
                    #endregion
                    if (theDays != null && theDays.Count > 0)
                    {
                        // Equal indexes mean the removed day was not last, so the day that slid
                        // into its place gets its first file selected. Example: days [A,B,C] with
                        // B emptied: C moves to index 1 and its first file is selected; if C was
                        // emptied the index clamps from 2 to 1 and B's last file is selected
                        // instead.
                        if (tmpDayNodeIndex == parentDayNodeIndex)
                        {	//try the next previous month parent node
                            treeViewAdvisor.SelectedNode = theDays[0];
                            return;
                        }

                        int childIndex = theDays.Count - 1;
                        while ((childIndex >= 0) && (theDays[childIndex] == null))
                        {	//find the last non-null child
                            childIndex--;
                        }
                        treeViewAdvisor.SelectedNode = theDays[childIndex];
                    }
                }
            }
        }

        #region tree events
        /// <summary>
        /// Preview and Delete are enabled only for level-2 file nodes, matching the Level &gt; 1
        /// checks in btnPreview_Click and DeleteNode.
        /// </summary>
        private void treeViewAdvisor_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //enable the reprint button on leaf (node) selection ONLY
            if (treeViewAdvisor.SelectedNode.Level < 2)
            {
                this.btnPreview.Enabled = false;
                this.btnDeleteReport.Enabled = false;
            }
            else
            {
                this.btnPreview.Enabled = true;
                this.btnDeleteReport.Enabled = true;
            }
        }

        private void btnExpandTree_Click(object sender, EventArgs e)
        {
            // The buttons stay disabled after expanding or collapsing until the next AfterSelect,
            // even if a file node is still selected.
            treeViewAdvisor.ExpandAll();
            this.btnPreview.Enabled = false;
            this.btnDeleteReport.Enabled = false;
        }

        private void btnCollapseTree_Click(object sender, EventArgs e)
        {
            treeViewAdvisor.CollapseAll();
            this.btnPreview.Enabled = false;
            this.btnDeleteReport.Enabled = false;
        }

        private void treeViewAdvisor_KeyUp(object sender, KeyEventArgs e)
        {
            // Goes through the same rights check and confirmation as the Delete button.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteNode();
            }
        }
        #endregion

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ContextSensitiveHelpController.OpenHelp(HelpTopic.PracticePerformanceAdvisor);
        }

        /// <summary>
        /// Returns "Advisor" or "Huddle"; any other enum value gives "", which ParseFileName and
        /// GetPathAndFileNameString then use as an empty prefix.
        /// </summary>
        private static string GetReportTypeName(ReportTypes reportType)
        {
            string retVal = string.Empty;
            switch (reportType)
            {
                case ReportTypes.PracticeAdvisor:
                    retVal = ADVISOR;
                    break;
                case ReportTypes.DailyHuddle:
                    retVal = HUDDLE;
                    break;
            }
            return retVal;
        }

    }
}
