using System.Windows.Forms;

namespace WordAddIn1
{
    partial class TaskPaneControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskPaneControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.InsertTSB = new System.Windows.Forms.ToolStripButton();
            this.ExpandTSB = new System.Windows.Forms.ToolStripButton();
            this.CollapseTSB = new System.Windows.Forms.ToolStripButton();
            this.SaveTSB = new System.Windows.Forms.ToolStripButton();
            this.ReloadTSB = new System.Windows.Forms.ToolStripButton();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertTSB,
            this.ExpandTSB,
            this.CollapseTSB,
            this.SaveTSB,
            this.ReloadTSB});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(159, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // InsertTSB
            // 
            this.InsertTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.InsertTSB.Image = ((System.Drawing.Image)(resources.GetObject("InsertTSB.Image")));
            this.InsertTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.InsertTSB.Name = "InsertTSB";
            this.InsertTSB.Size = new System.Drawing.Size(23, 22);
            this.InsertTSB.Text = "Insert Field";
            this.InsertTSB.Click += new System.EventHandler(this.InsertTSB_Click);
            // 
            // ExpandTSB
            // 
            this.ExpandTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandTSB.Image = ((System.Drawing.Image)(resources.GetObject("ExpandTSB.Image")));
            this.ExpandTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandTSB.Name = "ExpandTSB";
            this.ExpandTSB.Size = new System.Drawing.Size(23, 22);
            this.ExpandTSB.Text = "Expand All";
            this.ExpandTSB.Click += new System.EventHandler(this.ExpandTSB_Click);
            // 
            // CollapseTSB
            // 
            this.CollapseTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseTSB.Image = ((System.Drawing.Image)(resources.GetObject("CollapseTSB.Image")));
            this.CollapseTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapseTSB.Name = "CollapseTSB";
            this.CollapseTSB.Size = new System.Drawing.Size(23, 22);
            this.CollapseTSB.Text = "Collapse All";
            this.CollapseTSB.Click += new System.EventHandler(this.CollapseTSB_Click);
            // 
            // SaveTSB
            // 
            this.SaveTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveTSB.Image = ((System.Drawing.Image)(resources.GetObject("SaveTSB.Image")));
            this.SaveTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveTSB.Name = "SaveTSB";
            this.SaveTSB.Size = new System.Drawing.Size(23, 22);
            this.SaveTSB.Text = "Save Letter Merge Fields";
            this.SaveTSB.Click += new System.EventHandler(this.SaveTSB_Click);
            // 
            // ReloadTSB
            // 
            this.ReloadTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReloadTSB.Image = ((System.Drawing.Image)(resources.GetObject("ReloadTSB.Image")));
            this.ReloadTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReloadTSB.Name = "ReloadTSB";
            this.ReloadTSB.Size = new System.Drawing.Size(23, 22);
            this.ReloadTSB.Text = "Reload";
            this.ReloadTSB.ToolTipText = "Reload Letter Merge Fields";
            this.ReloadTSB.Click += new System.EventHandler(this.ReloadTSB_Click);
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.Location = new System.Drawing.Point(3, 28);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(656, 794);
            this.treeView1.TabIndex = 1;
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // TaskPaneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TaskPaneControl";
            this.Size = new System.Drawing.Size(159, 231);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ToolStrip toolStrip1;
        private ToolStripButton InsertTSB;
        private ToolStripButton ExpandTSB;
        private ToolStripButton CollapseTSB;
        private ToolStripButton SaveTSB;
        private ToolStripButton ReloadTSB;
        private TreeView treeView1;
        private SaveFileDialog saveFileDialog1;
    }
}
