/*
 * Resizes the child expander panels so that the expanded ones share the height all children would
 * take if every one were expanded. EventHandlerFunction_StateChanged counts the expanded children
 * and then sets every child's height from ExpandedHeight, CollapsedHeight and NumberOfControls. It
 * casts every child to ExpanderPanel, so the panel must hold nothing else. NumberOfControls is set
 * by the caller and is never read from Controls.Count.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Rallato.Controls.Core.Panels
{
    public class FlowPanelCollapsible : FlowLayoutPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region Properties
        public int NumberOfControls { get; set; }
        public int ExpandedHeight { get; set; }
        public int CollapsedHeight { get; set; }
        #endregion


        #region Constructor
        public FlowPanelCollapsible()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Functions

        public void EventHandlerFunction_StateChanged(Object sender,EventArgs e)
        {
            int numControlsOpened=0;
                foreach(ExpanderPanel control in this.Controls)
                {
                    if(control.IsExpanded)
                    {
                        numControlsOpened+=1;
                    }
                }
            if(numControlsOpened==0)
            {foreach(ExpanderPanel control in this.Controls)
                control.Height=CollapsedHeight;
            return;}
            else if (numControlsOpened==NumberOfControls)
            {foreach(ExpanderPanel control in this.Controls)
                control.Height=ExpandedHeight;
            return;}
            else
            {
                // Each open panel gets the total expanded budget minus the collapsed panels'
                // share, split over the open ones. With ExpandedHeight 200, four controls,
                // CollapsedHeight 30 and two open, this is 800/2 - 60/2 = 370, and 2·370 + 2·30 =
                // 800. Each term is divided as an integer, so the result can fall a few pixels
                // short.
                int OpenHeight = (ExpandedHeight*NumberOfControls)/numControlsOpened -(CollapsedHeight*(NumberOfControls-numControlsOpened))/numControlsOpened;
                foreach(ExpanderPanel control in this.Controls)
                {
                    if(!control.IsExpanded)
                    {control.Height=CollapsedHeight;}
                    else
                    {control.Height = OpenHeight;}
                }
                return;
            }
            
            
        }

        #endregion

        #region Misc
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #endregion
    }
}
