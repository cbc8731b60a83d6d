/*
 * Maps several kinds of small lookup rows onto two shared tables, each class pinned to its kind by
 * a constant column value. FullNotes holds billing statement notes. FullDef holds definition lists
 * such as statement notes, claim formats, default coverage tables, prescription ids and medical
 * specialities. The FullDef classes that override Insert hand the description to DefSaver, passing
 * the id field by reference. A separate esUserInfoRecord maps esUserInfo rows holding user names,
 * passwords and API tokens. It applies a character-shifting mask to practice-type passwords and
 * has a loader that filters by user type.
 */
using System;
using System.Text;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// NoteType is fixed to billingStatementNote, so this class addresses that kind of FullNotes
    /// row.
    /// </summary>
    [TableMapping("FullNotes"), ConstantColumnParameter("NoteType", NoteType.billingStatementNote)]
    public class BillingStatementNoteRec : Persistent
    {
        private int _noteid;
        private string _notetext;

        public BillingStatementNoteRec() { }

        public BillingStatementNoteRec(int noteId)
        {
            Load<BillingStatementNoteRec>(noteId);
        }

        [ColumnMapping("Noteid"), KeyColumn]
        public int Noteid
        {
            get { return _noteid; }
            set
            {
                if (_noteid != value)
                {
                    Dirty = true;
                    _noteid = value;
                }
            }
        }

        [ColumnMapping("Notetext")]
        public string Notetext
        {
            get { return _notetext; }
            set
            {
                if (_notetext != value)
                {
                    Dirty = true;
                    _notetext = value;
                }
            }
        }
    }

    [TableMapping("FullDef"), ConstantColumnParameter("DefType", EDefTypes.BillingStatmentNote)]
    public class DefBillingStatmentNoteRecord : Persistent
    {
        /// <summary>
        /// A byte key limits these definitions to ids 0 through 255.
        /// </summary>
        private byte _defid;
        private string _description;

        public DefBillingStatmentNoteRecord() { }

        public DefBillingStatmentNoteRecord(byte defid)
        {
            this.Load<DefBillingStatmentNoteRecord>(defid);
        }

        [ColumnMapping("DefId"), KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        /// <summary>
        /// Loads all rows this class maps as one collection.
        /// </summary>
        public static EntityCollection<DefBillingStatmentNoteRecord> LoadAllStatmentNotes()
        {
            return EntityCollection<DefBillingStatmentNoteRecord>.LoadAll();
        }

        public override bool Insert(IConnection con = null)
        {
            // DefSaver receives the def type, the description and _defid by reference. Any id it
            // assigns is therefore written straight into the field without going through the DefId
            // setter, leaving Dirty and KeyValueChanged as they were.
            return DefSaver.Insert(EDefTypes.BillingStatmentNote, Description, ref _defid, con);
        }
    }

    [TableMapping("FullDef"), ConstantColumnParameter("DefType", EDefTypes.ClaimFormat)]
    public class DefClaimFormatRecord : Persistent
    {
        private byte _defid;
        private string _description;

        public DefClaimFormatRecord() { }

        public DefClaimFormatRecord(byte defid)
        {
            this.Load<DefClaimFormatRecord>(defid);
        }

        [ColumnMapping("DefId"), KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null)
        {
            return DefSaver.Insert(EDefTypes.ClaimFormat, Description, ref _defid, con);
        }

        /// <summary>
        /// Searches the collection in order for the first record whose DefId matches. With a null
        /// collection or no match, it returns a fresh record with DefId 0 and a null description
        /// rather than null. For example, defId 5 against records with ids 2 and 5 returns the
        /// second record; against ids 2 and 3 it returns the empty record.
        /// </summary>
        public static DefClaimFormatRecord GetRecordByDefId(byte defId, EntityCollection<DefClaimFormatRecord> collection)
        {
            DefClaimFormatRecord rec = new DefClaimFormatRecord();

            if (collection != null)
            {
                foreach (DefClaimFormatRecord record in collection)
                {
                    if (record.DefId == defId)
                    {
                        rec = record;
                        break;
                    }
                }
            }
            return rec;
        }

    }

    /// <summary>
    /// Represents a record from the tableDef of type CoverageDefaults
    /// </summary>
    /// <remarks>Contains values for default coverage tables used for creating coverage on new patient records</remarks>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", EDefTypes.InsPercent)]
    public class DefDefaultCoverageTables : Persistent
    {
        /// <summary>
        /// An sbyte key, with a range of -128 to 127, unlike the byte keys of the other FullDef
        /// classes.
        /// </summary>
        private sbyte _id;
        private string _description;
        
        /// <summary>
        /// Gets/sets the Database identifier for the record, matches to FKey fields in dependent tables
        /// </summary>
        [ColumnMapping("Defid"), KeyColumn]
        public sbyte Defid
        {
            get { return _id; }
            set
            {
                // Change tracking is left to the base class's SetValue instead of the explicit
                // Dirty checks used elsewhere in this file.
                base.SetValue(ref _id, value);
            }
        }
        /// <summary>
        /// Gets/sets the Data for the record in the Database, for use in XSearch Lookup Field.
        /// </summary>
        [ColumnMapping("descript")]
        public string Descript
        {
            get { return _description; }
            set
            {
                base.SetValue(ref _description, value);
            }
        }
    }

    /// <summary>
    /// Has no keyed constructor; rows come from LoadAll, or are built in code and inserted.
    /// </summary>
    [TableMapping("FullDef"), ConstantColumnParameter("DefType", EDefTypes.PrescriptionId)]
    public class DefRxPrescriptionIDRecord : Persistent
    {
        private byte _defid;
        private string _description;

        public DefRxPrescriptionIDRecord() { }

        [ColumnMapping("defid"), KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null)
        {
            // Inserts through DefSaver with EDefTypes.PrescriptionId as the type, and the same
            // by-reference id write-back.
            return DefSaver.Insert(EDefTypes.PrescriptionId, Description, ref _defid, con);
        }

        public static EntityCollection<DefRxPrescriptionIDRecord> LoadAll()
        {
            return EntityCollection<DefRxPrescriptionIDRecord>.LoadAll();
        }
    }


    /// <summary>
    /// Tie to the Claim > MedicalSpeceialities Tab
    /// </summary>
    [TableMapping("FullDef"), ConstantColumnParameter("DefType", EDefTypes.MedicalSpeciality)]
    public class DefMedicalSpecialities : Persistent
    {
        private byte _defid;
        private string _description;

        public DefMedicalSpecialities() { }


        /// <summary>
        /// Loads all the specialities from the fulldef table.
        /// </summary>
        /// <returns></returns>
        public static EntityCollection<DefMedicalSpecialities> LoadAll()
        {
            // Returns the whole MedicalSpeciality list in one collection.
            return EntityCollection<DefMedicalSpecialities>.LoadAll();
        }

        [ColumnMapping("DefId"), KeyColumn]
        public byte DefId
        {
            get { return _defid; }
            set
            {
                if (_defid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _defid = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        public override bool Insert(IConnection con = null)
        {
            // Follows the same DefSaver path as the other definition classes, with
            // EDefTypes.MedicalSpeciality as the type.
            return DefSaver.Insert(EDefTypes.MedicalSpeciality, Description, ref _defid, con);
        }
    }

    [TableMapping("esUserInfo"), DefineFilter("GetesUserInfoByType", "UserType = ?", "@UserType")]
    public class esUserInfoRecord : Persistent
    {
        #region Filter names

        /// <summary>
        /// Must stay identical to the filter name declared on the class, because LoadUserInfoByType
        /// looks the filter up by this string.
        /// </summary>
        public const string GET_ESUSERINFO_BY_TYPE = "GetesUserInfoByType";

        #endregion Filter names

        /// <summary>
        /// The UserType value whose password is stored masked. UnMaskedPass reverses the mask only
        /// for this type.
        /// </summary>
        private const Int16 PRACTICE_USER_TYPE = 1;

        private int _userid;
        private Int16 _usertype;
        private string _username;
        private string _password;
        private string _apitoken;

        public esUserInfoRecord() { }

        /// <summary>
        /// Auto-numbered key; a changed value also sets KeyValueChanged.
        /// </summary>
        [ColumnMapping("UserID"), AutoNumber]
        public int UserId
        {
            get { return _userid; }
            set
            {
                if (_userid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _userid = value;
                }
            }
        }

        [ColumnMapping("UserType")]
        public Int16 UserType
        {
            get { return _usertype; }
            set
            {
                if (_usertype != value)
                {
                    Dirty = true;
                    _usertype = value;
                }
            }
        }

        [ColumnMapping("UserName")]
        public string UserName
        {
            get { return _username; }
            set
            {
                if (_username != value)
                {
                    Dirty = true;
                    _username = value;
                }
            }
        }

        [ColumnMapping("Password")]
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    Dirty = true;
                    _password = value;
                }
            }
        }

        [ColumnMapping("API_Token")]
        public string API_Token
        {
            get { return _apitoken; }
            set
            {
                if (_apitoken != value)
                {
                    Dirty = true;
                    _apitoken = value;
                }
            }
        }

        /// <summary>
        /// For practice users, each character of Password is shifted down by 73 code units to undo
        /// MaskPass. Other user types get Password back as stored. For example, a stored code unit
        /// of 138 becomes 65, which is 'A'. A null Password throws in the foreach for practice
        /// users.
        /// </summary>
        public string UnMaskedPass()
        {
            if (UserType == PRACTICE_USER_TYPE)
            {
                StringBuilder sb = new StringBuilder();

                foreach (char c in this.Password)
                {
                    sb.Append((char)(c - 73));
                }
                return sb.ToString();
            }
            else
            {
                return Password;
            }
        }

        /// <summary>
        /// Shifts each character up by 73 code units, the inverse of UnMaskedPass. In an unchecked
        /// context, the char cast wraps values above 0xFFB6 past 0xFFFF. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static string MaskPass(string newPassword)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in newPassword)
            {
                sb.Append((char)(c + 73));
            }
            return sb.ToString();
        }



        /// <summary>
        /// Runs the by-type filter on the supplied connection. Pass 1, the practice user type, to
        /// fetch practice users.
        /// </summary>
        public static EntityCollection<esUserInfoRecord> LoadUserInfoByType(IConnection con, Int16 userType)
        {
            return EntityCollection<esUserInfoRecord>.LoadByFilter(con, GET_ESUSERINFO_BY_TYPE, userType);
        }
    }
}
