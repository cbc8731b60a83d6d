/*
 * Lets a user set up a welcome page: an image file and where it sits, a block of practice text and
 * where it sits, and whether the page is shown at all. All of it is kept in Welcome.xml inside the
 * pated subfolder of the database path. The constructor builds the controls, fills both location
 * lists, then loads the XML into them, so saved location names can be matched against list items.
 * Check boxes decide which inputs are enabled, and one can pull practice details into the text
 * fields when a patient is set. On OK the chosen image is copied into the same folder if needed,
 * and the XML file is rewritten before the form closes.
 */
using Rallato.Common;
using Rallato.POAssist;
using Rallato.PORep.Practice;
using Rallato.Shared.Nondb;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
namespace Rallato.Controls.Presenter
{
	public class WelcomePageSetup : Form
	{
		private UltraButton ultraButton1;
		private UltraButton ultraButton2;
		private UltraGroupBox ultraGroupBox1;
		private UltraLabel ultraLabel1;
		private UltraLabel ultraLabel2;
		private UltraLabel ultraLabel3;
		private UltraComboEditor welcomePageImageLocation;
		private UltraTextEditor welcomePageImageFile;
		private UltraButton imageFileBrowse;
		private UltraGroupBox ultraGroupBox2;
		private UltraLabel ultraLabel4;
		private UltraComboEditor welcomePageTextLocation;
		private UltraCheckEditor practiceInfoTextCheck;
		private Patient m_SelectedPatient;
		private Container components;
		private UltraLabel ultraLabel5;
		private UltraLabel ultraLabel6;
		private UltraLabel ultraLabel7;
		private UltraLabel ultraLabel8;
		private UltraTextEditor practiceName;
		private UltraTextEditor addressLine1;
		private UltraTextEditor addressLine2;
		private UltraTextEditor addressLine3;
		private UltraTextEditor other2;
		private UltraTextEditor other1;
		private UltraTextEditor websiteAddress;
		private UltraLabel ultraLabel9;
		private UltraLabel ultraLabel10;
		private UltraLabel ultraLabel11;
		private UltraLabel ultraLabel12;
		private UltraTextEditor phone;
		private UltraCheckEditor welcomePageShowCheck;
		private string m_PatEdFolder;
		/// <summary>
		/// Set to true when ReadFromWelcomeXMLFile finds an imageLocation element.
		/// PopulateImageLocationComboBox applies its Stretch default only while this is false.
		/// </summary>
		private bool imageLocationSet;
		/// <summary>
		/// Set to true when the XML supplies a textLocation. PopulateTextLocationComboBox applies
		/// its Lower Left default only while this is false.
		/// </summary>
		private bool textLocationSet;
		/// <summary>
		/// The setter ignores null, so once a patient is stored it cannot be cleared through this
		/// property.
		/// </summary>
		private Patient Patient
		{
			get
			{
				return this.m_SelectedPatient;
			}
			set
			{
				if (value != null)
				{
					this.m_SelectedPatient = value;
				}
			}
		}
		/// <summary>
		/// Builds the folder path on first use and caches it in m_PatEdFolder. Both the XML file
		/// and copied images live here.
		/// </summary>
		private string PatientEducationFolder
		{
			get
			{
				if (this.m_PatEdFolder == null)
				{
					// The field is assigned before the directory is created. If creation fails
					// below, this read returns an empty string, but later reads find the field
					// already set and return the path without trying again.
					this.m_PatEdFolder = RegFuncs.GetDatabasePath() + "pated\\";
					if (!Directory.Exists(this.m_PatEdFolder))
					{
						try
						{
							Directory.CreateDirectory(this.m_PatEdFolder);
						}
						catch (UnauthorizedAccessException accessException)
						{
							Console.WriteLine("Error" + accessException.Message);
							MessageBox.Show("Not authorized to create the directory " + this.m_PatEdFolder + ".", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return string.Empty;
						}
						catch (IOException ioException)
						{
							Console.WriteLine("Error" + ioException.Message);
							MessageBox.Show(ioException.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return string.Empty;
						}
						catch
						{
							// Any other failure is only logged and falls through to return the
							// cached path.
							Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
						}
					}
				}
				return this.m_PatEdFolder;
			}
		}
		/// <summary>
		/// The order matters. The lists must hold their items before the XML is read so saved
		/// locations can be selected. The enable calls run last so they see the loaded check
		/// states.
		/// </summary>
		public WelcomePageSetup()
		{
			this.InitializeComponent();
			// For the Canada business rule region, the label for the third address line reads
			// "City, PV PC" instead of the default.
			if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
			{
				this.ultraLabel8.Text = "City, PV PC";
			}
			this.PopulateImageLocationComboBox();
			this.PopulateTextLocationComboBox();
			this.ReadFromWelcomeXMLFile();
			this.EnablePracticeInfoText(!this.practiceInfoTextCheck.Checked);
			// This call sets the same eight text fields as the line above. Its value therefore
			// decides their final state, and when the page is disabled all thirteen inputs end up
			// disabled.
			this.EnableInputBoxes(this.welcomePageShowCheck.Checked);
		}
		/// <summary>
		/// The patient is assigned only after the constructor has already loaded the XML. Any check
		/// box events raised during loading therefore run with no patient set.
		/// </summary>
		public static void LaunchForm(Patient selectedPatient)
		{
			WelcomePageSetup welcomePageSetup = new WelcomePageSetup();
			if (selectedPatient != null)
			{
				welcomePageSetup.Patient = selectedPatient;
			}
			welcomePageSetup.ShowDialog();
		}
		public static void LaunchForm()
		{
			WelcomePageSetup welcomePageSetup = new WelcomePageSetup();
			welcomePageSetup.ShowDialog();
		}
		/// <summary>
		/// ReadFromWelcomeXMLFile matches a saved imageLocation against these display strings.
		/// Renaming an item means older files no longer select it.
		/// </summary>
		private void PopulateImageLocationComboBox()
		{
			this.welcomePageImageLocation.Items.Add("Stretch");
			this.welcomePageImageLocation.Items.Add("Upper Left");
			this.welcomePageImageLocation.Items.Add("Upper Center");
			this.welcomePageImageLocation.Items.Add("Upper Right");
			this.welcomePageImageLocation.Items.Add("Middle Left");
			this.welcomePageImageLocation.Items.Add("Center");
			this.welcomePageImageLocation.Items.Add("Middle Right");
			this.welcomePageImageLocation.Items.Add("Lower Left");
			this.welcomePageImageLocation.Items.Add("Lower Center");
			this.welcomePageImageLocation.Items.Add("Lower Right");
			if (!this.imageLocationSet)
			{
				this.welcomePageImageLocation.Text = "Stretch";
			}
		}
		private void PopulateTextLocationComboBox()
		{
			this.welcomePageTextLocation.Items.Add("Upper Left");
			this.welcomePageTextLocation.Items.Add("Upper Center");
			this.welcomePageTextLocation.Items.Add("Upper Right");
			this.welcomePageTextLocation.Items.Add("Middle Left");
			this.welcomePageTextLocation.Items.Add("Center");
			this.welcomePageTextLocation.Items.Add("Middle Right");
			this.welcomePageTextLocation.Items.Add("Lower Left");
			this.welcomePageTextLocation.Items.Add("Lower Center");
			this.welcomePageTextLocation.Items.Add("Lower Right");
			if (!this.textLocationSet)
			{
				this.welcomePageTextLocation.Text = "Lower Left";
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. Enter triggers OK through AcceptButton, which runs OKButtonClick.
		/// Cancel closes with DialogResult.Cancel and saves nothing. The image path editor's
		/// MaxLength of 140 matches the check in imageFileBrowseClick.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraButton1 = new UltraButton();
			this.ultraButton2 = new UltraButton();
			this.welcomePageShowCheck = new UltraCheckEditor();
			this.ultraGroupBox1 = new UltraGroupBox();
			this.imageFileBrowse = new UltraButton();
			this.welcomePageImageFile = new UltraTextEditor();
			this.welcomePageImageLocation = new UltraComboEditor();
			this.ultraLabel3 = new UltraLabel();
			this.ultraLabel2 = new UltraLabel();
			this.ultraLabel1 = new UltraLabel();
			this.ultraGroupBox2 = new UltraGroupBox();
			this.other2 = new UltraTextEditor();
			this.other1 = new UltraTextEditor();
			this.websiteAddress = new UltraTextEditor();
			this.ultraLabel9 = new UltraLabel();
			this.ultraLabel10 = new UltraLabel();
			this.ultraLabel11 = new UltraLabel();
			this.ultraLabel12 = new UltraLabel();
			this.phone = new UltraTextEditor();
			this.addressLine3 = new UltraTextEditor();
			this.addressLine2 = new UltraTextEditor();
			this.addressLine1 = new UltraTextEditor();
			this.ultraLabel8 = new UltraLabel();
			this.ultraLabel7 = new UltraLabel();
			this.ultraLabel6 = new UltraLabel();
			this.practiceInfoTextCheck = new UltraCheckEditor();
			this.welcomePageTextLocation = new UltraComboEditor();
			this.ultraLabel4 = new UltraLabel();
			this.ultraLabel5 = new UltraLabel();
			this.practiceName = new UltraTextEditor();
			((ISupportInitialize)this.ultraGroupBox1).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((ISupportInitialize)this.welcomePageImageFile).BeginInit();
			((ISupportInitialize)this.welcomePageImageLocation).BeginInit();
			((ISupportInitialize)this.ultraGroupBox2).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((ISupportInitialize)this.other2).BeginInit();
			((ISupportInitialize)this.other1).BeginInit();
			((ISupportInitialize)this.websiteAddress).BeginInit();
			((ISupportInitialize)this.phone).BeginInit();
			((ISupportInitialize)this.addressLine3).BeginInit();
			((ISupportInitialize)this.addressLine2).BeginInit();
			((ISupportInitialize)this.addressLine1).BeginInit();
			((ISupportInitialize)this.welcomePageTextLocation).BeginInit();
			((ISupportInitialize)this.practiceName).BeginInit();
			base.SuspendLayout();
			this.ultraButton1.Location = new Point(173, 555);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.Size = new Size(63, 20);
			this.ultraButton1.TabIndex = 0;
			this.ultraButton1.Text = "OK";
			this.ultraButton1.Click += new EventHandler(this.OKButtonClick);
			this.ultraButton2.DialogResult = DialogResult.Cancel;
			this.ultraButton2.Location = new Point(247, 555);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new Size(62, 20);
			this.ultraButton2.TabIndex = 1;
			this.ultraButton2.Text = "Cancel";
			this.welcomePageShowCheck.Location = new Point(13, 14);
			this.welcomePageShowCheck.Name = "welcomePageShowCheck";
			this.welcomePageShowCheck.Size = new Size(247, 17);
			this.welcomePageShowCheck.TabIndex = 2;
			this.welcomePageShowCheck.Text = "Enable Welcome Page for Presenter Show";
			this.welcomePageShowCheck.CheckedChanged += new EventHandler(this.EnableInputBoxes);
			this.ultraGroupBox1.Controls.Add(this.imageFileBrowse);
			this.ultraGroupBox1.Controls.Add(this.welcomePageImageFile);
			this.ultraGroupBox1.Controls.Add(this.welcomePageImageLocation);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
			this.ultraGroupBox1.Location = new Point(13, 55);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new Size(300, 146);
			this.ultraGroupBox1.TabIndex = 4;
			this.ultraGroupBox1.Text = "Welcome Page Image";
			this.imageFileBrowse.Location = new Point(227, 69);
			this.imageFileBrowse.Name = "imageFileBrowse";
			this.imageFileBrowse.Size = new Size(62, 20);
			this.imageFileBrowse.TabIndex = 6;
			this.imageFileBrowse.Text = "Browse";
			this.imageFileBrowse.Click += new EventHandler(this.imageFileBrowseClick);
			this.welcomePageImageFile.Location = new Point(7, 69);
			this.welcomePageImageFile.MaxLength = 140;
			this.welcomePageImageFile.Name = "welcomePageImageFile";
			this.welcomePageImageFile.Size = new Size(213, 21);
			this.welcomePageImageFile.TabIndex = 5;
			this.welcomePageImageLocation.AlwaysInEditMode = true;
			this.welcomePageImageLocation.AutoComplete = true;
			this.welcomePageImageLocation.DropDownStyle = DropDownStyle.DropDownList;
			this.welcomePageImageLocation.LimitToList = true;
			this.welcomePageImageLocation.Location = new Point(100, 21);
			this.welcomePageImageLocation.Name = "welcomePageImageLocation";
			this.welcomePageImageLocation.Size = new Size(193, 21);
			this.welcomePageImageLocation.TabIndex = 4;
			this.ultraLabel3.Location = new Point(7, 104);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new Size(273, 28);
			this.ultraLabel3.TabIndex = 3;
			this.ultraLabel3.Text = "NOTE:  The image file has to be in JPG format.";
			this.ultraLabel2.Location = new Point(7, 49);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new Size(100, 19);
			this.ultraLabel2.TabIndex = 2;
			this.ultraLabel2.Text = "Select Image File:";
			this.ultraLabel1.Location = new Point(7, 21);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new Size(87, 20);
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Image Location:";
			this.ultraGroupBox2.Controls.Add(this.other2);
			this.ultraGroupBox2.Controls.Add(this.other1);
			this.ultraGroupBox2.Controls.Add(this.websiteAddress);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel9);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel10);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel11);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel12);
			this.ultraGroupBox2.Controls.Add(this.phone);
			this.ultraGroupBox2.Controls.Add(this.addressLine3);
			this.ultraGroupBox2.Controls.Add(this.addressLine2);
			this.ultraGroupBox2.Controls.Add(this.addressLine1);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel8);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel7);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
			this.ultraGroupBox2.Controls.Add(this.practiceInfoTextCheck);
			this.ultraGroupBox2.Controls.Add(this.welcomePageTextLocation);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
			this.ultraGroupBox2.Controls.Add(this.ultraLabel5);
			this.ultraGroupBox2.Controls.Add(this.practiceName);
			this.ultraGroupBox2.Location = new Point(13, 208);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new Size(300, 340);
			this.ultraGroupBox2.TabIndex = 5;
			this.ultraGroupBox2.Text = "Welcome Page Text";
			this.other2.Location = new Point(113, 298);
			this.other2.Name = "other2";
			this.other2.Size = new Size(180, 21);
			this.other2.TabIndex = 21;
			this.other1.Location = new Point(113, 270);
			this.other1.Name = "other1";
			this.other1.Size = new Size(180, 21);
			this.other1.TabIndex = 20;
			this.websiteAddress.Location = new Point(113, 243);
			this.websiteAddress.Name = "websiteAddress";
			this.websiteAddress.Size = new Size(180, 21);
			this.websiteAddress.TabIndex = 19;
			this.ultraLabel9.Location = new Point(7, 298);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new Size(100, 20);
			this.ultraLabel9.TabIndex = 18;
			this.ultraLabel9.Text = "Other 2:";
			this.ultraLabel10.Location = new Point(7, 270);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new Size(100, 20);
			this.ultraLabel10.TabIndex = 17;
			this.ultraLabel10.Text = "Other 1:";
			this.ultraLabel11.Location = new Point(7, 243);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new Size(100, 20);
			this.ultraLabel11.TabIndex = 16;
			this.ultraLabel11.Text = "Website Address:";
			this.ultraLabel12.Location = new Point(7, 208);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new Size(100, 20);
			this.ultraLabel12.TabIndex = 14;
			this.ultraLabel12.Text = "Phone:";
			this.phone.Location = new Point(113, 208);
			this.phone.Name = "phone";
			this.phone.Size = new Size(180, 21);
			this.phone.TabIndex = 15;
			this.addressLine3.Location = new Point(113, 173);
			this.addressLine3.Name = "addressLine3";
			this.addressLine3.Size = new Size(180, 21);
			this.addressLine3.TabIndex = 13;
			this.addressLine2.Location = new Point(113, 146);
			this.addressLine2.Name = "addressLine2";
			this.addressLine2.Size = new Size(180, 21);
			this.addressLine2.TabIndex = 12;
			this.addressLine1.Location = new Point(113, 118);
			this.addressLine1.Name = "addressLine1";
			this.addressLine1.Size = new Size(180, 21);
			this.addressLine1.TabIndex = 11;
			this.ultraLabel8.Location = new Point(7, 173);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new Size(100, 20);
			this.ultraLabel8.TabIndex = 10;
			this.ultraLabel8.Text = "City, ST  Zip:";
			this.ultraLabel7.Location = new Point(7, 146);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new Size(100, 20);
			this.ultraLabel7.TabIndex = 9;
			this.ultraLabel7.Text = "Address Line 2:";
			this.ultraLabel6.Location = new Point(7, 118);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new Size(100, 20);
			this.ultraLabel6.TabIndex = 8;
			this.ultraLabel6.Text = "Address Line 1:";
			this.practiceInfoTextCheck.Location = new Point(7, 55);
			this.practiceInfoTextCheck.Name = "practiceInfoTextCheck";
			this.practiceInfoTextCheck.Size = new Size(213, 18);
			this.practiceInfoTextCheck.TabIndex = 2;
			this.practiceInfoTextCheck.Text = "Use Practice Information Text";
			this.practiceInfoTextCheck.CheckedChanged += new EventHandler(this.PopulatePracticeInfo);
			this.welcomePageTextLocation.AlwaysInEditMode = true;
			this.welcomePageTextLocation.AutoComplete = true;
			this.welcomePageTextLocation.DropDownStyle = DropDownStyle.DropDownList;
			this.welcomePageTextLocation.LimitToList = true;
			this.welcomePageTextLocation.Location = new Point(113, 21);
			this.welcomePageTextLocation.Name = "welcomePageTextLocation";
			this.welcomePageTextLocation.Size = new Size(180, 21);
			this.welcomePageTextLocation.TabIndex = 1;
			this.ultraLabel4.Location = new Point(7, 21);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new Size(83, 20);
			this.ultraLabel4.TabIndex = 0;
			this.ultraLabel4.Text = "Text Location:";
			this.ultraLabel5.Location = new Point(7, 83);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new Size(100, 20);
			this.ultraLabel5.TabIndex = 7;
			this.ultraLabel5.Text = "Practice Name:";
			this.practiceName.Location = new Point(113, 83);
			this.practiceName.Name = "practiceName";
			this.practiceName.Size = new Size(180, 21);
			this.practiceName.TabIndex = 7;
			base.AcceptButton = this.ultraButton1;
			base.AutoScaleBaseSize = new Size(5, 13);
			base.CancelButton = this.ultraButton2;
			base.ClientSize = new Size(327, 588);
			base.Controls.Add(this.ultraGroupBox2);
			base.Controls.Add(this.ultraGroupBox1);
			base.Controls.Add(this.welcomePageShowCheck);
			base.Controls.Add(this.ultraButton2);
			base.Controls.Add(this.ultraButton1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "WelcomePageSetup";
			this.Text = "Welcome Page Setup";
			((ISupportInitialize)this.ultraGroupBox1).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((ISupportInitialize)this.welcomePageImageFile).EndInit();
			((ISupportInitialize)this.welcomePageImageLocation).EndInit();
			((ISupportInitialize)this.ultraGroupBox2).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((ISupportInitialize)this.other2).EndInit();
			((ISupportInitialize)this.other1).EndInit();
			((ISupportInitialize)this.websiteAddress).EndInit();
			((ISupportInitialize)this.phone).EndInit();
			((ISupportInitialize)this.addressLine3).EndInit();
			((ISupportInitialize)this.addressLine2).EndInit();
			((ISupportInitialize)this.addressLine1).EndInit();
			((ISupportInitialize)this.welcomePageTextLocation).EndInit();
			((ISupportInitialize)this.practiceName).EndInit();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// CheckedChanged handler for welcomePageShowCheck. It mirrors the check state onto every
		/// input.
		/// </summary>
		private void EnableInputBoxes(object sender, EventArgs e)
		{
			if (this.welcomePageShowCheck.Checked)
			{
				this.EnableInputBoxes(true);
				return;
			}
			this.EnableInputBoxes(false);
		}
		/// <summary>
		/// Turns all thirteen inputs on or off together, including both location lists, the browse
		/// button and the practice-info check box.
		/// </summary>
		private void EnableInputBoxes(bool isEnable)
		{
			this.imageFileBrowse.Enabled = isEnable;
			this.welcomePageTextLocation.Enabled = isEnable;
			this.welcomePageImageFile.Enabled = isEnable;
			this.welcomePageImageLocation.Enabled = isEnable;
			this.practiceName.Enabled = isEnable;
			this.practiceInfoTextCheck.Enabled = isEnable;
			this.addressLine3.Enabled = isEnable;
			this.addressLine2.Enabled = isEnable;
			this.addressLine1.Enabled = isEnable;
			this.other1.Enabled = isEnable;
			this.other2.Enabled = isEnable;
			this.phone.Enabled = isEnable;
			this.websiteAddress.Enabled = isEnable;
		}
		private void EnableTextGroupBox(object sender, EventArgs e)
		{
			if (this.practiceInfoTextCheck.Checked)
			{
				this.EnablePracticeInfoText(false);
				return;
			}
			this.EnablePracticeInfoText(true);
		}
		/// <summary>
		/// Touches only the eight text fields, leaving the location lists and check boxes as they
		/// are.
		/// </summary>
		public void EnablePracticeInfoText(bool enable)
		{
			this.practiceName.Enabled = enable;
			this.addressLine1.Enabled = enable;
			this.addressLine2.Enabled = enable;
			this.addressLine3.Enabled = enable;
			this.phone.Enabled = enable;
			this.websiteAddress.Enabled = enable;
			this.other1.Enabled = enable;
			this.other2.Enabled = enable;
		}
		/// <summary>
		/// Opens a JPG picker in the pated folder and puts the chosen full path into the image box.
		/// The file is copied only later, in OKButtonClick.
		/// </summary>
		private void imageFileBrowseClick(object sender, EventArgs e)
		{
			// The file dialog can change the process's current directory. It is saved here and
			// restored at the end, because WriteToWelcomeXML resolves the image path with
			// Path.GetFullPath.
			string currentDirectory = Directory.GetCurrentDirectory();
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = this.PatientEducationFolder;
			openFileDialog.Filter = "JPG Image File (*.jpg)|*.JPG";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.welcomePageImageFile.Text = openFileDialog.FileName;
				// 140 matches the MaxLength set on welcomePageImageFile in InitializeComponent.
				if (this.welcomePageImageFile.Text.Length > 140)
				{
					MessageBox.Show(this, "File names for images and text files may not exceed 140 characters.  Please select a different file or rename the file.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.welcomePageImageFile.Focus();
					return;
				}
			}
			Directory.SetCurrentDirectory(currentDirectory);
		}
		/// <summary>
		/// CheckedChanged handler for practiceInfoTextCheck. When the box is checked and a patient
		/// is set, it fills the fields from a new PracticeRecord and locks them. When checked with
		/// no patient, nothing changes. When unchecked, the fields are unlocked but keep their
		/// text.
		/// </summary>
		private void PopulatePracticeInfo(object sender, EventArgs e)
		{
			if (this.practiceInfoTextCheck.Checked)
			{
				if (this.m_SelectedPatient != null)
				{
					PracticeRecord practiceRecord = new PracticeRecord();
					if (practiceRecord != null)
					{
						this.practiceName.Text = practiceRecord.Title;
						this.addressLine1.Text = practiceRecord.Street;
						this.addressLine2.Text = practiceRecord.Street2;
						// Example: City "A", State "B", Zip "C" gives "A, B C".
						this.addressLine3.Text = string.Concat(new string[]
						{
							practiceRecord.City,
							", ",
							practiceRecord.State,
							" ",
							practiceRecord.Zip
						});
						this.phone.Text = practiceRecord.Phone;
						this.EnablePracticeInfoText(false);
						return;
					}
				}
			}
			else
			{
				this.EnablePracticeInfoText(true);
			}
		}
		/// <summary>
		/// Loads Welcome.xml into the controls. Checked changes made here raise the same events a
		/// user click would.
		/// </summary>
		private void ReadFromWelcomeXMLFile()
		{
			string filename = this.PatientEducationFolder + "Welcome.xml";
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				// A missing or malformed file is only logged, so the form keeps the defaults set
				// by the populate methods.
				xmlDocument.Load(filename);
			}
			catch (Exception ex)
			{
				Console.WriteLine("Unable to read welcome XML file " + ex.Message);
				return;
			}
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("welcome");
			if (elementsByTagName == null)
			{
				return;
			}
			// Only the first welcome element is read. If there is none, loading still goes on to
			// the enableWelcomePage and usePracticeInfo elements.
			XmlNode xmlNode = elementsByTagName.Item(0);
			if (xmlNode != null && xmlNode.ChildNodes != null)
			{
				for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
				{
					XmlNode xmlNode2 = xmlNode.ChildNodes.Item(i);
					string name = xmlNode2.Name;
					// Matching is by element name, so child order does not matter and unknown
					// names are skipped.
					switch (name)
					{
					case "image":
						this.welcomePageImageFile.Text = xmlNode2.InnerText;
						continue;
					case "practiceName":
						this.practiceName.Text = xmlNode2.InnerText;
						continue;
					case "addressLine1":
						this.addressLine1.Text = xmlNode2.InnerText;
						continue;
					case "addressLine2":
						this.addressLine2.Text = xmlNode2.InnerText;
						continue;
					case "addressLine3":
						this.addressLine3.Text = xmlNode2.InnerText;
						continue;
					case "phone":
						this.phone.Text = xmlNode2.InnerText;
						continue;
					case "websiteAddress":
						this.websiteAddress.Text = xmlNode2.InnerText;
						continue;
					case "other1":
						this.other1.Text = xmlNode2.InnerText;
						continue;
					case "other2":
						this.other2.Text = xmlNode2.InnerText;
						continue;
					case "imageLocation":
					{
						// The last item whose text matches wins. If nothing matches, a null
						// selection is set, and the flag is still marked so no default is applied.
						ValueListItem selectedItem = null;
						foreach (ValueListItem valueListItem in this.welcomePageImageLocation.Items)
						{
							if (valueListItem.DisplayText == xmlNode2.InnerText)
							{
								selectedItem = valueListItem;
							}
						}
						this.welcomePageImageLocation.SelectedItem = selectedItem;
						this.imageLocationSet = true;
						continue;
					}
					case "textLocation":
					{
						ValueListItem selectedItem2 = null;
						foreach (ValueListItem valueListItem2 in this.welcomePageTextLocation.Items)
						{
							if (valueListItem2.DisplayText == xmlNode2.InnerText)
							{
								selectedItem2 = valueListItem2;
							}
						}
						this.welcomePageTextLocation.SelectedItem = selectedItem2;
						this.textLocationSet = true;
						continue;
					}
					}
				}
			}
			XmlNodeList elementsByTagName2 = xmlDocument.GetElementsByTagName("enableWelcomePage");
			if (elementsByTagName2 == null)
			{
				return;
			}
			XmlNode xmlNode3 = elementsByTagName2.Item(0);
			if (xmlNode3 != null)
			{
				// Only the exact text "true" enables the page; any other value, including "True",
				// disables it.
				if (xmlNode3.InnerText == "true")
				{
					this.welcomePageShowCheck.Checked = true;
					this.EnableInputBoxes(true);
				}
				else
				{
					this.welcomePageShowCheck.Checked = false;
					this.EnableInputBoxes(false);
				}
			}
			XmlNodeList elementsByTagName3 = xmlDocument.GetElementsByTagName("usePracticeInfo");
			if (elementsByTagName3 == null)
			{
				return;
			}
			XmlNode xmlNode4 = elementsByTagName3.Item(0);
			if (xmlNode4 != null && xmlNode4.InnerText == "true")
			{
				// Setting Checked raises PopulatePracticeInfo. During construction no patient is
				// set yet, so the XML values stay in the fields.
				this.practiceInfoTextCheck.Checked = true;
			}
		}
		/// <summary>
		/// Rewrites Welcome.xml from scratch as a Root element holding one welcome element plus
		/// enableWelcomePage and usePracticeInfo. Any failure is shown in a message box and not
		/// rethrown.
		/// </summary>
		public void WriteToWelcomeXML()
		{
			try
			{
				string text = this.PatientEducationFolder + "Welcome.xml";
				XmlDocument xmlDocument = new XmlDocument();
				try
				{
					// An existing file is loaded only to confirm it is there. A file that exists
					// but cannot be parsed throws a non-FileNotFoundException, so the outer catch
					// reports it and nothing is written.
					xmlDocument.Load(text);
					xmlDocument.RemoveAll();
					// Overwrites the file with just a declaration and a Root element. Close
					// finishes the open element, so the reload gets an empty Root to append to.
					XmlTextWriter xmlTextWriter = new XmlTextWriter(text, Encoding.UTF8);
					xmlTextWriter.Formatting = Formatting.Indented;
					xmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					xmlTextWriter.WriteStartElement("Root");
					xmlTextWriter.Close();
					xmlDocument.Load(text);
				}
				catch (FileNotFoundException)
				{
					XmlTextWriter xmlTextWriter2 = new XmlTextWriter(text, Encoding.UTF8);
					xmlTextWriter2.Formatting = Formatting.Indented;
					xmlTextWriter2.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					xmlTextWriter2.WriteStartElement("Root");
					xmlTextWriter2.Close();
					xmlDocument.Load(text);
				}
				XmlElement documentElement = xmlDocument.DocumentElement;
				XmlElement xmlElement = xmlDocument.CreateElement("welcome");
				documentElement.AppendChild(xmlElement);
				XmlElement xmlElement2 = xmlDocument.CreateElement("image");
				xmlElement.AppendChild(xmlElement2);
				// Stores the path the user chose, made absolute against the current directory, not
				// the copy OKButtonClick placed in the pated folder.
				xmlElement2.InnerText = (this.welcomePageImageFile.Text.Length > 0) ? Path.GetFullPath(this.welcomePageImageFile.Text) : string.Empty;
				xmlElement2 = xmlDocument.CreateElement("practiceName");
				xmlElement2.InnerText = this.practiceName.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("imageLocation");
				xmlElement2.InnerText = this.welcomePageImageLocation.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("textLocation");
				xmlElement2.InnerText = this.welcomePageTextLocation.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("addressLine1");
				xmlElement2.InnerText = this.addressLine1.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("addressLine2");
				xmlElement2.InnerText = this.addressLine2.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("addressLine3");
				xmlElement2.InnerText = this.addressLine3.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("phone");
				xmlElement2.InnerText = this.phone.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("websiteAddress");
				xmlElement2.InnerText = this.websiteAddress.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("other1");
				xmlElement2.InnerText = this.other1.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("other2");
				xmlElement2.InnerText = this.other2.Text;
				xmlElement.AppendChild(xmlElement2);
				xmlElement2 = xmlDocument.CreateElement("enableWelcomePage");
				xmlElement2.InnerText = (this.welcomePageShowCheck.Checked ? "true" : "false");
				documentElement.AppendChild(xmlElement2);
				// The file is saved here and again after usePracticeInfo is added. The second save
				// is the complete one.
				xmlDocument.Save(text);
				xmlElement2 = xmlDocument.CreateElement("usePracticeInfo");
				xmlElement2.InnerText = (this.practiceInfoTextCheck.Checked ? "true" : "false");
				documentElement.AppendChild(xmlElement2);
				xmlDocument.Save(text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Validates the image, then saves and closes. If the image cannot be found, the form stays
		/// open with focus on the path box and nothing is saved.
		/// </summary>
		private void OKButtonClick(object sender, EventArgs e)
		{
			if (this.welcomePageImageFile.Text.Length > 0)
			{
				if (File.Exists(this.welcomePageImageFile.Text))
				{
					// A file of the same name already in the pated folder is kept, not replaced.
					// For example, if logo.jpg is chosen and the folder already holds logo.jpg, no
					// copy is made.
					if (!File.Exists(this.PatientEducationFolder + Path.GetFileName(this.welcomePageImageFile.Text)))
					{
						File.Copy(this.welcomePageImageFile.Text, this.PatientEducationFolder + Path.GetFileName(this.welcomePageImageFile.Text), true);
					}
				}
				else if (!File.Exists(this.PatientEducationFolder + Path.GetFileName(this.welcomePageImageFile.Text)))
				{
					// The source is missing and no same-named copy exists in the folder, so saving
					// is refused.
					this.welcomePageImageFile.Focus();
					return;
				}
			}
			this.WriteToWelcomeXML();
			base.Close();
		}
		/// <summary>
		/// While the image location list is in edit mode, copies its selected text into its
		/// displayed text and redraws it.
		/// </summary>
		private void SetImageLocationTextBox(object sender, EventArgs e)
		{
			if (this.welcomePageImageLocation.IsInEditMode)
			{
				this.welcomePageImageLocation.Text = this.welcomePageImageLocation.SelectedText;
				this.welcomePageImageLocation.Refresh();
			}
		}
		private void SetTextLocationTextBox(object sender, EventArgs e)
		{
			if (this.welcomePageTextLocation.IsInEditMode)
			{
				// Copies the selected text of the image location list, not of this list, into the
				// text location list.
				this.welcomePageTextLocation.Text = this.welcomePageImageLocation.SelectedText;
				this.welcomePageTextLocation.Refresh();
			}
		}
	}
}
