/*
 * Adapts a v_Employer view record to IRallatoEmployer. The constructor stores the record, and each
 * getter reads the matching column at call time. Nothing is cached, and there are no setters.
 */
using ValtaNix.Common.Interfaces;
using Rallato.Common;
using Rallato.Persist;
using Rallato.PORep.ViewBasedClasses;
using Rallato.Persist.Common;


namespace ValtaNix.Common.Classes
{
    class Employer : IRallatoEmployer
    {
        private v_Employer _employer;

        /// <summary>
        /// The record is not null-checked, so a null here makes every property throw on first read.
        /// </summary>
        public Employer(v_Employer rec)
        {
            _employer = rec;
        }

        public int ID { get { return _employer.Employer_id; } }
        public string Name { get { return _employer.Employer_name; } }
        public string Address_Line1 { get { return _employer.Address_line1; } }
        public string Address_Line2 { get { return _employer.Address_line2; } }
        public string City { get { return _employer.City; } }
        public string State { get { return _employer.State; } }
        public string Zip { get { return _employer.Zip_code; } }
        public string Phone { get { return _employer.Phone; } }
    }

}
