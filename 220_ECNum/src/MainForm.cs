// Written for the build: Program.Main runs MainForm, which was not in the tree. Its title is the one
// Program looks for when a second copy starts; it shows and sets the next CDA claim number
// (options CDACLM/NxtClaim, as the /INST mode does) and opens the old-file search (DbFileSearch).
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Misc;

namespace ECNum
{
    public class MainForm : Form
    {
        private readonly TextBox NextClaimText = new TextBox();

        public MainForm()
        {
            Text = "Electronic Claim Reference Number";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            var label = new Label { Text = "Next electronic claim reference number:", Location = new Point(12, 15), AutoSize = true };
            NextClaimText.Location = new Point(240, 12);
            NextClaimText.Width = 100;
            NextClaimText.Text = OptionsRecord.GetOptionsValue("CDACLM", "NxtClaim", 1).ToString();
            var saveButton = new Button { Text = "Save", Location = new Point(12, 70), Width = 75 };
            saveButton.Click += SaveButton_Click;
            var searchButton = new Button { Text = "Find old claim files", Location = new Point(95, 70), Width = 150 };
            searchButton.Click += (s, e) => { using (var f = new DbFileSearch()) f.ShowDialog(this); };
            var closeButton = new Button { Text = "Close", Location = new Point(265, 70), Width = 75 };
            closeButton.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { label, NextClaimText, saveButton, searchButton, closeButton });
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (int.TryParse(NextClaimText.Text.Trim(), out var number) && number > 0)
                OptionsRecord.SetOptionsValue("CDACLM", "NxtClaim", number);
            else
                MessageBox.Show("Enter a whole number greater than 0.", "Pelnero Dental Systems", MessageBoxButtons.OK);
        }
    }
}
