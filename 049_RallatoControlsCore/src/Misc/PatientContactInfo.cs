/*
 * Shows a patient's name, birthday, phone numbers and photo through a PatientContactInfoViewModel.
 * The labels and picture box are data-bound to it, so ChangePatient only writes to the view model
 * and the bindings refresh the display. Clicking the edit icon launches an external program for
 * the current patient id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls.Core.Properties;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.Core.Misc
{
    public partial class PatientContactInfo : UserControl
    {
        PatientContactInfoViewModel _viewModel = null;

        #region Properties

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Is the Edit button visible")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowEditButton
        {
            get { return pictureBox1.Visible; }
            set
            {
                pictureBox1.Visible = value;
            }
        }
        
        #endregion

        public PatientContactInfo()
        {
            InitializeComponent();
            // Starts from an empty patient. The null picture becomes the placeholder image inside
            // the view model.
            _viewModel = new PatientContactInfoViewModel(0, "", "", "", "", null);
            this.BackColor = _viewModel.BackgroundColor;
            // Must follow InitializeComponent, because the bindings need the labels and the
            // picture box to exist.
            SetBindings();
        }
        /// <summary>
        /// Each assignment raises PropertyChanged, which refreshes the matching bound control. The
        /// birthday and picture normalization rules of the view model apply here too.
        /// </summary>
        public void ChangePatient(int patientId, string name, string birthday, string homephone, string mobilephone, Image pic)
        {
            _viewModel.PatientId = patientId;
            _viewModel.Name = name;
            _viewModel.Birthday = birthday;
            _viewModel.HomePhone = homephone;
            _viewModel.MobilePhone = mobilephone;
            _viewModel.Picture = pic;
        }
        private void SetBindings()
        {
            this.NameText.DataBindings.Add(new Binding("Text", _viewModel, "Name", false, DataSourceUpdateMode.OnPropertyChanged));
            this.BirthdayText.DataBindings.Add(new Binding("Text", _viewModel, "Birthday"));
            this.HomePhoneText.DataBindings.Add(new Binding("Text", _viewModel, "HomePhone"));
            this.MobilePhoneText.DataBindings.Add(new Binding("Text", _viewModel, "MobilePhone"));
            this.PatientPictureBox.DataBindings.Add(new Binding("Image", _viewModel, "Picture"));
        }
        private void editButton_Click(object sender, EventArgs e)
        {
            string args = "/ID" + _viewModel.PatientId.ToString();
            RallatoLauncherFuncs.LaunchPelneroApp("FamFile.exe", args);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // For patient id 42, the argument passed is "/ID42".
            string args = "/ID" + _viewModel.PatientId.ToString();
            RallatoLauncherFuncs.LaunchPelneroApp("FamFile.exe", args);
        }
    }
}
