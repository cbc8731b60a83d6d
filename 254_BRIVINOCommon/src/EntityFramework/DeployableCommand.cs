/*
 * Defines the DeployableCommand entity: an integer key, nullable strings for class and assembly
 * names, assembly and file versions, a path, a public key token and a stream URL, and created and
 * modified audit fields. It treats all of them as opaque text: nothing here loads an assembly,
 * parses a version or checks a URL. It has no navigation properties. Each setter runs a Changing
 * hook, reports to the change tracker, stores through StructuralObject.SetValidValue, reports
 * again, and runs a Changed hook.
 */
namespace BRIVINO.Common.EntityFramework
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="DeployableCommand")]
    public partial class DeployableCommand : EntityObject
    {
        /// <summary>
        /// The key is the only required value, so every descriptive string starts null. A command
        /// built here has nothing to identify its class until the caller sets those strings.
        /// </summary>
        public static DeployableCommand CreateDeployableCommand(int deployableCommandID)
        {
            DeployableCommand deployableCommand = new DeployableCommand();
            deployableCommand.DeployableCommandID = deployableCommandID;
            return deployableCommand;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int DeployableCommandID
        {
            get
            {
                return _DeployableCommandID;
            }
            set
            {
                // Only the key compares before reporting. Setting 12 over 12 raises no hooks and
                // no notifications.
                if (_DeployableCommandID != value)
                {
                    // If this hook throws, the key keeps its old value and the tracker is never
                    // told.
                    OnDeployableCommandIDChanging(value);
                    ReportPropertyChanging("DeployableCommandID");
                    _DeployableCommandID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeployableCommandID");
                    OnDeployableCommandIDChanged();
                }
            }
        }
        private int _DeployableCommandID;
        partial void OnDeployableCommandIDChanging(int value);
        partial void OnDeployableCommandIDChanged();
    
        /// <summary>
        /// Accepts any string or null. No check is made that a type by this name exists.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ClassName
        {
            get
            {
                return _ClassName;
            }
            set
            {
                OnClassNameChanging(value);
                ReportPropertyChanging("ClassName");
                // True allows null, and an empty string is stored as given.
                _ClassName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ClassName");
                OnClassNameChanged();
            }
        }
        private string _ClassName;
        partial void OnClassNameChanging(string value);
        partial void OnClassNameChanged();
    
        /// <summary>
        /// Stored independently of ClassName and AssemblyPath. Nothing ties the three together or
        /// checks that they agree.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string AssemblyName
        {
            get
            {
                return _AssemblyName;
            }
            set
            {
                OnAssemblyNameChanging(value);
                ReportPropertyChanging("AssemblyName");
                _AssemblyName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AssemblyName");
                OnAssemblyNameChanged();
            }
        }
        private string _AssemblyName;
        partial void OnAssemblyNameChanging(string value);
        partial void OnAssemblyNameChanged();
    
        /// <summary>
        /// AssemblyVersion and FileVersion are separate strings, and nothing keeps them equal or in
        /// any version format.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string AssemblyVersion
        {
            get
            {
                return _AssemblyVersion;
            }
            set
            {
                OnAssemblyVersionChanging(value);
                ReportPropertyChanging("AssemblyVersion");
                _AssemblyVersion = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AssemblyVersion");
                OnAssemblyVersionChanged();
            }
        }
        private string _AssemblyVersion;
        partial void OnAssemblyVersionChanging(string value);
        partial void OnAssemblyVersionChanged();
    
        /// <summary>
        /// Free text like AssemblyVersion. Values such as "1.10" and "1.9" are not compared or
        /// ordered here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string FileVersion
        {
            get
            {
                return _FileVersion;
            }
            set
            {
                OnFileVersionChanging(value);
                ReportPropertyChanging("FileVersion");
                _FileVersion = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FileVersion");
                OnFileVersionChanged();
            }
        }
        private string _FileVersion;
        partial void OnFileVersionChanging(string value);
        partial void OnFileVersionChanged();
    
        /// <summary>
        /// Stored verbatim. Nothing checks that it is an existing path or that it matches
        /// AssemblyName.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string AssemblyPath
        {
            get
            {
                return _AssemblyPath;
            }
            set
            {
                OnAssemblyPathChanging(value);
                ReportPropertyChanging("AssemblyPath");
                _AssemblyPath = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AssemblyPath");
                OnAssemblyPathChanged();
            }
        }
        private string _AssemblyPath;
        partial void OnAssemblyPathChanging(string value);
        partial void OnAssemblyPathChanged();
    
        /// <summary>
        /// No length or character check is applied, so any string, empty or null is stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string PublicKeyToken
        {
            get
            {
                return _PublicKeyToken;
            }
            set
            {
                OnPublicKeyTokenChanging(value);
                ReportPropertyChanging("PublicKeyToken");
                // SetValidValue with true passes the value straight through.
                _PublicKeyToken = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PublicKeyToken");
                OnPublicKeyTokenChanged();
            }
        }
        private string _PublicKeyToken;
        partial void OnPublicKeyTokenChanging(string value);
        partial void OnPublicKeyTokenChanged();
    
        /// <summary>
        /// Not validated as a URI. Relative text, absolute text or null are all accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string StreamURL
        {
            get
            {
                return _StreamURL;
            }
            set
            {
                // This setter has no equality guard, so re-assigning the same URL still runs both
                // hooks and reports.
                OnStreamURLChanging(value);
                ReportPropertyChanging("StreamURL");
                _StreamURL = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StreamURL");
                OnStreamURLChanged();
            }
        }
        private string _StreamURL;
        partial void OnStreamURLChanging(string value);
        partial void OnStreamURLChanged();
    
        /// <summary>
        /// Nullable timestamp with no default supplied by the setter.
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
                // The store sits between the reports, so changing listeners read the previous
                // date.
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
                // Audit strings accept null, and this setter fills in no user or host itself.
                OnCreatedByUserChanging(value);
                ReportPropertyChanging("CreatedByUser");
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
    
        /// <summary>
        /// Like CreatedDate, this timestamp is nullable and is neither updated by the other setters
        /// nor derived from them.
        /// </summary>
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
                // True allows null, matching IsNullable=true on the attribute.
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
                // Even an unchanged host string is reported, so a tracked command can be marked
                // modified by re-assignment alone.
                _ModifiedByHost = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void OnModifiedByHostChanging(string value);
        partial void OnModifiedByHostChanged();
    }
}
