namespace Rallato.ApptList
{
	partial class CustomizeToolbar
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox HiddenButtons;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button RemoveButton;
		private System.Windows.Forms.ListBox VisibleButtons;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.Button DefaultButton;
		private System.Windows.Forms.Button UpButton;
		private System.Windows.Forms.Button Downbutton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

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
			HiddenButtons = new System.Windows.Forms.ListBox();
			AddButton = new System.Windows.Forms.Button();
			RemoveButton = new System.Windows.Forms.Button();
			VisibleButtons = new System.Windows.Forms.ListBox();
			OKButton = new System.Windows.Forms.Button();
			Cancel_Button = new System.Windows.Forms.Button();
			DefaultButton = new System.Windows.Forms.Button();
			UpButton = new System.Windows.Forms.Button();
			Downbutton = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// HiddenButtons
			// 
			HiddenButtons.FormattingEnabled = true;
			HiddenButtons.Location = new System.Drawing.Point(14, 25);
			HiddenButtons.Name = "HiddenButtons";
			HiddenButtons.Size = new System.Drawing.Size(154, 225);
			HiddenButtons.TabIndex = 0;
			// 
			// AddButton
			// 
			AddButton.Location = new System.Drawing.Point(177, 111);
			AddButton.Name = "AddButton";
			AddButton.Size = new System.Drawing.Size(72, 21);
			AddButton.TabIndex = 1;
			AddButton.Text = "&Add >>";
			AddButton.UseVisualStyleBackColor = true;
			AddButton.Click += new System.EventHandler(AddButton_Click);
			// 
			// RemoveButton
			// 
			RemoveButton.Location = new System.Drawing.Point(177, 145);
			RemoveButton.Name = "RemoveButton";
			RemoveButton.Size = new System.Drawing.Size(72, 22);
			RemoveButton.TabIndex = 2;
			RemoveButton.Text = "<< &Remove";
			RemoveButton.UseVisualStyleBackColor = true;
			RemoveButton.Click += new System.EventHandler(RemoveButton_Click);
			// 
			// VisibleButtons
			// 
			VisibleButtons.FormattingEnabled = true;
			VisibleButtons.Location = new System.Drawing.Point(260, 25);
			VisibleButtons.Name = "VisibleButtons";
			VisibleButtons.Size = new System.Drawing.Size(154, 225);
			VisibleButtons.TabIndex = 3;
			VisibleButtons.SelectedIndexChanged += new System.EventHandler(VisibleButtons_SelectedIndexChanged);
			// 
			// OKButton
			// 
			OKButton.Location = new System.Drawing.Point(434, 24);
			OKButton.Name = "OKButton";
			OKButton.Size = new System.Drawing.Size(75, 23);
			OKButton.TabIndex = 4;
			OKButton.Text = "OK";
			OKButton.UseVisualStyleBackColor = true;
			OKButton.Click += new System.EventHandler(OKButton_Click);
			// 
			// Cancel_Button
			// 
			Cancel_Button.Location = new System.Drawing.Point(434, 58);
			Cancel_Button.Name = "CancelButton";
			Cancel_Button.Size = new System.Drawing.Size(75, 23);
			Cancel_Button.TabIndex = 5;
			Cancel_Button.Text = "Cancel";
			Cancel_Button.UseVisualStyleBackColor = true;
			Cancel_Button.Click += new System.EventHandler(CancelButton_Click);
			// 
			// DefaultButton
			// 
			DefaultButton.Location = new System.Drawing.Point(434, 126);
			DefaultButton.Name = "DefaultButton";
			DefaultButton.Size = new System.Drawing.Size(75, 23);
			DefaultButton.TabIndex = 6;
			DefaultButton.Text = "Default";
			DefaultButton.UseVisualStyleBackColor = true;
			DefaultButton.Click += new System.EventHandler(DefaultButton_Click);
			// 
			// UpButton
			// 
			UpButton.Location = new System.Drawing.Point(434, 189);
			UpButton.Name = "UpButton";
			UpButton.Size = new System.Drawing.Size(75, 23);
			UpButton.TabIndex = 7;
			UpButton.Text = "Up";
			UpButton.UseVisualStyleBackColor = true;
			UpButton.Click += new System.EventHandler(UpButton_Click);
			// 
			// Downbutton
			// 
			Downbutton.Location = new System.Drawing.Point(434, 224);
			Downbutton.Name = "Downbutton";
			Downbutton.Size = new System.Drawing.Size(75, 23);
			Downbutton.TabIndex = 8;
			Downbutton.Text = "Down";
			Downbutton.UseVisualStyleBackColor = true;
			Downbutton.Click += new System.EventHandler(Downbutton_Click);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 9);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(89, 13);
			label1.TabIndex = 9;
			label1.Text = "Available Buttons";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(257, 9);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(82, 13);
			label2.TabIndex = 10;
			label2.Text = "Toolbar Buttons";
			// 
			// CustomizeToolbar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(527, 262);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(Downbutton);
			this.Controls.Add(UpButton);
			this.Controls.Add(DefaultButton);
			this.Controls.Add(Cancel_Button);
			this.Controls.Add(OKButton);
			this.Controls.Add(VisibleButtons);
			this.Controls.Add(RemoveButton);
			this.Controls.Add(AddButton);
			this.Controls.Add(HiddenButtons);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(543, 300);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(543, 300);
			this.Name = "CustomizeToolbar";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Customize Toolbar";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion



	}
}
