using Rallato.Controls.TxPresenter;
using Rallato.Controls;
using Rallato.Shared.Nondb;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Dialog that edits the section list and print prompt stored in caseOutlineSetup.xml under the
	/// patient education folder. Saving happens only through OK; Cancel closes without writing.
	/// </summary>
	public class CaseOutlineSetup : System.Windows.Forms.Form
	{
        private Infragistics.Win.Misc.UltraButton MoveUp;
		private Infragistics.Win.Misc.UltraButton Cancel;
		private Infragistics.Win.Misc.UltraButton OK;
		private Infragistics.Win.Misc.UltraButton MoveDown;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.CheckedListBox outlineCheckedListBox;
		private System.ComponentModel.Container components = null;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor printSelectedCase;
        string m_PatEdFolder = null;
        /// <summary>
        /// The path is built once and cached, and it always ends with a backslash so a file name
        /// can be appended directly. On an access or IO error it shows a message and returns an
        /// empty string without caching, so the next access tries again and callers get a bare file
        /// name.
        /// </summary>
        private string PatientEducationFolder
        {
            get
            {
                if (m_PatEdFolder == null)
                {
                    m_PatEdFolder = RegFuncs.GetDatabasePath() + "pated\\";
                    if (!Directory.Exists(m_PatEdFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(m_PatEdFolder);
                        }
                        catch (UnauthorizedAccessException eq)
                        {
                            System.Console.WriteLine("Error" + eq.Message);
                            MessageBox.Show("Not authorized to create the directory " + m_PatEdFolder + ".");
                            return String.Empty;
                        }
                        catch (IOException rb)
                        {
                            System.Console.WriteLine("Error" + rb.Message);
                            System.Windows.Forms.MessageBox.Show(rb.Message);
                            return String.Empty;
                        }
                        catch
                        {
                            System.Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
                        }
                    }
                }
                return m_PatEdFolder;
            }
        }
        private bool CanDoImaging
        {
            get
            {
                if (Img.Image.RallatoImage.Service.CanDoImaging())
                    return true;
                else
                    return false;
                
            }
        }

		/// <summary>
		/// The buttons stay disabled until an item is selected. ReadXMLFile must run before
		/// AddItemsToCheckedListBox so saved order and check states win, and only sections missing
		/// from the file are appended with their defaults.
		/// </summary>
		public CaseOutlineSetup()
		{
			InitializeComponent();
            this.MoveDown.Enabled = false;
            this.MoveUp.Enabled = false;

            ReadXMLFile();
            AddItemsToCheckedListBox();
        }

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

		//this procedure is used to add your own string to the checklistbox
		public void AddItemsToCheckedListBox()
		{
            bool itemFound = false;

            //add Patient Chart (Charting View) if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so the move buttons are
                // updated on every step, and the last item scanned is left selected.
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Chart (Charting View)")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
              this.outlineCheckedListBox.Items.Add("Patient Chart (Charting View)", CheckState.Checked);
            }

            itemFound = false;

            //add Patient Chart (Arch View) if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Chart (Arch View)")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Patient Chart (Arch View)", CheckState.Unchecked);
            }

            itemFound = false;

            //add Patient Chart (Model View) if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Chart (Model View)")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Patient Chart (Model View)", CheckState.Unchecked);
            }

            // Image sections are only added as defaults when imaging is available. If they were
            // already read from the file they stay in the list either way.
            if (CanDoImaging)
            {
                itemFound = false;
                //add Patient Images-Most Recent Exam if the value was not retrieved from the xml file
                for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
                {
                    this.outlineCheckedListBox.SelectedIndex = i;
                    if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Images-Most Recent Exam")
                    {
                        itemFound = true;
                        break;
                    }
                }

                if (!itemFound)
                {
                    this.outlineCheckedListBox.Items.Add("Patient Images-Most Recent Exam", CheckState.Unchecked);
                }

                itemFound = false;
                //add Patient Images-Affected Teeth in Case if the value was not retrieved from the xml file
                for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
                {
                    this.outlineCheckedListBox.SelectedIndex = i;
                    if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Images-Affected Teeth in Case")
                    {
                        itemFound = true;
                        break;
                    }
                }

                if (!itemFound)
                {
                    this.outlineCheckedListBox.Items.Add("Patient Images-Affected Teeth in Case", CheckState.Unchecked);
                }
            }

            itemFound = false;
            //add Patient education topics if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Patient Education Topics")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Patient Education Topics", CheckState.Checked);
            }

            itemFound = false;
            //add Insurance benefit information if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Insurance Benefit Information")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Insurance Benefit Information", CheckState.Unchecked);
            }

            itemFound = false;
            //add Case details if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Case Detail")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Case Detail", CheckState.Checked);
            }

            itemFound = false;
            //add consent forms if the value was not retrieved from the xml file
            for (int i = 0; i < this.outlineCheckedListBox.Items.Count; i++)
            {
                this.outlineCheckedListBox.SelectedIndex = i;
                if (this.outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem) == "Informed Consent Form(s)")
                {
                    itemFound = true;
                    break;
                }
            }

            if (!itemFound)
            {
                this.outlineCheckedListBox.Items.Add("Informed Consent Form(s)", CheckState.Checked);
            }
		}

		#region Initialize Component
		private void InitializeComponent()
		{
			this.MoveUp = new Infragistics.Win.Misc.UltraButton();
			this.Cancel = new Infragistics.Win.Misc.UltraButton();
			this.OK = new Infragistics.Win.Misc.UltraButton();
			this.MoveDown = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.outlineCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.printSelectedCase = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.SuspendLayout();
			// 
			// MoveUp
			// 
			this.MoveUp.Location = new System.Drawing.Point(312, 40);
			this.MoveUp.Name = "MoveUp";
			this.MoveUp.Size = new System.Drawing.Size(88, 23);
			this.MoveUp.TabIndex = 0;
			this.MoveUp.Text = "Move &Up";
			this.MoveUp.Click += new System.EventHandler(this.MoveUp_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(312, 280);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(88, 23);
			this.Cancel.TabIndex = 1;
			this.Cancel.Text = "Cancel";
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Location = new System.Drawing.Point(312, 248);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(88, 23);
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// MoveDown
			// 
			this.MoveDown.Location = new System.Drawing.Point(312, 72);
			this.MoveDown.Name = "MoveDown";
			this.MoveDown.Size = new System.Drawing.Size(88, 23);
			this.MoveDown.TabIndex = 3;
			this.MoveDown.Text = "Move &Down";
			this.MoveDown.Click += new System.EventHandler(this.MoveDown_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 8);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(376, 23);
			this.ultraLabel1.TabIndex = 4;
			this.ultraLabel1.Text = "Set the default content and sequence for Case Presentations:";
			// 
			// outlineCheckedListBox
			// 
			this.outlineCheckedListBox.CheckOnClick = true;
			this.outlineCheckedListBox.Location = new System.Drawing.Point(16, 40);
			this.outlineCheckedListBox.Name = "outlineCheckedListBox";
			this.outlineCheckedListBox.Size = new System.Drawing.Size(280, 259);
			this.outlineCheckedListBox.TabIndex = 5;
			this.outlineCheckedListBox.ThreeDCheckBoxes = true;
			this.outlineCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
			// 
			// printSelectedCase
			// 
			this.printSelectedCase.Checked = true;
			this.printSelectedCase.CheckState = System.Windows.Forms.CheckState.Checked;
			this.printSelectedCase.Location = new System.Drawing.Point(16, 312);
			this.printSelectedCase.Name = "printSelectedCase";
			this.printSelectedCase.Size = new System.Drawing.Size(280, 20);
			this.printSelectedCase.TabIndex = 6;
			this.printSelectedCase.Text = "Prompt User to Print Selected Case";
			// 
			// CaseOutlineSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(410, 346);
			this.Controls.Add(this.printSelectedCase);
			this.Controls.Add(this.outlineCheckedListBox);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.MoveDown);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.MoveUp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CaseOutlineSetup";
			this.Text = "Case Presentation Outline Setup";
			this.ResumeLayout(false);

		}
		#endregion

		//use this procedure to move the items in the checkedlistbox up
		private void MoveUp_Click(object sender, System.EventArgs e)
		{
			// Nothing happens when no item is selected.
			if ( outlineCheckedListBox.SelectedItem != null ) 
			{
				int index = outlineCheckedListBox.SelectedIndex;
				object item = outlineCheckedListBox.SelectedItem; 
				// The check state must be read before RemoveAt, because a removed and reinserted
				// item comes back unchecked.
				bool itemcheckstate = outlineCheckedListBox.GetItemChecked(index);
				// The top item cannot move up. With a single item the button can still be enabled,
				// so this check is what keeps the index from going to -1.
				if ( index != 0 )  
				{
					outlineCheckedListBox.Items.RemoveAt( index );
					outlineCheckedListBox.Items.Insert( --index, item ); 
					outlineCheckedListBox.SetItemChecked(index, itemcheckstate);
					// Reselecting the moved item raises SelectedIndexChanged, which updates the
					// buttons for its new position.
					outlineCheckedListBox.SelectedIndex = index;
				}
			}
		}

		//use this procedure to move the items in the checkedlistbox down
		private void MoveDown_Click(object sender, System.EventArgs e)
		{ 
			if ( outlineCheckedListBox.SelectedItem != null ) 
			{
				int index = outlineCheckedListBox.SelectedIndex;
				object item = outlineCheckedListBox.SelectedItem; 
				// The check state is captured before removal for the same reason as in
				// MoveUp_Click.
				bool itemcheckstate = outlineCheckedListBox.GetItemChecked( index );
				// The last item cannot move down.
				if ( index != ( outlineCheckedListBox.Items.Count - 1 ) ) 
				{
					outlineCheckedListBox.Items.RemoveAt( index );
					outlineCheckedListBox.Items.Insert( ++index, item ); 
					outlineCheckedListBox.SetItemChecked(index, itemcheckstate);
					outlineCheckedListBox.SelectedIndex = index;
				}
			}
		}

        //this procedure will let you know if for which item you clicked for
        //you will need this to enable or disable the buttons accordingly
        private void SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Buttons start enabled and are then turned off at the list edges. A list of one item
            // is both first and last, and only MoveDown is disabled for it.
            if (outlineCheckedListBox.SelectedItem != null)
            {
                MoveDown.Enabled = true;
                MoveUp.Enabled = true;

                //get the index of the current selected item
                int currentIndex = outlineCheckedListBox.SelectedIndex;

                //if the current select item is the last in the list then disable the movedown button
                if (currentIndex == (outlineCheckedListBox.Items.Count - 1))
                {
                    MoveDown.Enabled = false;
                }
                else
                {
                    if (currentIndex == 0)
                    {
                        MoveUp.Enabled = false;
                    }
                }
            }
            else
            {
                MoveDown.Enabled = false;
                MoveUp.Enabled = false;
            }
        }

        //this procedure reads the xml file
        private void ReadXMLFile()
        {
            // Reads the saved outline. A missing file returns early and leaves the list empty, so
            // every section then gets its default.
            string Path = this.PatientEducationFolder + "caseOutlineSetup.xml";
            //create an xml Document
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the load from fetching any external DTDs or entities
            // referenced by the file.
            xmlDoc.XmlResolver = null;
            //try loading the document
            try
            {
                //load the document
                xmlDoc.Load(Path);
            }
            catch (FileNotFoundException)
            {
                //if the file is not found return since there
                //was nothing to get from the file
                return;
            }
            catch (DirectoryNotFoundException)
            {
                //the folder does not exist, so there is nothing to read
                return;
            }
            catch (XmlException Ex)
            {
                //the file could not be parsed, so the defaults are used
                System.Console.WriteLine("Error caught in ReadXMLFile : " + Ex.Message);
                return;
            }

            //create a reader
            XmlTextReader xmlReader = new XmlTextReader(Path);

            //get the attributes from the file
            string printUserAtributeValue = xmlReader.GetAttribute("PromptUserToPrint");
            System.Xml.XmlNode printUserNode;
            System.Xml.XmlNodeList printUserList;

            //get the element that matches the tage name
            printUserList = xmlDoc.GetElementsByTagName("PromptUserToPrint");
            //get the item with the matching index
            printUserNode = printUserList[0];

            // Any text other than exactly "true" unchecks the print prompt. If the element is
            // missing, the designer default of checked is kept.
            if (printUserList != null)
            {
                //get the first item in the list
                System.Xml.XmlNode item = printUserList[0];
                //if the item is not null
                if (item != null)
                {
                    //get the inner text of the item
                    string printUser = item.InnerText;
                    //check if the attribute has the selected flag and checked value
                    if(printUser == "true")
                    {
                        this.printSelectedCase.Checked = true; 
                    }
                    else
                    {
                        this.printSelectedCase.Checked = false;
                    }
                }
            }

            // Stays 0 when NoOfItems is missing or cannot be parsed, and then no saved items are
            // read.
            int noOfItems = 0;
            System.Xml.XmlNode noOfitemsNode;
            System.Xml.XmlNodeList noOfitemsList;

            //get the element that matches the tage name
            noOfitemsList = xmlDoc.GetElementsByTagName("NoOfItems");
            //get the item with the matching index
            noOfitemsNode = noOfitemsList[0];

            if (noOfitemsList != null)
            {
                //get the first item in the list
                System.Xml.XmlNode item = noOfitemsList[0];
                //if the item is not null
                if (item != null)
                {
                    //get the inner text of the item
                    string items = item.InnerText;
                    //try to parse the value to convert it to int
                    try
                    {
                        noOfItems = int.Parse(items);
                    }
                    catch (Exception Ex)
                    {
                        System.Console.WriteLine("an unexcepted error occured in the parse : " + Ex.Message);
                    }
                }
            }

            //we need to write to the string based on the number of items
            for (int i = 0; i < noOfItems; i++)
            {
                //get the tage name of the node
                string tageName = "item" + i.ToString();
                System.Xml.XmlNode currentNode;
                System.Xml.XmlNodeList currentList;

                //get the element that matches the tage name
                currentList = xmlDoc.GetElementsByTagName(tageName);
                //get the item with the matching index
                currentNode = currentList[0];
                
                if (currentList != null)
                {
                    //get the first item in the list
                    System.Xml.XmlNode item = currentList[0];
                    //if the item is not null
                    if (item != null)
                    {
                        //try to get the value in the document
                        try
                        {
                            //get the inner text of the item
                            string value = item.InnerText;
                            //get the attribute of the item. (items are expected to have attributes)
                            XmlNode attribute = item.Attributes.GetNamedItem("selected");
                            //check if the attribute has the selected flag and checked value
                            if (attribute != null && attribute.InnerText == "true")
                            {
                                //add the item to the list with checked state
                                this.outlineCheckedListBox.Items.Add( value, CheckState.Checked);
                            }
                            else
                            {
                                //add the item to the list with unchecked state
                                this.outlineCheckedListBox.Items.Add(value, CheckState.Unchecked);
                            }
                        }
                        catch(Exception Ex)
                        {
                            // A failure on one item is logged and that item is skipped, and
                            // reading continues with the next.
                            System.Console.WriteLine("Error caught in ReadXMLFile : " + Ex.Message);
                        }
                    }
                }
            }
        }

        //this procedure writes to the xml file
        private void WriteToXMLFile()
        {
            // Rewrites the whole file from the current list. Earlier contents are discarded and
            // never merged.
            string Path = this.PatientEducationFolder + "caseOutlineSetup.xml";
            //Create an XmlDocument object.
            XmlDocument xmlDoc = new XmlDocument(); 
            xmlDoc.XmlResolver = null;
            //clear the learning file
            //(IMPORTANT PART)
            //the next ie code block removes all the elements in the xml doc
            //and sets a bare minimum header to the doc
            //I do not know any other way to clear the nodes while maintaining the header
            try 
            { 
                xmlDoc.Load(Path); //load the xml file
            
                xmlDoc.RemoveAll();
                // Overwrites the file with only a declaration and a Root element. Close ends the
                // open Root, so reloading gives an empty document whose DocumentElement is Root.
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(Path, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented ;
                xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlWriter.WriteStartElement("Root");
                xmlWriter.Close();
                
                xmlDoc.Load(Path);
            }
            catch (Exception ex) when (ex is System.IO.FileNotFoundException || ex is XmlException)
            {
                // When there is no file yet, or it cannot be parsed, the same empty Root skeleton
                // is created so the later code always has a root node.
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(Path, System.Text.Encoding.UTF8);
                
                xmlWriter.Formatting = Formatting.Indented ;
                xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                xmlWriter.WriteStartElement("Root");
                xmlWriter.Close();
                
                xmlDoc.Load(Path);
            } 
            // Get the root node.
            XmlNode rootNode = xmlDoc.DocumentElement;
            int index = 0;

            //set the nodes with the name and attribute
            for (int i = 0; i < outlineCheckedListBox.Items.Count; i++)
            {
                // index always equals i, so the element names run item0, item1 and so on in
                // display order. That numbering is exactly what ReadXMLFile walks.
                string tne = "item" + index.ToString();
                XmlElement el = xmlDoc.CreateElement(tne);
                // Selecting each item raises SelectedIndexChanged and leaves the last item
                // selected. The text is taken from the selection, while the check state is read by
                // position.
                outlineCheckedListBox.SelectedIndex = i;
                XmlText tx = xmlDoc.CreateTextNode(outlineCheckedListBox.GetItemText(outlineCheckedListBox.SelectedItem));
                if (outlineCheckedListBox.GetItemChecked(i))
                {
                    el.SetAttribute("selected", "true");
                }
                else
                {
                    el.SetAttribute("selected", "false");
                }
                rootNode.AppendChild(el);
                el.AppendChild(tx);
                index++;
            }

            //sets the number of items in the checkedlistbox
            {
                // The count has to match the number of item elements, because the reader stops
                // after that many. Example: seven sections are written as item0 to item6 with
                // NoOfItems 7.
                XmlElement nOfItemsNode = xmlDoc.CreateElement("NoOfItems");
                XmlText nOfItemsText = xmlDoc.CreateTextNode(index.ToString());
                nOfItemsNode.AppendChild(nOfItemsText);
                rootNode.AppendChild(nOfItemsNode);
            }

            //sets if the printPresenter should prompt user to print
            {
                // Stored as the literal strings "true" and "false", matching the exact comparison
                // made when reading.
                XmlElement printUserNode = xmlDoc.CreateElement("PromptUserToPrint");
                XmlText printUserText = xmlDoc.CreateTextNode(printSelectedCase.Checked ? "true" : "false");
                printUserNode.AppendChild(printUserText);
                rootNode.AppendChild(printUserNode);
            }
            //save the xml file
            xmlDoc.Save(Path);
        }

        //this procedure is used save the items and the format of the checkedlistbox
        //when you click ok it saves it
        private void OK_Click(object sender, System.EventArgs e)
        {
            // The OK button's DialogResult closes the dialog after this handler returns, so the
            // file is written before the caller sees OK.
            WriteToXMLFile();
        }
    }
}
