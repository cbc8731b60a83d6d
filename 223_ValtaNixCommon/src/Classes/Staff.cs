/*
 * Read-only adapter that exposes a v_Staff record's name, phone, address and status fields as
 * IRallatoStaff; Appointment.Staff creates one when Staff_id matches a staff row.
 */
using System;
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;
using Rallato.PORep;

namespace ValtaNix.Common.Classes
{
    internal class Staff : IRallatoStaff
    {
        private v_Staff _staff;


        public Staff (v_Staff rec)
        {
            _staff = rec;
        }

        public string ID => _staff.Staff_id;

        public string Suffix => _staff.Suffix;

        public string FirstName => _staff.First_name;

        public string LastName => _staff.Last_name;

        public string MI => _staff.Mi;

        public string Phone => _staff.Work_phone;

        public string PhoneExt => _staff.Work_phone_ext;

        public string Address_Line1 => _staff.Address_line1;

        public string Address_Line2 => _staff.Address_line2;

        public string City => _staff.City;

        public string State => _staff.State;

        public string Zip_code => _staff.Zip_code;

        /// <summary>
        /// IsNonPerson and Inactive are booleans on the record and pass through unchanged.
        /// </summary>
        public bool IsNonPerson => _staff.IsNonPerson;

        public bool Inactive => _staff.Inactive;

        public DateTime Automodifiedtimestamp => _staff.Automodifiedtimestamp;
    }
}
