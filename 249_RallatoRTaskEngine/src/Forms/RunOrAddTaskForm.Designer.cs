namespace Rallato.RTask.Engine.Forms
{
    partial class RunOrAddTaskForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioRunTaskNow = new System.Windows.Forms.RadioButton();
            this.radioAddToQueue = new System.Windows.Forms.RadioButton();
            this.comboBoxQueues = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioRunTaskNow
            // 
            this.radioRunTaskNow.AutoSize = true;
            this.radioRunTaskNow.Location = new System.Drawing.Point(13, 13);
            this.radioRunTaskNow.Name = "radioRunTaskNow";
            this.radioRunTaskNow.Size = new System.Drawing.Size(97, 17);
            this.radioRunTaskNow.TabIndex = 0;
            this.radioRunTaskNow.TabStop = true;
            this.radioRunTaskNow.Text = "&Run Task Now";
            this.radioRunTaskNow.UseVisualStyleBackColor = true;
            this.radioRunTaskNow.CheckedChanged += new System.EventHandler(this.RadioRunTaskNow_CheckedChanged);
            // 
            // radioAddToQueue
            // 
            this.radioAddToQueue.AutoSize = true;
            this.radioAddToQueue.Location = new System.Drawing.Point(13, 37);
            this.radioAddToQueue.Name = "radioAddToQueue";
            this.radioAddToQueue.Size = new System.Drawing.Size(91, 17);
            this.radioAddToQueue.TabIndex = 1;
            this.radioAddToQueue.TabStop = true;
            this.radioAddToQueue.Text = "&Add to Queue";
            this.radioAddToQueue.UseVisualStyleBackColor = true;
            this.radioAddToQueue.CheckedChanged += new System.EventHandler(this.RadioAddToQueue_CheckedChanged);
            // 
            // comboBoxQueues
            // 
            this.comboBoxQueues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQueues.FormattingEnabled = true;
            this.comboBoxQueues.Location = new System.Drawing.Point(110, 36);
            this.comboBoxQueues.Name = "comboBoxQueues";
            this.comboBoxQueues.Size = new System.Drawing.Size(175, 21);
            this.comboBoxQueues.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(129, 63);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OK_Clicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(210, 63);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.Cancel_Clicked);
            // 
            // RunOrAddTaskForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(297, 94);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.comboBoxQueues);
            this.Controls.Add(this.radioAddToQueue);
            this.Controls.Add(this.radioRunTaskNow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunOrAddTaskForm";
            this.ShowIcon = false;
            this.Text = "Task";
            this.Load += new System.EventHandler(this.RunOrAddTaskForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioRunTaskNow;
        private System.Windows.Forms.RadioButton radioAddToQueue;
        private System.Windows.Forms.ComboBox comboBoxQueues;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
