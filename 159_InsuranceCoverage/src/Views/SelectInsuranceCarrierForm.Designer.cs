namespace InsuranceCoverage.Views
{
	partial class SelectInsuranceCarrierForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			this.OkBtn = new System.Windows.Forms.Button( );
			this.CancelBtn = new System.Windows.Forms.Button( );
			this.insuranceCarrierControl = new Rallato.Controls.Core.List.InsuranceCarrierControl( );
			this.SuspendLayout( );
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point( 621, 242 );
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size( 75, 23 );
			this.OkBtn.TabIndex = 1;
			this.OkBtn.Text = "OK";
			this.OkBtn.UseVisualStyleBackColor = true;
			this.OkBtn.Click += new System.EventHandler( this.OkBtn_Click );
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point( 702, 242 );
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size( 75, 23 );
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new System.EventHandler( this.CancelBtn_Click );
			// 
			// insuranceCarrierControl
			// 
			this.insuranceCarrierControl.AllowGroups = false;
			this.insuranceCarrierControl.BackColor = System.Drawing.SystemColors.Control;
			this.insuranceCarrierControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this.insuranceCarrierControl.CueText = "Search";
			this.insuranceCarrierControl.Location = new System.Drawing.Point( 1, 0 );
			this.insuranceCarrierControl.Name = "insuranceCarrierControl";
			this.insuranceCarrierControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.insuranceCarrierControl.Size = new System.Drawing.Size( 781, 236 );
			this.insuranceCarrierControl.SmallImageList = null;
			this.insuranceCarrierControl.TabIndex = 0;
			this.insuranceCarrierControl.SelectionChanged += new System.EventHandler( this.InsuranceCarrierControl_SelectionChanged );
			this.insuranceCarrierControl.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler( this.insuranceCarrierControl_CellEditStarting );
			// 
			// SelectInsuranceCarrierForm
			// 
			this.AcceptButton = this.OkBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size( 782, 272 );
			this.Controls.Add( this.CancelBtn );
			this.Controls.Add( this.OkBtn );
			this.Controls.Add( this.insuranceCarrierControl );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectInsuranceCarrierForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Select Insurance Carrier";
			this.Load += new System.EventHandler( this.SelectInsuranceCarrierForm_Load );
			this.ResumeLayout( false );

		}

		#endregion

		private Rallato.Controls.Core.List.InsuranceCarrierControl insuranceCarrierControl;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
	}
}
