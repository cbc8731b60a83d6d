using System;

using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Common.WinInvoke;

namespace Rallato.AccountAPI.Settings.Views
{
    /// <summary>
    /// Settings dialog for modifying allocation options.
    /// </summary>
    public partial class AllocationOptionsSetupView : FormView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllocationOptionsSetupView"/> class.
        /// </summary>
        public AllocationOptionsSetupView()
        {
            InitializeComponent();
            // Each child view gets its presenter as soon as its controls exist, and before the
            // form loads.
            _allocateBalancesView.GenerateDefaultPresenter();
            _familyPortionOfBalanceView.GenerateDefaultPresenter();
            _autoPrePaymentAllocationView.GenerateDefaultPresenter();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllocationOptionsSetupView"/> class.
        /// </summary>
        public AllocationOptionsSetupView(bool viewLabel)
        {
            InitializeComponent();
            _allocateBalancesView.GenerateDefaultPresenter();
            _familyPortionOfBalanceView.GenerateDefaultPresenter();
            _autoPrePaymentAllocationView.GenerateDefaultPresenter();
            if (!viewLabel)
            {
                // With viewLabel false, the window has no title text.
                Text = String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the owner's window handle.
        /// </summary>
        public IntPtr OwnerHandle
        {
            get; set;
        }

        /// <summary>
        /// Overrides OnLoad.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PositionOnOwnerWindow();
        }

        /// <summary>
        /// Attempts to position this window in the center of owner's window.
        /// </summary>
        private void PositionOnOwnerWindow()
        {
            // try to auto established the OwnerHandle based off parent
            if (OwnerHandle == IntPtr.Zero && Parent != null)
            {
                // This applies only when no owner handle was supplied. If there is no parent
                // either, the handle stays zero and the form keeps its Manual start position.
                OwnerHandle = Parent.Handle;
            }
            if (OwnerHandle != IntPtr.Zero)
            {
                Rect ownerRect = new Rect();
                // The return value of GetWindowRect is not checked. If the call fails, ownerRect
                // keeps its zero fields.
                User32.GetWindowRect(OwnerHandle, ref ownerRect);
                // For an owner left edge of 100 and a form width of 302, Left becomes 100 + 151 =
                // 251.
                Left = ownerRect.Left + (Width / 2);
                Top = ownerRect.Top + (Width / 2);
            }
        }
    }
}
