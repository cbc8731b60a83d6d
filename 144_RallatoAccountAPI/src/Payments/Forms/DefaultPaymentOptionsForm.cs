using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.Presenters;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.Finance;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.AccountAPI.Payments.Forms
{
    /// <summary>
    /// The practice's default payment options: how a new payment is allocated, how a split is made,
    /// and whether split amounts may go to inactive providers. OK saves them (DefaultPaymentOptionsPresenter).
    /// </summary>
    public class DefaultPaymentOptionsForm : FormView, IDefaultPaymentOptionsView
    {
        private static readonly EPaymentAllocationType[] AllocationTypes =
        {
            EPaymentAllocationType.ByAccount, EPaymentAllocationType.ByMultiPatient, EPaymentAllocationType.BySpecificPatient,
            EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient, EPaymentAllocationType.DoNotSplit_AttachToFamilyAccount
        };

        private static readonly EPaymentSplitMethod[] SplitMethods =
        {
            EPaymentSplitMethod.Equal, EPaymentSplitMethod.FIFO, EPaymentSplitMethod.GuarEstimate, EPaymentSplitMethod.Percent
        };

        private readonly ComboBox _allocationTypeCB;
        private readonly ComboBox _splitMethodCB;
        private readonly CheckBox _disableInactiveProviderCKB;

        public DefaultPaymentOptionsForm()
        {
            Text = "Default Payment Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 170);

            Controls.Add(new Label { Text = "Allocation Type", Location = new Point(12, 15), AutoSize = true });
            _allocationTypeCB = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, 12), Width = 215 };
            _allocationTypeCB.Items.AddRange(AllocationTypes.Select(a => (object)a.StringValue()).ToArray());
            Controls.Add(new Label { Text = "Split Method", Location = new Point(12, 48), AutoSize = true });
            _splitMethodCB = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, 45), Width = 215 };
            _splitMethodCB.Items.AddRange(SplitMethods.Select(m => (object)m.StringValueOptions()).ToArray());
            _disableInactiveProviderCKB = new CheckBox { Text = "Do not allocate to inactive providers", Location = new Point(12, 82), AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(204, 128), Size = new Size(75, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(290, 128), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { _allocationTypeCB, _splitMethodCB, _disableInactiveProviderCKB, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the options of this practice; OK saves them.</summary>
        public static DialogResult Launch()
        {
            using (var form = new DefaultPaymentOptionsForm())
            {
                new DefaultPaymentOptionsPresenter(form, new DefaultPaymentOptionsManager());
                return form.LaunchRequest(true);
            }
        }

        public EPaymentSplitMethod PaymentSplitMethod
        {
            get { return _splitMethodCB.SelectedIndex < 0 ? EPaymentSplitMethod.Undefined : SplitMethods[_splitMethodCB.SelectedIndex]; }
            set { _splitMethodCB.SelectedIndex = Array.IndexOf(SplitMethods, value); }
        }

        public EPaymentAllocationType AllocationType
        {
            get { return _allocationTypeCB.SelectedIndex < 0 ? EPaymentAllocationType.Undefined : AllocationTypes[_allocationTypeCB.SelectedIndex]; }
            set { _allocationTypeCB.SelectedIndex = Array.IndexOf(AllocationTypes, value); }
        }

        public bool IsAutoApplyToInactiveProviderDisabled
        {
            get { return _disableInactiveProviderCKB.Checked; }
            set { _disableInactiveProviderCKB.Checked = value; }
        }
    }
}
