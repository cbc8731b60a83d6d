/*
 * A WinForms panel where the user picks tooth types for a downgrade rule. Load fills a checked
 * list with an "All" entry at index 0, followed by one entry per ToothType value. It then copies
 * the per-type flags from the optional InsException and recomputes "All". The ItemCheck handler
 * keeps "All" and the other entries in step. DowngradeTypes and ToString read the checked entries
 * back, so they should be used only after Load has filled the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Rallato.Controls.Core.Buttons;
using Rallato.Common.Helpers;
using Rallato.Common.Insurance;
using InsuranceCoverage.Models;


namespace Insurance.Controls
{
    public class DowngradeCtrl : UserControl
    {
        /// <summary>
        /// May be null. Load then leaves every entry unchecked and the procedure label blank.
        /// </summary>
        private InsException _exception;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private ClearButton ClearBtn;
        private CheckedListBox checkedListBox1;
        private Label ProCodeLbl;

        public List<ToothType> DowngradeTypes
        {
            get
            {
                // Each checked string is mapped back to ToothType, with Primary as the default
                // argument. Entries for which the helper returns null are skipped.
                List<ToothType> types = new List<ToothType>();
                foreach (string typeString in checkedListBox1.CheckedItems)
                {
                    object type = EnumHelper.GetEnumFromString<ToothType>(ToothType.Primary, typeString);
                    if (type != null)
                        types.Add((ToothType)type);
                }

                return types;
            }
        }
        
        public DowngradeCtrl(InsException exception)
        {
            _exception = exception;
            InitializeComponent();
        }

        private void ClearBtn_Click(object sender, EventArgs e)
        {
            //reset checked items
            foreach (int index in checkedListBox1.CheckedIndices)
            {
                // Every uncheck raises ItemCheck, so the handler also clears the "All" entry
                // through UpdateAllCheckState.
                checkedListBox1.SetItemCheckState(index, CheckState.Unchecked);
            }            
        }

        /// <summary>
        /// ItemCheck fires before the list applies the new state. The handler therefore applies the
        /// state itself so that UpdateAllCheckState sees it. The handler is detached first because
        /// each SetItemCheckState inside it would otherwise re-enter it.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //remove the check handler to stop the check on check bug
            checkedListBox1.ItemCheck -= checkedListBox1_ItemCheck;

            // Index 0 is "All": its new state is copied to every tooth-type entry. The framework
            // applies that state to index 0 after the handler returns.
            if (e.Index == 0)
            {
                for (int i = 1; i < checkedListBox1.Items.Count; i++)
                    checkedListBox1.SetItemCheckState(i, e.NewValue);                    
            }
            else
                checkedListBox1.SetItemCheckState(e.Index, e.NewValue);
            
            // Runs after the entry's own state is set. For example, checking the last unchecked
            // type makes every entry from 1 onward Checked, so "All" becomes checked as well.
            UpdateAllCheckState();

            checkedListBox1.ItemCheck += checkedListBox1_ItemCheck;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            List<string> selectedValues = checkedListBox1.CheckedItems.Cast<string>().ToList();
            selectedValues.ForEach(delegate (string value)
            {
                // "All" is excluded so that only real types are listed. Each value gets a leading
                // separator, so checked values A and B give ", A, B", and no checks give an empty
                // string.
                if (value != "All")
                    sb.Append(", " + value);
            });

            return sb.ToString();
        }

        private void DowngradeCtrl_Load(object sender, EventArgs e)
        {
            checkedListBox1.Items.Add("All");
            foreach (ToothType value in Enum.GetValues(typeof(ToothType)))
                checkedListBox1.Items.Add(EnumHelper.StringValue(value));

            //init with the exception object
            if (_exception != null)
            {
                // The handler stays detached while the stored flags are applied, so that setting
                // one entry does not cascade through the "All" logic.
                ProCodeLbl.Text = _exception.DowngradeProc;

                //remove index checking handler
                checkedListBox1.ItemCheck -= checkedListBox1_ItemCheck;

                // The fixed indexes 1–10 match the list only if Enum.GetValues returns ToothType
                // in the order Primary, Permanent, Maxillary, Mandibular, Anterior, Posterior,
                // Incisors, Canines, Premolars, Molars.
                checkedListBox1.SetItemChecked(1, _exception.DowngradePrimary);
                checkedListBox1.SetItemChecked(2, _exception.DowngradePermanent);
                checkedListBox1.SetItemChecked(3, _exception.DowngradeMaxillary);
                checkedListBox1.SetItemChecked(4, _exception.DowngradeMandibular);
                checkedListBox1.SetItemChecked(5, _exception.DowngradeAnterior);
                checkedListBox1.SetItemChecked(6, _exception.DowngradePosterior);
                checkedListBox1.SetItemChecked(7, _exception.DowngradeIncisors);
                checkedListBox1.SetItemChecked(8, _exception.DowngradeCanines);
                checkedListBox1.SetItemChecked(9, _exception.DowngradePremolars);
                checkedListBox1.SetItemChecked(10, _exception.DowngradeMolars);
                //reset indexed checking handler
                checkedListBox1.ItemCheck += checkedListBox1_ItemCheck;
            }
            
            //manually update the all state for when setting all the items - this is based off the real states of all the values
            UpdateAllCheckState();

            //format items
            checkedListBox1.DisplayMember = "Description";

            //clear selection
            checkedListBox1.Focus();
            // Selecting index 0 also moves the focus highlight onto the "All" entry.
            checkedListBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Checks "All" only when every entry from index 1 onward is Checked. If the list holds
        /// only "All", the loop does not run and "All" ends up checked.
        /// </summary>
        private void UpdateAllCheckState()
        {
            bool isAll = true;
            for (int i = 1; i < checkedListBox1.Items.Count; i++)
            {
                if (checkedListBox1.GetItemCheckState(i) != CheckState.Checked)
                {
                    isAll = false;
                    break;
                }
            }
            checkedListBox1.SetItemChecked(0, isAll);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.ClearBtn = new ClearButton();
            this.checkedListBox1 = new CheckedListBox();
            this.ProCodeLbl = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Procedure &Code";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "&Tooth Types";
            // 
            // ClearBtn
            // 
            this.ClearBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClearBtn.Location = new System.Drawing.Point(224, 6);
            this.ClearBtn.Margin = new Padding(0);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(24, 24);
            this.ClearBtn.TabIndex = 4;
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new EventHandler(this.ClearBtn_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(95, 31);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(151, 139);
            this.checkedListBox1.TabIndex = 3;
            this.checkedListBox1.ItemCheck += new ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // ProCodeLbl
            // 
            this.ProCodeLbl.AutoSize = true;
            this.ProCodeLbl.Location = new System.Drawing.Point(95, 8);
            this.ProCodeLbl.Name = "ProCodeLbl";
            this.ProCodeLbl.Size = new System.Drawing.Size(0, 13);
            this.ProCodeLbl.TabIndex = 2;
            // 
            // DowngradeCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.ProCodeLbl);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.ClearBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "DowngradeCtrl";
            this.Size = new System.Drawing.Size(254, 176);
            this.Load += new EventHandler(this.DowngradeCtrl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
