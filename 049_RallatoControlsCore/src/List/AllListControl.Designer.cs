using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;

namespace Rallato.Controls.Core.List
{
	partial class AllListControl
   	{       	
       	/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if( this.components != null )
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

         

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this._searchBar = new Rallato.Controls.Welvavel.SearchBar();
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._allCheckBox = new Rallato.Controls.Core.Buttons.AllStateButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._searchBar);
            this.panel1.Controls.Add(this._welvavelControl);
            this.panel1.Controls.Add(this._allCheckBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(497, 396);
            this.panel1.TabIndex = 3;
            // 
            // _searchBar
            // 
            this._searchBar.BoundControl = this._welvavelControl;
            this._searchBar.ClearSelectionOnSearch = true;
            this._searchBar.CueText = "Search";
            this._searchBar.Location = new System.Drawing.Point(5, 5);
            this._searchBar.Margin = new System.Windows.Forms.Padding(5);
            this._searchBar.Name = "_searchBar";
            this._searchBar.Size = new System.Drawing.Size(185, 25);
            this._searchBar.TabIndex = 0;
            this._searchBar.CueTextChanged += new System.EventHandler(this.SearchBar_CueTextChanged);
            // 
            // _welvavelControl
            // 
            this._welvavelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CheckBoxes = false;
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.Location = new System.Drawing.Point(5, 49);
            this._welvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this._welvavelControl.Margin = new System.Windows.Forms.Padding(5);
            this._welvavelControl.MultiRowSelect = true;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.ShowCommandMenuOnRightClick = true;
            this._welvavelControl.ShowGroups = true;
            this._welvavelControl.Size = new System.Drawing.Size(487, 342);
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 2;
            this._welvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            this._welvavelControl.SelectionChanged += new System.EventHandler(this.WelvavelControl_SelectionChanged);
            // 
            // _allCheckBox
            // 
            this._allCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._allCheckBox.Location = new System.Drawing.Point(454, 5);
            this._allCheckBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._allCheckBox.Name = "_allCheckBox";
            this._allCheckBox.Size = new System.Drawing.Size(40, 37);
            this._allCheckBox.TabIndex = 1;
            // 
            // AllListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AllListControl";
            this.Size = new System.Drawing.Size(497, 396);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
   	}
}
