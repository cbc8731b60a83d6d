/*
 * Shows the patient of an integration request as seven "label: value" lines in a list box; Done
 * closes the form. Unlike the acquisition dialog it takes no guid or request fields and leaves the
 * clipboard alone, and InitializeRequestView must run before showing, as nothing else fills the
 * list.
 */
using System;
using System.Windows.Forms;

namespace Sample_Imaging_Application
{
    public partial class IntegrationRequestDialog : Form
    {
        #region Public Constructor

        public IntegrationRequestDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends without clearing, so repeat calls repeat the seven lines.
        /// </summary>
        public void InitializeRequestView(
            SamplePatient patient)
        {
            // Fill out view table with request information
            // patient information
            listBoxRequest.Items.Add("Patient external id: " + patient.ExternalId);
            listBoxRequest.Items.Add("Patient last name: " + patient.LastName);
            listBoxRequest.Items.Add("Patient first name: " + patient.FirstName);
            listBoxRequest.Items.Add("Patient middle initial: " + patient.MiddleInitial);
            listBoxRequest.Items.Add("Patient preferred name: " + patient.PreferredName);
            listBoxRequest.Items.Add(String.Format("Patient birthdate: {0}",patient.DateOfBirth));
            listBoxRequest.Items.Add("Patient dentition: " + patient.Dentition);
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
