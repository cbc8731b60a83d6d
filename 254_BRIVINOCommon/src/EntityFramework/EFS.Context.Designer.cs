namespace BRIVINO.Common.EntityFramework
{
    using System;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="Practice")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Practice : EntityObject
    {                
        #region Factory Method
    
        /// <summary>
        /// Create a new Practice object.
        /// </summary>
        /// <param name="practiceID">Initial value of the PracticeID property.</param>
        public static Practice CreatePractice(global::System.Int32 practiceID)
        {
            return new Practice() { PracticeID = practiceID };
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PracticeID
        {
            get
            {
                return _PracticeID;
            }
            set
            {
                if (_PracticeID != value)
                {
                    OnPracticeIDChanging(value);
                    ReportPropertyChanging("PracticeID");
                    _PracticeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PracticeID");
                    OnPracticeIDChanged();
                }
            }
        }
        private global::System.Int32 _PracticeID;
        partial void OnPracticeIDChanging(global::System.Int32 value);
        partial void OnPracticeIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String City
        {
            get
            {
                return _City;
            }
            set
            {
                OnCityChanging(value);
                ReportPropertyChanging("City");
                _City = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("City");
                OnCityChanged();
            }
        }
        private global::System.String _City;
        partial void OnCityChanging(global::System.String value);
        partial void OnCityChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String State
        {
            get
            {
                return _State;
            }
            set
            {
                OnStateChanging(value);
                ReportPropertyChanging("State");
                _State = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("State");
                OnStateChanged();
            }
        }
        private global::System.String _State;
        partial void OnStateChanging(global::System.String value);
        partial void OnStateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Zip
        {
            get
            {
                return _Zip;
            }
            set
            {
                OnZipChanging(value);
                ReportPropertyChanging("Zip");
                _Zip = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Zip");
                OnZipChanged();
            }
        }
        private global::System.String _Zip;
        partial void OnZipChanging(global::System.String value);
        partial void OnZipChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private global::System.String _CreatedByUser;
        partial void OnCreatedByUserChanging(global::System.String value);
        partial void OnCreatedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedByHost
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
        private global::System.String _CreatedByHost;
        partial void OnCreatedByHostChanging(global::System.String value);
        partial void OnCreatedByHostChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String ModifiedByUser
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
        private global::System.String _ModifiedByUser;
        partial void OnModifiedByUserChanging(global::System.String value);
        partial void OnModifiedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ModifiedByHost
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
        private global::System.String _ModifiedByHost;
        partial void OnModifiedByHostChanging(global::System.String value);
        partial void OnModifiedByHostChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Account_Practice", "Account")]
        public EntityCollection<Account> Account
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Account>("EFSModel.FK_Account_Practice", "Account");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Account>("EFSModel.FK_Account_Practice", "Account", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_Practice", "Node")]
        public EntityCollection<Node> Node
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Node>("EFSModel.FK_Node_Practice", "Node");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Node>("EFSModel.FK_Node_Practice", "Node", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Practice_PracticeType", "PracticeType")]
        public PracticeType PracticeType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_Practice_PracticeType", "PracticeType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_Practice_PracticeType", "PracticeType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PracticeType> PracticeTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_Practice_PracticeType", "PracticeType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PracticeType>("EFSModel.FK_Practice_PracticeType", "PracticeType", value);
                }
            }
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="PracticeType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PracticeType : EntityObject
    {                
        #region Factory Method
    
        /// <summary>
        /// Create a new PracticeType object.
        /// </summary>
        /// <param name="practiceTypeID">Initial value of the PracticeTypeID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="validForInstall">Initial value of the ValidForInstall property.</param>
        public static PracticeType CreatePracticeType(global::System.Int32 practiceTypeID, global::System.String name, global::System.String description, global::System.Boolean validForInstall)
        {
            return new PracticeType() { PracticeTypeID = practiceTypeID, Name = name, Description = description, ValidForInstall = validForInstall };
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PracticeTypeID
        {
            get
            {
                return _PracticeTypeID;
            }
            set
            {
                if (_PracticeTypeID != value)
                {
                    OnPracticeTypeIDChanging(value);
                    ReportPropertyChanging("PracticeTypeID");
                    _PracticeTypeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PracticeTypeID");
                    OnPracticeTypeIDChanged();
                }
            }
        }
        private global::System.Int32 _PracticeTypeID;
        partial void OnPracticeTypeIDChanging(global::System.Int32 value);
        partial void OnPracticeTypeIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private global::System.String _CreatedByUser;
        partial void OnCreatedByUserChanging(global::System.String value);
        partial void OnCreatedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedByHost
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
        private global::System.String _CreatedByHost;
        partial void OnCreatedByHostChanging(global::System.String value);
        partial void OnCreatedByHostChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String ModifiedByUser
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
        private global::System.String _ModifiedByUser;
        partial void OnModifiedByUserChanging(global::System.String value);
        partial void OnModifiedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ModifiedByHost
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
        private global::System.String _ModifiedByHost;
        partial void OnModifiedByHostChanging(global::System.String value);
        partial void OnModifiedByHostChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ValidForInstall
        {
            get
            {
                return _ValidForInstall;
            }
            set
            {
                OnValidForInstallChanging(value);
                ReportPropertyChanging("ValidForInstall");
                _ValidForInstall = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ValidForInstall");
                OnValidForInstallChanged();
            }
        }
        private global::System.Boolean _ValidForInstall;
        partial void OnValidForInstallChanging(global::System.Boolean value);
        partial void OnValidForInstallChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Practice_PracticeType", "Practice")]
        public EntityCollection<Practice> Practice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Practice>("EFSModel.FK_Practice_PracticeType", "Practice");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Practice>("EFSModel.FK_Practice_PracticeType", "Practice", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_PracticeTypeInstall_PracticeType", "PracticeTypeInstall")]
        public EntityCollection<PracticeTypeInstall> PracticeTypeInstall
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PracticeTypeInstall>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeTypeInstall");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PracticeTypeInstall>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeTypeInstall", value);
                }
            }
        }

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="PracticeTypeInstall")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PracticeTypeInstall : EntityObject
    {                
        #region Factory Method
    
        /// <summary>
        /// Create a new PracticeTypeInstall object.
        /// </summary>
        /// <param name="practiceTypeInstallID">Initial value of the PracticeTypeInstallID property.</param>
        /// <param name="newInstall">Initial value of the NewInstall property.</param>
        /// <param name="defaultInstall">Initial value of the DefaultInstall property.</param>
        public static PracticeTypeInstall CreatePracticeTypeInstall(global::System.Int32 practiceTypeInstallID, global::System.Boolean newInstall, global::System.Boolean defaultInstall)
        {
            return new PracticeTypeInstall() { PracticeTypeInstallID = practiceTypeInstallID, NewInstall = newInstall, DefaultInstall = defaultInstall };
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PracticeTypeInstallID
        {
            get
            {
                return _PracticeTypeInstallID;
            }
            set
            {
                if (_PracticeTypeInstallID != value)
                {
                    OnPracticeTypeInstallIDChanging(value);
                    ReportPropertyChanging("PracticeTypeInstallID");
                    _PracticeTypeInstallID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PracticeTypeInstallID");
                    OnPracticeTypeInstallIDChanged();
                }
            }
        }
        private global::System.Int32 _PracticeTypeInstallID;
        partial void OnPracticeTypeInstallIDChanging(global::System.Int32 value);
        partial void OnPracticeTypeInstallIDChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean NewInstall
        {
            get
            {
                return _NewInstall;
            }
            set
            {
                OnNewInstallChanging(value);
                ReportPropertyChanging("NewInstall");
                _NewInstall = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NewInstall");
                OnNewInstallChanged();
            }
        }
        private global::System.Boolean _NewInstall;
        partial void OnNewInstallChanging(global::System.Boolean value);
        partial void OnNewInstallChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DefaultInstall
        {
            get
            {
                return _DefaultInstall;
            }
            set
            {
                OnDefaultInstallChanging(value);
                ReportPropertyChanging("DefaultInstall");
                _DefaultInstall = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DefaultInstall");
                OnDefaultInstallChanged();
            }
        }
        private global::System.Boolean _DefaultInstall;
        partial void OnDefaultInstallChanging(global::System.Boolean value);
        partial void OnDefaultInstallChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private global::System.String _CreatedByUser;
        partial void OnCreatedByUserChanging(global::System.String value);
        partial void OnCreatedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedByHost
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
        private global::System.String _CreatedByHost;
        partial void OnCreatedByHostChanging(global::System.String value);
        partial void OnCreatedByHostChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
        [DataMemberAttribute()]
        public global::System.String ModifiedByUser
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
        private global::System.String _ModifiedByUser;
        partial void OnModifiedByUserChanging(global::System.String value);
        partial void OnModifiedByUserChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ModifiedByHost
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
        private global::System.String _ModifiedByHost;
        partial void OnModifiedByHostChanging(global::System.String value);
        partial void OnModifiedByHostChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_PracticeTypeInstall_Install", "Install")]
        public Install Install
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Install>("EFSModel.FK_PracticeTypeInstall_Install", "Install").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Install>("EFSModel.FK_PracticeTypeInstall_Install", "Install").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Install> InstallReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Install>("EFSModel.FK_PracticeTypeInstall_Install", "Install");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Install>("EFSModel.FK_PracticeTypeInstall_Install", "Install", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_PracticeTypeInstall_PracticeType", "PracticeType")]
        public PracticeType PracticeType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PracticeType> PracticeTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PracticeType>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PracticeType>("EFSModel.FK_PracticeTypeInstall_PracticeType", "PracticeType", value);
                }
            }
        }

        #endregion

    }
}
