/*
 * A modal dialog for choosing which appointment fields the hover window shows and how long it
 * waits before appearing, with a sample appointment in a live preview. Load builds a settings
 * object, hands it to the preview control and maps the stored delay onto the track bar. Each field
 * toggle flips one flag on that object, then ApplySettings resyncs every toggle and refreshes the
 * preview. Whether hover is enabled is held only in the disable button's caption. The delay and
 * flags are passed to Apply only when the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Rallato.ApptBook.API.Controls;

namespace Rallato.ApptBook.API.HoverWindow
{
	public class SetupHoverWindow : Form
	{
		/// <summary>
		/// These captions also serve as the enabled/disabled state, since DisableButton_Click and
		/// the close handler test the button text against them.
		/// </summary>
		private const string ENABLE_HOVER_BUTTON_TEXT   = "Enable Hover Window";
		private const string DISABLE_HOVER_BUTTON_TEXT  = "Disable Hover Window";
		/// <summary>
		/// One track bar step is 250 ms, so the designer range of 1 to 28 steps covers 250 ms to
		/// 7000 ms.
		/// </summary>
		private const int MILLISECS_IN_A_TICK = 250;

		/// <summary>
		/// Set in Load, then changed in place by every toggle handler and by the close handler; it
		/// is null before Load runs.
		/// </summary>
		private Rallato.ApptBook.API.Controls.HoverWindowSettings _settings;

		/// <summary>
		/// Private, so the dialog can only be opened through Launch.
		/// </summary>
		private SetupHoverWindow()
		{
			InitializeComponent();
		}

		#region Generated Code

		private System.ComponentModel.IContainer components = null;
		private ApptListViewPreview _hoverControl;
		private System.Windows.Forms.Button _okayButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TrackBar _trackBar;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button _disableButton;
		private System.Windows.Forms.Label _delayLabel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private ShowHidePreviewElementControl _patPictElement;
		private ShowHidePreviewElementControl _birthdayElement;
		private ShowHidePreviewElementControl _ageGenderElement;
		private ShowHidePreviewElementControl _reasonElement;
		private ShowHidePreviewElementControl _dateElement;
		private ShowHidePreviewElementControl _timeElement;
		private ShowHidePreviewElementControl _providerElement;
		private ShowHidePreviewElementControl _addlProviderElement;
		private ShowHidePreviewElementControl _staffElement;
		private ShowHidePreviewElementControl _amountElement;
		private ShowHidePreviewElementControl _typeElement;
		private ShowHidePreviewElementControl _scheduleElement;
		private ShowHidePreviewElementControl _statusElement;
		private ShowHidePreviewElementControl _homePhoneElement;
		private ShowHidePreviewElementControl _workPhoneElement;
		private ShowHidePreviewElementControl _emailElement;
		private ShowHidePreviewElementControl _chartNumElement;
		private ShowHidePreviewElementControl _eligiblityStatusElement;
		private ShowHidePreviewElementControl _insuranceElement;
		private ShowHidePreviewElementControl _referredElement;
		private ShowHidePreviewElementControl _ssnElement;
		private ShowHidePreviewElementControl _balanceElement;
		private ShowHidePreviewElementControl _mobilePhoneElement;
		private ShowHidePreviewElementControl _operatoryElement;
		private ShowHidePreviewElementControl _apptNoteElement;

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

		//Required method for Forms Designer support - do not remove or modify using code editor.
		private void InitializeComponent()
		{
			this._okayButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._trackBar = new System.Windows.Forms.TrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this._disableButton = new System.Windows.Forms.Button();
			this._delayLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this._patPictElement = new ShowHidePreviewElementControl();
			this._birthdayElement = new ShowHidePreviewElementControl();
			this._ageGenderElement = new ShowHidePreviewElementControl();
			this._reasonElement = new ShowHidePreviewElementControl();
			this._dateElement = new ShowHidePreviewElementControl();
			this._timeElement = new ShowHidePreviewElementControl();
			this._providerElement = new ShowHidePreviewElementControl();
			this._addlProviderElement = new ShowHidePreviewElementControl();
			this._staffElement = new ShowHidePreviewElementControl();
			this._operatoryElement = new ShowHidePreviewElementControl();
			this._amountElement = new ShowHidePreviewElementControl();
			this._typeElement = new ShowHidePreviewElementControl();
			this._scheduleElement = new ShowHidePreviewElementControl();
			this._statusElement = new ShowHidePreviewElementControl();
			this._homePhoneElement = new ShowHidePreviewElementControl();
			this._workPhoneElement = new ShowHidePreviewElementControl();
			this._mobilePhoneElement = new ShowHidePreviewElementControl();
			this._emailElement = new ShowHidePreviewElementControl();
			this._chartNumElement = new ShowHidePreviewElementControl();
			this._eligiblityStatusElement = new ShowHidePreviewElementControl();
			this._insuranceElement = new ShowHidePreviewElementControl();
			this._referredElement = new ShowHidePreviewElementControl();
			this._ssnElement = new ShowHidePreviewElementControl();
			this._balanceElement = new ShowHidePreviewElementControl();
			this._apptNoteElement = new ShowHidePreviewElementControl();
			this._hoverControl = new ApptListViewPreview();
			((System.ComponentModel.ISupportInitialize)(this._trackBar)).BeginInit();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _okayButton
			// 
			this._okayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okayButton.Location = new System.Drawing.Point(881, 411);
			this._okayButton.Name = "_okayButton";
			this._okayButton.Size = new System.Drawing.Size(75, 23);
			this._okayButton.TabIndex = 2;
			this._okayButton.Text = "OK";
			this._okayButton.UseVisualStyleBackColor = true;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(962, 411);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 3;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Hover Elements:";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(436, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1, 400);
			this.label2.TabIndex = 6;
			// 
			// _trackBar
			// 
			this._trackBar.LargeChange = 3;
			this._trackBar.Location = new System.Drawing.Point(563, 363);
			this._trackBar.Maximum = 28;
			this._trackBar.Minimum = 1;
			this._trackBar.Name = "_trackBar";
			this._trackBar.RightToLeftLayout = true;
			this._trackBar.Size = new System.Drawing.Size(211, 45);
			this._trackBar.TabIndex = 10;
			this._trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this._trackBar.Value = 1;
			this._trackBar.Scroll += new System.EventHandler(this.TrackBar_Scroll);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(452, 364);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(108, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "Hover Window Delay";
			// 
			// _disableButton
			// 
			this._disableButton.Location = new System.Drawing.Point(881, 359);
			this._disableButton.Name = "_disableButton";
			this._disableButton.Size = new System.Drawing.Size(157, 23);
			this._disableButton.TabIndex = 12;
			this._disableButton.Text = DISABLE_HOVER_BUTTON_TEXT;
			this._disableButton.UseVisualStyleBackColor = true;
			this._disableButton.Click += new System.EventHandler(this.DisableButton_Click);
			// 
			// _delayLabel
			// 
			this._delayLabel.AutoSize = true;
			this._delayLabel.Location = new System.Drawing.Point(783, 364);
			this._delayLabel.Name = "_delayLabel";
			this._delayLabel.Size = new System.Drawing.Size(67, 13);
			this._delayLabel.TabIndex = 13;
			this._delayLabel.Text = "1.5 Seconds";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoScroll = true;
			this.flowLayoutPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowLayoutPanel2.Controls.Add(this._patPictElement);
			this.flowLayoutPanel2.Controls.Add(this._birthdayElement);
			this.flowLayoutPanel2.Controls.Add(this._ageGenderElement);
			this.flowLayoutPanel2.Controls.Add(this._reasonElement);
			this.flowLayoutPanel2.Controls.Add(this._dateElement);
			this.flowLayoutPanel2.Controls.Add(this._timeElement);
			this.flowLayoutPanel2.Controls.Add(this._providerElement);
			this.flowLayoutPanel2.Controls.Add(this._addlProviderElement);
			this.flowLayoutPanel2.Controls.Add(this._staffElement);
			this.flowLayoutPanel2.Controls.Add(this._operatoryElement);
			this.flowLayoutPanel2.Controls.Add(this._amountElement);
			this.flowLayoutPanel2.Controls.Add(this._typeElement);
			this.flowLayoutPanel2.Controls.Add(this._scheduleElement);
			this.flowLayoutPanel2.Controls.Add(this._statusElement);
			this.flowLayoutPanel2.Controls.Add(this._homePhoneElement);
			this.flowLayoutPanel2.Controls.Add(this._workPhoneElement);
			this.flowLayoutPanel2.Controls.Add(this._mobilePhoneElement);
			this.flowLayoutPanel2.Controls.Add(this._emailElement);
			this.flowLayoutPanel2.Controls.Add(this._chartNumElement);
			this.flowLayoutPanel2.Controls.Add(this._eligiblityStatusElement);
			this.flowLayoutPanel2.Controls.Add(this._insuranceElement);
			this.flowLayoutPanel2.Controls.Add(this._referredElement);
			this.flowLayoutPanel2.Controls.Add(this._ssnElement);
			this.flowLayoutPanel2.Controls.Add(this._balanceElement);
			this.flowLayoutPanel2.Controls.Add(this._apptNoteElement);
			this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(14, 32);
			this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(1);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(409, 384);
			this.flowLayoutPanel2.TabIndex = 0;
            // 
            // _patPictElement
            // 
            this._patPictElement.Description = "Patient Picture";
            this._patPictElement.Location = new System.Drawing.Point(1, 1);
            this._patPictElement.Margin = new System.Windows.Forms.Padding(1);
            this._patPictElement.Name = "_patPictElement";
            this._patPictElement.Size = new System.Drawing.Size(189, 23);
            this._patPictElement.TabIndex = 0;
            this._patPictElement.ButtonClicked += new System.EventHandler(this.PatPictElement_ButtonClicked);
            // 
            // _birthdayElement
            // 
            this._birthdayElement.Description = "Birthdate";
            this._birthdayElement.Location = new System.Drawing.Point(1, 26);
            this._birthdayElement.Margin = new System.Windows.Forms.Padding(1);
            this._birthdayElement.Name = "_birthdayElement";
            this._birthdayElement.Size = new System.Drawing.Size(189, 23);
            this._birthdayElement.TabIndex = 1;
            this._birthdayElement.ButtonClicked += new System.EventHandler(this.BirthdayElement_ButtonClicked);
            // 
            // _ageGenderElement
            // 
            this._ageGenderElement.Description = "Age/Gender";
            this._ageGenderElement.Location = new System.Drawing.Point(1, 51);
            this._ageGenderElement.Margin = new System.Windows.Forms.Padding(1);
            this._ageGenderElement.Name = "_ageGenderElement";
            this._ageGenderElement.Size = new System.Drawing.Size(189, 23);
            this._ageGenderElement.TabIndex = 2;
            this._ageGenderElement.ButtonClicked += new System.EventHandler(this.AgeGenderElement_ButtonClicked);
            // 
            // _reasonElement
            // 
            this._reasonElement.Description = "Appt Reason";
            this._reasonElement.Location = new System.Drawing.Point(1, 76);
            this._reasonElement.Margin = new System.Windows.Forms.Padding(1);
            this._reasonElement.Name = "_reasonElement";
            this._reasonElement.Size = new System.Drawing.Size(189, 23);
            this._reasonElement.TabIndex = 3;
            this._reasonElement.ButtonClicked += new System.EventHandler(this.ReasonElement_ButtonClicked);
            // 
            // _dateElement
            // 
            this._dateElement.Description = "Date";
            this._dateElement.Location = new System.Drawing.Point(1, 101);
            this._dateElement.Margin = new System.Windows.Forms.Padding(1);
            this._dateElement.Name = "_dateElement";
            this._dateElement.Size = new System.Drawing.Size(189, 23);
            this._dateElement.TabIndex = 4;
            this._dateElement.ButtonClicked += new System.EventHandler(this.DateElement_ButtonClicked);
            // 
            // _timeElement
            // 
            this._timeElement.Description = "Appt Time";
            this._timeElement.Location = new System.Drawing.Point(1, 126);
            this._timeElement.Margin = new System.Windows.Forms.Padding(1);
            this._timeElement.Name = "_timeElement";
            this._timeElement.Size = new System.Drawing.Size(189, 23);
            this._timeElement.TabIndex = 5;
            this._timeElement.ButtonClicked += new System.EventHandler(this.TimeElement_ButtonClicked);
            // 
            // _providerElement
            // 
            this._providerElement.Description = "Provider";
            this._providerElement.Location = new System.Drawing.Point(1, 151);
            this._providerElement.Margin = new System.Windows.Forms.Padding(1);
            this._providerElement.Name = "_providerElement";
            this._providerElement.Size = new System.Drawing.Size(189, 23);
            this._providerElement.TabIndex = 6;
            this._providerElement.ButtonClicked += new System.EventHandler(this.ProviderElement_ButtonClicked);
            // 
            // _addlProviderElement
            // 
            this._addlProviderElement.Description = "Addl. Provider";
            this._addlProviderElement.Location = new System.Drawing.Point(1, 176);
            this._addlProviderElement.Margin = new System.Windows.Forms.Padding(1);
            this._addlProviderElement.Name = "_addlProviderElement";
            this._addlProviderElement.Size = new System.Drawing.Size(189, 23);
            this._addlProviderElement.TabIndex = 7;
            this._addlProviderElement.ButtonClicked += new System.EventHandler(this.AddlProviderElement_ButtonClicked);
            // 
            // _staffElement
            // 
            this._staffElement.Description = "Staff";
            this._staffElement.Location = new System.Drawing.Point(1, 201);
            this._staffElement.Margin = new System.Windows.Forms.Padding(1);
            this._staffElement.Name = "_staffElement";
            this._staffElement.Size = new System.Drawing.Size(189, 23);
            this._staffElement.TabIndex = 8;
            this._staffElement.ButtonClicked += new System.EventHandler(this.StaffElement_ButtonClicked);
            // 
            // _operatoryElement
            // 
            this._operatoryElement.Description = "Operatory";
            this._operatoryElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this._operatoryElement.Location = new System.Drawing.Point(1, 226);
            this._operatoryElement.Margin = new System.Windows.Forms.Padding(1);
            this._operatoryElement.Name = "_operatoryElement";
            this._operatoryElement.Size = new System.Drawing.Size(189, 23);
            this._operatoryElement.TabIndex = 25;
            this._operatoryElement.ButtonClicked += new System.EventHandler(this.OperatoryElement_Click);
            // 
            // _amountElement
            // 
            this._amountElement.Description = "Amount";
            this._amountElement.Location = new System.Drawing.Point(1, 251);
            this._amountElement.Margin = new System.Windows.Forms.Padding(1);
            this._amountElement.Name = "_amountElement";
            this._amountElement.Size = new System.Drawing.Size(189, 23);
            this._amountElement.TabIndex = 9;
            this._amountElement.ButtonClicked += new System.EventHandler(this.AmountElement_ButtonClicked);
            // 
            // _typeElement
            // 
            this._typeElement.Description = "Appt. Type";
            this._typeElement.Location = new System.Drawing.Point(1, 276);
            this._typeElement.Margin = new System.Windows.Forms.Padding(1);
            this._typeElement.Name = "_typeElement";
            this._typeElement.Size = new System.Drawing.Size(189, 23);
            this._typeElement.TabIndex = 10;
            this._typeElement.ButtonClicked += new System.EventHandler(this.TypeElement_ButtonClicked);
            // 
            // _scheduleElement
            // 
            this._scheduleElement.Description = "Schedule";
            this._scheduleElement.Location = new System.Drawing.Point(1, 301);
            this._scheduleElement.Margin = new System.Windows.Forms.Padding(1);
            this._scheduleElement.Name = "_scheduleElement";
            this._scheduleElement.Size = new System.Drawing.Size(189, 23);
            this._scheduleElement.TabIndex = 11;
            this._scheduleElement.ButtonClicked += new System.EventHandler(this.ScheduleElement_ButtonClicked);
            // 
            // _statusElement
            // 
            this._statusElement.Description = "Status";
            this._statusElement.Location = new System.Drawing.Point(1, 326);
            this._statusElement.Margin = new System.Windows.Forms.Padding(1);
            this._statusElement.Name = "_statusElement";
            this._statusElement.Size = new System.Drawing.Size(189, 23);
            this._statusElement.TabIndex = 12;
            this._statusElement.ButtonClicked += new System.EventHandler(this.StatusElement_ButtonClicked);
            // 
            // _homePhoneElement
            // 
            this._homePhoneElement.Description = "Home Phone";
            this._homePhoneElement.Location = new System.Drawing.Point(1, 351);
            this._homePhoneElement.Margin = new System.Windows.Forms.Padding(1);
            this._homePhoneElement.Name = "_homePhoneElement";
            this._homePhoneElement.Size = new System.Drawing.Size(189, 23);
            this._homePhoneElement.TabIndex = 13;
            this._homePhoneElement.ButtonClicked += new System.EventHandler(this.HomePhoneElement_ButtonClicked);
            // 
            // _workPhoneElement
            // 
            this._workPhoneElement.Description = "Work Phone";
            this._workPhoneElement.Location = new System.Drawing.Point(192, 1);
            this._workPhoneElement.Margin = new System.Windows.Forms.Padding(1);
            this._workPhoneElement.Name = "_workPhoneElement";
            this._workPhoneElement.Size = new System.Drawing.Size(189, 23);
            this._workPhoneElement.TabIndex = 14;
            this._workPhoneElement.ButtonClicked += new System.EventHandler(this.WorkPhoneElement_ButtonClicked);
            // 
            // _mobilePhoneElement
            // 
            this._mobilePhoneElement.Description = "Mobile Phone";
            this._mobilePhoneElement.Location = new System.Drawing.Point(192, 26);
            this._mobilePhoneElement.Margin = new System.Windows.Forms.Padding(1);
            this._mobilePhoneElement.Name = "_mobilePhoneElement";
            this._mobilePhoneElement.Size = new System.Drawing.Size(189, 23);
            this._mobilePhoneElement.TabIndex = 23;
            this._mobilePhoneElement.ButtonClicked += new System.EventHandler(this.MobilePhoneElement_ButtonClicked);
            // 
            // _emailElement
            // 
            this._emailElement.Description = "Email";
            this._emailElement.Location = new System.Drawing.Point(192, 51);
            this._emailElement.Margin = new System.Windows.Forms.Padding(1);
            this._emailElement.Name = "_emailElement";
            this._emailElement.Size = new System.Drawing.Size(189, 23);
            this._emailElement.TabIndex = 15;
            this._emailElement.ButtonClicked += new System.EventHandler(this.EmailElement_ButtonClicked);
            // 
            // _chartNumElement
            // 
            this._chartNumElement.Description = "Chart #";
            this._chartNumElement.Location = new System.Drawing.Point(192, 76);
            this._chartNumElement.Margin = new System.Windows.Forms.Padding(1);
            this._chartNumElement.Name = "_chartNumElement";
            this._chartNumElement.Size = new System.Drawing.Size(189, 23);
            this._chartNumElement.TabIndex = 16;
            this._chartNumElement.ButtonClicked += new System.EventHandler(this.ChartNumElement_ButtonClicked);
            // 
            // _eligiblityStatusElement
            // 
            this._eligiblityStatusElement.Description = "Eligibility ";
            this._eligiblityStatusElement.Location = new System.Drawing.Point(192, 101);
            this._eligiblityStatusElement.Margin = new System.Windows.Forms.Padding(1);
            this._eligiblityStatusElement.Name = "_eligiblityStatusElement";
            this._eligiblityStatusElement.Size = new System.Drawing.Size(189, 23);
            this._eligiblityStatusElement.TabIndex = 17;
            this._eligiblityStatusElement.ButtonClicked += new System.EventHandler(this.EligiblityStatusElement_ButtonClicked);
            // 
            // _insuranceElement
            // 
            this._insuranceElement.Description = "Insurance Plan";
            this._insuranceElement.Location = new System.Drawing.Point(192, 126);
            this._insuranceElement.Margin = new System.Windows.Forms.Padding(1);
            this._insuranceElement.Name = "_insuranceElement";
            this._insuranceElement.Size = new System.Drawing.Size(189, 23);
            this._insuranceElement.TabIndex = 19;
            this._insuranceElement.ButtonClicked += new System.EventHandler(this.InsuranceElement_ButtonClicked);
            // 
            // _referredElement
            // 
            this._referredElement.Description = "Referred By";
            this._referredElement.Location = new System.Drawing.Point(192, 151);
            this._referredElement.Margin = new System.Windows.Forms.Padding(1);
            this._referredElement.Name = "_referredElement";
            this._referredElement.Size = new System.Drawing.Size(189, 23);
            this._referredElement.TabIndex = 20;
            this._referredElement.ButtonClicked += new System.EventHandler(this.ReferredElement_ButtonClicked);
            // 
            // _ssnElement
            // 
            this._ssnElement.Description = "SSN";
            this._ssnElement.Location = new System.Drawing.Point(192, 176);
            this._ssnElement.Margin = new System.Windows.Forms.Padding(1);
            this._ssnElement.Name = "_ssnElement";
            this._ssnElement.Size = new System.Drawing.Size(189, 23);
            this._ssnElement.TabIndex = 21;
            this._ssnElement.ButtonClicked += new System.EventHandler(this.SSNElement_ButtonClicked);
            // 
            // _balanceElement
            // 
            this._balanceElement.Description = "Account Balance";
            this._balanceElement.Location = new System.Drawing.Point(192, 201);
            this._balanceElement.Margin = new System.Windows.Forms.Padding(1);
            this._balanceElement.Name = "_balanceElement";
            this._balanceElement.Size = new System.Drawing.Size(189, 23);
            this._balanceElement.TabIndex = 22;
            this._balanceElement.ButtonClicked += new System.EventHandler(this.BalanceElement_ButtonClicked);
            // 
            // _apptNoteElement
            // 
            this._apptNoteElement.Description = "Appt Note";
            this._apptNoteElement.Location = new System.Drawing.Point(192, 226);
            this._apptNoteElement.Margin = new System.Windows.Forms.Padding(1);
            this._apptNoteElement.Name = "_apptNoteElement";
            this._apptNoteElement.Size = new System.Drawing.Size(189, 23);
            this._apptNoteElement.TabIndex = 24;
            this._apptNoteElement.ButtonClicked += new System.EventHandler(this.ApptNoteElement_Click);
            // 
            // _hoverControl
            // 
            this._hoverControl.AutoScroll = true;
            this._hoverControl.Location = new System.Drawing.Point(455, 17);
            this._hoverControl.Name = "_hoverControl";
            this._hoverControl.Size = new System.Drawing.Size(583, 323);
            this._hoverControl.TabIndex = 1;
            // 
            // SetupHoverWindow
            // 
            this.AcceptButton = this._okayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(1044, 438);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this._delayLabel);
            this.Controls.Add(this._disableButton);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okayButton);
            this.Controls.Add(this._hoverControl);
            this.Controls.Add(this._trackBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1064, 481);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1064, 481);
            this.Name = "SetupHoverWindow";
            this.Text = "Setup Appointment Hover Window";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupHoverWindow_FormClosed);
            this.Load += new System.EventHandler(this.SetupHoverWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this._trackBar)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
        #region Private methods

        /// <summary>
        /// Runs once when the form is shown, and must run before any toggle handler because those
        /// dereference _settings.
        /// </summary>
        private void SetupHoverWindow_Load(object sender, EventArgs e)
		{
			_settings = new Rallato.ApptBook.API.Controls.HoverWindowSettings(true);
			_hoverControl.Settings = _settings;
			_hoverControl.SetData(new FakeApptForHoverWindow());

			// A stored delay of 0 means hover is disabled; the track bar still gets 1250 ms (5
			// steps) so re-enabling starts from a usable delay.
			if(_settings.DelayTime == 0)
			{
				DelayMilliseconds = 1250;
				_disableButton.Text = ENABLE_HOVER_BUTTON_TEXT;
			}
			else
			{
				DelayMilliseconds = _settings.DelayTime;
				_disableButton.Text = DISABLE_HOVER_BUTTON_TEXT;
			}

			// Setting the track bar Value in code does not raise Scroll, so the label is refreshed
			// by hand; otherwise it would keep the designer text "1.5 Seconds".
			TrackBar_Scroll(this, null);

			// Loads the stored flags into the toggle controls.
			ApplySettings();
		}

		private void TrackBar_Scroll(object sender, EventArgs e)
		{
			// Decimal division keeps the fraction, e.g. 5 steps → 1250 ms → "1.25 Seconds", where
			// integer division would give 1.
			_delayLabel.Text = $"{DelayMilliseconds / new decimal(1000):0.00} Seconds";
		}

		/// <summary>
		/// The track bar is the only store for the delay, and the getter always returns a multiple
		/// of 250 ms.
		/// </summary>
		private int DelayMilliseconds
		{
			get => _trackBar.Value * MILLISECS_IN_A_TICK;
			// Rounds down to whole steps with a floor of one step, e.g. 1300 → 5 steps → reads
			// back as 1250, and 100 or a negative value → 1 step. Values above 7000 give a step
			// count past Maximum, which TrackBar rejects with an exception.
			set
			{
				if(value == 0)
				{
					_trackBar.Value = 1;
					return;
				}

				_trackBar.Value = Math.Max(1, value / MILLISECS_IN_A_TICK);
			}
		}

		/// <summary>
		/// Only flips the caption; nothing is stored until the dialog closes with OK.
		/// </summary>
		private void DisableButton_Click(object sender, EventArgs e)
		{
			if(_disableButton.Text == ENABLE_HOVER_BUTTON_TEXT)
			{
				_disableButton.Text = DISABLE_HOVER_BUTTON_TEXT;
				return;
			}

			_disableButton.Text = ENABLE_HOVER_BUTTON_TEXT;
		}

		/// <summary>
		/// OK (also the AcceptButton) closes with DialogResult.OK; Cancel, or Escape via
		/// CancelButton, skips this block, so no changes are passed to Apply.
		/// </summary>
		private void SetupHoverWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{
				// Disabled is saved as a delay of 0, the same value Load reads as disabled.
				if(_disableButton.Text == ENABLE_HOVER_BUTTON_TEXT)
					_settings.DelayTime = 0;
				else
					_settings.DelayTime = DelayMilliseconds;

				_settings.Apply();
				// Sets a static flag on the preview class so preview instances pick up the new
				// settings on their next load.
				API.Controls.ApptListViewPreview.ReloadSettingsOnNextLoad = true;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// ShowDialog blocks until the user presses OK or Cancel; saving happens inside the form's
		/// FormClosed handler, not here.
		/// </summary>
		public static void Launch()
		{
			var form = new SetupHoverWindow();
			form.ShowDialog();
		}
        #endregion

        /// <summary>
        /// Pushes every flag from _settings into its toggle control and refreshes the preview.
        /// Adding a field needs a control in flowLayoutPanel2, a handler and a line here, or its
        /// toggle will not follow the flag.
        /// </summary>
        private void ApplySettings()
        {
			_hoverControl.Refresh();
			_patPictElement.ShowElement = _settings.ShowPatientPicture;
            _birthdayElement.ShowElement = _settings.ShowBirthdate;
            _ageGenderElement.ShowElement = _settings.ShowAgeGender;
            _reasonElement.ShowElement = _settings.ShowApptReason;
            _dateElement.ShowElement = _settings.ShowApptDate;
            _timeElement.ShowElement = _settings.ShowApptTime;
            _providerElement.ShowElement = _settings.ShowProvider;
            _addlProviderElement.ShowElement = _settings.ShowAddlProv;
            _staffElement.ShowElement = _settings.ShowStaff;
			_operatoryElement.ShowElement = _settings.ShowOperatory;
			_amountElement.ShowElement = _settings.ShowAmount;
            _typeElement.ShowElement = _settings.ShowApptType;
            _scheduleElement.ShowElement = _settings.ShowSchedule;
            _statusElement.ShowElement = _settings.ShowApptStatus;
            _homePhoneElement.ShowElement = _settings.ShowHomePhone;
            _workPhoneElement.ShowElement = _settings.ShowWorkPhone;
			_mobilePhoneElement.ShowElement = _settings.ShowMobilePhone;
            _emailElement.ShowElement = _settings.ShowEmail;
            _chartNumElement.ShowElement = _settings.ShowChartNum;
            _eligiblityStatusElement.ShowElement = _settings.ShowEligibility;
            _insuranceElement.ShowElement = _settings.ShowIns;
            _referredElement.ShowElement = _settings.ShowRefBy;
            _ssnElement.ShowElement = _settings.ShowSSN;
            _balanceElement.ShowElement = _settings.ShowAcctBalance;
            _apptNoteElement.ShowElement = _settings.ShowApptNote;
        }

        /// <summary>
        /// Each toggle handler follows this pattern: invert one flag on _settings, then call
        /// ApplySettings so the preview and toggles show the new state.
        /// </summary>
        private void PatPictElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowPatientPicture = !_settings.ShowPatientPicture;
			ApplySettings();
		}

		private void BirthdayElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowBirthdate = !_settings.ShowBirthdate;
            ApplySettings();
        }

        private void AgeGenderElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowAgeGender = !_settings.ShowAgeGender;
            ApplySettings();
        }

        private void ReasonElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowApptReason = !_settings.ShowApptReason;
            ApplySettings();
        }

        private void DateElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowApptDate = !_settings.ShowApptDate;
            ApplySettings();
        }

        private void TimeElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowApptTime = !_settings.ShowApptTime;
            ApplySettings();
        }

        private void ProviderElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowProvider = !_settings.ShowProvider;
            ApplySettings();
        }

        private void AddlProviderElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowAddlProv = !_settings.ShowAddlProv;
            ApplySettings();
        }

        private void StaffElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowStaff = !_settings.ShowStaff;
            ApplySettings();
        }

        private void AmountElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowAmount = !_settings.ShowAmount;
            ApplySettings();
        }

        private void TypeElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowApptType = !_settings.ShowApptType;
            ApplySettings();
        }

        private void ScheduleElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowSchedule = !_settings.ShowSchedule;
            ApplySettings();
        }

        private void StatusElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowApptStatus = !_settings.ShowApptStatus;
            ApplySettings();
        }

        private void HomePhoneElement_ButtonClicked(object sender, EventArgs e)
        {
			_settings.ShowHomePhone = !_settings.ShowHomePhone;
            ApplySettings();
        }

        private void WorkPhoneElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowWorkPhone = !_settings.ShowWorkPhone;
            ApplySettings();
        }

        private void EmailElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowEmail = !_settings.ShowEmail;
            ApplySettings();
        }

        private void ChartNumElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowChartNum = !_settings.ShowChartNum;
            ApplySettings();
        }

        private void EligiblityStatusElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowEligibility = !_settings.ShowEligibility;
            ApplySettings();
        }

		private void MobilePhoneElement_ButtonClicked(object sender, EventArgs e)
		{
			_settings.ShowMobilePhone = !_settings.ShowMobilePhone;
			ApplySettings();
		}

		private void InsuranceElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowIns = !_settings.ShowIns;
            ApplySettings();
        }

        private void ReferredElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowRefBy = !_settings.ShowRefBy;
            ApplySettings();
        }

        private void SSNElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowSSN = !_settings.ShowSSN;
            ApplySettings();
        }

        private void BalanceElement_ButtonClicked(object sender, EventArgs e)
        {
            _settings.ShowAcctBalance = !_settings.ShowAcctBalance;
            ApplySettings();
        }

		/// <summary>
		/// Named _Click but wired to ButtonClicked in InitializeComponent, like the other toggles.
		/// </summary>
		private void ApptNoteElement_Click(object sender, EventArgs e)
		{
			_settings.ShowApptNote = !_settings.ShowApptNote;
			ApplySettings();
		}

		/// <summary>
		/// Also wired to ButtonClicked; the operatory toggle sits in the first column after Staff,
		/// although its TabIndex is 25.
		/// </summary>
		private void OperatoryElement_Click(object sender, EventArgs e)
		{
			_settings.ShowOperatory = !_settings.ShowOperatory;
			ApplySettings();
		}
	}
}
