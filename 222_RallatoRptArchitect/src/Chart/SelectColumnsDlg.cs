/*
 * Modal dialog for choosing which of nine fixed chart columns to print. The choices are kept in
 * nine bool fields exposed as properties. The caller sets the properties before showing the
 * dialog, and Load copies the fields into the list's check states by position 0 to 8. OK copies
 * the check states back into the fields, while Cancel leaves the fields as they were. The Show and
 * Hide buttons check or uncheck the selected item. The ItemCheck and SelectedIndexChanged handlers
 * keep the two buttons consistent with the selected item and stop "Description" from ever being
 * unchecked. The field order must match the item order set up in InitializeComponent.
 */
using System;
using Microsoft.Win32;
using System.Drawing;

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Summary description for SelectColumnsDlg.
	/// </summary>
    public class SelectColumnsDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox listBoxColumns;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Infragistics.Win.Misc.UltraButton buttonShow;
		private Infragistics.Win.Misc.UltraButton buttonHide;
		private Infragistics.Win.Misc.UltraButton buttonOK;
		private Infragistics.Win.Misc.UltraButton buttonCancel;

		private bool _showTooth;
		private bool _showSurface;
		private bool _showProcCode;
		private bool _showProvider;
		private bool _showDescription;
		private bool _showAmount;
		private bool _showPatPortion;
		private bool _showPrimaryIns;
		private bool _showSecondaryIns;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectColumnsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			// check them all
			for(int i=0;i<listBoxColumns.Items.Count;i++)
			{
				// Each SetItemChecked call raises ItemCheck, so the Description rule and the
				// button updates already apply during construction.
				listBoxColumns.SetItemChecked(i,true);
			}
			// description must be checked
			int ix=listBoxColumns.FindString("Description");
			// FindString returns -1 when no item starts with the text, so a missing Description
			// item is skipped.
			if(ix>-1)
			{
				listBoxColumns.SetItemChecked(ix,true);
				// Selecting index 0 raises SelectedIndexChanged, which sets the Show and Hide
				// buttons for that item.
				listBoxColumns.SelectedIndex=0; // set focus
			}
			_showTooth=true;
			_showSurface=true;
			_showProcCode=true;
			_showProvider=true;
			_showDescription=true;
			_showAmount=true;
			_showPatPortion=true;
			_showPrimaryIns=true;
			// Secondary Insurance is the only column that starts off. Load applies this value, so
			// the item appears unchecked even though the loop above checked it.
			_showSecondaryIns=false;
		}

		public bool showTooth
		{
			get{return _showTooth;}
			set{_showTooth=value;}
		}
		public bool showSurface
		{
			get{return _showSurface;}
			set{_showSurface=value;}
		}
		public bool showProcCode
		{
			get{return _showProcCode;}
			set{_showProcCode=value;}
		}
		public bool showProvider
		{
			get{return _showProvider;}
			set{_showProvider=value;}
		}
		public bool showDescription
		{
			get{return _showDescription;}
			set{_showDescription=value;}
		}
		public bool showAmount
		{
			get{return _showAmount;}
			set{_showAmount=value;}
		}
		public bool showPatPortion
		{
			get{return _showPatPortion;}
			set{_showPatPortion=value;}
		}
		public bool showPrimaryIns
		{
			get{return _showPrimaryIns;}
			set{_showPrimaryIns=value;}
		}
		public bool showSecondaryIns
		{
			get{return _showSecondaryIns;}
			set{_showSecondaryIns=value;}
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
			this.listBoxColumns = new System.Windows.Forms.CheckedListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonShow = new Infragistics.Win.Misc.UltraButton();
			this.buttonHide = new Infragistics.Win.Misc.UltraButton();
			this.buttonOK = new Infragistics.Win.Misc.UltraButton();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// listBoxColumns
			// 
			this.listBoxColumns.Items.AddRange(new object[] {
																"Tooth",
																"Surface",
																"Procedure Code",
																"Provider",
																"Description",
																"Amount",
																"Patient Portion",
																"Primary Insurance",
																"Secondary Insurance"});
			this.listBoxColumns.Location = new System.Drawing.Point(16, 56);
			this.listBoxColumns.Name = "listBoxColumns";
			this.listBoxColumns.Size = new System.Drawing.Size(144, 139);
			this.listBoxColumns.TabIndex = 2;
			this.listBoxColumns.SelectedIndexChanged += new System.EventHandler(this.listBoxColumns_SelectedIndexChanged);
			this.listBoxColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBoxColumns_ItemCheck);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Columns:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 27);
			this.label2.TabIndex = 0;
			this.label2.Text = "Selected Columns will be included on the printed Patient Chart.";
			// 
			// buttonShow
			// 
			this.buttonShow.Location = new System.Drawing.Point(168, 56);
			this.buttonShow.Name = "buttonShow";
			
			this.buttonShow.TabIndex = 3;
			this.buttonShow.Text = "&Show";
			this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
			// 
			// buttonHide
			// 
			this.buttonHide.Location = new System.Drawing.Point(168, 88);
			this.buttonHide.Name = "buttonHide";
			
			this.buttonHide.TabIndex = 4;
			this.buttonHide.Text = "&Hide";
			this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(88, 208);
			this.buttonOK.Name = "buttonOK";
			
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(168, 208);
			this.buttonCancel.Name = "buttonCancel";
			
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SelectColumnsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(266, 240);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonHide);
			this.Controls.Add(this.buttonShow);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listBoxColumns);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectColumnsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Columns";
			this.Load += new System.EventHandler(this.SelectColumnsDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Buttons follow the selected item: a checked item enables only Hide, and an unchecked
		/// item enables only Show. Description disables both, and an unchecked Description is
		/// re-checked here.
		/// </summary>
		private void listBoxColumns_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i=listBoxColumns.SelectedIndex;
			if(i>-1)
			{
				object selItem=listBoxColumns.SelectedItem;
				bool chk=listBoxColumns.GetItemChecked(i);
				if(listBoxColumns.GetItemText(selItem)=="Description")
				{
					buttonShow.Enabled=false;
					buttonHide.Enabled=false;
					if(!chk)
						listBoxColumns.SetItemChecked(i,true);		// description must be checked
				}
				else
				{
					buttonShow.Enabled=!chk;
					buttonHide.Enabled=chk;
				}
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Maps item positions to fields: 0 is Tooth and 8 is Secondary Insurance. An
			// Indeterminate state counts as hidden. With fewer than nine items the fields keep
			// their previous values, but the dialog still returns OK.
			if(listBoxColumns.Items.Count>=9)
			{
				_showTooth=listBoxColumns.GetItemCheckState(0)==System.Windows.Forms.CheckState.Checked;
				_showSurface=listBoxColumns.GetItemCheckState(1)==System.Windows.Forms.CheckState.Checked;
				_showProcCode=listBoxColumns.GetItemCheckState(2)==System.Windows.Forms.CheckState.Checked;
				_showProvider=listBoxColumns.GetItemCheckState(3)==System.Windows.Forms.CheckState.Checked;
				_showDescription=listBoxColumns.GetItemCheckState(4)==System.Windows.Forms.CheckState.Checked;
				_showAmount=listBoxColumns.GetItemCheckState(5)==System.Windows.Forms.CheckState.Checked;
				_showPatPortion=listBoxColumns.GetItemCheckState(6)==System.Windows.Forms.CheckState.Checked;
				_showPrimaryIns=listBoxColumns.GetItemCheckState(7)==System.Windows.Forms.CheckState.Checked;
				_showSecondaryIns=listBoxColumns.GetItemCheckState(8)==System.Windows.Forms.CheckState.Checked;
			}
			// Callers read the show* properties only after this OK result; after Cancel the
			// properties hold whatever was set before the dialog was shown.
			this.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// With no selection (index -1) the click does nothing. Checking an item raises ItemCheck,
		/// which updates the buttons.
		/// </summary>
		private void buttonShow_Click(object sender, System.EventArgs e)
		{
			int i=listBoxColumns.SelectedIndex;
			if(i>-1)
			{
				listBoxColumns.SetItemChecked(i,true);

			}
		}

		private void buttonHide_Click(object sender, System.EventArgs e)
		{
			int i=listBoxColumns.SelectedIndex;
			if(i>-1)
			{
				listBoxColumns.SetItemChecked(i,false);

			}
		}

		/// <summary>
		/// ItemCheck is raised before the new state is applied, so GetItemChecked still returns the
		/// old state. That is why the new state is read from e.NewValue here.
		/// </summary>
		private void listBoxColumns_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			int i=e.Index;
			if(i>-1)
			{
				object selItem=listBoxColumns.Items[i];
				bool chk=e.NewValue==System.Windows.Forms.CheckState.Checked;
				// Forcing NewValue to Checked cancels every attempt to uncheck Description,
				// whether it comes from a click, from Hide or from Load.
				if(listBoxColumns.GetItemText(selItem)=="Description")
				{
					// The buttons describe only the selected item, so changes to other items leave
					// them alone. For example, pressing Hide on a selected "Amount" item gives chk
					// = false, which enables Show and disables Hide.
					if(i==listBoxColumns.SelectedIndex)
					{
						buttonShow.Enabled=false;
						buttonHide.Enabled=false;
					}
					e.NewValue=System.Windows.Forms.CheckState.Checked;  // description must be checked
				}
				else if(i==listBoxColumns.SelectedIndex)
				{
					buttonShow.Enabled=!chk;
					buttonHide.Enabled=chk;
				}
			}
		}

		/// <summary>
		/// Runs after the caller has set the properties and before the form is shown. If
		/// showDescription was set to false, ItemCheck still keeps the item checked, and the field
		/// becomes true only after OK.
		/// </summary>
		private void SelectColumnsDlg_Load(object sender, System.EventArgs e)
		{
		    listBoxColumns.SetItemChecked(0,_showTooth);
		    listBoxColumns.SetItemChecked(1,_showSurface);
		    listBoxColumns.SetItemChecked(2,_showProcCode);
		    listBoxColumns.SetItemChecked(3,_showProvider);
		    listBoxColumns.SetItemChecked(4,_showDescription);
		    listBoxColumns.SetItemChecked(5,_showAmount);
		    listBoxColumns.SetItemChecked(6,_showPatPortion);
		    listBoxColumns.SetItemChecked(7,_showPrimaryIns);
		    listBoxColumns.SetItemChecked(8,_showSecondaryIns);
		}
	}
}
