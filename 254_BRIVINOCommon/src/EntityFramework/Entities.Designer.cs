#pragma warning disable 1591

namespace BRIVINO.Common.EntityFramework {
    #region Entities
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="DeploymentRequirement")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class DeploymentRequirement : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new DeploymentRequirement object.
        /// </summary>
        /// <param name="deploymentRequirementID">Initial value of the DeploymentRequirementID property.</param>
        public static DeploymentRequirement CreateDeploymentRequirement(int deploymentRequirementID) {
            DeploymentRequirement deploymentRequirement = new DeploymentRequirement();
            deploymentRequirement.DeploymentRequirementID = deploymentRequirementID;
            return deploymentRequirement;
        }
    
        #region Primitive Properties
    
        [global::System.Data.Objects.DataClasses.EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DeploymentRequirementID {
            get {
                return _DeploymentRequirementID;
            }
            set {
                if (_DeploymentRequirementID != value) {
                    OnDeploymentRequirementIDChanging(value);
                    ReportPropertyChanging("DeploymentRequirementID");
                    _DeploymentRequirementID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeploymentRequirementID");
                    OnDeploymentRequirementIDChanged();
                }
            }
        }
        private int _DeploymentRequirementID;
        partial void OnDeploymentRequirementIDChanging(int value);
        partial void OnDeploymentRequirementIDChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate {
            get {
                return _CreatedDate;
            }
            set {
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
        partial void OnCreatedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCreatedDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return _CreatedByUser;
            }
            set {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void OnCreatedByUserChanging(string value);
        partial void OnCreatedByUserChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return _CreatedByHost;
            }
            set {
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void OnCreatedByHostChanging(string value);
        partial void OnCreatedByHostChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate {
            get {
                return _ModifiedDate;
            }
            set {
                OnModifiedDateChanging(value);
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
                OnModifiedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
        partial void OnModifiedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedDateChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return _ModifiedByUser;
            }
            set {
                OnModifiedByUserChanging(value);
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void OnModifiedByUserChanging(string value);
        partial void OnModifiedByUserChanged();
    
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return _ModifiedByHost;
            }
            set {
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void OnModifiedByHostChanging(string value);
        partial void OnModifiedByHostChanged();

        #endregion

        #region Navigation Properties
    
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_DeploymentRequirement_Install", "Install")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::BRIVINO.Common.EntityFramework.Install Install {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_DeploymentRequirement_Install", "Install").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_DeploymentRequirement_Install", "Install").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::BRIVINO.Common.EntityFramework.Install> InstallReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_DeploymentRequirement_Install", "Install");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_DeploymentRequirement_Install", "Install", value);
                }
            }
        }
    
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_DeploymentRequirement_NodeType", "NodeType")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::BRIVINO.Common.EntityFramework.NodeType NodeType {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.NodeType>("EFSModel.FK_DeploymentRequirement_NodeType", "NodeType").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.NodeType>("EFSModel.FK_DeploymentRequirement_NodeType", "NodeType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::BRIVINO.Common.EntityFramework.NodeType> NodeTypeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.NodeType>("EFSModel.FK_DeploymentRequirement_NodeType", "NodeType");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::BRIVINO.Common.EntityFramework.NodeType>("EFSModel.FK_DeploymentRequirement_NodeType", "NodeType", value);
                }
            }
        }

        #endregion

    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="DeveloperLicenseKeys")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class DeveloperLicenseKeys : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new DeveloperLicenseKeys object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        /// <param name="licenseKeyHash">Initial value of the LicenseKeyHash property.</param>
        /// <param name="licenseKey">Initial value of the LicenseKey property.</param>
        /// <param name="active">Initial value of the Active property.</param>
        /// <param name="contactInfoName">Initial value of the ContactInfoName property.</param>
        public static DeveloperLicenseKeys CreateDeveloperLicenseKeys(int id, string companyName, string licenseKeyHash, string licenseKey, int active, string contactInfoName) {
            DeveloperLicenseKeys developerLicenseKeys = new DeveloperLicenseKeys();
            developerLicenseKeys.ID = id;
            developerLicenseKeys.CompanyName = companyName;
            developerLicenseKeys.LicenseKeyHash = licenseKeyHash;
            developerLicenseKeys.LicenseKey = licenseKey;
            developerLicenseKeys.Active = active;
            developerLicenseKeys.ContactInfoName = contactInfoName;
            return developerLicenseKeys;
        }
    
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return _ID;
            }
            set {
                if (_ID != value) {
                    OnIDChanging(value);
                    ReportPropertyChanging("ID");
                    _ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                    OnIDChanged();
                }
            }
        }
        private int _ID;
        partial void OnIDChanging(int value);
        partial void OnIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName {
            get {
                return _CompanyName;
            }
            set {
                OnCompanyNameChanging(value);
                ReportPropertyChanging("CompanyName");
                _CompanyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CompanyName");
                OnCompanyNameChanged();
            }
        }
        private string _CompanyName;
        partial void OnCompanyNameChanging(string value);
        partial void OnCompanyNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseKeyHash {
            get {
                return _LicenseKeyHash;
            }
            set {
                OnLicenseKeyHashChanging(value);
                ReportPropertyChanging("LicenseKeyHash");
                _LicenseKeyHash = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LicenseKeyHash");
                OnLicenseKeyHashChanged();
            }
        }
        private string _LicenseKeyHash;
        partial void OnLicenseKeyHashChanging(string value);
        partial void OnLicenseKeyHashChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseKey {
            get {
                return _LicenseKey;
            }
            set {
                OnLicenseKeyChanging(value);
                ReportPropertyChanging("LicenseKey");
                _LicenseKey = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LicenseKey");
                OnLicenseKeyChanged();
            }
        }
        private string _LicenseKey;
        partial void OnLicenseKeyChanging(string value);
        partial void OnLicenseKeyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Active {
            get {
                return _Active;
            }
            set {
                OnActiveChanging(value);
                ReportPropertyChanging("Active");
                _Active = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Active");
                OnActiveChanged();
            }
        }
        private int _Active;
        partial void OnActiveChanging(int value);
        partial void OnActiveChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactInfoName {
            get {
                return _ContactInfoName;
            }
            set {
                OnContactInfoNameChanging(value);
                ReportPropertyChanging("ContactInfoName");
                _ContactInfoName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ContactInfoName");
                OnContactInfoNameChanged();
            }
        }
        private string _ContactInfoName;
        partial void OnContactInfoNameChanging(string value);
        partial void OnContactInfoNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactInfoEmail {
            get {
                return _ContactInfoEmail;
            }
            set {
                OnContactInfoEmailChanging(value);
                ReportPropertyChanging("ContactInfoEmail");
                _ContactInfoEmail = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ContactInfoEmail");
                OnContactInfoEmailChanged();
            }
        }
        private string _ContactInfoEmail;
        partial void OnContactInfoEmailChanging(string value);
        partial void OnContactInfoEmailChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactInfoPhone {
            get {
                return _ContactInfoPhone;
            }
            set {
                OnContactInfoPhoneChanging(value);
                ReportPropertyChanging("ContactInfoPhone");
                _ContactInfoPhone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ContactInfoPhone");
                OnContactInfoPhoneChanged();
            }
        }
        private string _ContactInfoPhone;
        partial void OnContactInfoPhoneChanging(string value);
        partial void OnContactInfoPhoneChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactInfoAddress {
            get {
                return _ContactInfoAddress;
            }
            set {
                OnContactInfoAddressChanging(value);
                ReportPropertyChanging("ContactInfoAddress");
                _ContactInfoAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ContactInfoAddress");
                OnContactInfoAddressChanged();
            }
        }
        private string _ContactInfoAddress;
        partial void OnContactInfoAddressChanging(string value);
        partial void OnContactInfoAddressChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate {
            get {
                return _CreatedDate;
            }
            set {
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
        partial void OnCreatedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCreatedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return _CreatedByUser;
            }
            set {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void OnCreatedByUserChanging(string value);
        partial void OnCreatedByUserChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return _CreatedByHost;
            }
            set {
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void OnCreatedByHostChanging(string value);
        partial void OnCreatedByHostChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate {
            get {
                return _ModifiedDate;
            }
            set {
                OnModifiedDateChanging(value);
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
                OnModifiedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
        partial void OnModifiedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return _ModifiedByUser;
            }
            set {
                OnModifiedByUserChanging(value);
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void OnModifiedByUserChanging(string value);
        partial void OnModifiedByUserChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return _ModifiedByHost;
            }
            set {
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void OnModifiedByHostChanging(string value);
        partial void OnModifiedByHostChanged();

        #endregion

    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="EFSUpdate")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class EFSUpdate : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new EFSUpdate object.
        /// </summary>
        /// <param name="eFSUpdateID">Initial value of the EFSUpdateID property.</param>
        /// <param name="version">Initial value of the Version property.</param>
        /// <param name="eFSUpdateSourcePath">Initial value of the EFSUpdateSourcePath property.</param>
        /// <param name="streamURL">Initial value of the StreamURL property.</param>
        /// <param name="mSIProductCode">Initial value of the MSIProductCode property.</param>
        /// <param name="byteSize">Initial value of the ByteSize property.</param>
        public static EFSUpdate CreateEFSUpdate(int eFSUpdateID, string version, string eFSUpdateSourcePath, string streamURL, string mSIProductCode, int byteSize) {
            EFSUpdate eFSUpdate = new EFSUpdate();
            eFSUpdate.EFSUpdateID = eFSUpdateID;
            eFSUpdate.Version = version;
            eFSUpdate.EFSUpdateSourcePath = eFSUpdateSourcePath;
            eFSUpdate.StreamURL = streamURL;
            eFSUpdate.MSIProductCode = mSIProductCode;
            eFSUpdate.ByteSize = byteSize;
            return eFSUpdate;
        }
    
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int EFSUpdateID {
            get {
                return _EFSUpdateID;
            }
            set {
                if (_EFSUpdateID != value) {
                    OnEFSUpdateIDChanging(value);
                    ReportPropertyChanging("EFSUpdateID");
                    _EFSUpdateID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EFSUpdateID");
                    OnEFSUpdateIDChanged();
                }
            }
        }
        private int _EFSUpdateID;
        partial void OnEFSUpdateIDChanging(int value);
        partial void OnEFSUpdateIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return _Version;
            }
            set {
                OnVersionChanging(value);
                ReportPropertyChanging("Version");
                _Version = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Version");
                OnVersionChanged();
            }
        }
        private string _Version;
        partial void OnVersionChanging(string value);
        partial void OnVersionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EFSUpdateSourcePath {
            get {
                return _EFSUpdateSourcePath;
            }
            set {
                OnEFSUpdateSourcePathChanging(value);
                ReportPropertyChanging("EFSUpdateSourcePath");
                _EFSUpdateSourcePath = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EFSUpdateSourcePath");
                OnEFSUpdateSourcePathChanged();
            }
        }
        private string _EFSUpdateSourcePath;
        partial void OnEFSUpdateSourcePathChanging(string value);
        partial void OnEFSUpdateSourcePathChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StreamURL {
            get {
                return _StreamURL;
            }
            set {
                OnStreamURLChanging(value);
                ReportPropertyChanging("StreamURL");
                _StreamURL = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("StreamURL");
                OnStreamURLChanged();
            }
        }
        private string _StreamURL;
        partial void OnStreamURLChanging(string value);
        partial void OnStreamURLChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MSIProductCode {
            get {
                return _MSIProductCode;
            }
            set {
                OnMSIProductCodeChanging(value);
                ReportPropertyChanging("MSIProductCode");
                _MSIProductCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MSIProductCode");
                OnMSIProductCodeChanged();
            }
        }
        private string _MSIProductCode;
        partial void OnMSIProductCodeChanging(string value);
        partial void OnMSIProductCodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ByteSize {
            get {
                return _ByteSize;
            }
            set {
                OnByteSizeChanging(value);
                ReportPropertyChanging("ByteSize");
                _ByteSize = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ByteSize");
                OnByteSizeChanged();
            }
        }
        private int _ByteSize;
        partial void OnByteSizeChanging(int value);
        partial void OnByteSizeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate {
            get {
                return _CreatedDate;
            }
            set {
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
        partial void OnCreatedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCreatedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return _CreatedByUser;
            }
            set {
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void OnCreatedByUserChanging(string value);
        partial void OnCreatedByUserChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return _CreatedByHost;
            }
            set {
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void OnCreatedByHostChanging(string value);
        partial void OnCreatedByHostChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate {
            get {
                return _ModifiedDate;
            }
            set {
                OnModifiedDateChanging(value);
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
                OnModifiedDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
        partial void OnModifiedDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnModifiedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return _ModifiedByUser;
            }
            set {
                OnModifiedByUserChanging(value);
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void OnModifiedByUserChanging(string value);
        partial void OnModifiedByUserChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return _ModifiedByHost;
            }
            set {
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void OnModifiedByHostChanging(string value);
        partial void OnModifiedByHostChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_EFSUpdate", "Node")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::BRIVINO.Common.EntityFramework.Node> Nodes {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_Node_EFSUpdate", "Node");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_Node_EFSUpdate", "Node", value);
                }
            }
        }

        #endregion

    }

    #endregion

    
}

#pragma warning restore 1591
