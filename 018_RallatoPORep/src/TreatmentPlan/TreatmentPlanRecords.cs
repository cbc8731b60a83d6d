/*
 * Maps treatment-plan data onto database tables through the Persistent base class and its mapping
 * attributes: case status history, finance descriptions, referral contacts, template names and
 * template note text. Each class keeps its column values in private fields whose setters raise
 * Dirty, and key setters also raise KeyValueChanged, so the base class can tell what has changed.
 * Constructors that take an id call Load at once, while the empty constructors leave every field
 * at its default. The status and referral classes add filtered collection loaders and supply grid
 * column metadata, and the two FullDef classes send Insert through DefSaver.
 */
using System;
using Rallato.Common;

using Rallato.Persist;
using Rallato.Persist.Common;

using Rallato.Common.TxPresenter;
using Rallato.Common.Referral;

using Rallato.PORep.TreatmentPlan;
using Rallato.PORep.Misc;
using Rallato.PORep.Chart;

namespace Rallato.PORep.TreatmentPlan
{
    /// <summary>
    /// One row of a case's status history. LoadByCaseId selects the SearchByCaseID filter declared
    /// here by name, so the two strings must stay identical.
    /// </summary>
    [TableMapping("TxCaseStatus")]
    [DefineFilter("SearchByCaseID", "CaseId =  ?", "@CaseId")]
    public class TxCaseStatusRecord : Persistent, IMetaDataCollection
    {
        #region Contructors

        public TxCaseStatusRecord()
        {
        }

        /// <summary>
        /// Fills the object from the stored row for caseStatusId before returning, instead of
        /// leaving its fields at their defaults.
        /// </summary>
        public TxCaseStatusRecord(Int32 caseStatusId)
        {
            this.Load(caseStatusId);
        }

        #endregion

        #region Properties

        #region Key Properties

        private Int32 _caseStatusId;
        [AutoNumber]
        [ColumnMapping("CaseStatusId")]
        public Int32 CaseStatusId
        {
            get { return this._caseStatusId; }
            set
            {
                // The comparison means that assigning the current value again leaves both flags
                // alone. For example, setting CaseStatusId from 5 to 5 changes nothing, while
                // setting it from 5 to 6 raises KeyValueChanged and Dirty.
                if( this._caseStatusId != value )
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._caseStatusId = value;
                }
            }
        }

        #endregion
        #region Data Properties

        Int32 _caseId;
        [ColumnMapping("caseid")]
        public Int32 CaseId
        {
            get { return this._caseId; }
            set
            {
                if( this._caseId != value )
                {
                    this.Dirty = true;
                    this._caseId = value;
                }
            }
        }

        DateTime _modifiedDate;
        [ColumnMapping("modifieddate")]
        public DateTime ModifiedDate
        {
            get { return this._modifiedDate; }
            set
            {
                if( this._modifiedDate != value )
                {
                    this.Dirty = true;
                    this._modifiedDate = value;
                }
            }
        }

        /// <summary>
        /// Held as an ECaseStatus in the status column. StatusString below gives its display text.
        /// </summary>
        ECaseStatus _status;
        [ColumnMapping("status")]
        public ECaseStatus Status
        {
            get { return this._status; }
            set
            {
                if( this._status != value )
                {
                    this.Dirty = true;
                    this._status = value;
                }
            }
        }

        String _comment;
        [ColumnMapping("comment")]
        public string Comment
        {
            get { return this._comment; }
            set
            {
                if( this._comment != value )
                {
                    this.Dirty = true;
                    this._comment = value;
                }
            }
        }

        /// <summary>
        /// A read-only text form of Status with no column of its own. The grid metadata binds to
        /// this name rather than to Status, so the grid shows the text from StringValue and not the
        /// enum member.
        /// </summary>
        public string StatusString => Status.StringValue();
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Uses the SearchByCaseID filter, whose single ? placeholder receives CaseId, so the
        /// collection holds the status rows whose CaseId equals the argument.
        /// </summary>
        public static EntityCollection< TxCaseStatusRecord > LoadByCaseId( Int32 CaseId )
        {
            return EntityCollection< TxCaseStatusRecord >.LoadByFilter( "SearchByCaseID", CaseId );
        }

        #region IMetaDataCollection Members

        /// <summary>
        /// Answers only a RallatoUtlraGrid request. It returns a DUGMetaData named after this
        /// type's full name, with three columns: ModifiedDate under Date, StatusString under
        /// Status, and Comment. Any other metadata type gets null, so callers must check the result
        /// before using it.
        /// </summary>
        public Object QueryMetaData( EMetaDataType type )
        {
            Object retVal = null;
            if( type == EMetaDataType.RallatoUtlraGrid )
            {
                retVal = new DUGMetaData( this.GetType().ToString() )
                {
                    new DUGMetaDataElement( "ModifiedDate", "Date", EDefaultColumnState.Undefined, 0, 100 ),
                    new DUGMetaDataElement( "StatusString", "Status", EDefaultColumnState.Undefined, 1, 150 ),
                    new DUGMetaDataElement( "Comment", "Comment", EDefaultColumnState.Undefined, 2, 200 )
                };
            }
            return retVal;
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Both this class and TxTemplateNameRecord map to FullDef. The constant DefType parameter,
    /// TxFinancceDesc here, ties each class to its own kind of row.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", EDefTypes.TxFinancceDesc)]
    public class TxFinanceDescriptionRecord : Persistent
    {
        #region Contructors

        public TxFinanceDescriptionRecord()
        {
        }

        /// <summary>
        /// The key is a byte, so finance ids range from 0 to 255.
        /// </summary>
        public TxFinanceDescriptionRecord(byte financeId)
        {
            this.Load(financeId);
        }

        #endregion

        /// <summary>
        /// Insert is replaced by a call to DefSaver.Insert with the TxFinancceDesc type and the
        /// Description. Passing _financeId by ref lets that call write the key straight into the
        /// field, which skips the property setter, so it raises neither Dirty nor KeyValueChanged.
        /// The result of DefSaver.Insert is returned unchanged.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            return DefSaver.Insert(EDefTypes.TxFinancceDesc, this.Description, ref _financeId, con);
        }

        #region Properties

        #region Key Properties

        private byte _financeId;
        [KeyColumn]
        [ColumnMapping("DefId")]
        public byte FinanceId
        {
            get { return this._financeId; }
            set
            {
                if (this._financeId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._financeId = value;
                }
            }
        }

        #endregion

        #region Data Properties

        private String _description;
        [ColumnMapping("Descript")]
        public string Description
        {
            get { return this._description; }
            set
            {
                this.Dirty = true;
                this._description = value;
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// A referral contact row. LoadReferredTo passes the name of the ReferredTo filter declared
    /// here, so the two strings must match.
    /// </summary>
    [TableMapping("Referral")]
    [DefineFilter("ReferredTo", "RefType =  ?", "@RefType")]
    public class TxReferralRecord : Persistent, IMetaDataCollection
    {
        #region Contructors

        public TxReferralRecord()
        {
        }

        /// <summary>
        /// Loads the stored row for ReferralId at once, as the other id constructors do.
        /// </summary>
        public TxReferralRecord(Int32 ReferralId)
        {
            this.Load(ReferralId);
        }

        #endregion

        #region Properties

        #region Properties

        EReferralType _type;
        [ColumnMapping("reftype")]
        public EReferralType Type
        {
            get { return this._type; }
            set
            {
                if (this._type != value)
                {
                    this.Dirty = true;
                    this._type = value;
                }
            }
        }

        int _referralId;
        [AutoNumber]
        [ColumnMapping("RefId")]
        public int ReferralId
        {
            get { return this._referralId; }
            set
            {
                if (this._referralId != value)
                {
                    this.Dirty = true;
                    this._referralId = value;
                }
            }
        }

        string _lastName;
        [ColumnMapping("LastName")]
        public string LastName
        {
            get { return this._lastName; }
            set
            {
                if (this._lastName != value)
                {
                    this.Dirty = true;
                    this._lastName = value;
                }
            }
        }

        string _firstName;
        [ColumnMapping("FirstName")]
        public string FirstName
        {
            get { return this._firstName; }
            set
            {
                if (this._firstName != value)
                {
                    this.Dirty = true;
                    this._firstName = value;
                }
            }
        }

        string _mI;
        [ColumnMapping("mi")]
        public string MI
        {
            get { return this._mI; }
            set
            {
                if (this._mI != value)
                {
                    this.Dirty = true;
                    this._mI = value;
                }
            }
        }

        byte _specialtyId;
        [ColumnMapping("SpecialtyId")]
        public byte SpecialtyId
        {
            get { return this._specialtyId; }
            set
            {
                this.Dirty = true;
                this._specialtyId = value;
            }
        }

        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Returns the rows whose RefType column equals the given EReferralType, using the
        /// ReferredTo filter.
        /// </summary>
        public static EntityCollection<TxReferralRecord> LoadReferredTo(EReferralType RefType)
        {
            return EntityCollection<TxReferralRecord>.LoadByFilter("ReferredTo", RefType);
        }

        #region IMetaDataCollection Members

        /// <summary>
        /// Follows the same pattern as the case status grid. RallatoUtlraGrid gets three columns,
        /// LastName, FirstName and SpecialtyId, headed Last Name, First Name and Specialty. The
        /// specialty column is bound to the byte id itself. Other metadata types get null.
        /// </summary>
        public Object QueryMetaData(EMetaDataType type)
        {
            Object retVal = null;
            if (type == EMetaDataType.RallatoUtlraGrid)
            {
                retVal = new DUGMetaData(this.GetType().ToString())
                {
                    new DUGMetaDataElement("LastName", "Last Name", EDefaultColumnState.Undefined, 0, 100),
                    new DUGMetaDataElement("FirstName", "First Name", EDefaultColumnState.Undefined, 1, 150),
                    new DUGMetaDataElement("SpecialtyId", "Specialty", EDefaultColumnState.Undefined, 2, 200)
                };
            }
            return retVal;
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Shares FullDef with TxFinanceDescriptionRecord but fixes DefType to TxTemplateName, so the
    /// two classes never read each other's rows through this mapping.
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", EDefTypes.TxTemplateName)]
    public class TxTemplateNameRecord : Persistent
    {
        #region Contructors

        public TxTemplateNameRecord()
        {
        }

        /// <summary>
        /// Like the finance key, this byte id is limited to 0 to 255 and is loaded immediately.
        /// </summary>
        public TxTemplateNameRecord(byte noteTemplateId)
        {
            this.Load(noteTemplateId);
        }

        #endregion

        /// <summary>
        /// Mirrors TxFinanceDescriptionRecord.Insert with the TxTemplateName type. DefSaver fills
        /// _noteTemplateId through the ref argument rather than through NoteTemplateId's setter.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            return DefSaver.Insert(EDefTypes.TxTemplateName, this.Description, ref _noteTemplateId, con);
        }

        #region Properties

        #region Key Properties

        private byte _noteTemplateId;
        [KeyColumn]
        [ColumnMapping("DefId")]
        public byte NoteTemplateId
        {
            get { return this._noteTemplateId; }
            set
            {
                if (this._noteTemplateId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._noteTemplateId = value;
                }
            }
        }

        #endregion

        #region Data Properties

        private String _description;
        [ColumnMapping("Descript")]
        public string Description
        {
            get { return this._description; }
            set
            {
                this.Dirty = true;
                this._description = value;
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Holds a template's note text in FullNotes, limited by the constant NoteType parameter to
    /// TemplateNote rows.
    /// </summary>
    [TableMapping("FullNotes")]
    [ConstantColumnParameter("NoteType", ENoteTypes.TemplateNote)]
    public class NotesTxTemplateRecord : Persistent
    {
        #region Contructors

        public NotesTxTemplateRecord()
        {
        }

        public NotesTxTemplateRecord(Int32 noteID)
        {
            this.Load(noteID);
        }

        #endregion

        #region Properties

        #region Key Properties

        /// <summary>
        /// This KeyColumn key is an Int32 rather than a byte as in the FullDef classes. Changing it
        /// raises KeyValueChanged as well as Dirty.
        /// </summary>
        private Int32 _noteID;
        [KeyColumn]
        [ColumnMapping("NoteID")]
        public Int32 NoteID
        {
            get { return this._noteID; }
            set
            {
                if (this._noteID != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    this._noteID = value;
                }
            }
        }
        #endregion
        #region Data Properties

        /// <summary>
        /// The note body, mapped to NoteText. C# compares strings by value here, so assigning equal
        /// text again leaves Dirty unchanged.
        /// </summary>
        private String _text;
        [ColumnMapping("NoteText")]
        public string Text
        {
            get { return this._text; }
            set
            {
                if (this._text != value)
                {
                    this.Dirty = true;
                    this._text = value;
                }
            }
        }

        #endregion

        #endregion
    }
}
