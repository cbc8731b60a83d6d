/*
 * Exposes one row of the Patients table, keyed by PatientId, as typed properties over the row data
 * held by TableRowBase. Most getters read through GetColumnData with a fallback value, while
 * NameLast, NameFirst, CreatedDate and Gender cast the raw column directly. Every setter hands the
 * new value to SetColumnData under the same column name its getter reads. Date columns are kept in
 * UTC in the row and converted to local time on the way out, so callers see local time. Backup
 * paths are not supported for this row type.
 */
using System;

namespace DrataLin.DataAccess.Tables
{
    class Patient : TableRowBase
    {
        /// <summary>
        /// Protected, so a Patient can only be constructed from this class or a subclass; the id
        /// goes on to TableRowBase.
        /// </summary>
        protected Patient(int id)
            : base(id)
        {
        }

        public string BridgeId
        {
            get
            {
                // string.Empty is the fallback passed to GetColumnData here; the other string
                // properties read this way use the same fallback.
                return GetColumnData<string>("BridgeId", string.Empty);
            }

            set
            {
                SetColumnData("BridgeId", value); 
            }
        }

        public string NameLast
        {
            get
            {
                // Read with a direct cast rather than GetColumnData, so a DBNull in NameLast would
                // throw InvalidCastException instead of falling back; NameFirst is read the same
                // way.
                return (string)dataRow["NameLast"];
            }

            set
            {
                SetColumnData("NameLast", value); 
            }
        }

        public string NameFirst
        {
            get
            {
                return (string)dataRow["NameFirst"];
            }

            set
            {
                SetColumnData("NameFirst", value); 
            }
        }

        public string NameMiddle
        {
            get
            {
                return GetColumnData<string>("NameMiddle", string.Empty);
            }

            set
            {
                SetColumnData("NameMiddle", value); 
            }
        }

        public DateTime? DateOfBirth
        {
            get
            {
                // Round trip: the row holds 08:00 and, on a machine at UTC+2, the getter returns
                // 10:00; a DateTime read back with Kind Unspecified is treated as UTC by
                // ToLocalTime.
                DateTime? dob = GetColumnData<DateTime?>("DateOfBirth", null);
                if(dob != null)
                    return dob.Value.ToLocalTime();
				return null;
            }

            set
            {
				// A local value is converted to UTC before it is stored, so the getter's
				// ToLocalTime restores it; a value with Kind Unspecified is treated as local by
				// ToUniversalTime.
				if (value != null)
				{
					SetColumnData("DateOfBirth", value.Value.ToUniversalTime());
					return;
				}
				SetColumnData("DateOfBirth", null); 
            }
        }

        public string GovernmentId
        {
            get
            {
                return GetColumnData<string>("GovernmentId", string.Empty);
            }

            set
            {
                SetColumnData("GovernmentId", value); 
            }
        }

        public string StreetAddress1
        {
            get
            {
                return GetColumnData<string>("StreetAddress1", string.Empty);
            }

            set
            {
                SetColumnData("StreetAddress1", value); 
            }
        }

        public string StreetAddress2
        {
            get
            {
                return GetColumnData<string>("StreetAddress2", string.Empty);
            }

            set
            {
                SetColumnData("StreetAddress2", value); 
            }
        }

        public string City
        {
            get
            {
                return GetColumnData<string>("City", string.Empty);
            }

            set
            {
                SetColumnData("City", value); 
            }
        }

        public string State
        {
            get
            {
                return GetColumnData<string>("State", string.Empty);
            }

            set
            {
                SetColumnData("State", value); 
            }
        }

        public string PostalCode
        {
            get
            {
                return GetColumnData<string>("PostalCode", string.Empty);
            }

            set
            {
                SetColumnData("PostalCode", value); 
            }
        }

        public string PhoneHome
        {
            get
            {
                return GetColumnData<string>("PhoneHome", string.Empty);
            }

            set
            {
                SetColumnData("PhoneHome", value); 
            }
        }

        public string PhoneWork
        {
            get
            {
                return GetColumnData<string>("PhoneWork", string.Empty);
            }

            set
            {
                SetColumnData("PhoneWork", value); 
            }
        }

        public string PhoneMobile
        {
            get
            {
                return GetColumnData<string>("PhoneMobile", string.Empty);
            }

            set
            {
                SetColumnData("PhoneMobile", value); 
            }
        }

        public string EmailAddress
        {
            get
            {
                return GetColumnData<string>("EmailAddress", string.Empty);
            }

            set
            {
                SetColumnData("EmailAddress", value); 
            }
        }

        public DateTime CreatedDate
        {
			get
			{
                // CreatedDate is stored in UTC (AddPatient fills it with GETUTCDATE()) and
                // returned in local time; the setter converts back to UTC.
                return (((DateTime)dataRow["CreatedDate"]).ToLocalTime());
			}

			set
			{
                SetColumnData("CreatedDate", value.ToUniversalTime());
			}
        }

        /// <summary>
        /// Protected, so the raw integer code is only reachable from Patient and its subclasses.
        /// </summary>
        protected int Gender
        {
            get
            {
                return (int)dataRow["Gender"];
            }

            set
            {
                SetColumnData("Gender", value); 
            }
        }

        /// <summary>
        /// Patient rows have no backup file; reading this property throws NotSupportedException, as
        /// does BackupSectionName.
        /// </summary>
        public override string BackupFilePath
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// These are the table and key names TableRowBase uses for this row; Patients queries the
        /// same table and column.
        /// </summary>
        protected override string TableName
        {
            get { return "Patients"; }
        }

        protected override string PrimaryKeyName
        {
            get { return "PatientId"; }
        }

        protected override string BackupSectionName
        {
            get { throw new NotSupportedException(); }
        }
    }
}
