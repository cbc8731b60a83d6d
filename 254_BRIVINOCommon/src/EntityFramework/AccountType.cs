/*
 * Defines the AccountType entity: an integer key, a required Name and DisplayName, nullable audit
 * fields, and the collection of Accounts that refer to it. Scalar setters follow the hook, report,
 * store, report, hook sequence. The Account collection is the other end of FK_Account_AccountType,
 * so the RelationshipManager keeps it in step with each Account's AccountType reference.
 */
namespace BRIVINO.Common.EntityFramework
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="AccountType")]
    public partial class AccountType : EntityObject
    {
        /// <summary>
        /// The three arguments cover every non-nullable column. A null name or displayName throws
        /// from SetValidValue, and the new instance starts detached with an empty Account
        /// collection.
        /// </summary>
        public static AccountType CreateAccountType(int accountTypeID, string name, string displayName)
        {
            AccountType accountType = new AccountType();
            accountType.AccountTypeID = accountTypeID;
            accountType.Name = name;
            accountType.DisplayName = displayName;
            return accountType;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int AccountTypeID
        {
            get
            {
                return _AccountTypeID;
            }
            set
            {
                // The equality guard applies to the key only. Setting 3 over 3 leaves the hooks
                // and the tracker untouched.
                if (_AccountTypeID != value)
                {
                    // If this hook throws, the key is not changed and no report is raised.
                    OnAccountTypeIDChanging(value);
                    ReportPropertyChanging("AccountTypeID");
                    _AccountTypeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AccountTypeID");
                    OnAccountTypeIDChanged();
                }
            }
        }
        private int _AccountTypeID;
        partial void OnAccountTypeIDChanging(int value);
        partial void OnAccountTypeIDChanged();
    
        /// <summary>
        /// Required column: both IsNullable=false and the false passed to SetValidValue reject
        /// null. An empty string is still accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // This setter has no equality check, so re-assigning the same name still reports a
                // change.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                OnDisplayNameChanging(value);
                ReportPropertyChanging("DisplayName");
                // Same rule as Name: a null display name throws after the changing report has
                // already been raised.
                _DisplayName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DisplayName");
                OnDisplayNameChanged();
            }
        }
        private string _DisplayName;
        partial void OnDisplayNameChanging(string value);
        partial void OnDisplayNameChanged();
    
        /// <summary>
        /// Nullable timestamp, stored without validation or defaulting.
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
        /// <summary>
        /// DateTime? and Nullable&lt;DateTime&gt; name the same type, so this declaration still
        /// matches the hook call above.
        /// </summary>
        partial void OnCreatedDateChanging(global::System.DateTime? value);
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
                // True allows null here, so both null and empty audit strings are stored
                // unchanged.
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
        /// Collection end of FK_Account_AccountType under the role Account. Adding an Account here
        /// sets that Account's AccountType, and setting Account.AccountType adds it here.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Account_AccountType", "Account")]
        public EntityCollection<Account> Account
        {
            get
            {
                // Returns the manager's live collection, created empty on first request. It holds
                // only the Accounts loaded into or attached to this graph, not every stored row.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Account>("EFSModel.FK_Account_AccountType", "Account");
            }
            set
            {
                // A null assignment is ignored. A non-null collection is attached through
                // InitializeRelatedCollection, which covers graphs rebuilt by deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Account>("EFSModel.FK_Account_AccountType", "Account", value);
                }
            }
        }
    }
}
