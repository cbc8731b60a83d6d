/*
 * A Windows Forms dialog for linking pending online account requests (WebRequestRecord) to
 * existing patient records (PelneroPatientRecord). On load it fills the request list from a cached
 * collection and selects the first row. Selecting a request fills its labels and searches for
 * candidate patients using the checked criteria, then scores each candidate. Selecting a candidate
 * fills the match labels and colours any fields that differ from the request. Link_Click first
 * offers to copy the request's address and then inserts or updates a WebPatientRecord, reassigns
 * online payments and deletes the request. The caller sees DialogResult Abort for Close All or the
 * auto-close timer, OK for Skip, and Cancel when there were no requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rallato.CustomControl.LabelCollection;
using Rallato.CustomControl.PinkieControls;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Shared.Forms;
namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Linking utility to link an attached account created online to a pelnero patient account.
	/// </summary>
	public class ImportAccounts : System.Windows.Forms.Form
	{
		
		GroupBox groupBox1;
		ColumnHeader columnHeader1;
		ColumnHeader columnHeader2;
		GroupBox groupBox2;
		GroupBox groupBox3;
		ColumnHeader columnHeader5;
		ColumnHeader columnHeader6;
		ColumnHeader columnHeader7;
		ColumnHeader columnHeader8;
		ColumnHeader columnHeader9;
		/// <summary>
		/// Each of these five check boxes adds one request field to the patient search; a field
		/// whose box is unchecked is passed to the search as an empty string.
		/// </summary>
		CheckBox m_cbSS;
		CheckBox m_cbPhone;
		CheckBox m_cbLastName;
		CheckBox m_cbFirstName;
		CheckBox m_cbEmail;
		/// <summary>
		/// Created in the constructor rather than by InitializeComponent, so the designer code
		/// never touches it.
		/// </summary>
		Timer autoCloseTimer;
		ColumnHeader columnHeader3;
		ColumnHeader columnHeader4;
		Panel panel1;
		Label label1;
		Label label2;
		Label label3;
		Label label4;
		Label label5;
		Label m_lblStreet;
		Label m_lblStreet2;
		Label m_lblPhone;
		Label m_lblSSN;
		Label m_lblEmail;
		ButtonXP m_btnRemove;
		Label label6;
		ListView m_lvRequests;
		Panel panel2;
		Label m_lblMatchEmail;
		Label m_lblMatchSSN;
		Label m_lblMatchPhone;
		Label m_lblMatchStreet2;
		Label m_lblMatchStreet;
		/// <summary>
		/// LabelContainer fields join their child labels using FormatString "{0}, {1} {2}", for
		/// example last name, first name and initial.
		/// </summary>
		LabelContainer m_lblMatchName;
		LabelContainer m_lblMatchAddress;
		Label label15;
		Label label16;
		Label label17;
		Label label18;
		Label label19;
		Label m_lblMatchCity;
		Label m_lblMatchState;
		Label m_lblMatchZip;
		Label m_lblMatchFirstName;
		Label m_lblMatchLastName;
		Label m_lblMatchInitial;
		ListView m_lvMatches;
		Button m_btnAddPatient;
		Button m_CloseAll;
		Button m_btnLink;
		TextBox m_txtUsername;
		TextBox m_txtPassword;
		LabelContainer m_lblNameCollection;
		Label m_lblFirstName;
		Label m_lblLastName;
		Label m_lblInitial;
		LabelContainer m_lblCityStateZip;
		Label m_lblCity;
		Label m_lblState;
		Label m_lblZip;
		Button m_btnSkipRequests;
		System.ComponentModel.Container components;
		/// <summary>
		/// Cache of pending requests, loaded on first use by GetPendingAccountRequestCount or
		/// PopulateAccountRequestListView. It is kept in step with the list view when a request is
		/// deleted.
		/// </summary>
		EntityCollection<WebRequestRecord> _pendingAccountRequests;
		
		public ImportAccounts()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because the labels and containers it wires
			// together are created there.
			AddLabelsToContainers();
			
			// did not want to have to turn on the Timer through a properties window; turn it on manually here
			autoCloseTimer = new Timer();
			// 1000 * 60 * 60 * 18 = 64,800,000 ms, well within int range; the first tick comes 18
			// hours after construction.
			autoCloseTimer.Interval = 1000 * 60 * 60 * 18; // run every 18 hours
			autoCloseTimer.Tick += new EventHandler(autoCloseTimer_Tick);
			// Each tick goes through CloseAll_Click, so an idle form closes with
			// DialogResult.Abort.
			autoCloseTimer.Start();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not when the finalizer
			// calls with disposing false.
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
		/// Designer layout. The name and city/state/zip child labels created here are not added to
		/// any panel; they reach the screen only through AddLabelsToContainers.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportAccounts));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_txtUsername = new System.Windows.Forms.TextBox();
			this.m_txtPassword = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_lblNameCollection = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_btnRemove = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.m_lblEmail = new System.Windows.Forms.Label();
			this.m_lblSSN = new System.Windows.Forms.Label();
			this.m_lblPhone = new System.Windows.Forms.Label();
			this.m_lblCityStateZip = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblStreet2 = new System.Windows.Forms.Label();
			this.m_lblStreet = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_lvRequests = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.m_lblLastName = new System.Windows.Forms.Label();
			this.m_lblFirstName = new System.Windows.Forms.Label();
			this.m_lblInitial = new System.Windows.Forms.Label();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_lblState = new System.Windows.Forms.Label();
			this.m_lblZip = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_cbEmail = new System.Windows.Forms.CheckBox();
			this.m_cbFirstName = new System.Windows.Forms.CheckBox();
			this.m_cbLastName = new System.Windows.Forms.CheckBox();
			this.m_cbPhone = new System.Windows.Forms.CheckBox();
			this.m_cbSS = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_lvMatches = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_lblMatchEmail = new System.Windows.Forms.Label();
			this.m_lblMatchSSN = new System.Windows.Forms.Label();
			this.m_lblMatchPhone = new System.Windows.Forms.Label();
			this.m_lblMatchStreet2 = new System.Windows.Forms.Label();
			this.m_lblMatchStreet = new System.Windows.Forms.Label();
			this.m_lblMatchName = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblMatchAddress = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.m_lblMatchZip = new System.Windows.Forms.Label();
			this.m_lblMatchState = new System.Windows.Forms.Label();
			this.m_lblMatchCity = new System.Windows.Forms.Label();
			this.m_lblMatchFirstName = new System.Windows.Forms.Label();
			this.m_lblMatchLastName = new System.Windows.Forms.Label();
			this.m_lblMatchInitial = new System.Windows.Forms.Label();
			this.m_btnAddPatient = new System.Windows.Forms.Button();
			this.m_btnSkipRequests = new System.Windows.Forms.Button();
			this.m_CloseAll = new System.Windows.Forms.Button();
			this.m_btnLink = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_txtUsername);
			this.groupBox1.Controls.Add(this.m_txtPassword);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.m_lvRequests);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(776, 240);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "&Account Requests";
			// 
			// m_txtUsername
			// 
			this.m_txtUsername.Location = new System.Drawing.Point(528, 208);
			this.m_txtUsername.Name = "m_txtUsername";
			this.m_txtUsername.Size = new System.Drawing.Size(80, 20);
			this.m_txtUsername.TabIndex = 3;
			this.m_txtUsername.Text = "";
			this.m_txtUsername.TextChanged += new System.EventHandler(this.Username_TextChanged);
			// 
			// m_txtPassword
			// 
			this.m_txtPassword.Location = new System.Drawing.Point(632, 208);
			this.m_txtPassword.Name = "m_txtPassword";
			this.m_txtPassword.TabIndex = 4;
			this.m_txtPassword.Text = "";
			this.m_txtPassword.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(480, 208);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 2;
			this.label6.Text = "&User ID:";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.m_lblNameCollection);
			this.panel1.Controls.Add(this.m_btnRemove);
			this.panel1.Controls.Add(this.m_lblEmail);
			this.panel1.Controls.Add(this.m_lblSSN);
			this.panel1.Controls.Add(this.m_lblPhone);
			this.panel1.Controls.Add(this.m_lblCityStateZip);
			this.panel1.Controls.Add(this.m_lblStreet2);
			this.panel1.Controls.Add(this.m_lblStreet);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(480, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(288, 176);
			this.panel1.TabIndex = 1;
			// 
			// m_lblNameCollection
			// 
			this.m_lblNameCollection.FormatString = "{0}, {1} {2}";
			this.m_lblNameCollection.Location = new System.Drawing.Point(80, 16);
			this.m_lblNameCollection.Name = "m_lblNameCollection";
			this.m_lblNameCollection.Size = new System.Drawing.Size(200, 16);
			this.m_lblNameCollection.TabIndex = 13;
			this.m_lblNameCollection.Text = "labelContainer1";
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.BackColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.m_btnRemove.BorderColor = System.Drawing.Color.Red;
			this.m_btnRemove.DefaultScheme = false;
			this.m_btnRemove.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_btnRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_btnRemove.ForeColor = System.Drawing.Color.Red;
			this.m_btnRemove.Hint = "";
			this.m_btnRemove.Location = new System.Drawing.Point(184, 144);
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.m_btnRemove.Size = new System.Drawing.Size(88, 24);
			this.m_btnRemove.TabIndex = 12;
			this.m_btnRemove.Text = "&Remove";
			this.m_btnRemove.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Center;
			this.m_btnRemove.TextColor = System.Drawing.Color.Red;
			this.m_btnRemove.Click += new System.EventHandler(this.Remove_Click);
			// 
			// m_lblEmail
			// 
			this.m_lblEmail.Location = new System.Drawing.Point(80, 112);
			this.m_lblEmail.Name = "m_lblEmail";
			this.m_lblEmail.Size = new System.Drawing.Size(200, 24);
			this.m_lblEmail.TabIndex = 11;
			// 
			// m_lblSSN
			// 
			this.m_lblSSN.Location = new System.Drawing.Point(80, 96);
			this.m_lblSSN.Name = "m_lblSSN";
			this.m_lblSSN.Size = new System.Drawing.Size(200, 23);
			this.m_lblSSN.TabIndex = 10;
			// 
			// m_lblPhone
			// 
			this.m_lblPhone.Location = new System.Drawing.Point(80, 80);
			this.m_lblPhone.Name = "m_lblPhone";
			this.m_lblPhone.Size = new System.Drawing.Size(200, 23);
			this.m_lblPhone.TabIndex = 9;
			// 
			// m_lblCityStateZip
			// 
			this.m_lblCityStateZip.BackColor = System.Drawing.Color.White;
			this.m_lblCityStateZip.FormatString = "{0}, {1} {2}";
			this.m_lblCityStateZip.Location = new System.Drawing.Point(80, 64);
			this.m_lblCityStateZip.Name = "m_lblCityStateZip";
			this.m_lblCityStateZip.Size = new System.Drawing.Size(200, 23);
			this.m_lblCityStateZip.TabIndex = 8;
			// 
			// m_lblStreet2
			// 
			this.m_lblStreet2.Location = new System.Drawing.Point(80, 48);
			this.m_lblStreet2.Name = "m_lblStreet2";
			this.m_lblStreet2.Size = new System.Drawing.Size(200, 23);
			this.m_lblStreet2.TabIndex = 7;
			// 
			// m_lblStreet
			// 
			this.m_lblStreet.Location = new System.Drawing.Point(80, 32);
			this.m_lblStreet.Name = "m_lblStreet";
			this.m_lblStreet.Size = new System.Drawing.Size(200, 23);
			this.m_lblStreet.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 23);
			this.label5.TabIndex = 4;
			this.label5.Text = "E-Mail:";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "SS#:";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Phone:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Address:";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// m_lvRequests
			// 
			this.m_lvRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4});
			this.m_lvRequests.FullRowSelect = true;
			this.m_lvRequests.HideSelection = false;
			this.m_lvRequests.Location = new System.Drawing.Point(8, 24);
			this.m_lvRequests.MultiSelect = false;
			this.m_lvRequests.Name = "m_lvRequests";
			this.m_lvRequests.Size = new System.Drawing.Size(464, 208);
			this.m_lvRequests.TabIndex = 0;
			this.m_lvRequests.View = System.Windows.Forms.View.Details;
			this.m_lvRequests.SelectedIndexChanged += new System.EventHandler(this.Requests_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 180;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "SS#";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Phone #";
			this.columnHeader3.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Requested";
			this.columnHeader4.Width = 90;
			// 
			// m_lblLastName
			// 
			this.m_lblLastName.Location = new System.Drawing.Point(0, 0);
			this.m_lblLastName.Name = "m_lblLastName";
			this.m_lblLastName.Size = new System.Drawing.Size(200, 24);
			this.m_lblLastName.TabIndex = 0;
			this.m_lblLastName.Text = "label7";
			// 
			// m_lblFirstName
			// 
			this.m_lblFirstName.Location = new System.Drawing.Point(0, 0);
			this.m_lblFirstName.Name = "m_lblFirstName";
			this.m_lblFirstName.Size = new System.Drawing.Size(200, 24);
			this.m_lblFirstName.TabIndex = 0;
			// 
			// m_lblInitial
			// 
			this.m_lblInitial.Location = new System.Drawing.Point(0, 0);
			this.m_lblInitial.Name = "m_lblInitial";
			this.m_lblInitial.Size = new System.Drawing.Size(200, 24);
			this.m_lblInitial.TabIndex = 0;
			this.m_lblInitial.Text = "label7";
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(0, 0);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.TabIndex = 0;
			// 
			// m_lblState
			// 
			this.m_lblState.Location = new System.Drawing.Point(0, 0);
			this.m_lblState.Name = "m_lblState";
			this.m_lblState.TabIndex = 0;
			// 
			// m_lblZip
			// 
			this.m_lblZip.Location = new System.Drawing.Point(0, 0);
			this.m_lblZip.Name = "m_lblZip";
			this.m_lblZip.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_cbEmail);
			this.groupBox2.Controls.Add(this.m_cbFirstName);
			this.groupBox2.Controls.Add(this.m_cbLastName);
			this.groupBox2.Controls.Add(this.m_cbPhone);
			this.groupBox2.Controls.Add(this.m_cbSS);
			this.groupBox2.Location = new System.Drawing.Point(8, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(398, 48);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "S&how Matches for";
			// 
			// m_cbEmail
			// 
			this.m_cbEmail.Checked = false;
			this.m_cbEmail.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.m_cbEmail.Location = new System.Drawing.Point(328, 16);
			this.m_cbEmail.Name = "m_cbEmail";
			this.m_cbEmail.Size = new System.Drawing.Size(56, 24);
			this.m_cbEmail.TabIndex = 5;
			this.m_cbEmail.Text = "E-Mail";
			this.m_cbEmail.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// m_cbFirstName
			// 
			this.m_cbFirstName.Checked = false;
			this.m_cbFirstName.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.m_cbFirstName.Location = new System.Drawing.Point(240, 16);
			this.m_cbFirstName.Name = "m_cbFirstName";
			this.m_cbFirstName.Size = new System.Drawing.Size(80, 24);
			this.m_cbFirstName.TabIndex = 3;
			this.m_cbFirstName.Text = "First Name";
			this.m_cbFirstName.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// m_cbLastName
			// 
			this.m_cbLastName.Checked = true;
			this.m_cbLastName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_cbLastName.Location = new System.Drawing.Point(152, 16);
			this.m_cbLastName.Name = "m_cbLastName";
			this.m_cbLastName.Size = new System.Drawing.Size(80, 24);
			this.m_cbLastName.TabIndex = 2;
			this.m_cbLastName.Text = "Last Name";
			this.m_cbLastName.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// m_cbPhone
			// 
			this.m_cbPhone.Checked = false;
			this.m_cbPhone.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.m_cbPhone.Location = new System.Drawing.Point(72, 16);
			this.m_cbPhone.Name = "m_cbPhone";
			this.m_cbPhone.Size = new System.Drawing.Size(72, 24);
			this.m_cbPhone.TabIndex = 1;
			this.m_cbPhone.Text = "Phone #";
			this.m_cbPhone.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// m_cbSS
			// 
			this.m_cbSS.Checked = false;
			this.m_cbSS.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.m_cbSS.Location = new System.Drawing.Point(8, 16);
			this.m_cbSS.Name = "m_cbSS";
			this.m_cbSS.Size = new System.Drawing.Size(56, 24);
			this.m_cbSS.TabIndex = 0;
			this.m_cbSS.Text = "SS #";
			this.m_cbSS.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.m_lvMatches);
			this.groupBox3.Controls.Add(this.panel2);
			this.groupBox3.Location = new System.Drawing.Point(8, 312);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(776, 192);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "&Matching Patients in PELNERO";
			// 
			// m_lvMatches
			// 
			this.m_lvMatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader5,
				this.columnHeader6,
				this.columnHeader7,
				this.columnHeader8,
				this.columnHeader9});
			this.m_lvMatches.FullRowSelect = true;
			this.m_lvMatches.HideSelection = false;
			this.m_lvMatches.Location = new System.Drawing.Point(8, 24);
			this.m_lvMatches.MultiSelect = false;
			this.m_lvMatches.Name = "m_lvMatches";
			this.m_lvMatches.Size = new System.Drawing.Size(464, 152);
			this.m_lvMatches.TabIndex = 3;
			this.m_lvMatches.View = System.Windows.Forms.View.Details;
			this.m_lvMatches.SelectedIndexChanged += new System.EventHandler(this.Matches_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Name";
			this.columnHeader5.Width = 150;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "SS#";
			this.columnHeader6.Width = 80;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Phone #";
			this.columnHeader7.Width = 90;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Relevance";
			this.columnHeader8.Width = 70;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Match";
			this.columnHeader9.Width = 50;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.m_lblMatchEmail);
			this.panel2.Controls.Add(this.m_lblMatchSSN);
			this.panel2.Controls.Add(this.m_lblMatchPhone);
			this.panel2.Controls.Add(this.m_lblMatchStreet2);
			this.panel2.Controls.Add(this.m_lblMatchStreet);
			this.panel2.Controls.Add(this.m_lblMatchName);
			this.panel2.Controls.Add(this.m_lblMatchAddress);
			this.panel2.Controls.Add(this.label15);
			this.panel2.Controls.Add(this.label16);
			this.panel2.Controls.Add(this.label17);
			this.panel2.Controls.Add(this.label18);
			this.panel2.Controls.Add(this.label19);
			this.panel2.Location = new System.Drawing.Point(480, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(288, 152);
			this.panel2.TabIndex = 2;
			// 
			// m_lblMatchEmail
			// 
			this.m_lblMatchEmail.Location = new System.Drawing.Point(80, 112);
			this.m_lblMatchEmail.Name = "m_lblMatchEmail";
			this.m_lblMatchEmail.Size = new System.Drawing.Size(200, 24);
			this.m_lblMatchEmail.TabIndex = 11;
			// 
			// m_lblMatchSSN
			// 
			this.m_lblMatchSSN.Location = new System.Drawing.Point(80, 96);
			this.m_lblMatchSSN.Name = "m_lblMatchSSN";
			this.m_lblMatchSSN.Size = new System.Drawing.Size(200, 23);
			this.m_lblMatchSSN.TabIndex = 10;
			// 
			// m_lblMatchPhone
			// 
			this.m_lblMatchPhone.Location = new System.Drawing.Point(80, 80);
			this.m_lblMatchPhone.Name = "m_lblMatchPhone";
			this.m_lblMatchPhone.Size = new System.Drawing.Size(200, 23);
			this.m_lblMatchPhone.TabIndex = 9;
			// 
			// m_lblMatchStreet2
			// 
			this.m_lblMatchStreet2.Location = new System.Drawing.Point(80, 48);
			this.m_lblMatchStreet2.Name = "m_lblMatchStreet2";
			this.m_lblMatchStreet2.Size = new System.Drawing.Size(200, 16);
			this.m_lblMatchStreet2.TabIndex = 7;
			// 
			// m_lblMatchStreet
			// 
			this.m_lblMatchStreet.Location = new System.Drawing.Point(80, 32);
			this.m_lblMatchStreet.Name = "m_lblMatchStreet";
			this.m_lblMatchStreet.Size = new System.Drawing.Size(200, 23);
			this.m_lblMatchStreet.TabIndex = 6;
			// 
			// m_lblMatchName
			// 
			this.m_lblMatchName.FormatString = "{0}, {1} {2}";
			this.m_lblMatchName.Location = new System.Drawing.Point(80, 16);
			this.m_lblMatchName.Name = "m_lblMatchName";
			this.m_lblMatchName.Size = new System.Drawing.Size(200, 23);
			this.m_lblMatchName.TabIndex = 5;
			// 
			// m_lblMatchAddress
			// 
			this.m_lblMatchAddress.FormatString = "{0}, {1} {2}";
			this.m_lblMatchAddress.Location = new System.Drawing.Point(80, 64);
			this.m_lblMatchAddress.Name = "m_lblMatchAddress";
			this.m_lblMatchAddress.Size = new System.Drawing.Size(200, 23);
			this.m_lblMatchAddress.TabIndex = 8;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label15.Location = new System.Drawing.Point(8, 112);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 23);
			this.label15.TabIndex = 4;
			this.label15.Text = "E-Mail:";
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label16.Location = new System.Drawing.Point(8, 96);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 23);
			this.label16.TabIndex = 3;
			this.label16.Text = "SS#:";
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label17.Location = new System.Drawing.Point(8, 80);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(72, 23);
			this.label17.TabIndex = 2;
			this.label17.Text = "Phone:";
			// 
			// label18
			// 
			this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label18.Location = new System.Drawing.Point(8, 32);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 23);
			this.label18.TabIndex = 1;
			this.label18.Text = "Address:";
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label19.Location = new System.Drawing.Point(8, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 23);
			this.label19.TabIndex = 0;
			this.label19.Text = "Name:";
			// 
			// m_lblMatchZip
			// 
			this.m_lblMatchZip.Location = new System.Drawing.Point(80, 64);
			this.m_lblMatchZip.Name = "m_lblMatchZip";
			this.m_lblMatchZip.Size = new System.Drawing.Size(72, 16);
			this.m_lblMatchZip.TabIndex = 14;
			// 
			// m_lblMatchState
			// 
			this.m_lblMatchState.Location = new System.Drawing.Point(160, 64);
			this.m_lblMatchState.Name = "m_lblMatchState";
			this.m_lblMatchState.Size = new System.Drawing.Size(24, 16);
			this.m_lblMatchState.TabIndex = 15;
			// 
			// m_lblMatchCity
			// 
			this.m_lblMatchCity.Location = new System.Drawing.Point(80, 64);
			this.m_lblMatchCity.Name = "m_lblMatchCity";
			this.m_lblMatchCity.Size = new System.Drawing.Size(72, 16);
			this.m_lblMatchCity.TabIndex = 14;
			// 
			// m_lblMatchFirstName
			// 
			this.m_lblMatchFirstName.Location = new System.Drawing.Point(192, 64);
			this.m_lblMatchFirstName.Name = "m_lblMatchFirstName";
			this.m_lblMatchFirstName.Size = new System.Drawing.Size(48, 16);
			this.m_lblMatchFirstName.TabIndex = 16;
			// 
			// m_lblMatchLastName
			// 
			this.m_lblMatchLastName.Location = new System.Drawing.Point(160, 64);
			this.m_lblMatchLastName.Name = "m_lblMatchLastName";
			this.m_lblMatchLastName.Size = new System.Drawing.Size(24, 16);
			this.m_lblMatchLastName.TabIndex = 15;
			// 
			// m_lblMatchInitial
			// 
			this.m_lblMatchInitial.Location = new System.Drawing.Point(0, 0);
			this.m_lblMatchInitial.Name = "m_lblMatchInitial";
			this.m_lblMatchInitial.TabIndex = 0;
			// 
			// m_btnAddPatient
			// 
			this.m_btnAddPatient.Location = new System.Drawing.Point(408, 512);
			this.m_btnAddPatient.Name = "m_btnAddPatient";
			this.m_btnAddPatient.Size = new System.Drawing.Size(120, 23);
			this.m_btnAddPatient.TabIndex = 3;
			this.m_btnAddPatient.Text = "Add &Patient to List...";
			this.m_btnAddPatient.Click += new System.EventHandler(this.AddPatient_Click);
			// 
			// m_btnSkipRequests
			// 
			this.m_btnSkipRequests.Location = new System.Drawing.Point(536, 512);
			this.m_btnSkipRequests.Name = "m_btnSkipRequests";
			this.m_btnSkipRequests.Size = new System.Drawing.Size(136, 23);
			this.m_btnSkipRequests.TabIndex = 4;
			this.m_btnSkipRequests.Text = "&Skip Account Requests";
			this.m_btnSkipRequests.Click += new System.EventHandler(this.SkipRequests_Click);
			// 
			// m_CloseAll
			// 
			this.m_CloseAll.Location = new System.Drawing.Point(680, 512);
			this.m_CloseAll.Name = "m_CloseAll";
			this.m_CloseAll.Size = new System.Drawing.Size(104, 23);
			this.m_CloseAll.TabIndex = 5;
			this.m_CloseAll.Text = "&Close All Imports";
			this.m_CloseAll.Click += new System.EventHandler(this.CloseAll_Click);
			// 
			// m_btnLink
			// 
			this.m_btnLink.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_btnLink.Location = new System.Drawing.Point(592, 272);
			this.m_btnLink.Name = "m_btnLink";
			this.m_btnLink.Size = new System.Drawing.Size(96, 24);
			this.m_btnLink.TabIndex = 6;
			this.m_btnLink.Text = "&Link Patients";
			this.m_btnLink.Click += new System.EventHandler(this.Link_Click);
			// 
			// ImportAccounts
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 542);
			this.Controls.Add(this.m_btnLink);
			this.Controls.Add(this.m_CloseAll);
			this.Controls.Add(this.m_btnSkipRequests);
			this.Controls.Add(this.m_btnAddPatient);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportAccounts";
			this.Text = "ImportAccounts";
			this.Load += new System.EventHandler(this.ImportAccounts_Load);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Members

		/// <summary>
		/// Return count of number of account requests
		/// </summary>
		/// <returns></returns>
		public int GetPendingAccountRequestCount()
		{
			// The count is loaded lazily and cached, so a later PopulateAccountRequestListView
			// reuses the same collection without reading the store again.
			try
			{
				if(_pendingAccountRequests == null)
				{
					_pendingAccountRequests = EntityCollection<WebRequestRecord>.LoadAll();
				}

				return _pendingAccountRequests.Count;
			}
			catch {}

			// Reached only when loading throws. The field then stays null, so the next call tries
			// the load again.
			return 0;
		}

		/// <summary>
		/// Adding all of the Labels to the Containers
		/// </summary>
		void AddLabelsToContainers()
		{
			// Children are added as last name, first name, initial and as city, state, zip, which
			// is the same order as the three placeholders in each container's FormatString.
			m_lblNameCollection.Lables.Add(m_lblLastName);
			m_lblNameCollection.Lables.Add(m_lblFirstName);
			m_lblNameCollection.Lables.Add(m_lblInitial);
			m_lblCityStateZip.Lables.Add(m_lblCity);
			m_lblCityStateZip.Lables.Add(m_lblState);
			m_lblCityStateZip.Lables.Add(m_lblZip);
			m_lblMatchName.Lables.Add(m_lblMatchLastName);
			m_lblMatchName.Lables.Add(m_lblMatchFirstName);
			m_lblMatchName.Lables.Add(m_lblMatchInitial);
			m_lblMatchAddress.Lables.Add(m_lblMatchCity);
			m_lblMatchAddress.Lables.Add(m_lblMatchState);
			m_lblMatchAddress.Lables.Add(m_lblMatchZip);
		}

		/// <summary>
		/// Retreive the list of patient accounts that may match for our account request
		/// </summary>
		/// <param name="searchForMyMatches">Web Request Record we shall use to find matches</param>
		/// <returns> List of potential matches (C# List)</returns>
		EntityCollection<PelneroPatientRecord> GetLikelyMatches(WebRequestRecord searchForMyMatches)
		{
			// determine what to use as criteria for the match
			string ssn = (m_cbSS.Checked) ? searchForMyMatches.SSN : string.Empty;
			// By default only Last Name is checked, so the default search uses the last name
			// alone.
			string firstName = (m_cbFirstName.Checked) ? searchForMyMatches.FirstName : string.Empty;
			string lastName = (m_cbLastName.Checked) ? searchForMyMatches.LastName : string.Empty;
			string phone = (m_cbPhone.Checked) ? searchForMyMatches.Phone : string.Empty;
			string email = (m_cbEmail.Checked) ? searchForMyMatches.Email : string.Empty;
			// Guarantor name, streets and city are always empty here, so these search fields are
			// never driven by this form.
			string guarantorName = string.Empty;
			string street1 = string.Empty;
			string street2 = string.Empty;
			string city = string.Empty;

			return PelneroPatientRecord.AdvancedFilterLoad(ssn, firstName, lastName, phone, email, guarantorName, street1, street2, city);
		}

		/// <summary>
		/// Create a match record in the matches list view
		/// </summary>
		/// <param name="addMe">Patient Record to add to the matches list view</param>
		/// <returns>ListViewItem that was created in the matches listview</returns>
		ListViewItem AddRowToMatchesView(PelneroPatientRecord addMe)
		{
			// Builds one row with the columns Name, SSN, Phone, Relevance and Match.
			ListViewItem lvi = null;
			lvi = new ListViewItem(addMe.Name_LFM);
			lvi.SubItems.Add(addMe.SSN);
			lvi.SubItems.Add(addMe.Phone);

			// Relevance is scored only for records with a nonzero PatientId; any other record gets
			// a three-column row. Scoring reads the selected request row, so callers must ensure a
			// request is selected, and both callers check this first.
			if (addMe.PatientId != 0)
			{
				string matchCount;
				lvi.SubItems.Add(CalculateRelevance(((WebRequestRecord)m_lvRequests.SelectedItems[0].Tag),addMe,out matchCount));
				lvi.SubItems.Add(matchCount);

			}
			// The Tag keeps the record so that Matches_SelectedIndexChanged, LinkAccounts and
			// UpdatePatData can cast it back.
			lvi.Tag = addMe;
			m_lvMatches.Items.Add(lvi);
			return lvi;
		}

		///<summary>
		/// Displays matches for the selected account request
		///</summary>
		void BuildMatches()
		{
			try
			{
				// With no request selected, the old match rows are left in place, but the first of
				// them is still selected below.
				if (m_lvRequests.SelectedItems.Count > 0)
				{
					EntityCollection<PelneroPatientRecord> likelyChoices = GetLikelyMatches((WebRequestRecord)m_lvRequests.SelectedItems[0].Tag);
					// The list is cleared only after the search succeeds, so a failed search
					// leaves the previous rows visible.
					m_lvMatches.Items.Clear();
					foreach (PelneroPatientRecord match in likelyChoices)
					{
						AddRowToMatchesView(match);
					}
					
					// sort the listview
					m_lvMatches.Sort();
				} 
				if (m_lvMatches.Items.Count>0)
				{
					// outside the if to make sure we select the first row if the user uses the search button
					m_lvMatches.Items[0].Selected = true;
				}
			
			}
			catch (Exception ex)
			{
				// Stack trace as the message text, exception message as the caption; the same
				// pattern is used throughout the form.
				MessageBox.Show(ex.StackTrace,ex.Message);
			}
		}

		/// <summary>
		/// Create a ListViewItem out of a web request record and add it to the LV control
		/// </summary>
		/// <param name="webrequestrec">Web Request Record to add</param>
		void AddRequestRecordView(WebRequestRecord webrequestrec)
		{
			ListViewItem lvi = new ListViewItem(webrequestrec.Name_LFM);
			lvi.SubItems.Add(webrequestrec.SSN);
			lvi.SubItems.Add(webrequestrec.Phone);
			// The "d" format produces a short date in the current culture, and the requests sorter
			// set up in the Load handler parses column 3 back as a date string.
			lvi.SubItems.Add(webrequestrec.RequestedDate.ToString("d"));
			lvi.Tag = webrequestrec;
			m_lvRequests.Items.Add(lvi);
		}

		/// <summary>
		/// Populate all of the Messages from the server into the ListView
		/// </summary>
		void PopulateAccountRequestListView()
		{
			try
			{
				// Reuses the cached collection, so repopulating shows the in-memory list rather
				// than re-reading the store.
				if(_pendingAccountRequests == null)
				{
					_pendingAccountRequests = EntityCollection<WebRequestRecord>.LoadAll();
				}

				// The view is cleared before it is refilled so that no request appears twice.
				m_lvRequests.Items.Clear();
				foreach(WebRequestRecord webrequestrec in _pendingAccountRequests)
				{
					AddRequestRecordView(webrequestrec);
				}

				// sort the LV
				m_lvRequests.Sort();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.StackTrace,ex.Message);
			}
		}

		/// <summary>
		/// Check to see if the Match Label and the Source Label match and set the color accordingly
		/// </summary>
		/// <param name="a_matchLabel">Label containing the Match Label</param>
		/// <param name="a_sourceLabel">Labbel containing the Source Label</param>
		void SetColorByMatch(Label a_matchLabel, Label a_sourceLabel)
		{
			// The comparison ignores case. A match label is shown black when it equals the request
			// label and red otherwise, and two empty labels count as equal.
			if (a_matchLabel.Text.ToLower() == a_sourceLabel.Text.ToLower())
			{
				a_matchLabel.ForeColor = Color.Black;
			}
			else
			{
				a_matchLabel.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Check the values displayed in Match Labels and Source Labels and set the color of Match Labels accordingly
		/// </summary>
		void ShowDifferences()
		{
			// Each match label is paired with the request label for the same field; the display
			// name is not compared as a whole, only its three parts.
			SetColorByMatch(m_lblMatchLastName,m_lblLastName);
			SetColorByMatch(m_lblMatchFirstName,m_lblFirstName);
			SetColorByMatch(m_lblMatchInitial,m_lblInitial);
			SetColorByMatch(m_lblMatchSSN,m_lblSSN);
			SetColorByMatch(m_lblMatchStreet,m_lblStreet);
			SetColorByMatch(m_lblMatchStreet2,m_lblStreet2);
			SetColorByMatch(m_lblMatchCity,m_lblCity);
			SetColorByMatch(m_lblMatchState,m_lblState);
			SetColorByMatch(m_lblMatchZip,m_lblZip);
			SetColorByMatch(m_lblMatchEmail,m_lblEmail);
			SetColorByMatch(m_lblMatchPhone,m_lblPhone);
		}

		/// <summary>
		/// See if the value from a request record's row and a patient record's row match for a given column
		/// </summary>
		/// <param name="a_requestRow">Request Record row to use to check</param>
		/// <param name="a_requestColName">Column in the request record row to use</param>
		/// <param name="a_matchRow">Patient Record to use to check</param>
		/// <param name="a_matchRowColName">Column in the patient record row to use</param>
		/// <returns></returns>
		bool RowInfoMatches(DataRow a_requestRow, string a_requestColName, DataRow a_matchRow, string a_matchRowColName)
		{
			// The result is true only when both columns are non-null, non-empty and equal ignoring
			// case, so two blank values never count as a match.
			bool retVal = false;
			if (!a_requestRow.IsNull(a_requestColName) 
				&& (a_requestRow[a_requestColName].ToString().Length != 0)
				&& !a_matchRow.IsNull(a_matchRowColName)
				&& (a_matchRow[a_matchRowColName].ToString().Length != 0)
				&& (a_requestRow[a_requestColName].ToString().ToLower() == a_matchRow[a_matchRowColName].ToString().ToLower()))
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Determines if the addresses are a match for the request record and the database patient record
		/// </summary>
		/// <param name="requestRecord">The request record to check</param>
		/// <param name="patientMatch">The patient record of the patient selected in the matches list view</param>
		/// <returns>Returns a boolean value indicating whether the addresses match or not</returns>
		bool AddressesMatches(WebRequestRecord requestRecord, PelneroPatientRecord patientMatch)
		{
			string m_cleanRequestAddress;
			string m_cleanDatabaseAddress;
			// Street1 and Street2 are joined with nothing between them, so text that is split
			// differently across the two lines still compares equal once spaces are removed.
			string reqAddressCombined = requestRecord.Street1+requestRecord.Street2;;
			string dbAddressCombined;

			dbAddressCombined = patientMatch.Street+patientMatch.Street2;
			
			//Remove spaces from the address strings
			Regex m_expression = new Regex(@"\s");
            // \s strips every whitespace character after lowercasing. For example, "12 Main
            // St"+"Apt 4" and "12 main st"+" apt 4" both become "12mainstapt4".
            m_cleanRequestAddress = m_expression.Replace(reqAddressCombined.ToLower(), "");
			m_cleanDatabaseAddress = m_expression.Replace(dbAddressCombined.ToLower(), "");

			return m_cleanRequestAddress.CompareTo(m_cleanDatabaseAddress)==0;
		}

		/// <summary>
		/// Determines if the phone numbers are a match for the request record and the database patient record
		/// </summary>
		/// <param name="requestRecord">The request record to check</param>
		/// <param name="patientMatch">The patient record of the patient selected in the matches list view</param>
		/// <returns>Returns a boolean value indicating whether the phone numbers match or not</returns>
		bool PhoneMatches(WebRequestRecord requestRecord, PelneroPatientRecord patientMatch)
		{
			// Both phone values must be non-null, because .Length is read below; if it throws,
			// CalculateRelevance catches the exception.
			string reqPhone = requestRecord.Phone;
			string dbPhone = patientMatch.Phone;
			
			// if the phone number is not the same length, then just go with the last 7 digits as the number
			if (reqPhone.Length == 13  && dbPhone.Length==8)
				reqPhone = reqPhone.Substring(5);

			// Every other pairing of lengths is compared exactly. For example, "(555)123-4567" (13
			// characters) against "123-4567" (8 characters) drops the first 5 characters and
			// compares "123-4567" with "123-4567".
			return reqPhone.CompareTo(dbPhone)==0;
		}

		/// <summary>
		/// Runs ten field checks, each of which adds to totalMatches, and turns the matched set
		/// into a percentage: 1 minus the product of per-group factors. A factor is 1 when nothing
		/// in its group matches and smaller as more matches are found. The out matchCount reports
		/// the count as "n/10".
		/// </summary>
		string CalculateRelevance(WebRequestRecord requestRecord, PelneroPatientRecord patientMatch, out string  matchCount)
		{
			int exactM_SSN = 0;
			int exactM_LastName = 0;
			int exactM_FirstName = 0;
			int exactM_MiddleName = 0;
			// The mediumM_ exponents stay 1, so the name and address factors are used as they are.
			int mediumM_LastName =1;
			int exactM_Phone = 0;
			int exactM_Address = 0;
			int exactM_City = 0;
			int exactM_State = 0;
			int exactM_ZipCode = 0;
			int mediumM_Address =1;
			int exactM_Email = 0;
			int totalMatches = 0;

			string matchStr = "0%";
			
			try
			{
				// String.Compare treats two nulls as equal, so a field missing on both sides
				// counts as a match. The SSN check is case-sensitive; the other checks ignore
				// case.
				if(String.Compare(requestRecord.SSN,patientMatch.SSN)==0)
				{
					exactM_SSN =1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.LastName,patientMatch.LastName,true)==0)
				{
					exactM_LastName=1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.FirstName,patientMatch.FirstName,true)==0)
				{
					exactM_FirstName=1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.MiddleName,patientMatch.MiddleName,true)==0)
				{
					exactM_MiddleName = 1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.Email,patientMatch.EmailAddress,true)==0)
				{
					exactM_Email=1;
					totalMatches++;
				}
				if(PhoneMatches(requestRecord,patientMatch))
				{
					exactM_Phone = 1;
					totalMatches++;
				}
				if(AddressesMatches(requestRecord,patientMatch))
				{
					exactM_Address=1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.City,patientMatch.City,true)==0)
				{
					exactM_City=1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.State,patientMatch.State,true)==0)
				{
					exactM_State=1;
					totalMatches++;
				}
				if(String.Compare(requestRecord.ZipCode,patientMatch.ZipCode,true)==0)
				{
					exactM_ZipCode=1;
					totalMatches++;
				}

				// Factors: a matching SSN contributes 0.05, a matching phone 0.35 and a matching
				// email 0.7. The name factor is 1 - (0.35 last + 0.25 first + 0.15 middle), and
				// the address factor is 1 - (0.4 street + 0.04 city + 0.01 state + 0.15 zip).
				double ssnFact = Math.Pow(0.05f,exactM_SSN);
				double lastNameFact = Math.Pow((1f-(0.35f*exactM_LastName+(0.25f*exactM_FirstName)+(0.15f*exactM_MiddleName))),mediumM_LastName);
				double phoneFact = Math.Pow(0.35f,exactM_Phone);
				double addressFact = Math.Pow((1f-(0.4f*exactM_Address+0.04f*exactM_City+(0.01f*exactM_State)+((0.15f*exactM_ZipCode)))),mediumM_Address);
				double emailFact = Math.Pow(0.7f,exactM_Email);
			
				// Example: if only last name, first name and zip match, the name factor is 0.4 and
				// the address factor 0.85, so 1 - 0.34 = 66%. If all ten match, 1 - 0.001225
				// rounds to 100%. If none match, the result is 0%.
				matchStr = Convert.ToInt32((1-(ssnFact*lastNameFact*phoneFact*addressFact*emailFact))*100).ToString()+"%";
			}
			catch(Exception e)
			{
				// On an exception matchStr stays "0%", while totalMatches keeps whatever was
				// counted before the failure.
				MessageBox.Show(e.StackTrace,e.Message);
			}
			// The denominator is fixed at 10, which is the number of checks above.
			matchCount = string.Format("{0}/{1}",totalMatches,10);
			return matchStr;
		}

		/// <summary>
		/// Fill the Request Labels with the Request Row's Data
		/// </summary>
		/// <param name="requestRecord">The request row to display</param>
		void PopulateRequestLabels(WebRequestRecord requestRecord)
		{
			// A null record clears every request label and the user ID and password boxes; this is
			// used when no request row is selected.
			if (requestRecord!=null)
			{
				m_lblFirstName.Text = requestRecord.FirstName;
				m_lblLastName.Text = requestRecord.LastName;
				m_lblInitial.Text = requestRecord.MiddleName;
				m_lblStreet.Text = requestRecord.Street1;
				m_lblStreet2.Text = requestRecord.Street2;
				m_lblCity.Text = requestRecord.City;
				m_lblState.Text	= requestRecord.State;
				m_lblZip.Text = requestRecord.ZipCode;
				m_lblPhone.Text = requestRecord.Phone;
				m_lblSSN.Text = requestRecord.SSN ;
				m_lblEmail.Text = requestRecord.Email;

				// This will be specified by the user on the eCentral Site
				m_txtUsername.Text = requestRecord.Username;
				// The password goes into the hidden text box so that LinkAccounts can read it back
				// from there.
				m_txtPassword.Text = requestRecord.Password;
			} 
			else
			{
				m_lblFirstName.Text = string.Empty;
				m_lblLastName.Text = string.Empty;
				m_lblInitial.Text = string.Empty;
				m_lblStreet.Text = string.Empty;
				m_lblStreet2.Text = string.Empty;
				m_lblCity.Text = string.Empty;
				m_lblState.Text	= string.Empty;
				m_lblZip.Text = string.Empty;
				m_lblPhone.Text = string.Empty;
				m_lblSSN.Text = string.Empty;
				m_lblEmail.Text = string.Empty;

				// This will be specified by the user on the eCentral Site
				m_txtUsername.Text = string.Empty;
				m_txtPassword.Text = string.Empty;
			}
		}

		/// <summary>
		/// Fill the Match Labels with the Match Row's Data
		/// </summary>
		/// <param name="patientRecord">The match row to display</param>
		void PopulateMatchLabels(PelneroPatientRecord patientRecord)
		{
			// A null record blanks every match label. ShowDifferences still runs, so any request
			// field that has a value turns its match label red.
			if (patientRecord != null)
			{
				m_lblMatchLastName.Text = patientRecord.LastName;
				m_lblMatchFirstName.Text = patientRecord.FirstName;
				m_lblMatchInitial.Text = patientRecord.MiddleName;
				m_lblMatchSSN.Text = patientRecord.SSN;
				m_lblMatchEmail.Text = patientRecord.EmailAddress;
				m_lblMatchStreet.Text = patientRecord.Street;
				m_lblMatchStreet2.Text = patientRecord.Street2;
				m_lblMatchCity.Text = patientRecord.City;
				m_lblMatchState.Text = patientRecord.State;
				m_lblMatchZip.Text = patientRecord.ZipCode;
				m_lblMatchPhone.Text = patientRecord.Phone;
			}
			else
			{
				m_lblMatchLastName.Text = string.Empty;
				m_lblMatchFirstName.Text = string.Empty;
				m_lblMatchInitial.Text = string.Empty;
				m_lblMatchSSN.Text = string.Empty;
				m_lblMatchEmail.Text = string.Empty;
				m_lblMatchStreet.Text = string.Empty;
				m_lblMatchStreet2.Text = string.Empty;
				m_lblMatchCity.Text = string.Empty;
				m_lblMatchState.Text = string.Empty;
				m_lblMatchZip.Text = string.Empty;
				m_lblMatchPhone.Text = string.Empty;
			}
			ShowDifferences();
		}

		/// <summary>
		/// Link the account from the database to the account request
		/// </summary>
		void LinkAccounts()
		{
			// Checks run in this order: a non-empty user ID, a user ID that IsUserIdInUse does not
			// report as taken, and then a selection in both lists. Each failure stops the link.
			if(m_txtUsername.Text == "")			
			{
				MessageBox.Show("A User ID must be entered.", "WebSync - User ID Empty", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				m_txtUsername.Focus();
			}
			else 
			{
				if(WebPatientRecord.IsUserIdInUse(m_txtUsername.Text))
				{
					MessageBox.Show("The User ID entered is in use.\nPlease enter unique User ID.","WebSync - User ID already in use", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					m_txtUsername.Focus();
				} 
				else
				{
					try
					{
						if (m_lvMatches.SelectedItems.Count>0 && m_lvRequests.SelectedItems.Count>0)
						{
							ListViewItem lvi = m_lvMatches.SelectedItems[0];
							ListViewItem lvirequest = m_lvRequests.SelectedItems[0];
							PelneroPatientRecord actualPatient = ((PelneroPatientRecord)lvi.Tag);

							if (actualPatient!=null)
							{
								try
								{
									bool newPatientRequired = false;
									
									// get the account request id
									WebRequestRecord lvTagrecord = ((WebRequestRecord)lvirequest.Tag);
									// The request's Identid is captured up front because payments
									// are reassigned from it after the web patient is saved.
									int originalRequestIdentId = lvTagrecord.Identid;

									// get ready to update or create the new patient record
									WebPatientRecord webpatientrec = new WebPatientRecord(actualPatient.PatientId);

									// IsValid false means no web patient exists for this PatientId
									// yet, so the defaults below are applied and an Insert is made
									// instead of an Update.
									if (!webpatientrec.IsValid)
									{	
										newPatientRequired = true;

										// set all the initial values for the new patient record
										webpatientrec.PatConsentDate = DateTime.Now;
										webpatientrec.SendApptReminders = ESendAppointReminderType.EMailCorrespondence | ESendAppointReminderType.TextCorrespondence | ESendAppointReminderType.PostcardCorrespondence;
										webpatientrec.SendTP = true;
										webpatientrec.SendRefferal = true;
										webpatientrec.SendEMail = true;
										webpatientrec.SendCCReminders = true;
										webpatientrec.SendBillState = true;
										webpatientrec.SendAppt = true;
										webpatientrec.SendAccount = true;

										// create a web patient record for the guarantor if the patient's guarantor
										// also doesn't have a web patient record
										if (actualPatient.GuarantorId != actualPatient.PatientId)
											UpdateGuarantor(actualPatient.GuarantorId);
									}

									// update the account values for the web patient
									webpatientrec.PatientId = actualPatient.PatientId;									
									webpatientrec.PatUserId = m_txtUsername.Text;
									webpatientrec.PatPassword = m_txtPassword.Text;
									// The email is taken from the request's label, not from the
									// patient record.
									webpatientrec.EMail = m_lblEmail.Text;
									// connect the web patient to the web request
									webpatientrec.WebRequestId = ((WebRequestRecord)lvirequest.Tag).Identid;

									// create or update the patient
									if (newPatientRequired)
										webpatientrec.Insert();
									else
										webpatientrec.Update();

									// Now that we have linked the web patient to the request, we can go ahead and re-attach the online payments
									WebPaymentRecord.ReassignPaymentsToPatientByIdentId(originalRequestIdentId, actualPatient.PatientId);

									// The request is deleted last, so an exception in any earlier
									// step leaves it in the list to be linked again.
									DeleteCurrentlySelectedAccountRequest();
								} 
								catch (Exception exception)
								{
									MessageBox.Show(exception.Message);
								}
							}
						} 
						else
						{
							MessageBox.Show("An item must be selected in both the Request list box and the Matches list box", "Web Sync");
						}
					} 
					catch (Exception ex)
					{
						MessageBox.Show(ex.StackTrace,ex.Message);								
					}
				}			
			}
		}

		///<summary>
		///Update the patient record in the database with the account request information
		///</summary>
		void UpdatePatData()
		{
			// Runs before LinkAccounts when Link is clicked, so this prompt appears even if
			// linking later fails validation.
			string message = "This Patient's uploaded information does not match your Pelnero database\n\n";

			// These comparisons are case-sensitive, unlike the red/black colouring, so a
			// difference only in case still triggers the prompt.
			if (m_lblStreet.Text != m_lblMatchStreet.Text ||
				m_lblStreet2.Text != m_lblMatchStreet2.Text ||
				m_lblCity.Text != m_lblMatchCity.Text ||
				m_lblState.Text != m_lblMatchState.Text ||
				m_lblZip.Text != m_lblMatchZip.Text ||
				m_lblPhone.Text != m_lblMatchPhone.Text)
			{
				message+= "Do you wish to update your Pelnero database?";
				
				if (MessageBox.Show(message,"Address Information Differs", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The dialog's SelectedChoice decides the action: OverwriteGuarantor saves a
					// new address on the guarantor, AddAsNew saves it on the patient, and any
					// other choice changes nothing.
					AddressChanged form = new AddressChanged();
					form.Text = "Address Update";
					form.ShowDialog();

					try
					{
						//this feels lazy
						Patient thePatient = new Patient(((PelneroPatientRecord)m_lvMatches.SelectedItems[0].Tag).PatientId);
						
						// The phone is stripped with the helper before it is stored; the labels
						// keep the text exactly as it was entered online.
						string strippedPhone = Rallato.Common.Patient.PatientEnumExtensionHelper.StripPhone(m_lblPhone.Text);

						if (form.SelectedChoice == AddressChanged.AddressChoice.OverwriteGuarantor)
						{
							Address temp = new Address();
							temp.Street = m_lblStreet.Text;
							temp.Street2 = m_lblStreet2.Text;
							temp.City = m_lblCity.Text;
							temp.State = m_lblState.Text;
							temp.Zip = m_lblZip.Text;
							temp.Phone = strippedPhone;
							
							// The new address is attached and the patient or guarantor updated
							// only if DbAdd reports Success; otherwise nothing is saved or shown.
							if (temp.DbAdd().Result == EDBResult.Success)
							{
								thePatient.Guarantor.Address = temp;
								thePatient.Guarantor.DbUpdate();

								WebSyncLogging.LogWebSync("Inserted patient address", false);
							}
						}
						else if (form.SelectedChoice == AddressChanged.AddressChoice.AddAsNew)
						{
							Address temp = new Address();
							temp.Street = m_lblStreet.Text;
							temp.Street2 = m_lblStreet2.Text;
							temp.City = m_lblCity.Text;
							temp.State = m_lblState.Text;
							temp.Zip = m_lblZip.Text;
							temp.Phone = strippedPhone;

							if (temp.DbAdd().Result == EDBResult.Success)
							{						
								thePatient.Address = temp;
								thePatient.DbUpdate();

								WebSyncLogging.LogWebSync("Updated patient address", false);
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.StackTrace,ex.Message);
						WebSyncLogging.LogWebSync(ex.Message, false);
					}
				}
			}
		}

		/// <summary>
		/// Remove the currently selected request from the attached DB
		/// </summary>
		bool DeleteCurrentlySelectedAccountRequest()
		{
			// Removes the request from the store first, then from the cache, then from the list
			// view. Returns false if any step throws.
			bool retVal;
			try
			{
				// grab the index of the currently focused lv item
				int focusedIndex;
				// The index is taken before removal so that the row sliding into this slot is
				// selected next. If the last row was removed, the new last row is selected
				// instead. With no focused item the selected row's index is used.
				focusedIndex = (m_lvRequests.FocusedItem != null) ? m_lvRequests.FocusedItem.Index : ((m_lvRequests.SelectedItems.Count > 0) ? m_lvRequests.SelectedItems[0].Index : 0);

				// remove the request if one is actually selected
				if (m_lvRequests.SelectedItems.Count > 0)
				{
					ListViewItem lvi = m_lvRequests.SelectedItems[0];
					
					WebRequestRecord webpaymentrec = ((WebRequestRecord)lvi.Tag);
					if (webpaymentrec != null)
					{
						// The request is only deleted once its record is found in the row's Tag; a
						// row with a null Tag is left in place.
						webpaymentrec.Delete(null);

						WebSyncLogging.LogWebSync("Deleted record", false);

						_pendingAccountRequests.Remove(webpaymentrec);

						// remove from lv control
						m_lvRequests.Items.Remove(lvi);
					}
					// The skip button is relabelled "&Done" whenever there was a selected request
					// to act on.
					m_btnSkipRequests.Text = "&Done";
				}
				// focus on a lv item: the last one btn default, or the next one if a request was removed
				if (m_lvRequests.SelectedItems.Count == 0)
				{
					// Example: with three rows, removing index 2 leaves two rows; 2 >= 2, so index
					// 1 is selected. Removing index 0 selects the row that moved into index 0.
					if (m_lvRequests.Items.Count > 0 )
					{
						if (focusedIndex >= m_lvRequests.Items.Count)
						{
							m_lvRequests.Items[m_lvRequests.Items.Count - 1].Selected = true;
						}
						else
						{
							m_lvRequests.Items[focusedIndex].Selected = true;
						}
					}
				}
				retVal = true;
			}
			catch 
			{
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Gets the number of online payments tied to the account request
		/// </summary>
		/// <param name="requestedAccount">The account request selected to remove</param>
		/// <returns>Returns the number of payments</returns>
		int GetNumberOfPaymentsTiedToRequest(WebRequestRecord requestedAccount)
		{
			try
			{
				// Any exception is reported as 0 payments, which lets Remove_Click go on to its
				// confirmation prompt.
				return WebPaymentRecord.GetPaymentCountByIdentId(requestedAccount.Identid);
			}
			catch 
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Creates a web patient record and sets the password and username for the guarantor
		/// </summary>
		/// <param name="guarantorId">Guarantor Id</param>
		private void UpdateGuarantor(int guarantorId)
		{
			// A guarantor without a web record gets the same defaults as a new patient, plus a
			// generated 11-character user ID and an 8-character password. An existing record only
			// has its consent date refreshed.
			WebPatientRecord webpatrecguarantor = new WebPatientRecord(guarantorId);

			if (webpatrecguarantor.IsValid==false)
			{
				// populate this account with default values
				webpatrecguarantor.PatConsentDate = DateTime.Now;					
				webpatrecguarantor.SendApptReminders = ESendAppointReminderType.EMailCorrespondence | ESendAppointReminderType.TextCorrespondence | ESendAppointReminderType.PostcardCorrespondence;
				webpatrecguarantor.SendTP = true;
				webpatrecguarantor.SendRefferal = true;
				webpatrecguarantor.SendEMail = true;
				webpatrecguarantor.SendCCReminders = true;
				webpatrecguarantor.SendBillState = true;
				webpatrecguarantor.SendAppt = true;
				webpatrecguarantor.SendAccount = true;
				webpatrecguarantor.PatientId = guarantorId;
				webpatrecguarantor.PatUserId = GeneratePassword(11);
				webpatrecguarantor.PatPassword = GeneratePassword(8);
				webpatrecguarantor.Insert();
			} 
			else
			{
				webpatrecguarantor.PatConsentDate = DateTime.Now;
				webpatrecguarantor.Update();
			}
		}

		/// <summary>
		/// Generates and returns a random string of digits and upper case letters
		/// </summary>
		/// <param name="length">The length of the password string to generate</param>
		/// <returns>Returns a password that was generated</returns>
		private string GeneratePassword(int length)
		{
			// The 36 possible characters are the digits and uppercase letters.
			string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string retString = string.Empty;
			using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
			{
				byte[] buffer = new byte[4];
				for (int i=0; i<length; i++)
				{
					rand.GetBytes(buffer);
					// Each character is drawn from 4 random bytes read as a uint, taken modulo 36.
					// For example, a value of 100 gives 100 % 36 = 28, which is 'S'.
					int charPos = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Length);
					retString += characters.Substring(charPos,1);
				}
			}
			return retString;
		}

		#endregion

		#region UIControls -- Event Handles

		// ##### Controls #####

		/// <summary>
		/// Load the view for the requests and matches list boxes
		/// </summary>
		private void ImportAccounts_Load(object sender, System.EventArgs e)
		{
			// setup the sorting for the lxView Requests
			ListViewItemComparer requestsSorter = new ListViewItemComparer();
			// Requests are sorted newest first by the date column, and then by name ignoring case.
			requestsSorter.AddSortColumn( new ColumnSortingInfo(3,SortOrder.Descending,ColumnSortingInfo.CompareSense.DateTimeString));
			requestsSorter.AddSortColumn( new ColumnSortingInfo(0,SortOrder.Ascending,ColumnSortingInfo.CompareSense.CaseInsensitiveString));
			m_lvRequests.ListViewItemSorter = requestsSorter;

			// setup sorting for lvMatches
			ListViewItemComparer matchesSorter = new ListViewItemComparer();
			// Matches are sorted by the Relevance percentage in descending order, and then by the
			// "n/10" Match text.
			matchesSorter.AddSortColumn( new ColumnSortingInfo(column:3, and:SortOrder.Descending, withSenseOf: ColumnSortingInfo.CompareSense.Precent));
			matchesSorter.AddSortColumn( new ColumnSortingInfo(column:4, and:SortOrder.Descending, withSenseOf: ColumnSortingInfo.CompareSense.CaseInsensitiveString));
			m_lvMatches.ListViewItemSorter = matchesSorter;

			// setup the buttons for the form
			m_btnLink.Enabled		= false;

			// install the items into the request list view
			PopulateAccountRequestListView();
		
			// see if we have any requests
			if (m_lvRequests.Items.Count == 0)
			{
				// With no requests the form closes with DialogResult.Cancel, which tells the
				// caller there was nothing to import.
				Close();
				DialogResult=DialogResult.Cancel;
				return;
			}
			else
			{
				// focus on the first account request
				m_lvRequests.Items[0].Selected=true;

				// Selecting the first row has already raised Requests_SelectedIndexChanged, which
				// fills the request labels and searches; this call runs the search again.
				BuildMatches();

				if (m_lvMatches.Items.Count>0)
				{
					m_lvMatches.Items[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Handles the 18-hour timer by routing through CloseAll_Click, so the caller sees Abort.
		/// </summary>
		private void autoCloseTimer_Tick(object sender, EventArgs e)
		{
			// close out this form automatically after this amount of time
			CloseAll_Click(this,null);
		}
		
		/// <summary>
		/// Control Event.  This event handler fills the request labels with the currently selected row in the
		/// request list view. 
		/// </summary>
		private void Requests_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool linkButton = false;
			bool addButtons = true;
			try
			{
				// Old matches are cleared first, so a failure below leaves the match list empty.
				m_lvMatches.Items.Clear();
				//only take action if a row is selected and if it's not an empty part of the listview
				if (m_lvRequests.SelectedItems.Count > 0)
				{
					// fill the labels with the account request 
					WebRequestRecord webrequestrecord = (WebRequestRecord)m_lvRequests.SelectedItems[0].Tag;
					PopulateRequestLabels(webrequestrecord);
					BuildMatches();
					if (m_lvMatches.SelectedItems.Count > 0)
					{
						linkButton = true;
					}
				}		
				else
				{
					PopulateMatchLabels(null);
					PopulateRequestLabels(null);
					// With no request selected, Remove and Add Patient are disabled as well as
					// Link.
					addButtons = false;
				}	
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace,ex.Message);
			}

			// Button states are applied after the try block, so they are still set if an exception
			// was shown. Link is enabled only when BuildMatches left a match selected.
			m_btnLink.Enabled			= linkButton;
			m_btnRemove.Enabled		= addButtons;
			m_btnAddPatient.Enabled	= addButtons;
		}

		/// <summary>
		/// Control Event: This causes the currently selected request to be removed from the registry.
		/// </summary>
		private void Remove_Click(object sender, System.EventArgs e)
		{
			if (m_lvRequests.SelectedItems.Count != 0)
			{
				int paymentCnt = GetNumberOfPaymentsTiedToRequest(((WebRequestRecord)m_lvRequests.SelectedItems[0].Tag));

				// A request that has online payments tied to it is never deleted here; the user is
				// told how many payments there are instead.
				if (paymentCnt == 0) //only delete request if there are no online payments tied to it
				{
				
					if (MessageBox.Show("If this account request is removed, it will no longer be available to\nlink to a patient. The account request will still be able to be viewed\nfrom Account Administration on the eCentral site.\n\nAre you sure you want to remove the selected account request?","WebSync - Remove Account Request",MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						DeleteCurrentlySelectedAccountRequest();
					}
				}
				else // display message stating reason of not deleting the web request record
				{
					MessageBox.Show(string.Format("This account request cannot be removed because\nthere are {0} associated online payment(s)",paymentCnt),"WebSync - Remove Account Request",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Control Event: This event enable/disable the link button, as well as populates the Match Labels with the selected row
		/// in the view listview
		/// </summary>
		private void Matches_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool linkButton = false;
			PelneroPatientRecord matchingPatient = null;

			// A selected match enables Link and fills the match labels; with no selection the
			// labels are cleared and Link is disabled.
			if(m_lvMatches.SelectedItems.Count > 0)
			{
				matchingPatient = (PelneroPatientRecord)m_lvMatches.SelectedItems[0].Tag;
				linkButton = true;
			}
			PopulateMatchLabels(matchingPatient);

			m_btnLink.Enabled = linkButton;
		}

		/// <summary>
		/// Control Event: This event populates the Matches listview based on the type of matches the user wishes to see
		/// </summary>
		private void CheckedChanged(object sender, System.EventArgs e)
		{
			// Shared by all five criteria check boxes; any change reruns the search for the
			// current request.
			BuildMatches();			
		}

		/// <summary>
		/// Control Event: This event enables linking.  This event causes the Patients data tables to be updated 
		/// dependent on if the user wishes to or not.
		/// </summary>
		private void Link_Click(object sender, System.EventArgs e)
		{
			// The address update prompt runs before the account link, in that order.
			UpdatePatData();
			LinkAccounts();
		}

		/// <summary>
		/// Control Event: Closes all windows and shuts down the application
		/// </summary>
		private void CloseAll_Click(object sender, System.EventArgs e)
		{
			// Abort tells the caller to stop all imports, while Skip returns OK.
			DialogResult=DialogResult.Abort;
			Close();
		}

		private void SkipRequests_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.OK;
			Close();
		}

		private void AddPatient_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(m_lvRequests.SelectedItems.Count>0)				
				{
					Patient thePatient = new Patient();
					bool newPatientCreated = false;
					// Launch returns the chosen patient through its out parameter, and a PatientId
					// of 0 is treated as no selection.
					SelectPatientForm.Launch(out thePatient, out newPatientCreated, "");

					if (thePatient.PatientId != 0)
					{
						PelneroPatientRecord patRec = new PelneroPatientRecord(thePatient.PatientId);
						ListViewItem newMatchesLVItem = AddRowToMatchesView(patRec);

						// Selecting the added row raises Matches_SelectedIndexChanged, which fills
						// the match labels and enables Link.
						newMatchesLVItem.Selected = true;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace,ex.Message);
			}

		}

		private void Username_TextChanged(object sender, System.EventArgs e)
		{
			string userName = m_txtUsername.Text;
			// Input of 15 or more characters is cut to the first 14, and the caret is moved to the
			// end. Setting Text raises this handler again, but 14 is below the limit, so it stops
			// there.
			if (userName.Length >=15)
			{
				m_txtUsername.Text = userName.Substring(0,14);
				m_txtUsername.SelectionStart = 14;
			}
		}
		#endregion

	}
}
