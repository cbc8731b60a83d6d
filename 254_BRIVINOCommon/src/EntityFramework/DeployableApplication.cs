/*
 * Defines the DeployableApplication entity: an integer key, nullable Name, Path and Version
 * strings, and created and modified audit fields. It declares no navigation properties, so nothing
 * about it flows through the RelationshipManager. Each setter runs the partial Changing hook,
 * reports to the EntityObject change tracker, stores through StructuralObject.SetValidValue,
 * reports again, and runs the Changed hook.
 */
namespace BRIVINO.Common.EntityFramework
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="DeployableApplication")]
    public partial class DeployableApplication : EntityObject
    {
        /// <summary>
        /// Only the key is required, so the factory sets just that and leaves every other property
        /// null. Nothing here checks the ID range, so CreateDeployableApplication(0) or a negative
        /// value is accepted.
        /// </summary>
        public static DeployableApplication CreateDeployableApplication(int deployableApplicationID)
        {
            DeployableApplication deployableApplication = new DeployableApplication();
            deployableApplication.DeployableApplicationID = deployableApplicationID;
            return deployableApplication;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int DeployableApplicationID
        {
            get
            {
                return _DeployableApplicationID;
            }
            set
            {
                // Key-only guard: re-assigning the current ID raises nothing, while the other
                // setters always report.
                if (_DeployableApplicationID != value)
                {
                    // A throwing hook here leaves the ID unchanged and the tracker unnotified.
                    OnDeployableApplicationIDChanging(value);
                    ReportPropertyChanging("DeployableApplicationID");
                    _DeployableApplicationID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeployableApplicationID");
                    OnDeployableApplicationIDChanged();
                }
            }
        }
        private int _DeployableApplicationID;
        partial void OnDeployableApplicationIDChanging(int value);
        partial void OnDeployableApplicationIDChanged();
    
        /// <summary>
        /// Unlike AccountType.Name, this Name is nullable, and true is passed to SetValidValue.
        /// Null and empty strings are both stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Name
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
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();
    
        /// <summary>
        /// Kept as plain text. Nothing here checks that it names an existing location or normalises
        /// it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                OnPathChanging(value);
                ReportPropertyChanging("Path");
                _Path = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Path");
                OnPathChanged();
            }
        }
        private string _Path;
        partial void OnPathChanging(string value);
        partial void OnPathChanged();
    
        /// <summary>
        /// A free-form string, not a parsed version. Any ordering or parsing is left to the caller.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                // Even an unchanged value goes through both reports, so a tracked entity can
                // record it as modified.
                OnVersionChanging(value);
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
                OnVersionChanged();
            }
        }
        private string _Version;
        partial void OnVersionChanging(string value);
        partial void OnVersionChanged();
    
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
                // Audit strings accept null. The setter fills in no user or host on its own.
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
                // Nullable DateTime passes through SetValidValue unchanged, null included.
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
        /// CreatedDate is declared after the modified fields here. Mapping goes by property name
        /// and attributes, so declaration order does not matter.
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
                // The store falls between the two reports, so changing listeners observe the
                // previous timestamp.
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreatedDate;
        partial void OnCreatedDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCreatedDateChanged();
    }
}
