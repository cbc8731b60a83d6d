/*
 * Holds one patient's contact fields for data binding. Every property setter stores its value and
 * raises PropertyChanged with the property name, even when the value is unchanged. Two setters
 * normalize their input: Birthday blanks some strings, and Picture replaces null with a
 * placeholder image. The constructor and ChangePatient both go through these setters, so the same
 * rules apply to every route in.
 */
using Rallato.Controls.Core.Properties;
using System.ComponentModel;
using System.Drawing;

namespace Rallato.Controls.Core.Misc
{
    public class PatientContactInfoViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Event

        public event PropertyChangedEventHandler PropertyChanged;
        private int _patientId;
        private string _name;
        private string _birthday;
        private string _homephone;
        private string _mobilephone;
        private Image _picture;
 
        #endregion


        #region PROPERTIES
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                _patientId = value;
                this.NotifyPropertyChanged("PatientId");
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.NotifyPropertyChanged("Name");
            }
        }
        public string Birthday
        {
            get { return _birthday; }
            set
            {
                // Any string containing "0001" anywhere is stored as empty. The value must not be
                // null, because Contains is called on it.
                _birthday = !value.Contains("0001") ? value : string.Empty;
                this.NotifyPropertyChanged("Birthday");
            }
        }
        public string HomePhone
        {
            get { return _homephone; }
            set
            {
                _homephone = value;
                this.NotifyPropertyChanged("HomePhone");
            }
        }
        public string MobilePhone
        {
            get { return _mobilephone; }
            set
            {
                _mobilephone = value;
                this.NotifyPropertyChanged("MobilePhone");
            }
        }
        public Image Picture
        {
            get { return _picture; }
            set
            {
                // A null image is replaced by the noPhotoTrans resource, so Picture never returns
                // null after being set.
                if (value != null)
                {
                    _picture = value;
                }else
                {
                    _picture = Resources.noPhotoTrans;
                }
                this.NotifyPropertyChanged("Picture");
            }
        }

        /// <summary>
        /// Raises no notification. PatientContactInfo reads it once, in its constructor.
        /// </summary>
        public Color BackgroundColor { get; set; } = Color.LightCyan;

        #endregion


        public PatientContactInfoViewModel(int patientId, string name, string birthday,
            string homephone, string mobilephone, Image pic)
        {
            // No subscribers are attached yet, so these notifications go nowhere. The setters
            // still apply their normalization.
            this.PatientId = patientId;
            this.Name = name;
            this.Birthday = birthday;
            this.HomePhone = homephone;
            this.MobilePhone = mobilephone;
            this.Picture = pic;
        }

        //=============================================METHODs==========
        public void ChangePatient(int patientId, string name, string birthday,
            string homephone, string mobilephone, Image pic)
        {
            // Raises six notifications in this order, each refreshing one binding.
            this.PatientId = patientId;
            this.Name = name;
            this.Birthday = birthday;
            this.HomePhone = homephone;
            this.MobilePhone = mobilephone;
            this.Picture = pic;
        }
        public void NotifyPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
