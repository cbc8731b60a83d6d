/*
 * Wraps an EmployerRecord, exposing its name, type, address and phone fields as properties that
 * read and write the record directly. Only Id is read-only, so the employer key cannot be changed
 * through this wrapper. Every other property passes values through unchanged, including null or
 * empty strings.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Pelnero.Family.Models
{
    public class Employer : PersistentWrapperBase<EmployerRecord>
    {
        #region Constructors

        public Employer(EmployerRecord record)
        {
            Record = record;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read from EmployerId; no setter is offered.
        /// </summary>
        public int Id => Record.EmployerId;

        public short Type
        {
            get { return Record.Type; }
            set { Record.Type = value; }
        }

        public string Name
        {
            get { return Record.Name; }
            set { Record.Name = value; }
        }

        public string Street
        {
            get { return Record.Street; }
            set { Record.Street = value; }
        }

        /// <summary>
        /// StreetAlt is stored in the record's Street2 field.
        /// </summary>
        public string StreetAlt
        {
            get { return Record.Street2; }
            set { Record.Street2 = value; }
        }

        public string City
        {
            get { return Record.City; }
            set { Record.City = value; }
        }

        public string Country
        {
            get { return Record.Country; }
            set { Record.Country = value; }
        }

        /// <summary>
        /// Extension reads and writes its own record field, independent of Phone.
        /// </summary>
        public string Extension
        {
            get { return Record.Extension; }
            set { Record.Extension = value; }
        }
        
        public string State
        {
            get { return Record.State; }
            set { Record.State = value; }
        }

        public string Zip
        {
            get { return Record.Zip; }
            set { Record.Zip = value; }
        }

        public string Phone
        {
            get { return Record.Phone; }
            set { Record.Phone = value; }
        }
        #endregion
    }
}
