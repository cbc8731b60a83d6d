using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.AccountAPI.Finance_Charges.Managers;
using Rallato.Common.Progress;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Core.List;

namespace Rallato.AccountAPI.Finance_Charges.Forms
{
    /// <summary>
    /// Settings dialog of the Apply Finance Charges task: the minimum balance, minimum charge and
    /// days overdue, the rate (yearly or monthly), what to do with a charge already posted today, the
    /// pending claims rule, and the providers and billing types; hands back the serialized settings.
    /// </summary>
    public class ApplyFinanceCharges : Form
    {
        private static readonly string[] DaysPastDue = { "Current", "30 days", "60 days", "90 days" };

        private ApplyFinanceChargesData _data;
        private readonly NumericUpDown _minBalance = Money();
        private readonly NumericUpDown _minFinance = Money();
        private readonly ComboBox _minDaysPastDue = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly TextBox _percent = new TextBox { Width = 60 };
        private readonly ComboBox _percentLength = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly ComboBox _previousCharge = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly CheckBox _skipWithoutClaim = new CheckBox { Text = "Skip accounts with outstanding claims when the patient portion is less than", AutoSize = true };
        private readonly NumericUpDown _patPortion = Money();
        private readonly ProviderListControl _providerListControl = new ProviderListControl { Size = new Size(220, 160) };
        private readonly SimpleAllListControl _billingTypeListControl = new SimpleAllListControl { Size = new Size(220, 160) };

        public ApplyFinanceCharges(ApplyFinanceChargesData data)
        {
            _data = data ?? new ApplyFinanceChargesData();
            Text = "Apply Finance Charges";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(480, 470);

            _minDaysPastDue.Items.AddRange(DaysPastDue);
            _percentLength.Items.AddRange(new object[] { "Yearly", "Monthly" });
            _previousCharge.Items.AddRange(Enum.GetNames(typeof(ApplyFinanceChargesData.PrevFinChargeAction)));
            var rows = new (string, Control)[]
            {
                ("Minimum balance", _minBalance), ("Minimum finance charge", _minFinance), ("Minimum days overdue", _minDaysPastDue),
                ("Finance charge %", _percent), ("Rate applies", _percentLength), ("Charge already posted today", _previousCharge)
            };
            for (int i = 0; i < rows.Length; i++)
            {
                Controls.Add(new Label { Text = rows[i].Item1, Location = new Point(12, 15 + i * 30), AutoSize = true });
                rows[i].Item2.Location = new Point(200, 12 + i * 30);
                Controls.Add(rows[i].Item2);
            }
            _skipWithoutClaim.Location = new Point(12, 196);
            _patPortion.Location = new Point(200, 220);
            Controls.Add(new Label { Text = "Providers", Location = new Point(12, 250), AutoSize = true });
            Controls.Add(new Label { Text = "Billing types", Location = new Point(246, 250), AutoSize = true });
            _providerListControl.Location = new Point(12, 268);
            _billingTypeListControl.Location = new Point(246, 268);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(306, 436), Size = new Size(75, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(391, 436), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { _skipWithoutClaim, _patPortion, _providerListControl, _billingTypeListControl, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            _providerListControl.DataSourceProvider = new ProviderStaffDataProvider(EUserFilter.PrimarySecondaryStaff);
            _providerListControl.AllChecked = true;
            _billingTypeListControl.DataSourceProvider = new BillingTypeDataProvider();
            _billingTypeListControl.AllChecked = true;
            Load += (s, e) => ApplyDataSettings();
        }

        /// <summary>
        /// Shows the settings (the task's last ones, or the defaults); OK returns them serialized with
        /// the task line's description, Cancel returns null.
        /// </summary>
        public static byte[] Launch(ApplyFinanceChargesData data, out string lineDescription)
        {
            byte[] settings = null;
            lineDescription = string.Empty;
            using (var dialog = new ApplyFinanceCharges(data))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.UpdateDataSettings();
                    lineDescription = dialog._data.BuildDescriptionString();
                    settings = dialog._data.Serialize();
                }
            }
            return settings;
        }

        private static NumericUpDown Money()
        {
            return new NumericUpDown { DecimalPlaces = 2, Maximum = 99999, Width = 90 };
        }

        private void ApplyDataSettings()
        {
            _minBalance.Value = Math.Min(_minBalance.Maximum, _data.MinBalance);
            _minFinance.Value = Math.Min(_minFinance.Maximum, _data.MinFinance);
            _minDaysPastDue.SelectedIndex = Math.Max(0, Math.Min(DaysPastDue.Length - 1, _data.MinDaysPastDue));
            _percent.Text = _data.FinChgPercent;
            _percentLength.SelectedIndex = _data.PercentChgTimeLength == 0 ? 0 : 1;
            _previousCharge.SelectedIndex = (int)_data.PreviousChargeAction;
            _skipWithoutClaim.Checked = _data.SkipAccWithoutStandingClaim;
            _patPortion.Value = Math.Min(_patPortion.Maximum, _data.PatPortionLessthanAmt);
            if (_data.BillTypesList != null)
            {
                _providerListControl.AllChecked = _data.SelAllProviders;
                _providerListControl.SetSelectedItemsFromString(_data.ProvidersString);
                _billingTypeListControl.AllChecked = _data.SelAllBillTypes;
                if (!_data.SelAllBillTypes)
                    _billingTypeListControl.SelectedIds = _data.BillTypesList;
            }
        }

        private void UpdateDataSettings()
        {
            _data = new ApplyFinanceChargesData
            {
                MinBalance = _minBalance.Value,
                MinFinance = _minFinance.Value,
                MinDaysPastDue = _minDaysPastDue.SelectedIndex,
                FinChgPercent = _percent.Text.Trim(),
                PercentChgTimeLength = _percentLength.SelectedIndex,
                PreviousChargeAction = (ApplyFinanceChargesData.PrevFinChargeAction)_previousCharge.SelectedIndex,
                SkipAccWithoutStandingClaim = _skipWithoutClaim.Checked,
                PatPortionLessthanAmt = _patPortion.Value,
                SelAllProviders = _providerListControl.AllChecked,
                ProvidersString = _providerListControl.SelectedItemsAsString(),
                SelAllBillTypes = _billingTypeListControl.AllChecked
            };
            _data.BillTypesList.Clear();
            _data.BillTypesList.AddRange(_billingTypeListControl.SelectedIds.Cast<byte>());
        }
    }
}
