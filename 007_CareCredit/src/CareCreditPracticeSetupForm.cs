/*
 * A modal dialog for entering the practice's CareCredit merchant ID. It stores the ID under the
 * same options section and key that CareCreditHelper reads. On load the text box shows the stored
 * value. Keystrokes other than digits and control keys are blocked, and any text that still
 * contains a non-digit clears the box. OK accepts only an empty value or exactly 16 digits, and
 * writes only when the value has changed.
 */
namespace CareCredit
{
    using System;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Rallato.PORep.Misc;

    public partial class CareCreditPracticeSetupForm : Form
    {
        public CareCreditPracticeSetupForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the designer's placeholder label texts are
            // replaced.
            LoadTextToLabels();
        }

        private void LoadTextToLabels()
        {
            callLabel.Text = CareCreditHelper.CallLabelText;
            providerCenterLinkLabel.Text = CareCreditHelper.CareCreditWebsiteProviderCenter;
        }

        public static void PracticeSetupForm()
        {
            var form = new CareCreditPracticeSetupForm();
            form.ShowDialog();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            var mid = MidTextBox.Text;
            // An empty entry is allowed, which lets the MID be cleared; IsMidInDatabase then
            // reports false.
            if (mid.Length != 0 && mid.Length != 16)
            {
                MessageBox.Show("The 'Merchant ID Number' must be 16 characters.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            var record = new OptionsRecord(CareCreditHelper.Carecredit, CareCreditHelper.MID, "");
            record.Optionsection = CareCreditHelper.Carecredit;
            record.Optionkey = CareCreditHelper.MID;

            if (record.Optionvalue != mid)
            {
                // An empty stored value can mean either no row or a row holding "", so the code
                // tries Insert first and falls back to Update when Insert returns false.
                if (record.Optionvalue == "")
                {
                    record.Optionvalue = mid;
                    if (!record.Insert())
                    {
                        record.Update();
                    }
                }
                else
                {
                    record.Optionvalue = mid;
                    record.Update();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void CareCreditPracticeSetupForm_Load(object sender, EventArgs e)
        {
            var mid = new OptionsRecord(CareCreditHelper.Carecredit, CareCreditHelper.MID, "").Optionvalue;
            MidTextBox.Text = mid;
        }

        private void MidTextBox_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged((TextBox)sender);
        }

        private void MidTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            WhenKeyPress(e);
        }

        private void OnTextChanged(TextBox textBox)
        {
            // This catches text that bypasses the key filter, such as pasted "12a4", and clears
            // the whole box rather than stripping it.
            if (Regex.IsMatch(textBox.Text, "[^0-9]"))
            {
                textBox.Text = "";
            }
        }

        private static void WhenKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace stay allowed so that editing still works.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(CareCreditHelper.CareCreditWebsiteProviderCenter);
        }
    }
}
