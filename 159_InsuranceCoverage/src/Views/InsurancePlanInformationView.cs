/*
 * A WinForms dialog edits an insurance plan's benefit data across several pages, with a view model
 * driving what it shows. The navigation buttons only set the view model's CurrentPage. The
 * PropertyChanged handler then calls ViewPage, which shows the one content control for that page,
 * highlights the matching button and binds the control to that page's child view model. Four
 * content controls each serve an in-network and an out-of-network page, so each switch rebinds
 * them to a different child view model. Bind wires the button and title bindings and shows the
 * first page, and FormClosing lets the view model veto closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using InsuranceCoverage.ViewModels;
using Rallato.Common.Insurance;
using Rallato.Common.Helpers;
using Rallato.Gui.Core.Attributes;
using Brivino.Gui.Mvvm;
using Brivino.Gui.Mvvm.WinForms;
using System.Drawing;

namespace InsuranceCoverage.Views
{
	[ProgressiveViewLoad]
	public class InsurancePlanInformationView : BaseView<IDentalInsuranceBenefitViewModel>, IInsurancePlanView
	{
		#region Members

		#region Fields

		/// <summary>
		/// Owns components created with it, such as the tooltip, so Dispose releases them along
		/// with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Has one column and two auto-sized rows: row 0 holds panel1 with the subscriber info, and
		/// row 1 holds panel2 with the page controls.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;
		private Panel panel2;
		private SubscriberInfoCtrl subscriberInfoCtrl;
		private CarrierInfoCtrl carrierInfoCtrl;
		private ExceptionsTableCtrl exceptionsTableCtrl;
		private Button SaveBtn;
		private Button UndoAllBtn;
		private Label label1;
		private Button CloseBtn;
		private DeductibleMaxControl deductiblesCtrl;
		private InsPlanNotePageControl insPlanNotePageControl1;
		private Button buttonPlanDetail;
		private Panel panelNavigate;
		private Button buttonOutOfNetworkCoverages;
		private Button buttonOutOfNetworkExceptions;
		private Button buttonOutOfNetworkDeductibles;
		private Button buttonNotes;
		private Button buttonPayTable;
		private Button buttonCoverages;
		private Button buttonExceptions;
		private Button buttonDedMaximums;
		private Panel panelControl;
		private CoverageTableControl coveragesTableCtrl;
		private PaymentTableControl paymentTableControl;
		private Button HelpBtn;
		/// <summary>
		/// Shows the view model's EditButtonToolTipText over the Save button.
		/// </summary>
		private ToolTip ToolTipDibc;
		private Button buttonOutOfNetworkPayTable;
		#endregion

		#endregion

		#region Constructor

		public InsurancePlanInformationView()
		{
			InitializeComponent();
			// KeyPreview lets the form's KeyDown run before the focused child control gets the
			// key, so F1, Alt+P and the deductible mnemonics work whatever has focus.
			KeyPreview = true;
		}
		
		#endregion

		#region Private Methods

		/// <summary>
		/// Removing panel1 leaves panel2 as the only row content, so the page controls take the
		/// space the subscriber row used. Load calls this only when the view model has no patient.
		/// </summary>
		private void HidePatientAndSubscriberInfo()
		{
			tableLayoutPanel1.Controls.Remove(panel1);
		}

		#endregion

		#region Overrides

		protected override void Bind()
		{
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;
			// Each binding has formatting enabled and updates on property change, so the button
			// text, visibility and enabled state follow the view model.
			BindingHelper.CreateBinding(UndoAllBtn.DataBindings, "Text", ViewModel, "RefreshText", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(UndoAllBtn.DataBindings, "Visible", ViewModel, "IsEditMode", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(DataBindings, "Text", ViewModel, "Title", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(SaveBtn.DataBindings, "Enabled", ViewModel, "SaveButtonEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
			BindingHelper.CreateBinding(SaveBtn.DataBindings, "Text", ViewModel, "SaveButtonText", true, DataSourceUpdateMode.OnPropertyChanged);
			// These four visibilities are read once here rather than bound, so a later change of
			// IsOutOfNetworkAvailable does not show or hide the buttons.
			buttonOutOfNetworkDeductibles.Visible = ViewModel.IsOutOfNetworkAvailable;
			buttonOutOfNetworkCoverages.Visible = ViewModel.IsOutOfNetworkAvailable;
			buttonOutOfNetworkExceptions.Visible = ViewModel.IsOutOfNetworkAvailable;
			buttonOutOfNetworkPayTable.Visible = ViewModel.IsOutOfNetworkAvailable;
			ToolTipDibc.SetToolTip(SaveBtn, ViewModel.EditButtonToolTipText);
			// The subscriber control is bound only when a patient exists, which matches Load
			// removing its panel otherwise.
			if (!ViewModel.WithoutPatient) 
			{
				subscriberInfoCtrl.Bind(ViewModel);
			}
			// Shows the page the view model starts on. Later switches arrive through
			// ViewModel_PropertyChanged.
			ViewPage(ViewModel.CurrentPage);
		}
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A null argument carries no property name, so it is ignored.
			if (e == null)
			{
				return;
			}
			switch (e.PropertyName)
			{
				case "CurrentPage":
					ViewPage(ViewModel.CurrentPage);
					break;
				// A change of edit mode rebinds the subscriber control and the current page, so
				// both take on the new mode.
				case "IsEditMode":
					subscriberInfoCtrl.Bind(ViewModel);
					ViewPage(ViewModel.CurrentPage);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Visibility and highlight are set before the bind, for every page value. Example:
		/// OutOfNetworkExceptions makes exceptionsTableCtrl visible and highlights
		/// buttonOutOfNetworkExceptions, then binds the control to
		/// InsuranceExceptionOutOfNetworkViewModel. A value not listed here hides every content
		/// control and binds nothing.
		/// </summary>
		private void ViewPage(EInsurancePage viewModelCurrentPage)
		{
			ShowActivePageControl(viewModelCurrentPage);
			UpdateButtonActiveStateToPage(viewModelCurrentPage);
			switch (viewModelCurrentPage)
			{
				case EInsurancePage.PlanDetail:
					carrierInfoCtrl.Bind(ViewModel.PlanDetailViewModel);
					break;
				case EInsurancePage.Deductibles:
					deductiblesCtrl.Bind(ViewModel.DeductiblesViewModel);
					break;
				case EInsurancePage.Exceptions:
					exceptionsTableCtrl.Bind(ViewModel.InsuranceExceptionViewModel);
					break;
				case EInsurancePage.OutOfNetworkExceptions:
					exceptionsTableCtrl.Bind(ViewModel.InsuranceExceptionOutOfNetworkViewModel);
					break;
				case EInsurancePage.Coverages:
					coveragesTableCtrl.Bind(ViewModel.InsuranceCoverageViewModel);
					break;
				case EInsurancePage.Notes:
					insPlanNotePageControl1.Bind(ViewModel.NotesViewModel);
					break;
				// The OutOfNetwork page is the out-of-network deductibles page. It reuses
				// deductiblesCtrl with the out-of-network view model.
				case EInsurancePage.OutOfNetwork:
					deductiblesCtrl.Bind(ViewModel.DeductiblesOutOfNetworkViewModel);
					break;
				case EInsurancePage.PayTable:
					paymentTableControl.Bind(ViewModel.PaymentTableViewModel);
					break;
				case EInsurancePage.OutOfNetworkPayTable:
					paymentTableControl.Bind(ViewModel.PaymentTableOutOfNetworkViewModel);
					break;
				case EInsurancePage.OutOfNetworkCoverages:
					coveragesTableCtrl.Bind(ViewModel.CoveragesOutOfNetworkViewModel);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// All content controls are docked Fill in panel2, so visibility alone decides which one
		/// the user sees. Each listed page makes exactly one control visible.
		/// </summary>
		private void ShowActivePageControl(EInsurancePage viewModelCurrentPage)
		{
			carrierInfoCtrl.Visible = (viewModelCurrentPage == EInsurancePage.PlanDetail);
			exceptionsTableCtrl.Visible = (viewModelCurrentPage == EInsurancePage.Exceptions || viewModelCurrentPage == EInsurancePage.OutOfNetworkExceptions);
			deductiblesCtrl.Visible = (viewModelCurrentPage == EInsurancePage.Deductibles || viewModelCurrentPage == EInsurancePage.OutOfNetwork);
			coveragesTableCtrl.Visible = (viewModelCurrentPage == EInsurancePage.Coverages || viewModelCurrentPage == EInsurancePage.OutOfNetworkCoverages);
			insPlanNotePageControl1.Visible = (viewModelCurrentPage == EInsurancePage.Notes);
			paymentTableControl.Visible = (viewModelCurrentPage == EInsurancePage.PayTable || viewModelCurrentPage == EInsurancePage.OutOfNetworkPayTable);
		}

		/// <summary>
		/// The button for the current page gets MenuHighlight and all the others get ButtonFace, so
		/// at most one button is highlighted.
		/// </summary>
		private void UpdateButtonActiveStateToPage(EInsurancePage viewModelCurrentPage)
		{
			buttonPlanDetail.BackColor = (viewModelCurrentPage == EInsurancePage.PlanDetail) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonDedMaximums.BackColor = (viewModelCurrentPage == EInsurancePage.Deductibles) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonOutOfNetworkDeductibles.BackColor = (viewModelCurrentPage == EInsurancePage.OutOfNetwork) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonExceptions.BackColor = (viewModelCurrentPage == EInsurancePage.Exceptions) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonCoverages.BackColor = (viewModelCurrentPage == EInsurancePage.Coverages) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonOutOfNetworkExceptions.BackColor = (viewModelCurrentPage == EInsurancePage.OutOfNetworkExceptions) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonNotes.BackColor = (viewModelCurrentPage == EInsurancePage.Notes) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonPayTable.BackColor = (viewModelCurrentPage == EInsurancePage.PayTable) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonOutOfNetworkCoverages.BackColor = (viewModelCurrentPage == EInsurancePage.OutOfNetworkCoverages) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
			buttonOutOfNetworkPayTable.BackColor = (viewModelCurrentPage == EInsurancePage.OutOfNetworkPayTable) ? SystemColors.MenuHighlight : SystemColors.ButtonFace;
		}

		#endregion

		#region Events

		private void SaveBtn_Click(object sender, EventArgs e)
		{
			// The wait cursor stays up for the whole synchronous save, and the view passes itself
			// as the command parameter.
			Cursor.Current = Cursors.WaitCursor;
			ViewModel.SaveCommand.Execute(this);
			Cursor.Current = Cursors.Default;
		}

		private void UndoAllBtn_Click(object sender, EventArgs e)
		{
			ViewModel.RefreshCommand.Execute(true);
		}

		private void CloseBtn_Click(object sender, EventArgs e)
		{
			// Closing raises FormClosing, where the view model can cancel the close.
			Close();
		}

		private void InsurancePlanInformationView_KeyDown(object sender, KeyEventArgs e)
		{
			// F1 opens the same help as the help button.
			if (e.KeyCode == Keys.F1)
			{
				HelpBtn_Click(this, new EventArgs());
			}

			// Alt+P opens the participating-provider view only in edit mode on the plan detail
			// page.
			if (e.Alt && e.KeyCode == Keys.P && ViewModel.IsEditMode && ViewModel.CurrentPage == EInsurancePage.PlanDetail)
			{
				ViewModel.PlanDetailViewModel.LaunchParticipatingProviderViewCommand.Execute(this);
			}

			// On either deductibles page every key is passed to that page's view model, including
			// keys already handled above.
			if (ViewModel.CurrentPage == EInsurancePage.Deductibles)
			{
				ViewModel.DeductiblesViewModel.PassMnemonic(e);
			}

			if (ViewModel.CurrentPage == EInsurancePage.OutOfNetwork)
			{
				ViewModel.DeductiblesOutOfNetworkViewModel.PassMnemonic(e);
			}
		}

        private void InsurancePlanInformationView_FormClosing(object sender, FormClosingEventArgs e)
        {
			// When CancelClose returns true the form stays open. This applies to the Close button,
			// the Escape key through CancelButton, and the window's close box.
			e.Cancel = ViewModel.CancelClose();
        }

        private void InsurancePlanInformationView_Load(object sender, EventArgs e)
        {
			// The subscriber row is removed when the form loads, so the layout no longer holds it
			// once the form is shown.
			if(ViewModel.WithoutPatient)
            {
				HidePatientAndSubscriberInfo();
            }
        }

        #region Navigate Button Events

        /// <summary>
        /// Each navigation handler only sets CurrentPage. The page changes on screen only if the
        /// view model raises PropertyChanged for CurrentPage.
        /// </summary>
        private void ButtonPlanDetail_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.PlanDetail;
		}

		private void ButtonDedMaximums_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.Deductibles;
		}

		private void ButtonExceptions_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.Exceptions;
		}

		private void ButtonNotes_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.Notes;
		}

		private void ButtonOutOfNetworkExceptions_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.OutOfNetworkExceptions;
		}

		private void ButtonOutOfNetworkDeductibles_Click(object sender, EventArgs e)
		{
			ViewModel.CurrentPage = EInsurancePage.OutOfNetwork;
		}

        private void ButtonCoverages_Click(object sender, EventArgs e)
        {
			ViewModel.CurrentPage = EInsurancePage.Coverages;
        }

        private void ButtonPayTable_Click(object sender, EventArgs e)
        {
			ViewModel.CurrentPage = EInsurancePage.PayTable;
		}

        private void buttonOutOfNetworkCoverages_Click(object sender, EventArgs e)
        {
			ViewModel.CurrentPage = EInsurancePage.OutOfNetworkCoverages;
		}

        #endregion

        private void HelpBtn_Click(object sender, EventArgs e)
        {
            // The help button and F1 both open the Estimator help topic.
            ContextSensitiveHelpController.OpenHelp(HelpTopic.Estimator);
        }

        private void buttonOutOfNetworkPayTable_Click(object sender, EventArgs e)
        {
			ViewModel.CurrentPage = EInsurancePage.OutOfNetworkPayTable;
		}

        #endregion

        #region Utility Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only when disposing is true; the base form
			// then disposes its controls.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			tableLayoutPanel1 = new TableLayoutPanel();
			panel1 = new System.Windows.Forms.Panel();
			subscriberInfoCtrl = new InsuranceCoverage.Views.SubscriberInfoCtrl();
			panel2 = new System.Windows.Forms.Panel();
			paymentTableControl = new InsuranceCoverage.Views.PaymentTableControl();
			coveragesTableCtrl = new InsuranceCoverage.Views.CoverageTableControl();
			insPlanNotePageControl1 = new InsuranceCoverage.Views.InsPlanNotePageControl();
			exceptionsTableCtrl = new InsuranceCoverage.Views.ExceptionsTableCtrl();
			deductiblesCtrl = new InsuranceCoverage.Views.DeductibleMaxControl();
			carrierInfoCtrl = new InsuranceCoverage.Views.CarrierInfoCtrl();
			SaveBtn = new System.Windows.Forms.Button();
			UndoAllBtn = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			CloseBtn = new System.Windows.Forms.Button();
			buttonPlanDetail = new System.Windows.Forms.Button();
			panelNavigate = new System.Windows.Forms.Panel();
			buttonOutOfNetworkPayTable = new System.Windows.Forms.Button();
			HelpBtn = new System.Windows.Forms.Button();
			buttonOutOfNetworkExceptions = new System.Windows.Forms.Button();
			buttonOutOfNetworkCoverages = new System.Windows.Forms.Button();
			buttonOutOfNetworkDeductibles = new System.Windows.Forms.Button();
			buttonPayTable = new System.Windows.Forms.Button();
			buttonNotes = new System.Windows.Forms.Button();
			buttonExceptions = new System.Windows.Forms.Button();
			buttonCoverages = new System.Windows.Forms.Button();
			buttonDedMaximums = new System.Windows.Forms.Button();
			panelControl = new System.Windows.Forms.Panel();
			ToolTipDibc = new System.Windows.Forms.ToolTip(components);
			tableLayoutPanel1.SuspendLayout();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			panelNavigate.SuspendLayout();
			panelControl.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(panel1, 0, 0);
			tableLayoutPanel1.Controls.Add(panel2, 0, 1);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(135, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(979, 468);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// panel1
			// 
			panel1.Controls.Add(subscriberInfoCtrl);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(973, 69);
			panel1.TabIndex = 1;
			// 
			// subscriberInfoCtrl
			// 
			subscriberInfoCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			subscriberInfoCtrl.Location = new System.Drawing.Point(0, 0);
			subscriberInfoCtrl.Margin = new System.Windows.Forms.Padding(4);
			subscriberInfoCtrl.Name = "subscriberInfoCtrl";
			subscriberInfoCtrl.Size = new System.Drawing.Size(973, 69);
			subscriberInfoCtrl.TabIndex = 0;
			// 
			// panel2
			// 
			panel2.BackColor = System.Drawing.Color.White;
			panel2.Controls.Add(paymentTableControl);
			panel2.Controls.Add(coveragesTableCtrl);
			panel2.Controls.Add(insPlanNotePageControl1);
			panel2.Controls.Add(exceptionsTableCtrl);
			panel2.Controls.Add(deductiblesCtrl);
			panel2.Controls.Add(carrierInfoCtrl);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(3, 78);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(973, 387);
			panel2.TabIndex = 0;
			// 
			// paymentTableControl
			// 
			paymentTableControl.BackColor = System.Drawing.Color.White;
			paymentTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
			paymentTableControl.Location = new System.Drawing.Point(0, 0);
			paymentTableControl.Name = "paymentTableControl";
			paymentTableControl.Size = new System.Drawing.Size(973, 387);
			paymentTableControl.TabIndex = 1;
			// 
			// coveragesTableCtrl
			// 
			coveragesTableCtrl.BackColor = System.Drawing.Color.White;
			coveragesTableCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			coveragesTableCtrl.Location = new System.Drawing.Point(0, 0);
			coveragesTableCtrl.Name = "coveragesTableCtrl";
			coveragesTableCtrl.Size = new System.Drawing.Size(973, 387);
			coveragesTableCtrl.TabIndex = 4;
			// 
			// insPlanNotePageControl1
			// 
			insPlanNotePageControl1.BackColor = System.Drawing.Color.White;
			insPlanNotePageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			insPlanNotePageControl1.Location = new System.Drawing.Point(0, 0);
			insPlanNotePageControl1.Name = "insPlanNotePageControl1";
			insPlanNotePageControl1.Padding = new System.Windows.Forms.Padding(3);
			insPlanNotePageControl1.Size = new System.Drawing.Size(973, 387);
			insPlanNotePageControl1.TabIndex = 0;
			// 
			// exceptionsTableCtrl
			// 
			exceptionsTableCtrl.BackColor = System.Drawing.Color.White;
			exceptionsTableCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			exceptionsTableCtrl.Location = new System.Drawing.Point(0, 0);
			exceptionsTableCtrl.Margin = new System.Windows.Forms.Padding(4);
			exceptionsTableCtrl.Name = "exceptionsTableCtrl";
			exceptionsTableCtrl.Size = new System.Drawing.Size(973, 387);
			exceptionsTableCtrl.TabIndex = 3;
			// 
			// deductiblesCtrl
			// 
			deductiblesCtrl.BackColor = System.Drawing.Color.White;
			deductiblesCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			deductiblesCtrl.Location = new System.Drawing.Point(0, 0);
			deductiblesCtrl.MinimumSize = new System.Drawing.Size(978, 332);
			deductiblesCtrl.Name = "deductiblesCtrl";
			deductiblesCtrl.Size = new System.Drawing.Size(978, 387);
			deductiblesCtrl.TabIndex = 2;
			// 
			// carrierInfoCtrl
			// 
			carrierInfoCtrl.BackColor = System.Drawing.Color.Transparent;
			carrierInfoCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			carrierInfoCtrl.Location = new System.Drawing.Point(0, 0);
			carrierInfoCtrl.Margin = new System.Windows.Forms.Padding(4);
			carrierInfoCtrl.Name = "carrierInfoCtrl";
			carrierInfoCtrl.Size = new System.Drawing.Size(973, 387);
			carrierInfoCtrl.TabIndex = 1;
			// 
			// SaveBtn
			// 
			SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			SaveBtn.Enabled = false;
			SaveBtn.Location = new System.Drawing.Point(811, 7);
			SaveBtn.Name = "SaveBtn";
			SaveBtn.Size = new System.Drawing.Size(75, 23);
			SaveBtn.TabIndex = 3;
			SaveBtn.Text = "Save";
			SaveBtn.UseVisualStyleBackColor = true;
			SaveBtn.Click += new System.EventHandler(SaveBtn_Click);
			// 
			// UndoAllBtn
			// 
			UndoAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			UndoAllBtn.Location = new System.Drawing.Point(6, 7);
			UndoAllBtn.Name = "UndoAllBtn";
			UndoAllBtn.Size = new System.Drawing.Size(137, 23);
			UndoAllBtn.TabIndex = 0;
			UndoAllBtn.Text = "Undo A&ll - Current Page";
			UndoAllBtn.UseVisualStyleBackColor = true;
			UndoAllBtn.Click += new System.EventHandler(UndoAllBtn_Click);
			// 
			// label1
			// 
			label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(224, 10);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(472, 26);
			label1.TabIndex = 2;
			label1.Text = "Updating any benefit and coverage information will affect all patients who have thi" +
    "s insurance plan.\r\n*Information only - not included for insurance estimate calcu" +
    "lations.";
			// 
			// CloseBtn
			// 
			CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			CloseBtn.Location = new System.Drawing.Point(892, 7);
			CloseBtn.Name = "CloseBtn";
			CloseBtn.Size = new System.Drawing.Size(75, 23);
			CloseBtn.TabIndex = 4;
			CloseBtn.Text = "Close";
			CloseBtn.UseVisualStyleBackColor = true;
			CloseBtn.Click += new System.EventHandler(CloseBtn_Click);
			// 
			// buttonPlanDetail
			// 
			buttonPlanDetail.BackColor = System.Drawing.Color.White;
			buttonPlanDetail.Dock = System.Windows.Forms.DockStyle.Top;
			buttonPlanDetail.FlatAppearance.BorderSize = 0;
			buttonPlanDetail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonPlanDetail.Location = new System.Drawing.Point(0, 0);
			buttonPlanDetail.Name = "buttonPlanDetail";
			buttonPlanDetail.Size = new System.Drawing.Size(135, 38);
			buttonPlanDetail.TabIndex = 0;
			buttonPlanDetail.Text = "Insurance Plan";
			buttonPlanDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonPlanDetail.UseVisualStyleBackColor = false;
			buttonPlanDetail.Click += new System.EventHandler(ButtonPlanDetail_Click);
			// 
			// panelNavigate
			// 
			panelNavigate.BackColor = System.Drawing.SystemColors.Control;
			panelNavigate.Controls.Add(buttonOutOfNetworkPayTable);
			panelNavigate.Controls.Add(HelpBtn);
			panelNavigate.Controls.Add(buttonOutOfNetworkExceptions);
			panelNavigate.Controls.Add(buttonOutOfNetworkCoverages);
			panelNavigate.Controls.Add(buttonOutOfNetworkDeductibles);
			panelNavigate.Controls.Add(buttonPayTable);
			panelNavigate.Controls.Add(buttonNotes);
			panelNavigate.Controls.Add(buttonExceptions);
			panelNavigate.Controls.Add(buttonCoverages);
			panelNavigate.Controls.Add(buttonDedMaximums);
			panelNavigate.Controls.Add(buttonPlanDetail);
			panelNavigate.Dock = System.Windows.Forms.DockStyle.Left;
			panelNavigate.Location = new System.Drawing.Point(0, 0);
			panelNavigate.Name = "panelNavigate";
			panelNavigate.Size = new System.Drawing.Size(135, 514);
			panelNavigate.TabIndex = 0;
			// 
			// buttonOutOfNetworkPayTable
			// 
			buttonOutOfNetworkPayTable.BackColor = System.Drawing.Color.White;
			buttonOutOfNetworkPayTable.Dock = System.Windows.Forms.DockStyle.Top;
			buttonOutOfNetworkPayTable.FlatAppearance.BorderSize = 0;
			buttonOutOfNetworkPayTable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonOutOfNetworkPayTable.Location = new System.Drawing.Point(0, 342);
			buttonOutOfNetworkPayTable.Name = "buttonOutOfNetworkPayTable";
			buttonOutOfNetworkPayTable.Size = new System.Drawing.Size(135, 50);
			buttonOutOfNetworkPayTable.TabIndex = 10;
			buttonOutOfNetworkPayTable.Text = "Out-Of-Network\r\nPayment Table &&\r\nAllowed Amounts";
			buttonOutOfNetworkPayTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonOutOfNetworkPayTable.UseVisualStyleBackColor = false;
			buttonOutOfNetworkPayTable.Click += new System.EventHandler(buttonOutOfNetworkPayTable_Click);
			// 
			// HelpBtn
			// 
			HelpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			HelpBtn.BackgroundImage = InsuranceCoverage.Properties.Resources.help;
			HelpBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			HelpBtn.FlatAppearance.BorderSize = 0;
			HelpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			HelpBtn.Location = new System.Drawing.Point(14, 472);
			HelpBtn.Name = "HelpBtn";
			HelpBtn.Size = new System.Drawing.Size(28, 28);
			HelpBtn.TabIndex = 9;
			HelpBtn.UseVisualStyleBackColor = false;
			HelpBtn.Click += new System.EventHandler(HelpBtn_Click);
			// 
			// buttonOutOfNetworkExceptions
			// 
			buttonOutOfNetworkExceptions.BackColor = System.Drawing.Color.White;
			buttonOutOfNetworkExceptions.Dock = System.Windows.Forms.DockStyle.Top;
			buttonOutOfNetworkExceptions.FlatAppearance.BorderSize = 0;
			buttonOutOfNetworkExceptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonOutOfNetworkExceptions.Location = new System.Drawing.Point(0, 304);
			buttonOutOfNetworkExceptions.Name = "buttonOutOfNetworkExceptions";
			buttonOutOfNetworkExceptions.Size = new System.Drawing.Size(135, 38);
			buttonOutOfNetworkExceptions.TabIndex = 8;
			buttonOutOfNetworkExceptions.Text = "Out-Of-Network\r\nExceptions";
			buttonOutOfNetworkExceptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonOutOfNetworkExceptions.UseVisualStyleBackColor = false;
			buttonOutOfNetworkExceptions.Click += new System.EventHandler(ButtonOutOfNetworkExceptions_Click);
			// 
			// buttonOutOfNetworkCoverages
			// 
			buttonOutOfNetworkCoverages.BackColor = System.Drawing.Color.White;
			buttonOutOfNetworkCoverages.Dock = System.Windows.Forms.DockStyle.Top;
			buttonOutOfNetworkCoverages.FlatAppearance.BorderSize = 0;
			buttonOutOfNetworkCoverages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonOutOfNetworkCoverages.Location = new System.Drawing.Point(0, 266);
			buttonOutOfNetworkCoverages.Name = "buttonOutOfNetworkCoverages";
			buttonOutOfNetworkCoverages.Size = new System.Drawing.Size(135, 38);
			buttonOutOfNetworkCoverages.TabIndex = 7;
			buttonOutOfNetworkCoverages.Text = "Out-Of-Network\r\nCoverage Table";
			buttonOutOfNetworkCoverages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonOutOfNetworkCoverages.UseVisualStyleBackColor = false;
			buttonOutOfNetworkCoverages.Click += new System.EventHandler(buttonOutOfNetworkCoverages_Click);
			// 
			// buttonOutOfNetworkDeductibles
			// 
			buttonOutOfNetworkDeductibles.BackColor = System.Drawing.Color.White;
			buttonOutOfNetworkDeductibles.Dock = System.Windows.Forms.DockStyle.Top;
			buttonOutOfNetworkDeductibles.FlatAppearance.BorderSize = 0;
			buttonOutOfNetworkDeductibles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonOutOfNetworkDeductibles.Location = new System.Drawing.Point(0, 228);
			buttonOutOfNetworkDeductibles.Name = "buttonOutOfNetworkDeductibles";
			buttonOutOfNetworkDeductibles.Size = new System.Drawing.Size(135, 38);
			buttonOutOfNetworkDeductibles.TabIndex = 6;
			buttonOutOfNetworkDeductibles.Text = "Out-Of-Network\r\nDeductibles/Maximums";
			buttonOutOfNetworkDeductibles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonOutOfNetworkDeductibles.UseVisualStyleBackColor = false;
			buttonOutOfNetworkDeductibles.Click += new System.EventHandler(ButtonOutOfNetworkDeductibles_Click);
			// 
			// buttonPayTable
			// 
			buttonPayTable.BackColor = System.Drawing.Color.White;
			buttonPayTable.Dock = System.Windows.Forms.DockStyle.Top;
			buttonPayTable.FlatAppearance.BorderSize = 0;
			buttonPayTable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonPayTable.Location = new System.Drawing.Point(0, 190);
			buttonPayTable.Name = "buttonPayTable";
			buttonPayTable.Size = new System.Drawing.Size(135, 38);
			buttonPayTable.TabIndex = 5;
			buttonPayTable.Text = "Payment Table &&\r\nAllowed Amounts";
			buttonPayTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonPayTable.UseVisualStyleBackColor = false;
			buttonPayTable.Click += new System.EventHandler(ButtonPayTable_Click);
			// 
			// buttonNotes
			// 
			buttonNotes.BackColor = System.Drawing.Color.White;
			buttonNotes.Dock = System.Windows.Forms.DockStyle.Top;
			buttonNotes.FlatAppearance.BorderSize = 0;
			buttonNotes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonNotes.Location = new System.Drawing.Point(0, 152);
			buttonNotes.Name = "buttonNotes";
			buttonNotes.Size = new System.Drawing.Size(135, 38);
			buttonNotes.TabIndex = 4;
			buttonNotes.Text = "Insurance Plan Notes";
			buttonNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonNotes.UseVisualStyleBackColor = false;
			buttonNotes.Click += new System.EventHandler(ButtonNotes_Click);
			// 
			// buttonExceptions
			// 
			buttonExceptions.BackColor = System.Drawing.Color.White;
			buttonExceptions.Dock = System.Windows.Forms.DockStyle.Top;
			buttonExceptions.FlatAppearance.BorderSize = 0;
			buttonExceptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonExceptions.Location = new System.Drawing.Point(0, 114);
			buttonExceptions.Name = "buttonExceptions";
			buttonExceptions.Size = new System.Drawing.Size(135, 38);
			buttonExceptions.TabIndex = 3;
			buttonExceptions.Text = "Exceptions";
			buttonExceptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonExceptions.UseVisualStyleBackColor = false;
			buttonExceptions.Click += new System.EventHandler(ButtonExceptions_Click);
			// 
			// buttonCoverages
			// 
			buttonCoverages.BackColor = System.Drawing.Color.White;
			buttonCoverages.Dock = System.Windows.Forms.DockStyle.Top;
			buttonCoverages.FlatAppearance.BorderSize = 0;
			buttonCoverages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonCoverages.Location = new System.Drawing.Point(0, 76);
			buttonCoverages.Name = "buttonCoverages";
			buttonCoverages.Size = new System.Drawing.Size(135, 38);
			buttonCoverages.TabIndex = 2;
			buttonCoverages.Text = "Coverage Table";
			buttonCoverages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonCoverages.UseVisualStyleBackColor = false;
			buttonCoverages.Click += new System.EventHandler(ButtonCoverages_Click);
			// 
			// buttonDedMaximums
			// 
			buttonDedMaximums.BackColor = System.Drawing.Color.White;
			buttonDedMaximums.Dock = System.Windows.Forms.DockStyle.Top;
			buttonDedMaximums.FlatAppearance.BorderSize = 0;
			buttonDedMaximums.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonDedMaximums.Location = new System.Drawing.Point(0, 38);
			buttonDedMaximums.Name = "buttonDedMaximums";
			buttonDedMaximums.Size = new System.Drawing.Size(135, 38);
			buttonDedMaximums.TabIndex = 1;
			buttonDedMaximums.Text = "Deductibles/Maximums";
			buttonDedMaximums.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buttonDedMaximums.UseVisualStyleBackColor = false;
			buttonDedMaximums.Click += new System.EventHandler(ButtonDedMaximums_Click);
			// 
			// panelControl
			// 
			panelControl.Controls.Add(UndoAllBtn);
			panelControl.Controls.Add(label1);
			panelControl.Controls.Add(SaveBtn);
			panelControl.Controls.Add(CloseBtn);
			panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			panelControl.Location = new System.Drawing.Point(135, 468);
			panelControl.Name = "panelControl";
			panelControl.Size = new System.Drawing.Size(979, 46);
			panelControl.TabIndex = 2;
			// 
			// InsurancePlanInformationView
			// 
			AcceptButton = SaveBtn;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			CancelButton = CloseBtn;
			ClientSize = new System.Drawing.Size(1114, 514);
			Controls.Add(tableLayoutPanel1);
			Controls.Add(panelControl);
			Controls.Add(panelNavigate);
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(1130, 506);
			Name = "InsurancePlanInformationView";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "InsurancePlanInformationView";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(InsurancePlanInformationView_FormClosing);
			Load += new System.EventHandler(InsurancePlanInformationView_Load);
			KeyDown += new System.Windows.Forms.KeyEventHandler(InsurancePlanInformationView_KeyDown);
			tableLayoutPanel1.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panelNavigate.ResumeLayout(false);
			panelControl.ResumeLayout(false);
			panelControl.PerformLayout();
			ResumeLayout(false);
		}
		#endregion

		#region Delegates
		public delegate void NotifyParentDelegate(bool setEnabled);

		#endregion
	}
}
