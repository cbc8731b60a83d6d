/*
 * Maps rows of the v_lab view onto a Persistent entity holding a lab's name, postal address and
 * contact details. Every property is a string except the key, and each setter stores a new value
 * and sets Dirty only when it differs from the current one, with the key setter also setting
 * KeyValueChanged. An instance is either empty from the default constructor or filled by Load
 * through the id constructor.
 */
using Rallato.Persist;
using Rallato.Persist.Core;
namespace Rallato.PORep.ViewBasedClasses
{
    [TableMapping("v_lab"), IgnoreAutoTimestamp]
    public class v_Lab : Persistent
    {
        private int _lab_id;
        private string _name;
        private string _address_line1;
        private string _address_line2;
        private string _city;
        private string _state;
        private string _zip_code;
        private string _phone;
        private string _phone_ext;
        private string _contact;
        private string _email;
        private string _fax;

        /// <summary>
        /// Leaves all strings null and Lab_id at 0; this constructor sets no flags itself.
        /// </summary>
        public v_Lab()
        {
        }

        /// <summary>
        /// Passes lab_id as the key to the inherited Load.
        /// </summary>
        public v_Lab(int lab_id)
        {
            Load<v_Lab>(lab_id);
        }

        #region Properties region
        /// <summary>
        /// AutoNumber key; its setter is the only one in this class that sets KeyValueChanged.
        /// </summary>
        [ColumnMapping("Lab_id"), AutoNumber]
        public int Lab_id
        {
            get { return _lab_id; }
            set
            {
                if (_lab_id != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _lab_id = value;
                }
            }
        }

        [ColumnMapping("Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by content: setting an equal name again does nothing, but null
                // and an empty string differ, so replacing one with the other sets Dirty.
                if (_name != value)
                {
                    Dirty = true;
                    _name = value;
                }
            }
        }

        [ColumnMapping("Address_line1")]
        public string Address_line1
        {
            get { return _address_line1; }
            set
            {
                if (_address_line1 != value)
                {
                    Dirty = true;
                    _address_line1 = value;
                }
            }
        }

        [ColumnMapping("Address_line2")]
        public string Address_line2
        {
            get { return _address_line2; }
            set
            {
                if (_address_line2 != value)
                {
                    Dirty = true;
                    _address_line2 = value;
                }
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    Dirty = true;
                    _city = value;
                }
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    Dirty = true;
                    _state = value;
                }
            }
        }

        /// <summary>
        /// The column here is Zip_code, whereas v_InsurancePlan maps the same kind of value as
        /// Zipcode; each class has to keep the spelling used by its own view.
        /// </summary>
        [ColumnMapping("Zip_code")]
        public string Zip_code
        {
            get { return _zip_code; }
            set
            {
                if (_zip_code != value)
                {
                    Dirty = true;
                    _zip_code = value;
                }
            }
        }

        [ColumnMapping("Phone")]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    Dirty = true;
                    _phone = value;
                }
            }
        }

        [ColumnMapping("Phone_ext")]
        public string Phone_ext
        {
            get { return _phone_ext; }
            set
            {
                if (_phone_ext != value)
                {
                    Dirty = true;
                    _phone_ext = value;
                }
            }
        }

        [ColumnMapping("Contact")]
        public string Contact
        {
            get { return _contact; }
            set
            {
                if (_contact != value)
                {
                    Dirty = true;
                    _contact = value;
                }
            }
        }

        [ColumnMapping("Email")]
        public string Email
        {
            get { return _email; }
            set
            {
                // No format check is made on Email or Fax; any string, null included, is stored.
                if (_email != value)
                {
                    Dirty = true;
                    _email = value;
                }
            }
        }

        [ColumnMapping("Fax")]
        public string Fax
        {
            get { return _fax; }
            set
            {
                if (_fax != value)
                {
                    Dirty = true;
                    _fax = value;
                }
            }
        }
        #endregion
    }
}
