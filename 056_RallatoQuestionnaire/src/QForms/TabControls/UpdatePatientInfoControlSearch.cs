using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// A section of the insurance tabs that names a record (an employer, an insurance carrier): the name the
    /// questionnaire gives on the left, the Family File's on the right with a search button that raises
    /// SelectButtonEvent (the tab opens its finder), and the record's fields below in an UpdatePatientInfoControl.
    /// </summary>
    public class UpdatePatientInfoControlSearch : UserControl
    {
        private readonly Label leftLabel = new Label { AutoSize = true, Location = new Point(3, 4) };
        private readonly Label rightLabel = new Label { AutoSize = true, Location = new Point(360, 4) };
        private TextBox leftTextbox = new TextBox { Location = new Point(3, 22), Size = new Size(330, 20), ReadOnly = true };
        private TextBox rightTextbox = new TextBox { Location = new Point(360, 22), Size = new Size(300, 20), ReadOnly = true };
        private Button searchButton = new Button { Text = "...", Location = new Point(666, 20), Size = new Size(30, 23) };
        private UpdatePatientInfoControl updatePatientInfoControl = new UpdatePatientInfoControl { Location = new Point(0, 48), Size = new Size(708, 140) };

        public event EventHandler SelectButtonEvent;

        public UpdatePatientInfoControlSearch()
        {
            Size = new Size(708, 190);
            Controls.AddRange(new Control[] { leftLabel, rightLabel, leftTextbox, rightTextbox, searchButton, updatePatientInfoControl });
            searchButton.Click += (s, e) => SelectButtonEvent?.Invoke(this, e);
        }

        public string LeftLabel
        {
            get { return leftLabel.Text; }
            set { leftLabel.Text = value; }
        }

        public string RightLabel
        {
            get { return rightLabel.Text; }
            set { rightLabel.Text = value; }
        }

        public TextBox LeftTextbox
        {
            get { return leftTextbox; }
            set { leftTextbox = value; }
        }

        public TextBox RightTextbox
        {
            get { return rightTextbox; }
            set { rightTextbox = value; }
        }

        public string LeftTextboxText
        {
            get { return leftTextbox.Text; }
            set { leftTextbox.Text = value; }
        }

        public string RightTextboxText
        {
            get { return rightTextbox.Text; }
            set { rightTextbox.Text = value; }
        }

        public Button SearchButton
        {
            get { return searchButton; }
            set { searchButton = value; }
        }

        public UpdatePatientInfoControl UpdatePatientInfoControl
        {
            get { return updatePatientInfoControl; }
            set { updatePatientInfoControl = value; }
        }
    }

    /// <summary>The brief insurance tab's section: the carrier names and the subscriber's relation and name below.</summary>
    public class UpdatePatientInfoControlInsuranceBrief : UpdatePatientInfoControlSearch
    {
        public UpdatePatientInfoControlInsuranceBrief()
        {
            LeftLabel = "Insurance Plan:";
            RightLabel = "Select Insurance Carrier:";
            UpdatePatientInfoControl.SectionTitle = "Subscriber Information";
        }

        /// <summary>Empties the Family File side: the carrier name and the grid's values.</summary>
        public void ClearFamFileDataGrids()
        {
            RightTextboxText = string.Empty;
            foreach (DataGridViewRow row in UpdatePatientInfoControl.DataGridViewFamFile.Rows)
                row.Cells[3].Value = string.Empty;
        }
    }
}
