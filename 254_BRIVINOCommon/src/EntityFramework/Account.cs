/*
 * Defines the Account entity for an Entity Framework object context. It holds an integer key, a
 * required key string, nullable audit strings and timestamps, and references to one AccountType
 * and one Practice. Every scalar setter runs the same sequence: a Changing hook, a changing report
 * to EntityObject, a store through StructuralObject.SetValidValue, a changed report, then a
 * Changed hook. Navigation properties keep no fields of their own. They read and write through the
 * RelationshipManager, using relationship and role strings that must match the EFSModel model and
 * the inverse ends on the related types.
 */
namespace BRIVINO.Common.EntityFramework
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="Account")]
    public partial class Account : EntityObject
    {
        /// <summary>
        /// Returns a detached Account with only the two non-nullable scalars set, and every other
        /// property null. Because AccountKey goes through its setter, CreateAccount(7, null) throws
        /// from SetValidValue instead of returning an entity.
        /// </summary>
        public static Account CreateAccount(int accountID, string accountKey)
        {
            Account account = new Account();
            account.AccountID = accountID;
            account.AccountKey = accountKey;
            return account;
        }
        /// <summary>
        /// The entity key, which the object context uses as the tracked identity.
        /// ReportPropertyChanging rejects a change to it once the context tracks the entity with a
        /// key.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int AccountID
        {
            get
            {
                return _AccountID;
            }
            set
            {
                // Only key setters compare first. Assigning 5 over 5 skips both hooks and both
                // reports, so re-setting a tracked key to itself does not trip the key-change
                // check.
                if (_AccountID != value)
                {
                    // A body for this hook in another part of the partial class runs here, and
                    // without one the call does nothing. It sees the incoming value while the
                    // field still holds the old one, and if it throws, the assignment stops before
                    // the tracker is told.
                    OnAccountIDChanging(value);
                    ReportPropertyChanging("AccountID");
                    // The store sits between the two reports, so changing listeners see the old
                    // value and changed listeners see the new one.
                    _AccountID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AccountID");
                    OnAccountIDChanged();
                }
            }
        }
        private int _AccountID;
        partial void OnAccountIDChanging(int value);
        partial void OnAccountIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string AccountKey
        {
            get
            {
                return _AccountKey;
            }
            set
            {
                // There is no equality guard here. Assigning the same string again still runs both
                // hooks and both reports.
                OnAccountKeyChanging(value);
                ReportPropertyChanging("AccountKey");
                // The false argument makes a null value throw. The field keeps its old value, but
                // the changing report has already been raised.
                _AccountKey = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AccountKey");
                OnAccountKeyChanged();
            }
        }
        private string _AccountKey;
        partial void OnAccountKeyChanging(string value);
        partial void OnAccountKeyChanged();
    
        /// <summary>
        /// Nullable timestamp that SetValidValue passes through unchanged, null included. The
        /// setter itself fills in no default.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreatedDate;
        partial void OnCreatedDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreatedDateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                // Passing true allows null, matching IsNullable=true, and empty strings are stored
                // as given.
                _CreatedByUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void OnCreatedByUserChanging(string value);
        partial void OnCreatedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string CreatedByHost
        {
            get
            {
                return _CreatedByHost;
            }
            set
            {
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void OnCreatedByHostChanging(string value);
        partial void OnCreatedByHostChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ModifiedDate
        {
            get
            {
                return _ModifiedDate;
            }
            set
            {
                OnModifiedDateChanging(value);
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
                OnModifiedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ModifiedDate;
        partial void OnModifiedDateChanging(Nullable<global::System.DateTime> value);
        partial void OnModifiedDateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ModifiedByUser
        {
            get
            {
                return _ModifiedByUser;
            }
            set
            {
                OnModifiedByUserChanging(value);
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void OnModifiedByUserChanging(string value);
        partial void OnModifiedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ModifiedByHost
        {
            get
            {
                return _ModifiedByHost;
            }
            set
            {
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void OnModifiedByHostChanging(string value);
        partial void OnModifiedByHostChanged();
    
        /// <summary>
        /// Single-valued end of FK_Account_AccountType. XmlIgnore and SoapIgnore keep it out of
        /// XmlSerializer and SOAP output, while DataMember together with IsReference=true lets
        /// DataContractSerializer carry it without looping back through AccountType.Account.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Account_AccountType", "AccountType")]
        public AccountType AccountType
        {
            get
            {
                // Yields null until the related AccountType is loaded or attached. The
                // EntityReference behind it is created on demand and is never null itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AccountType>("EFSModel.FK_Account_AccountType", "AccountType").Value;
            }
            // Assigning here also updates the inverse Account collection on the old and new
            // AccountType.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AccountType>("EFSModel.FK_Account_AccountType", "AccountType").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for Load, IsLoaded or EntityKey, and
        /// Browsable(false) hides it from designers.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<AccountType> AccountTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AccountType>("EFSModel.FK_Account_AccountType", "AccountType");
            }
            set
            {
                // A null assignment is ignored and the current reference is kept. A non-null one
                // is wired in through InitializeRelatedReference, which is how a deserialized
                // reference gets attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AccountType>("EFSModel.FK_Account_AccountType", "AccountType", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern over FK_Account_Practice. A misspelt relationship or role string makes the
        /// RelationshipManager throw on first access.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Account_Practice", "Practice")]
        public Practice Practice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Account_Practice", "Practice").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Account_Practice", "Practice").Value = value;
            }
        }
    
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Practice> PracticeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Account_Practice", "Practice");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Practice>("EFSModel.FK_Account_Practice", "Practice", value);
                }
            }
        }
    }
}
