/*
 * Builds a WebRequestRecord from one web request's name, address and contact rows. FillName,
 * FillAddress and FillMisc each fill their own struct, and Save copies them into the record, logs
 * and inserts it. Text columns are read with ToString, so null values become empty strings, and
 * only missing columns or the date and family_id parses can fail.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Rallato.Persist;


namespace Rallato.BridaTo.BraroTix.WebDataClasses
{
    public class ImportedRequest
    {
        #region Declarations

        public struct Name
        {
            public string LastName;
            public string FirstName;
            public string MI;
        };

        public struct Address
        {
            public string Street;
            public string Street2;
            public string City;
            public string State;
            public string Zip;
        };

        /// <summary>
        /// It carries the requested login credentials and SSN through to the record as plain
        /// strings.
        /// </summary>
        public struct Misc
        {
            public string Phone;
            public string SS;
            public string Email;
            public string Username;
            public string Password;
            public DateTime Requested;
            public int IdentId;
        };

        private Name m_Name;
        private Address m_Address;
        private Misc m_Misc;

        /// <summary>
        /// Only written in catch blocks, so it holds the last failure's message.
        /// </summary>
        private string m_ErrorString = string.Empty;

        #region Properties

        public string ErrorString
        {
            get { return m_ErrorString; }
        }

        public Name ImportedRequestName
        {
            get { return m_Name; }
        }

        public Address ImportedRequestAddress
        {
            get { return m_Address; }
        }

        public Misc ImportedRequestMisc
        {
            get { return m_Misc; }
        }

        #endregion

        #region Populate Data

        /// <summary>
        /// DBNull.ToString() returns an empty string, so null names are stored as "". Only a
        /// missing column throws and returns false.
        /// </summary>
        public bool FillName(DataRow a_NameTable)
        {
            try
            {
                m_Name = new Name();
                m_Name.FirstName = a_NameTable["first_name"].ToString();
                m_Name.LastName = a_NameTable["last_name"].ToString();
                m_Name.MI = a_NameTable["middle_initial"].ToString();
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        public bool FillAddress(DataRow a_AddressTable)
        {
            try
            {
                m_Address = new Address();
                m_Address.Street = a_AddressTable["address1"].ToString();
                m_Address.Street2 = a_AddressTable["address2"].ToString();
                m_Address.City = a_AddressTable["city"].ToString();
                m_Address.State = a_AddressTable["state_code"].ToString();
                m_Address.Zip = a_AddressTable["zip_code"].ToString();
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        public bool FillMisc(DataRow a_MiscTable)
        {
            try
            {
                m_Misc = new Misc();
                string tmpphone = string.Empty;
                // The area code is optional. When present, it is joined straight onto the phone
                // with no separator, so "555" and "1234567" give "5551234567".
                if (!a_MiscTable.IsNull("area_code"))
                {
                    tmpphone = ((string)a_MiscTable["area_code"]);
                }
                tmpphone += a_MiscTable["phone"].ToString();
                m_Misc.Phone = tmpphone;
                m_Misc.SS = a_MiscTable["ssn"].ToString();
                m_Misc.Email = a_MiscTable["email"].ToString();
                m_Misc.Username = a_MiscTable["username"].ToString();
                m_Misc.Password = a_MiscTable["password"].ToString();
                // The create date and family_id must parse. An empty (DBNull) value throws
                // FormatException and the method returns false.
                m_Misc.Requested = Convert.ToDateTime(a_MiscTable["create_date"].ToString());
                m_Misc.IdentId = Convert.ToInt32(a_MiscTable["family_id"].ToString());
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// It copies the three structs whether or not their Fill calls succeeded.
        /// </summary>
        public bool Save()
        {
            try
            {

                WebRequestRecord record = new WebRequestRecord();

                record.RequestedDate = m_Misc.Requested;
                record.LastName = m_Name.LastName;
                record.FirstName = m_Name.FirstName;
                record.MiddleName = m_Name.MI;
                record.Street1 = m_Address.Street;
                record.Street2 = m_Address.Street2;
                record.City = m_Address.City;
                record.State = m_Address.State;
                record.ZipCode = m_Address.Zip;
                record.Email = m_Misc.Email;
                record.Phone = m_Misc.Phone;
                record.SSN = m_Misc.SS;
                record.Username = m_Misc.Username;
                record.Password = m_Misc.Password;
                record.Identid = m_Misc.IdentId;

                // The log entry is written before Insert, so it appears even when the insert then
                // throws.
                WebSyncLogging.LogWebSync("Saving imported patient requests", false);
                record.Insert();
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        #endregion	// Populate Data
        #endregion	// Declarations
    }	// end of class ImportedRequest
}
