/*
 * Read-only adapter that exposes a v_Lab record's id, name, address and contact fields as
 * IRallatoLab.
 */
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;

namespace ValtaNix.Common.Classes
{
    internal class Lab : IRallatoLab
    {
        /// <summary>
        /// Supplied by the v_Lab constructor; every property reads straight from it.
        /// </summary>
        private v_Lab _lab;

        public int LabID => _lab.Lab_id;

        public string Name => _lab.Name;

        public string Address_Line1 => _lab.Address_line1;

        public string Address_Line2 => _lab.Address_line2;

        public string City => _lab.City;

        public string State => _lab.State;

        public string Zip => _lab.Zip_code;

        public string Phone => _lab.Phone;
        
        public string PhoneExt => _lab.Phone_ext;

        public string Contact => _lab.Contact;

        public string Email => _lab.Email;

        public string Fax => _lab.Fax;


        public Lab()
        {
        }

        public Lab(v_Lab lab)
        {
            this._lab = lab;
        }     
    }
}
