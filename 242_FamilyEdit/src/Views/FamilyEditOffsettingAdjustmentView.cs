/*
 * Shows a fixed-size dialog in which the user must pick a credit and a charge adjustment type
 * before the family edit can finish. The hosted OffsettingAdjustmentsCtl holds both choices. Its
 * presenter is created in each constructor, right after InitializeComponent builds the control. On
 * load the form places itself against an owner window, listens for the control's
 * AdjustmentTypeChanged event and recomputes the OK button state. While either type is missing, OK
 * is disabled and an error icon sits beside it. OK closes with DialogResult.OK and Cancel with
 * DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Common.WinInvoke;

namespace FamilyEdit.Views
{
    public class FamilyEditOffsettingAdjustmentView : FormView
    {
        #region Private Fields

        private IContainer components;
        private Button CancelBtn;
        private Button OkBtn;
        private OffsettingAdjustmentsCtl allocateBalancesView;
        private ErrorProvider OffsettingAdjustmentErrorProvider;

        #endregion Private Fields

        #region Public Constructor

        public FamilyEditOffsettingAdjustmentView()
        {
            // InitializeComponent has to run first because it creates allocateBalancesView;
            // calling GenerateDefaultPresenter before it would dereference a null field.
            InitializeComponent();

            // Generate the default presenter.
            allocateBalancesView.GenerateDefaultPresenter();
        }

        public FamilyEditOffsettingAdjustmentView(bool viewText)
        {
            InitializeComponent();

            // Generate the default presenter.
            allocateBalancesView.GenerateDefaultPresenter();

            // The control's Text maps to its group box caption, so false here hides the caption.
            if (!viewText)
            {
                allocateBalancesView.Text = string.Empty;
            }
        }

        #endregion Public Constructor

        #region Public Properties

        /// <summary>
        /// Handle of the window this dialog is placed against; if it is still zero at load, the
        /// Parent's handle is used instead.
        /// </summary>
        public IntPtr OwnerHandle { get; set; }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The handler is attached only here, so selection changes made before load do not touch
        /// the buttons; the final HandleButtonsState call reflects any selection already present.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Base on load.
            base.OnLoad(e);

            // Position the view.
            PositionOnOwnerWindow();

            // Sets up the error icon.
            InitializeErrorIcons();

            // Add handlers.
            allocateBalancesView.AdjustmentTypeChanged += OnAdjustmentTypeChanged;
            // Set up the buttons.
            HandleButtonsState();
        }

        #endregion Protected Methods

        #region Event Handlers

        private void OnAdjustmentTypeChanged(object sender, ViewEventArgs e)
        {
            // Handle the buttons state.
            HandleButtonsState();
        }

        #endregion Event Handlers

        #region Private Methods

        private void InitializeErrorIcons()
        {
            // Places the error icon 5 pixels to the left of OK, between it and the adjustment
            // control.
            OffsettingAdjustmentErrorProvider.SetIconAlignment(OkBtn, ErrorIconAlignment.MiddleLeft);
            OffsettingAdjustmentErrorProvider.SetIconPadding(OkBtn, 5);
        }

        private void HandleButtonsState()
        {
            // Enable the button only when adjustments are selected.
            OkBtn.Enabled = allocateBalancesView.CreditAdjustment != null && allocateBalancesView.ChargeAdjustment != null;
            // Each getter returns null while its combo box has no IAdjustmentType selected, so one
            // empty box is enough to keep OK disabled.
            if (!OkBtn.Enabled)
            {
                OffsettingAdjustmentErrorProvider.SetError(OkBtn, "Family edit cannot be completed until adjustment types are selected.");
            }
            else
            {
                // An empty message removes the error icon.
                OffsettingAdjustmentErrorProvider.SetError(OkBtn, "");
            }
        }

        private void PositionOnOwnerWindow()
        {
            if (OwnerHandle == IntPtr.Zero && Parent != null)
            {
                OwnerHandle = Parent.Handle;
            }

            // Check we have an owner handle now.
            if (OwnerHandle != IntPtr.Zero)
            {
                var ownerRect = new Rect();

                // Get the position of the family edit view.
                User32.GetWindowRect(OwnerHandle, ref ownerRect);

                // Position the dialogue within the window.
                Left = (ownerRect.Left) + (Width / 2);
                // With an owner rect at left 100 and top 50 and a Width of 300, this gives Left =
                // 250 and Top = 200; both offsets use half of Width.
                Top = (ownerRect.Top) + (Width / 2);
            }
        }

        #endregion Private Methods

        #region Dispose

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
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FamilyEditOffsettingAdjustmentView));
            CancelBtn = new Button();
            OkBtn = new Button();
            OffsettingAdjustmentErrorProvider = new ErrorProvider(components);
            allocateBalancesView = new OffsettingAdjustmentsCtl();
            ((ISupportInitialize) (OffsettingAdjustmentErrorProvider)).BeginInit();
            SuspendLayout();
            // 
            // CancelBtn
            // 
            CancelBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(217, 146);
            CancelBtn.Margin = new Padding(3, 3, 3, 10);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(75, 23);
            CancelBtn.TabIndex = 3;
            CancelBtn.Text = "Cancel";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            OkBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(136, 146);
            OkBtn.Margin = new Padding(3, 3, 3, 10);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(75, 23);
            OkBtn.TabIndex = 2;
            OkBtn.Text = "OK";
            OkBtn.UseVisualStyleBackColor = true;
            // 
            // OffsettingAdjustmentErrorProvider
            // 
            OffsettingAdjustmentErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            OffsettingAdjustmentErrorProvider.ContainerControl = this;
            OffsettingAdjustmentErrorProvider.Icon = ((Icon) (resources.GetObject("OffsettingAdjustmentErrorProvider.Icon")));
            // 
            // allocateBalancesView
            // 
            allocateBalancesView.ChargeAdjustment = null;
            allocateBalancesView.CreditAdjustment = null;
            allocateBalancesView.DataContext = null;
            allocateBalancesView.Location = new Point(2, 3);
            allocateBalancesView.Name = "allocateBalancesView";
            allocateBalancesView.Size = new Size(310, 138);
            allocateBalancesView.TabIndex = 4;
            // 
            // FamilyEditOffsettingAdjustmentView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelBtn;
            ClientSize = new Size(302, 173);
            ControlBox = false;
            Controls.Add(CancelBtn);
            Controls.Add(OkBtn);
            Controls.Add(allocateBalancesView);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FamilyEditOffsettingAdjustmentView";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = @"Family Edit Offsetting Adjustments";
            ((ISupportInitialize) (OffsettingAdjustmentErrorProvider)).EndInit();
            ResumeLayout(false);
        }

        #endregion Dispose
    }
}
