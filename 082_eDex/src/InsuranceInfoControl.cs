/*
 * Shows one insurance carrier record in a WinForms preview panel: its name, payor, group and local
 * numbers, renewal month, work phones, address, employer link, carrier note, coverage table,
 * category image and custom notes. SetDataObject is the entry point. When the same carrier is
 * already shown and no update is forced, it returns at once. Otherwise it loads the record,
 * empties the panel through ClearData (which suspends layout) and refills every section, resuming
 * layout at the end. The filter handed in is kept for later category lookups, and clicks on the
 * employer link or on an insured patient raise OnRequestNewPreview so the host can switch to that
 * record.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using eDex.Common;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.DataRecords;
using eDex.Controls;
using Rallato.Common.Patient;
using Rallato.Shared;

namespace eDex
{
    public partial class InsuranceInfoControl : UserControl, IPreviewControl
    {
        /// <summary>
        /// The same object as _dataItem, kept already cast to the carrier type so fields can be
        /// read without repeated casts.
        /// </summary>
        PelneroInsCarrier _ins;
        /// <summary>
        /// Null until the first full SetDataObject call; HasSelection compares against it to decide
        /// whether a reload can be skipped.
        /// </summary>
        IRoloListDisplayable _dataItem;
        /// <summary>
        /// Looked up by the category's ImageIndex when the carrier image is drawn.
        /// </summary>
        ImageList ImageList = HelperFunction.GenerateList(new Size(128, 128));
        /// <summary>
        /// Set on every SetDataObject call, including the early-return path, so category lookups
        /// always use the host's latest filter.
        /// </summary>
        Filter _filter;
        
        public InsuranceInfoControl()
        {
            InitializeComponent();

            ToolTip toolTip = new ToolTip();
            // Setting AutomaticDelay also resets the other delays from it, so InitialDelay and
            // ReshowDelay must be assigned afterwards to end up at 500 ms.
            toolTip.AutomaticDelay = 5 * 1000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 500;
            toolTip.SetToolTip(EmployerLbl, "Click to open Employer information");
        }

        public void initPreview()
        {
            // Forces the notes control to be created before the panel is first displayed.
            CustomNotes.CreateControl();
        }

        /// <summary>
        /// True only when something is already shown, the new item is a carrier and both DBIDs
        /// match as ints, e.g. 42 and 42; a first call always yields false.
        /// </summary>
        public bool HasSelection(IRoloListDisplayable item)
        {
            if (_dataItem != null && item is PelneroInsCarrier
                && (int)item.DBID == (int)_dataItem.DBID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lets the host decide whether this panel can preview the given item.
        /// </summary>
        public bool isType(IRoloListDisplayable item)
        {
            bool ret = false;
            if (item is PelneroInsCarrier)
            {
                ret = true;
            }

            return ret;
        }

        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            _filter = filter;
            // A repeat of the same carrier returns without reloading; forceupdate bypasses this to
            // refresh the display.
            if (HasSelection(dataItem) && !forceupdate)
            {
                return true;
            }

            (dataItem as PelneroInsCarrier).Load((int)dataItem.DBID);
            _dataItem = dataItem;
            _ins = (PelneroInsCarrier)_dataItem;

            // ClearData calls SuspendLayout, and that call is paired with the ResumeLayout at the
            // end of this method, so the early return above never suspends.
            ClearData();
            string str = string.Empty;

            CarrierNameLabel.Text = _ins.Name; 
            PayorID.Text = _ins.PayorID;
            GroupNumLbl.Text = _ins.GroupNum;
            LocalNumLabel.Text = _ins.LocalNum;
            RenawalMonth.Text = GetRenawalMonth(_ins.RenewMonth);

            // Only numbers of Work type are listed, each as "Work: " plus the number; all other
            // phone types are skipped.
            foreach (IPhoneDisplayable aNumber in _ins.PhoneNumbers)
            {
                PhoneData pData = (PhoneData)aNumber;

                if (pData.PhoneType == Rallato.Common.eDexEntities.PhoneType.Work)
                {
                    phoneNumbersLB.Items.Add("Work: " + pData.Number);
                }
            }

            // Empty street lines are dropped. The city/state/zip line appears only when Zip is
            // non-empty, so an address with a city but no zip shows no third line.
            IAddressDisplayable address = _ins.Address;
            str = address.Street1;
            if (str != "")
            {
                AddressLB.Items.Add(str);
            }

            str = address.Street2;
            if (str != "")
            {
                AddressLB.Items.Add(str);
            }
            
            str = address.Zip;
            if (str != "")
            {
                AddressLB.Items.Add(address.CityStateZip());
            }

            // Without a valid employer the link text stays as ClearData left it, and the click
            // handler checks the same flag.
            if (_ins.HasValidEmployer)
            {
                EmployerLbl.Text = _ins.Employer().Name;
            }

            PelneroNoteTB.Text = _ins.GetInsuranceNote();

            GetInsurancePatients();
            FillCoverageData();

            // An ImageIndex of -1 leaves the picture box empty. Any other index draws that list
            // image at half opacity, and the source image is disposed once the faded copy is
            // assigned.
            ContactCategory rallatoCc = (ContactCategory)_dataItem.CType;

            //image
            if (rallatoCc.ImageIndex > -1)
            {
                Image image = ImageList.Images[rallatoCc.ImageIndex];
                this.InsuranceImageBox.Image = image.SetOpacity(0.5F);
                image.Dispose();
            }

            // Points the custom notes at this carrier's id after ClearData emptied them.
            CustomNotes.SetSource(ENoteSource.InsuranceCarriers, (int)_ins.DBID, true);

            ResumeLayout();
            return true;
        }

        /// <summary>
        /// Scans every filter category and returns the last one whose id is 6, or null if there is
        /// none. It throws if _filter has not been set by SetDataObject yet.
        /// </summary>
        internal ContactCategory GetCategory()
        {
            ContactCategory ret = null;
            //find our category we need to switch to.
            foreach (IRallatoContactCategory cc in this._filter.GetCategories(false))
            {
                ContactCategory c = (ContactCategory)cc;
                if (c.ContactCategoryId == 6)
                {
                    ret = c;
                }

            }

            return ret;
        }

        /// <summary>
        /// The notes control is saved before it is cleared, so the order of those two calls must
        /// stay. The carrier note and coverage grid are not reset here; SetDataObject overwrites
        /// them.
        /// </summary>
        public void ClearData()
        {
            SuspendLayout();

            CustomNotes.Save(false);
            CarrierNameLabel.Text = string.Empty;
            GroupNumLbl.Text = string.Empty;
            LocalNumLabel.Text = string.Empty;
            PayorID.Text = string.Empty;
            RenawalMonth.Text = string.Empty;
            phoneNumbersLB.Items.Clear();
            AddressLB.Items.Clear();
            EmployerLbl.Text = string.Empty;
            InsuranceImageBox.Image = null;

            CustomNotes.Clear();
        }

        /// <summary>
        /// Maps 1 to 12 to English month names, e.g. 3 gives March. Any other value, including 0,
        /// gives the fallback text.
        /// </summary>
        private string GetRenawalMonth(short mo)
        {
            switch (mo)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
                default:
                    return "Uspecified";

            }
        }

        /// <summary>
        /// Renames the first four columns and then binds them with widths of 75, 75, 247 and 60, a
        /// total of 457, which fits the 477-wide grid. A table with fewer columns throws; the error
        /// is only written to the console, so the grid can be left partly set up.
        /// </summary>
        private void FillCoverageData()
        {
            var data = ((PelneroInsCarrier)this._dataItem).GetCoverageData();
            try
            {
                data.Columns[0].ColumnName = "Beg Proc";  
                data.Columns[1].ColumnName = "End Proc";  
                data.Columns[2].ColumnName = "Category";  
                data.Columns[3].ColumnName = "Cov%";

                CoverageTabelTB.DataSource = data;
                CoverageTabelTB.AutoResizeColumnHeadersHeight();
                CoverageTabelTB.Columns[0].Width = 75;
                CoverageTabelTB.Columns[1].Width = 75;
                CoverageTabelTB.Columns[2].Width = 247;
                CoverageTabelTB.Columns[3].Width = 60;
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to display coverage data: " + e.Message);
            }
        }

        /// <summary>
        /// Raised for employer link clicks and, through Cal_OnRequestNewPreview, for clicks in the
        /// insured patients list.
        /// </summary>
        public event RequestNewPreview OnRequestNewPreview;

        private void CustomNoteTB_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void EmployerLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_ins.HasValidEmployer && OnRequestNewPreview != null)
            {
                // Category id 5 from the filter is passed as the employer's category; nothing is
                // raised when no handler is attached.
                OnRequestNewPreview(_ins.Employer().DBID, _filter.CategoryById(5L));
                return;
            }
        }

        /// <summary>
        /// Returns the first filter category whose id equals the one mapped from the patient
        /// status, or null when no filter is set or nothing matches.
        /// </summary>
        private ContactCategory FindCatByPatientStatus(EPatientStatus status)
        {
            if (_filter != null)
            {
                foreach (IRallatoContactCategory ccIC in _filter.GetCategories(false))
                {
                    ContactCategory cat = (ContactCategory)ccIC;
                    if (cat.ContactCategoryId == (long)ContactCategory.PatientStatusToCategory(status))
                    {
                        return cat;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// Forwards a request from InsuredPatLB only when both the id and the category are non-null
        /// and a handler is attached.
        /// </summary>
        private void Cal_OnRequestNewPreview(object dbid, ContactCategory cat)
        {
            if (dbid != null && cat != null && OnRequestNewPreview != null)
            {
                OnRequestNewPreview(dbid, cat);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CarrierNameLabel = new System.Windows.Forms.Label();
            this.CoverageTabelTB = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.PelneroNoteTB = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LocalNumLabel = new System.Windows.Forms.Label();
            this.PayorID = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.GroupNumLbl = new System.Windows.Forms.Label();
            this.phoneNumbersLB = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            this.RenawalMonth = new System.Windows.Forms.Label();
            this.AddressLB = new System.Windows.Forms.ListBox();
            this.EmployerLbl = new System.Windows.Forms.LinkLabel();
            this.label8 = new System.Windows.Forms.Label();
            this.InsuranceImageBox = new System.Windows.Forms.PictureBox();
            this.InsuredPatLB = new eDex.Controls.LinkedListBox();
            this.CustomNotes = new eDex.Controls.CustomNoteControl();
            ((System.ComponentModel.ISupportInitialize)(this.CoverageTabelTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InsuranceImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // CarrierNameLabel
            // 
            this.CarrierNameLabel.AutoSize = true;
            this.CarrierNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CarrierNameLabel.Location = new System.Drawing.Point(119, 6);
            this.CarrierNameLabel.Name = "CarrierNameLabel";
            this.CarrierNameLabel.Size = new System.Drawing.Size(156, 17);
            this.CarrierNameLabel.TabIndex = 1;
            this.CarrierNameLabel.Text = "Insurance Carrier name";
            // 
            // CoverageTabelTB
            // 
            this.CoverageTabelTB.AllowUserToAddRows = false;
            this.CoverageTabelTB.AllowUserToDeleteRows = false;
            this.CoverageTabelTB.AllowUserToResizeRows = false;
            this.CoverageTabelTB.Location = new System.Drawing.Point(3, 141);
            this.CoverageTabelTB.MultiSelect = false;
            this.CoverageTabelTB.Name = "CoverageTabelTB";
            this.CoverageTabelTB.ReadOnly = true;
            this.CoverageTabelTB.RowHeadersVisible = false;
            this.CoverageTabelTB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CoverageTabelTB.Size = new System.Drawing.Size(477, 121);
            this.CoverageTabelTB.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(3, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Coverage Table";
            // 
            // PelneroNoteTB
            // 
            this.PelneroNoteTB.Location = new System.Drawing.Point(-1, 284);
            this.PelneroNoteTB.Multiline = true;
            this.PelneroNoteTB.Name = "PelneroNoteTB";
            this.PelneroNoteTB.ReadOnly = true;
            this.PelneroNoteTB.ShortcutsEnabled = false;
            this.PelneroNoteTB.Size = new System.Drawing.Size(481, 51);
            this.PelneroNoteTB.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-1, 270);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Insurance Carrier Note:";
            // 
            // LocalNumLabel
            // 
            this.LocalNumLabel.Location = new System.Drawing.Point(323, 42);
            this.LocalNumLabel.Name = "LocalNumLabel";
            this.LocalNumLabel.Size = new System.Drawing.Size(147, 13);
            this.LocalNumLabel.TabIndex = 16;
            // 
            // PayorID
            // 
            this.PayorID.Location = new System.Drawing.Point(172, 42);
            this.PayorID.Name = "PayorID";
            this.PayorID.Size = new System.Drawing.Size(98, 11);
            this.PayorID.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(272, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Group #:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(276, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Local #:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(121, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "Payor ID:";
            // 
            // GroupNumLbl
            // 
            this.GroupNumLbl.Location = new System.Drawing.Point(323, 29);
            this.GroupNumLbl.Name = "GroupNumLbl";
            this.GroupNumLbl.Size = new System.Drawing.Size(150, 13);
            this.GroupNumLbl.TabIndex = 29;
            // 
            // phoneNumbersLB
            // 
            this.phoneNumbersLB.BackColor = System.Drawing.SystemColors.Control;
            this.phoneNumbersLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.phoneNumbersLB.ColumnWidth = 50;
            this.phoneNumbersLB.FormattingEnabled = true;
            this.phoneNumbersLB.Location = new System.Drawing.Point(124, 26);
            this.phoneNumbersLB.MultiColumn = true;
            this.phoneNumbersLB.Name = "phoneNumbersLB";
            this.phoneNumbersLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.phoneNumbersLB.Size = new System.Drawing.Size(146, 13);
            this.phoneNumbersLB.TabIndex = 35;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(121, 55);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Renewal Mo:";
            // 
            // RenawalMonth
            // 
            this.RenawalMonth.Location = new System.Drawing.Point(191, 56);
            this.RenawalMonth.Name = "RenawalMonth";
            this.RenawalMonth.Size = new System.Drawing.Size(146, 12);
            this.RenawalMonth.TabIndex = 28;
            // 
            // AddressLB
            // 
            this.AddressLB.BackColor = System.Drawing.SystemColors.Control;
            this.AddressLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressLB.ColumnWidth = 50;
            this.AddressLB.FormattingEnabled = true;
            this.AddressLB.Location = new System.Drawing.Point(124, 71);
            this.AddressLB.MultiColumn = true;
            this.AddressLB.Name = "AddressLB";
            this.AddressLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.AddressLB.Size = new System.Drawing.Size(342, 39);
            this.AddressLB.TabIndex = 39;
            // 
            // EmployerLbl
            // 
            this.EmployerLbl.Location = new System.Drawing.Point(169, 113);
            this.EmployerLbl.Name = "EmployerLbl";
            this.EmployerLbl.Size = new System.Drawing.Size(300, 17);
            this.EmployerLbl.TabIndex = 41;
            this.EmployerLbl.TabStop = true;
            this.EmployerLbl.Text = " ";
            this.EmployerLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmployerLbl_LinkClicked);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(121, 113);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 40;
            this.label8.Text = "Employer:";
            // 
            // InsuranceImageBox
            // 
            this.InsuranceImageBox.Location = new System.Drawing.Point(2, 2);
            this.InsuranceImageBox.Name = "InsuranceImageBox";
            this.InsuranceImageBox.Size = new System.Drawing.Size(110, 115);
            this.InsuranceImageBox.TabIndex = 0;
            this.InsuranceImageBox.TabStop = false;
            // 
            // InsuredPatLB
            // 
            this.InsuredPatLB.AutoSize = true;
            this.InsuredPatLB.DescriptionText = "Insured Patients:";
            this.InsuredPatLB.Location = new System.Drawing.Point(2, 335);
            this.InsuredPatLB.Name = "InsuredPatLB";
            this.InsuredPatLB.Size = new System.Drawing.Size(478, 104);
            this.InsuredPatLB.TabIndex = 65;
            this.InsuredPatLB.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.Cal_OnRequestNewPreview);
            // 
            // CustomNotes
            // 
            this.CustomNotes.AutoSize = true;
            this.CustomNotes.Location = new System.Drawing.Point(3, 438);
            this.CustomNotes.Name = "CustomNotes";
            this.CustomNotes.Size = new System.Drawing.Size(477, 196);
            this.CustomNotes.TabIndex = 42;
            // 
            // InsuranceInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.InsuredPatLB);
            this.Controls.Add(this.CustomNotes);
            this.Controls.Add(this.EmployerLbl);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.AddressLB);
            this.Controls.Add(this.phoneNumbersLB);
            this.Controls.Add(this.GroupNumLbl);
            this.Controls.Add(this.RenawalMonth);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PayorID);
            this.Controls.Add(this.LocalNumLabel);
            this.Controls.Add(this.PelneroNoteTB);
            this.Controls.Add(this.CoverageTabelTB);
            this.Controls.Add(this.CarrierNameLabel);
            this.Controls.Add(this.InsuranceImageBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Name = "InsuranceInfoControl";
            this.Size = new System.Drawing.Size(483, 641);
            ((System.ComponentModel.ISupportInitialize)(this.CoverageTabelTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InsuranceImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox InsuranceImageBox;
        private System.Windows.Forms.Label CarrierNameLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox PelneroNoteTB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label LocalNumLabel;
        private System.Windows.Forms.Label PayorID;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label GroupNumLbl;
        private System.Windows.Forms.ListBox phoneNumbersLB;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label RenawalMonth;
        private System.Windows.Forms.ListBox AddressLB;
        /// <summary>
        /// Its LinkClicked event is wired to EmployerLbl_LinkClicked in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.LinkLabel EmployerLbl;
        private System.Windows.Forms.Label label8;
        private Controls.CustomNoteControl CustomNotes;
        /// <summary>
        /// Its OnRequestNewPreview event is wired to Cal_OnRequestNewPreview in
        /// InitializeComponent.
        /// </summary>
        private Controls.LinkedListBox InsuredPatLB;
        private System.Windows.Forms.DataGridView CoverageTabelTB;
    }
}
