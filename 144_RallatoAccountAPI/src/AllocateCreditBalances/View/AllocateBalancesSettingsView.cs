using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.AccountAPI.Settings.Views;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    /// <summary>
    /// The allocate credit balances settings dialog: the adjustment types that offsetting adjustments
    /// are posted with and whether they are itemized (the Allocate Balances view of the allocation
    /// options, on its own). OK saves them.
    /// </summary>
    public class AllocateBalancesSettingsView : FormView
    {
        private readonly AllocateBalancesView _allocateBalancesView;

        public AllocateBalancesSettingsView(bool showText)
        {
            Text = showText ? "Allocate Credit Balances Settings" : string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            _allocateBalancesView = new AllocateBalancesView { Location = new Point(8, 8) };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(75, 23) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23) };
            // The view grows once it is laid out (its group box and table size to their contents),
            // so the dialog and its buttons follow it.
            void FitToView()
            {
                ClientSize = new Size(Math.Max(_allocateBalancesView.Width + 16, 320), _allocateBalancesView.Height + 56);
                cancel.Location = new Point(ClientSize.Width - 83, ClientSize.Height - 33);
                ok.Location = new Point(cancel.Left - 81, cancel.Top);
            }
            FitToView();
            _allocateBalancesView.SizeChanged += delegate { FitToView(); };
            Controls.AddRange(new Control[] { _allocateBalancesView, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            _allocateBalancesView.GenerateDefaultPresenter();
        }

        /// <summary>The window the dialog belongs to.</summary>
        public IntPtr OwnerHandle { get; set; }
    }
}
