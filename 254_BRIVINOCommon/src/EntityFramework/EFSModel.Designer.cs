using System;
using System.Data.Objects.DataClasses;

namespace BRIVINO.Common.EntityFramework
{
	/// <summary>
	/// There are no comments for MD5HashTable in the schema.
	/// </summary>
	/// <KeyProperties>
	/// ID
	/// </KeyProperties>
	[Serializable()]
	[System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MD5HashTable")]
	[System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class MD5HashTable : System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new MD5HashTable object.
		/// </summary>
		/// <param name="id">Initial value of the ID property.</param>
		public static MD5HashTable CreateMD5HashTable(int id)
		{
			MD5HashTable mD5HashTable = new MD5HashTable();
			mD5HashTable.ID = id;
			return mD5HashTable;
		}

		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// There are no comments for Property ID in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				if (_ID != value)
				{
					OnIDChanging(value);
					ReportPropertyChanging("ID");
					_ID = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ID");
					OnIDChanged();
				}
			}
		}
		private int _ID;
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		
		/// <summary>
		/// There are no comments for Property MD5FileName in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string MD5FileName
		{
			get
			{
				return _MD5FileName;
			}
			set
			{
				OnMD5FileNameChanging(value);
				ReportPropertyChanging("MD5FileName");
				_MD5FileName = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("MD5FileName");
				OnMD5FileNameChanged();
			}
		}
		private string _MD5FileName;
		partial void OnMD5FileNameChanging(string value);
		partial void OnMD5FileNameChanged();
		
		/// <summary>
		/// There are no comments for Property MD5Hash in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string MD5Hash
		{
			get
			{
				return _MD5Hash;
			}
			set
			{
				OnMD5HashChanging(value);
				ReportPropertyChanging("MD5Hash");
				_MD5Hash = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("MD5Hash");
				OnMD5HashChanged();
			}
		}
		private string _MD5Hash;
		partial void OnMD5HashChanging(string value);
		partial void OnMD5HashChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property CreatedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
				_CreatedByUser = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CreatedByUser");
				OnCreatedByUserChanged();
			}
		}
		private string _CreatedByUser;
		partial void OnCreatedByUserChanging(string value);
		partial void OnCreatedByUserChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		/// There are no comments for Property ModifiedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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

		#endregion
	
	}
	
	/// <summary>
	/// There are no comments for BRIVINO_EFSSchemaModel.MeteringAction in the schema.
	/// </summary>
	/// <KeyProperties>
	/// MeteringActionID
	/// </KeyProperties>
	[Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MeteringAction")]
	public partial class MeteringAction : System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new MeteringAction object.
		/// </summary>
		/// <param name="meteringActionID">Initial value of the MeteringActionID property.</param>
		/// <param name="restartAttempts">Initial value of the RestartAttempts property.</param>
		/// <param name="active">Initial value of the Active property.</param>
		public static MeteringAction CreateMeteringAction(int meteringActionID, int restartAttempts, bool active)
		{
			MeteringAction meteringAction = new MeteringAction();
			meteringAction.MeteringActionID = meteringActionID;
			meteringAction.RestartAttempts = restartAttempts;
			meteringAction.Active = active;
			return meteringAction;
		}

		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// There are no comments for Property MeteringActionID in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int MeteringActionID
		{
			get
			{
				return _MeteringActionID;
			}
			set
			{
				if (_MeteringActionID != value)
				{
					OnMeteringActionIDChanging(value);
					ReportPropertyChanging("MeteringActionID");
					_MeteringActionID = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MeteringActionID");
					OnMeteringActionIDChanged();
				}
			}
		}
		private int _MeteringActionID;
		partial void OnMeteringActionIDChanging(int value);
		partial void OnMeteringActionIDChanged();
		
		/// <summary>
		/// There are no comments for Property RestartAttempts in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int RestartAttempts
		{
			get
			{
				return _RestartAttempts;
			}
			set
			{
				OnRestartAttemptsChanging(value);
				ReportPropertyChanging("RestartAttempts");
				_RestartAttempts = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("RestartAttempts");
				OnRestartAttemptsChanged();
			}
		}
		private int _RestartAttempts;
		partial void OnRestartAttemptsChanging(int value);
		partial void OnRestartAttemptsChanged();
		
		/// <summary>
		/// There are no comments for Property StartTime in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Nullable<global::System.DateTime> StartTime
		{
			get
			{
				return _StartTime;
			}
			set
			{
				OnStartTimeChanging(value);
				ReportPropertyChanging("StartTime");
				_StartTime = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("StartTime");
				OnStartTimeChanged();
			}
		}
		private Nullable<global::System.DateTime> _StartTime;
		partial void OnStartTimeChanging(Nullable<global::System.DateTime> value);
		partial void OnStartTimeChanged();
		
		/// <summary>
		/// There are no comments for Property CompletedTime in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Nullable<global::System.DateTime> CompletedTime
		{
			get
			{
				return _CompletedTime;
			}
			set
			{
				OnCompletedTimeChanging(value);
				ReportPropertyChanging("CompletedTime");
				_CompletedTime = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("CompletedTime");
				OnCompletedTimeChanged();
			}
		}
		private Nullable<global::System.DateTime> _CompletedTime;
		partial void OnCompletedTimeChanging(Nullable<global::System.DateTime> value);
		partial void OnCompletedTimeChanged();
		
		/// <summary>
		/// There are no comments for Property Active in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool Active
		{
			get
			{
				return _Active;
			}
			set
			{
				OnActiveChanging(value);
				ReportPropertyChanging("Active");
				_Active = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("Active");
				OnActiveChanged();
			}
		}
		private bool _Active;
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property CreatedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
				_CreatedByUser = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CreatedByUser");
				OnCreatedByUserChanged();
			}
		}
		private string _CreatedByUser;
		partial void OnCreatedByUserChanging(string value);
		partial void OnCreatedByUserChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		/// There are no comments for Property ModifiedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		#endregion
		#region Navigation Properties
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringAction_MeteringStatusType", "MeteringStatusType")]
		public BRIVINO.Common.EntityFramework.MeteringStatusType MeteringStatusType
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.MeteringStatusType>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringStatusType").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.MeteringStatusType>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringStatusType").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.ComponentModel.Browsable(false)]
		public EntityReference<BRIVINO.Common.EntityFramework.MeteringStatusType> MeteringStatusTypeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.MeteringStatusType>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringStatusType");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<BRIVINO.Common.EntityFramework.MeteringStatusType>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringStatusType", value);
				}
			}
		}
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringAction_NodeID", "Node")]
		public BRIVINO.Common.EntityFramework.Node Node
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_MeteringAction_NodeID", "Node").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_MeteringAction_NodeID", "Node").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.ComponentModel.Browsable(false)]
		public EntityReference<BRIVINO.Common.EntityFramework.Node> NodeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_MeteringAction_NodeID", "Node");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<BRIVINO.Common.EntityFramework.Node>("EFSModel.FK_MeteringAction_NodeID", "Node", value);
				}
			}
		}
		
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringLog_MeteringAction", "MeteringLog")]
		public EntityCollection<BRIVINO.Common.EntityFramework.MeteringLog> MeteringLogs
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<BRIVINO.Common.EntityFramework.MeteringLog>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringLog");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<BRIVINO.Common.EntityFramework.MeteringLog>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringLog", value);
				}
			}
		}

		#endregion
	}
	
	/// <summary>
	/// There are no comments for MeteringActivityOverride in the schema.
	/// </summary>
	/// <KeyProperties>
	/// MeteringActivityOverrideID
	/// </KeyProperties>
	[Serializable()]
	[System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MeteringActivityOverride")]
	[System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public partial class MeteringActivityOverride : System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new MeteringActivityOverride object.
		/// </summary>
		/// <param name="meteringActivityOverrideID">Initial value of the MeteringActivityOverrideID property.</param>
		/// <param name="active">Initial value of the Active property.</param>
		/// <param name="intervalStart">Initial value of the IntervalStart property.</param>
		/// <param name="intervalStop">Initial value of the IntervalStop property.</param>
		public static MeteringActivityOverride CreateMeteringActivityOverride(int meteringActivityOverrideID, bool active, global::System.DateTime intervalStart, global::System.DateTime intervalStop)
		{
			MeteringActivityOverride meteringActivityOverride = new MeteringActivityOverride();
			meteringActivityOverride.MeteringActivityOverrideID = meteringActivityOverrideID;
			meteringActivityOverride.Active = active;
			meteringActivityOverride.IntervalStart = intervalStart;
			meteringActivityOverride.IntervalStop = intervalStop;
			return meteringActivityOverride;
		}

		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// There are no comments for Property MeteringActivityOverrideID in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int MeteringActivityOverrideID
		{
			get
			{
				return _MeteringActivityOverrideID;
			}
			set
			{
				if (_MeteringActivityOverrideID != value)
				{
					OnMeteringActivityOverrideIDChanging(value);
					ReportPropertyChanging("MeteringActivityOverrideID");
					_MeteringActivityOverrideID = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MeteringActivityOverrideID");
					OnMeteringActivityOverrideIDChanged();
				}
			}
		}
		private int _MeteringActivityOverrideID;
		partial void OnMeteringActivityOverrideIDChanging(int value);
		partial void OnMeteringActivityOverrideIDChanged();
		
		/// <summary>
		/// There are no comments for Property Active in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public bool Active
		{
			get
			{
				return _Active;
			}
			set
			{
				OnActiveChanging(value);
				ReportPropertyChanging("Active");
				_Active = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("Active");
				OnActiveChanged();
			}
		}
		private bool _Active;
		partial void OnActiveChanging(bool value);
		partial void OnActiveChanged();
		
		/// <summary>
		/// There are no comments for Property IntervalStart in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime IntervalStart
		{
			get
			{
				return _IntervalStart;
			}
			set
			{
				OnIntervalStartChanging(value);
				ReportPropertyChanging("IntervalStart");
				_IntervalStart = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IntervalStart");
				OnIntervalStartChanged();
			}
		}
		private global::System.DateTime _IntervalStart;
		partial void OnIntervalStartChanging(global::System.DateTime value);
		partial void OnIntervalStartChanged();
		
		/// <summary>
		/// There are no comments for Property IntervalStop in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime IntervalStop
		{
			get
			{
				return _IntervalStop;
			}
			set
			{
				OnIntervalStopChanging(value);
				ReportPropertyChanging("IntervalStop");
				_IntervalStop = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IntervalStop");
				OnIntervalStopChanged();
			}
		}
		private global::System.DateTime _IntervalStop;
		partial void OnIntervalStopChanging(global::System.DateTime value);
		partial void OnIntervalStopChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property CreatedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
				_CreatedByUser = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CreatedByUser");
				OnCreatedByUserChanged();
			}
		}
		private string _CreatedByUser;
		partial void OnCreatedByUserChanging(string value);
		partial void OnCreatedByUserChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		/// There are no comments for Property ModifiedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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

		#endregion
	
	}
	
	/// <summary>
	/// There are no comments for MeteringConfiguration in the schema.
	/// </summary>
	/// <KeyProperties>
	/// MeteringConfigurationID
	/// </KeyProperties>
	[Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MeteringConfiguration")]
	public partial class MeteringConfiguration : System.Data.Objects.DataClasses.EntityObject
	{
		#region Factory Method
		
		/// <summary>
		/// Create a new MeteringConfiguration object.
		/// </summary>
		/// <param name="meteringConfigurationID">Initial value of the MeteringConfigurationID property.</param>
		/// <param name="numberConcurrentUpdated">Initial value of the NumberConcurrentUpdated property.</param>
		/// <param name="numberAttemptsBeforeFailure">Initial value of the NumberAttemptsBeforeFailure property.</param>
		/// <param name="restartWindowsServicePingInterval">Initial value of the RestartWindowsServicePingInterval property.</param>
		/// <param name="restartWindowsServiceWaitInterval">Initial value of the RestartWindowsServiceWaitInterval property.</param>
		/// <param name="intervalStart">Initial value of the IntervalStart property.</param>
		/// <param name="intervalStop">Initial value of the IntervalStop property.</param>
		/// <param name="meteringSleep">Initial value of the MeteringSleep property.</param>
		public static MeteringConfiguration CreateMeteringConfiguration(int meteringConfigurationID, int numberConcurrentUpdated, int numberAttemptsBeforeFailure, int restartWindowsServicePingInterval, int restartWindowsServiceWaitInterval, global::System.TimeSpan intervalStart, global::System.TimeSpan intervalStop, int meteringSleep)
		{
			MeteringConfiguration meteringConfiguration = new MeteringConfiguration();
			meteringConfiguration.MeteringConfigurationID = meteringConfigurationID;
			meteringConfiguration.NumberConcurrentUpdated = numberConcurrentUpdated;
			meteringConfiguration.NumberAttemptsBeforeFailure = numberAttemptsBeforeFailure;
			meteringConfiguration.RestartWindowsServicePingInterval = restartWindowsServicePingInterval;
			meteringConfiguration.RestartWindowsServiceWaitInterval = restartWindowsServiceWaitInterval;
			meteringConfiguration.IntervalStart = intervalStart;
			meteringConfiguration.IntervalStop = intervalStop;
			meteringConfiguration.MeteringSleep = meteringSleep;
			return meteringConfiguration;
		}

		#endregion
		#region Primitive Properties
		
		/// <summary>
		/// There are no comments for Property MeteringConfigurationID in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int MeteringConfigurationID
		{
			get
			{
				return _MeteringConfigurationID;
			}
			set
			{
				if (_MeteringConfigurationID != value)
				{
					OnMeteringConfigurationIDChanging(value);
					ReportPropertyChanging("MeteringConfigurationID");
					_MeteringConfigurationID = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MeteringConfigurationID");
					OnMeteringConfigurationIDChanged();
				}
			}
		}
		private int _MeteringConfigurationID;
		partial void OnMeteringConfigurationIDChanging(int value);
		partial void OnMeteringConfigurationIDChanged();
		
		/// <summary>
		/// There are no comments for Property NumberConcurrentUpdated in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int NumberConcurrentUpdated
		{
			get
			{
				return _NumberConcurrentUpdated;
			}
			set
			{
				OnNumberConcurrentUpdatedChanging(value);
				ReportPropertyChanging("NumberConcurrentUpdated");
				_NumberConcurrentUpdated = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("NumberConcurrentUpdated");
				OnNumberConcurrentUpdatedChanged();
			}
		}
		private int _NumberConcurrentUpdated;
		partial void OnNumberConcurrentUpdatedChanging(int value);
		partial void OnNumberConcurrentUpdatedChanged();
		
		/// <summary>
		/// There are no comments for Property NumberAttemptsBeforeFailure in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int NumberAttemptsBeforeFailure
		{
			get
			{
				return _NumberAttemptsBeforeFailure;
			}
			set
			{
				OnNumberAttemptsBeforeFailureChanging(value);
				ReportPropertyChanging("NumberAttemptsBeforeFailure");
				_NumberAttemptsBeforeFailure = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("NumberAttemptsBeforeFailure");
				OnNumberAttemptsBeforeFailureChanged();
			}
		}
		private int _NumberAttemptsBeforeFailure;
		partial void OnNumberAttemptsBeforeFailureChanging(int value);
		partial void OnNumberAttemptsBeforeFailureChanged();
		
		/// <summary>
		/// There are no comments for Property RestartWindowsServicePingInterval in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int RestartWindowsServicePingInterval
		{
			get
			{
				return _RestartWindowsServicePingInterval;
			}
			set
			{
				OnRestartWindowsServicePingIntervalChanging(value);
				ReportPropertyChanging("RestartWindowsServicePingInterval");
				_RestartWindowsServicePingInterval = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("RestartWindowsServicePingInterval");
				OnRestartWindowsServicePingIntervalChanged();
			}
		}
		private int _RestartWindowsServicePingInterval;
		partial void OnRestartWindowsServicePingIntervalChanging(int value);
		partial void OnRestartWindowsServicePingIntervalChanged();
		
		/// <summary>
		/// There are no comments for Property RestartWindowsServiceWaitInterval in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int RestartWindowsServiceWaitInterval
		{
			get
			{
				return _RestartWindowsServiceWaitInterval;
			}
			set
			{
				OnRestartWindowsServiceWaitIntervalChanging(value);
				ReportPropertyChanging("RestartWindowsServiceWaitInterval");
				_RestartWindowsServiceWaitInterval = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("RestartWindowsServiceWaitInterval");
				OnRestartWindowsServiceWaitIntervalChanged();
			}
		}
		private int _RestartWindowsServiceWaitInterval;
		partial void OnRestartWindowsServiceWaitIntervalChanging(int value);
		partial void OnRestartWindowsServiceWaitIntervalChanged();
		
		/// <summary>
		/// There are no comments for Property IntervalStart in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.TimeSpan IntervalStart
		{
			get
			{
				return _IntervalStart;
			}
			set
			{
				OnIntervalStartChanging(value);
				ReportPropertyChanging("IntervalStart");
				_IntervalStart = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IntervalStart");
				OnIntervalStartChanged();
			}
		}
		private global::System.TimeSpan _IntervalStart;
		partial void OnIntervalStartChanging(global::System.TimeSpan value);
		partial void OnIntervalStartChanged();
		
		/// <summary>
		/// There are no comments for Property IntervalStop in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.TimeSpan IntervalStop
		{
			get
			{
				return _IntervalStop;
			}
			set
			{
				OnIntervalStopChanging(value);
				ReportPropertyChanging("IntervalStop");
				_IntervalStop = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("IntervalStop");
				OnIntervalStopChanged();
			}
		}
		private global::System.TimeSpan _IntervalStop;
		partial void OnIntervalStopChanging(global::System.TimeSpan value);
		partial void OnIntervalStopChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property CreatedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
				_CreatedByUser = StructuralObject.SetValidValue(value, true);
				ReportPropertyChanged("CreatedByUser");
				OnCreatedByUserChanged();
			}
		}
		private string _CreatedByUser;
		partial void OnCreatedByUserChanging(string value);
		partial void OnCreatedByUserChanged();
		
		/// <summary>
		/// There are no comments for Property CreatedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		/// There are no comments for Property ModifiedDate in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByUser in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		
		/// <summary>
		/// There are no comments for Property ModifiedByHost in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[System.Runtime.Serialization.DataMemberAttribute()]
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
		/// There are no comments for Property MeteringSleep in the schema.
		/// </summary>
		[System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int MeteringSleep
		{
			get
			{
				return _MeteringSleep;
			}
			set
			{
				OnMeteringSleepChanging(value);
				ReportPropertyChanging("MeteringSleep");
				_MeteringSleep = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("MeteringSleep");
				OnMeteringSleepChanged();
			}
		}
		private int _MeteringSleep;
		partial void OnMeteringSleepChanging(int value);
		partial void OnMeteringSleepChanged();

		#endregion
	
	}

}
