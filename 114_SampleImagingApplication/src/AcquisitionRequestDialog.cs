/*
 * Shows an acquisition request in a read-only list box, one "label: value" line per field, then
 * copies the request guid to the clipboard; Done closes the form. Callers create the dialog and
 * call InitializeRequestView before showing it, since nothing else fills the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Sample_Imaging_Application
{
    public partial class AcquisitionRequestDialog : Form
    {
        #region Public Constructor

        public AcquisitionRequestDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each call appends eleven lines without clearing the list, so calling it twice shows the
        /// request twice.
        /// </summary>
        public void InitializeRequestView(
            SamplePatient patient,
            string guid,
            string template,
            string category,
            int[] toothNumbers)
        {
            // Fill out view table with request information
            listBoxRequest.Items.Add("Guid: "+guid);

            // patient information
            listBoxRequest.Items.Add("Patient external id: " + patient.ExternalId);
            listBoxRequest.Items.Add("Patient last name: " + patient.LastName);
            listBoxRequest.Items.Add("Patient first name: " + patient.FirstName);
            listBoxRequest.Items.Add("Patient middle initial: " + patient.MiddleInitial);
            listBoxRequest.Items.Add("Patient preferred name: " + patient.PreferredName);
            listBoxRequest.Items.Add(String.Format("Patient birthdate: {0}",patient.DateOfBirth));
            listBoxRequest.Items.Add("Patient dentition: " + patient.Dentition);

            // request information
            listBoxRequest.Items.Add("Template: " + template);
            listBoxRequest.Items.Add("Category: " + category);
            // The numbers are comma-joined with no spaces, so {3, 14} becomes "ToothNumbers:
            // 3,14", and an empty array leaves nothing after the label.
            listBoxRequest.Items.Add("ToothNumbers: "+ string.Join(",", toothNumbers));

            // The guid is copied only after the list is filled, so the view is already complete if
            // the clipboard call throws.
            Clipboard.SetText(guid);
        }

        #endregion

        #region Private Event Handlers

        private void buttonDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
