namespace CareCredit
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Rallato.Common.Progress;
    using Rallato.PORep;

    /// <summary>
    /// The CareCredit options of the practice: the payment type and the adjustment type that stand
    /// for CareCredit payments and refunds (options PaymentType and AdjustmentType, the definition id).
    /// </summary>
    public class CareCreditSetupForm : Form
    {
        private readonly ComboBox paymentTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Width = 220 };
        private readonly ComboBox adjustmentTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 42), Width = 220 };

        public CareCreditSetupForm()
        {
            var okButton = new Button { Text = "OK", Location = new Point(194, 78) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 78) };
            okButton.Click += OkButton_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Payment Type:", Location = new Point(12, 15), AutoSize = true }, paymentTypeComboBox,
                new Label { Text = "Adjustment Type:", Location = new Point(12, 45), AutoSize = true }, adjustmentTypeComboBox,
                okButton, cancelButton
            });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(362, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CareCredit Setup";
            Load += (sender, e) =>
            {
                Fill(paymentTypeComboBox, EDefType.DEF_PAYMENT, CareCreditHelper.PaymentType);
                Fill(adjustmentTypeComboBox, EDefType.DEF_ADJUSTMENT, CareCreditHelper.AdjustmentType);
            };
        }

        public static void SetupForm()
        {
            using (var form = new CareCreditSetupForm())
            {
                form.ShowDialog();
            }
        }

        /// <summary>The practice's definitions of the type, the stored one selected.</summary>
        private static void Fill(ComboBox comboBox, EDefType defType, string optionKey)
        {
            string stored = CareCreditHelper.GetValuesFromOptionsTable(optionKey);
            comboBox.DisplayMember = "Descript";
            foreach (FullDefRecord definition in FullDefRecord.LoadByType(defType))
            {
                comboBox.Items.Add(definition);
                if (definition.Defid.ToString() == stored)
                {
                    comboBox.SelectedItem = definition;
                }
            }
        }

        /// <summary>A type left unselected keeps its stored value.</summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            Save(paymentTypeComboBox, CareCreditHelper.PaymentType);
            Save(adjustmentTypeComboBox, CareCreditHelper.AdjustmentType);
            DialogResult = DialogResult.OK;
            Close();
        }

        private static void Save(ComboBox comboBox, string optionKey)
        {
            if (comboBox.SelectedItem is FullDefRecord definition)
            {
                CareCreditHelper.SaveValueToOptionsTable(optionKey, definition.Defid.ToString());
            }
        }
    }
}
