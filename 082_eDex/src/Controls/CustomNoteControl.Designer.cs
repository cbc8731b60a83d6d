namespace eDex.Controls
{
    partial class CustomNoteControl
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
            this.clearNoteButton = new System.Windows.Forms.Button();
            this.insertNTButton = new System.Windows.Forms.Button();
            this.InsertDateButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new TXTextControl.TextControl();
            this.buttonBar1 = new TXTextControl.ButtonBar();
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // clearNoteButton
            // 
            this.clearNoteButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(255)))), ((int)(((byte)(146)))));
            this.clearNoteButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clearNoteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearNoteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearNoteButton.Location = new System.Drawing.Point(91, -1);
            this.clearNoteButton.Name = "clearNoteButton";
            this.clearNoteButton.Size = new System.Drawing.Size(66, 22);
            this.clearNoteButton.TabIndex = 49;
            this.clearNoteButton.Text = "Reset Note";
            this.clearNoteButton.Visible = false;
            this.clearNoteButton.Click += new System.EventHandler(this.clearNoteButton_Click);
            // 
            // insertNTButton
            // 
            this.insertNTButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(209)))), ((int)(((byte)(255)))));
            this.insertNTButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.insertNTButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.insertNTButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insertNTButton.Location = new System.Drawing.Point(280, -1);
            this.insertNTButton.Name = "insertNTButton";
            this.insertNTButton.Size = new System.Drawing.Size(76, 20);
            this.insertNTButton.TabIndex = 48;
            this.insertNTButton.Text = "Templates";
            this.insertNTButton.Click += new System.EventHandler(this.insertNTButton_Click);
            // 
            // InsertDateButton
            // 
            this.InsertDateButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(209)))), ((int)(((byte)(255)))));
            this.InsertDateButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.InsertDateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.InsertDateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InsertDateButton.Location = new System.Drawing.Point(159, -1);
            this.InsertDateButton.Name = "InsertDateButton";
            this.InsertDateButton.Size = new System.Drawing.Size(120, 20);
            this.InsertDateButton.TabIndex = 47;
            this.InsertDateButton.Text = "Insert Current Date";
            this.InsertDateButton.Click += new System.EventHandler(this.InsertDateButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, -1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 50;
            this.label6.Text = "Additional Notes:";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            this.textBox2.ButtonBar = this.buttonBar1;
            this.textBox2.Font = new System.Drawing.Font("Verdana", 10F);
            this.textBox2.Location = new System.Drawing.Point(6, 23);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(453, 349);
            this.textBox2.TabIndex = 51;
            this.textBox2.Text = "";
            this.textBox2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox2_Validating);
            // 
            // buttonBar1
            // 
            this.buttonBar1.ButtonStyle = TXTextControl.ButtonStyle.XP;
            // 
            // CustomNoteControl
            // 
            this.AutoSize = true;
            this.Controls.Add(this.clearNoteButton);
            this.Controls.Add(this.insertNTButton);
            this.Controls.Add(this.InsertDateButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox2);
            this.Name = "CustomNoteControl";
            this.Size = new System.Drawing.Size(463, 353);
            ((System.ComponentModel.ISupportInitialize)(this.textBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button clearNoteButton;
        private System.Windows.Forms.Button insertNTButton;
        private System.Windows.Forms.Button InsertDateButton;
        private System.Windows.Forms.Label label6;
        private TXTextControl.TextControl textBox2;
        private TXTextControl.ButtonBar buttonBar1;

    }
}
