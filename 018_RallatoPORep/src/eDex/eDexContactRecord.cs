/*
 * Maps rows of the v_eDexContacts view to contact entities. Loading by id or by category goes
 * through the Persistent base and the filter declared on the class, but Update, Insert and Delete
 * are overridden to run hand-written SQL against admin.edex_contacts. Each of those writes uses
 * the caller's connection or creates one from Manager and disposes it before returning, and builds
 * a positional parameter array whose order must match the "?" placeholders. Several setters trim
 * strings and mark the record dirty, and the medical specialty string depends on the specialty id
 * being set first.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.eDexEntities;

namespace Rallato.PORep.eDex
{
	/// <summary>
	/// Entity class for the v_eDexContacts view
    /// This is, as it sounds, a view at the DB level in v_eDex contacts.  If we
    /// ever need to switch between SQL server and postgres we will have to change this
    /// </summary>
	[TableMapping("v_eDexContacts")]
	[DefineFilter( GET_CONTACTS_BY_CATEGORY_ID, "Contactcategoryid = ?", "@Contactcategoryid"), ]
    public class eDexContactRecord : Persistent, IRallatoContact
    {
		#region Members

        /// <summary>
        /// Filter key that the DefineFilter attribute binds to the "Contactcategoryid = ?" clause;
        /// GetContactsByCategoryID passes it to LoadByFilter.
        /// </summary>
        internal const string GET_CONTACTS_BY_CATEGORY_ID = "GetContactsByCategoryID";

		private int		_contactid;
		private int		_contactcategoryid;
		private string	_companyname		= null;
		private string	_contactname		= null;
		private string	_companyurl			= null;
		private string	_emailaddress		= null;
		private string	_phones				= null;
		private string	_addresses			= null;
        private int     _medicalSpecialtyId;
        /// <summary>
        /// Starts as an empty string rather than null, so reads before any assignment give an empty
        /// string.
        /// </summary>
        private string  _medicalSpecialtyStr = String.Empty;
        private string  _locationNote = null;
        /// <summary>
        /// Upper length for CompanyName and ContactName; for example, a 35-character name is stored
        /// as its first 29 characters.
        /// </summary>
        private const int MAX_NAME_LEN = 29;
        /// <summary>
        /// Upper length shared by the Url and Email setters; a 60-character value keeps only its
        /// first 49 characters.
        /// </summary>
        private const int MAX_EMAIL_LEN = 49;

		#endregion

		#region Constructors and Initializers

		public eDexContactRecord()
		{
		}

		/// <summary>
		/// Fills this instance from the row whose primary key equals contactid, through the base
		/// Load.
		/// </summary>
		public eDexContactRecord(int contactid) 
		{
			this.Load<eDexContactRecord>(contactid);
		}

        /// <summary>
        /// The single id value fills the one "?" in the filter clause, so the result holds every
        /// contact in that category, or is empty when none match.
        /// </summary>
        public static EntityCollection<eDexContactRecord> GetContactsByCategoryID(int id, Connection con)
        {
            return EntityCollection<eDexContactRecord>.LoadByFilter(con, GET_CONTACTS_BY_CATEGORY_ID, id);
        }

		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the contact ID      
		///
		/// </summary>	  
		[ColumnMapping("Contactid"), AutoNumber]
		public int ContactID
		{
			get { return _contactid; }
			set
			{
				if(_contactid != value)
				{
					// Only the key property sets KeyValueChanged; the other setters flag just
					// Dirty.
					this.KeyValueChanged = true;
					this.Dirty = true;
					_contactid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the contact category ID      
		///
		/// </summary>	  
		[ColumnMapping("Contactcategoryid")]
		public int ContactCategoryID
		{
			get { return _contactcategoryid; }
			set
			{
				if(_contactcategoryid != value)
				{
					this.Dirty = true;
					_contactcategoryid = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the company name      
		///
		/// </summary>	  
		[ColumnMapping("Companyname")]
		public string CompanyName
		{
			get { return _companyname; }
			set
			{
				if (_companyname != value)
				{
					// The comparison uses the untrimmed value, so assigning the same over-long
					// string again still marks the record dirty even though the stored text does
					// not change.
					if(value != null && value.Length > MAX_NAME_LEN)
					{
                        value = value.Substring(0, MAX_NAME_LEN);
					}
					this.Dirty = true;
					_companyname = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the contact name      
		///
		/// </summary>	  
		[ColumnMapping("Contactname")]
		public string ContactName
		{
			get { return _contactname; }
			set
			{
				if (_contactname != value)
				{
                    if (value != null && value.Length > MAX_NAME_LEN)
					{
                        value = value.Substring(0, MAX_NAME_LEN);
					}
					this.Dirty = true;
					_contactname = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the URl of the company website      
		///
		/// </summary>	  
		[ColumnMapping("Companyurl")]
		public string Url
		{
			get { return _companyurl; }
			set
			{
				if (_companyurl != value)
				{
					// The URL is trimmed with the email limit, not the name limit.
					if(value != null && value.Length > MAX_EMAIL_LEN)
					{
						value = value.Substring(0,MAX_EMAIL_LEN);
					}
					this.Dirty = true;
					_companyurl = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the email address      
		///
		/// </summary>	  
		[ColumnMapping("Emailaddress")]
		public string Email
		{
			get { return _emailaddress; }
			set
			{
				if (_emailaddress != value)
				{
					if(value != null && value.Length > MAX_EMAIL_LEN)
					{
						value = value.Substring(0,MAX_EMAIL_LEN);
					}
					this.Dirty = true;
					_emailaddress = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the phones      
		///
		/// </summary>	  
		[ColumnMapping("Phones")]
		public string Phones
		{
			get { return _phones; }
			set
			{
				if (_phones != value)
				{
					this.Dirty = true;
					_phones = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the address      
		///
		/// </summary>	  
		[ColumnMapping("Addresses")]
		public string Addresses
		{
			get { return _addresses; }
			set
			{
				if (_addresses != value)
				{
					this.Dirty = true;
					_addresses = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the medical specialty id for the contact
        /// </summary>
        [ColumnMapping("DefMedicalSpecialityId")]
        public int MedicalSpecialtyId
        {
            get { return _medicalSpecialtyId; }
            set
            {
                if (_medicalSpecialtyId != value)
                {
                    this.Dirty = true;
                    _medicalSpecialtyId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the location note
        /// </summary>
        [ColumnMapping("LocationNote")]
        public string LocationNote
        {
            get { return _locationNote; }
            set
            {
                if (_locationNote != value)
                {
                    this.Dirty = true;
                    _locationNote = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the medical specialty string for the contact
        /// </summary>
        [ColumnMapping("MedicalSpecialityStr")]
        public string MedicalSpecialtyStr
        {
            get 
            { 
                // With no specialty id, the string reads as empty whatever was stored earlier.
                if (_medicalSpecialtyId == 0)
                    return String.Empty;

                return _medicalSpecialtyStr; 
            }
            set
            {
                // Assignments are dropped while MedicalSpecialtyId is zero, so callers must set
                // the id before the string or the text is lost without any error.
                if (_medicalSpecialtyId != 0 && (_medicalSpecialtyStr != value))
                {
                    this.Dirty = true;
                    _medicalSpecialtyStr = value;
                }
            }
        }


        /// <summary>
        /// Exposes the base class's automatic modification timestamp read-only.
        /// </summary>
        public DateTime ModifiedTime
        {
            get { return AutoModifiedTime; }
        }

        public bool IsStale
        {
            // Always false; this class performs no staleness check.
            get { return false; }
        }

        #endregion
        #region IRallatoContact Members

        /// <summary>
        /// Writes only records that already have an id; with ContactID of zero it returns false
        /// without touching the database, and otherwise returns true only when exactly one row
        /// changed.
        /// </summary>
        public override bool Update(IConnection con = null)
        {
            bool retVal = false;

            if (ContactID != 0)
            {
                bool createdMyOwn = false;
                
                if (con == null)
                {
                    createdMyOwn = true;
                    // A connection made here belongs to this call and is disposed before
                    // returning; a passed-in connection is left for the caller to manage.
                    con = new Manager().CreateConnection();
                }

                // Writes the underlying table instead of the view the class maps, setting nine
                // columns and matching on ContactID as the tenth parameter.
                int rowsUpdated = con.ExecuteSQLNonQuery("Update admin.edex_contacts " +
                                                         "set Companyname = ?, " +
                                                         "contactname = ?, " +
                                                         "companyurl = ?, " +
                                                         "emailaddress = ?, " +
                                                         "phones = ?, " +
                                                         "addresses = ?, " +
                                                         "defmedicalspecialityid = ?, " +
                                                         "locationnote = ?, " +
                                                         "contactcategoryid = ? " +
                                                         "where ContactID = ?",
                                                         GetUpdateSpParams());
                retVal = (rowsUpdated == 1);


                if(createdMyOwn)
                    con.Dispose();
            }

            return retVal;
        }

        /// <summary>
        /// Parameters are positional, so their order must match the update statement's
        /// placeholders, ending with ContactID for the WHERE clause. Null or empty strings become
        /// empty strings, except ContactName, which is passed as it is.
        /// </summary>
        private SPParamTuple[] GetUpdateSpParams()
        {
            return new SPParamTuple[] { new SPParamTuple("@companyname", 
                                                         (String.IsNullOrEmpty(this.CompanyName) ? String.Empty : this.CompanyName)),
                                        new SPParamTuple("@contactname", this.ContactName),
                                        new SPParamTuple("@companyurl",
                                                         (String.IsNullOrEmpty(this.Url) ? String.Empty : this.Url)),
                                        new SPParamTuple("@emailadress",
                                                         (String.IsNullOrEmpty(this.Email) ? String.Empty : this.Email)),
                                        new SPParamTuple("@phones",
                                                         (String.IsNullOrEmpty(this.Phones) ? String.Empty : this.Phones)),
                                        new SPParamTuple("@adresses",
                                                         (String.IsNullOrEmpty(this.Addresses) ? String.Empty : this.Addresses)),
                                        new SPParamTuple("@defmedicalspecialityid", this.MedicalSpecialtyId),
                                        new SPParamTuple("@locationNote",
                                                         (String.IsNullOrEmpty(this.LocationNote) ? String.Empty : this.LocationNote)),
                                        new SPParamTuple("@contactcategoryid", this.ContactCategoryID),
                                        new SPParamTuple("@contactid", this.ContactID)
                                       };
        }

        /// <summary>
        /// Inserts only records without an id; a record that already has a ContactID returns false.
        /// The connection is opened here only when it is closed, and closed again only in that
        /// case.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            bool retVal = false;
            Boolean openedHere = false;
            Boolean createdMyOwn = false;



            if (ContactID == 0)
            {
                if (con == null)
                {
                    createdMyOwn = true;
                    con = new Manager().CreateConnection();
                }

                if (!con.IsConnectionOpen() )
                {
                    openedHere = true;
                    con.Open();
                }

                // The column list omits ContactID because the database assigns it; the nine values
                // come from GetInsertSpParams in the same order.
                int rowsInserted = con.ExecuteSQLNonQuery("Insert Into admin.edex_contacts (contactcategoryid, " +
                                                          "Companyname, contactname, companyurl, emailaddress, " +
                                                          "phones, addresses, defmedicalspecialityid, locationnote) " +
                                                          "values (?, ?, ?, ?, ?, ?, ?, ?, ?)", GetInsertSpParams());
                retVal = (rowsInserted == 1);

                // Reads the identity generated by the insert on the same connection. A Decimal
                // result is narrowed to int, so 42m becomes 42.
                Object o = con.ExecuteSQLScalarQuery("SELECT Last_ident()");
                if( o is Decimal )
                    o = (int)Decimal.ToInt64((Decimal)o);

                if( !(o is Int32) )
                {
                    Console.WriteLine("There was a problem getting the identity of the contact: " + (o != null ? o.ToString() : null));
                }

                // Assigning through the property also sets KeyValueChanged and Dirty, so the new
                // id is flagged as a key change.
                this.ContactID = (int)o;

                // The connection is closed before disposal, and only when this method opened it.
                if (openedHere)
                    con.Close();

                if (createdMyOwn)
                    con.Dispose();
            }

            return retVal;
        }

        /// <summary>
        /// Parameter order must follow the insert column list, with the category id first.
        /// Empty-string substitution works as in GetUpdateSpParams, and ContactName is again passed
        /// unchanged.
        /// </summary>
        private SPParamTuple[] GetInsertSpParams()
        {
            return new SPParamTuple[] { new SPParamTuple("@contactcategoryid", this.ContactCategoryID),
                                        new SPParamTuple("@companyname", 
                                                         (String.IsNullOrEmpty(this.CompanyName) ? String.Empty : this.CompanyName)),
                                        new SPParamTuple("@contactname", this.ContactName),
                                        new SPParamTuple("@companyurl",
                                                         (String.IsNullOrEmpty(this.Url) ? String.Empty : this.Url)),
                                        new SPParamTuple("@emailadress",
                                                         (String.IsNullOrEmpty(this.Email) ? String.Empty : this.Email)),
                                        new SPParamTuple("@phones",
                                                         (String.IsNullOrEmpty(this.Phones) ? String.Empty : this.Phones)),
                                        new SPParamTuple("@adresses",
                                                         (String.IsNullOrEmpty(this.Addresses) ? String.Empty : this.Addresses)),
                                        new SPParamTuple("@defmedicalspecialityid", this.MedicalSpecialtyId),
                                        new SPParamTuple("@locationNote",
                                                         (String.IsNullOrEmpty(this.LocationNote) ? String.Empty : this.LocationNote))
                                       };
        }

        /// <summary>
        /// Unlike Update and Insert, the connection parameter has no default, so callers must pass
        /// one explicitly, even null. The method returns true only when exactly one row is removed,
        /// and it leaves ContactID unchanged afterward.
        /// </summary>
        public override bool Delete(IConnection con)
        {
            bool retVal = false;

            if (ContactID != 0)
            {
                bool createMyOwn = false;

                if (con == null)
                {
                    createMyOwn = true;
                    // A null argument still works: a fresh connection is created here and disposed
                    // once the delete finishes.
                    con = new Manager().CreateConnection();
                }

                int rowsDeleted = con.ExecuteSQLNonQuery("delete from admin.edex_contacts " +
                                                         "where ContactID = ?", 
                                                         new SPParamTuple[] { new SPParamTuple("@contactid", ContactID) });
                retVal = (rowsDeleted == 1);

                if (createMyOwn)
                    con.Dispose();
            }

            return retVal;
        }

        #endregion
    }
}
