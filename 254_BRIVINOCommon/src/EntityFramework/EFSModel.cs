/*
 * Defines three Entity Framework entity classes, MeteringLog, MeteringStatusType and Node, whose
 * instances the object context materializes from the EFSModel conceptual model and saves back to
 * it. Each scalar property keeps its value in a private field and wraps every write in
 * ReportPropertyChanging and ReportPropertyChanged, so the context's change tracker sees the
 * write. StructuralObject.SetValidValue rejects null for the columns that the attributes mark as
 * non-nullable. Navigation properties have no fields of their own; they go through the entity's
 * RelationshipManager, keyed by relationship name and target role, so the single-item and
 * collection views of one relationship share a single tracked link. The factory methods build
 * instances that this code does not attach to any context.
 */
namespace BRIVINO.Common.EntityFramework
{
    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MeteringLog")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class MeteringLog : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new MeteringLog object.
        /// </summary>
        /// <param name="meteringLogID">Initial value of the MeteringLogID property.</param>
        /// <param name="logEntry">Initial value of the LogEntry property.</param>
        public static MeteringLog CreateMeteringLog(global::System.Int32 meteringLogID, global::System.String logEntry)
        {
            // Builds an entity with only the two required values set; every other property stays
            // at its field default, which is null for the dates and audit strings. Both
            // assignments go through the property setters, so the null check applies here too:
            // CreateMeteringLog(5, null) throws ConstraintException from the LogEntry setter, and
            // no object is returned.
            MeteringLog meteringLog = new MeteringLog();
            meteringLog.MeteringLogID = meteringLogID;
            meteringLog.LogEntry = logEntry;
            return meteringLog;
        }

        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 MeteringLogID
        {
            get
            {
                return _MeteringLogID;
            }
            set
            {
                // This comparison matters because MeteringLogID is the entity key. The change
                // tracker refuses key changes on an entity it already tracks, unless that entity
                // was newly added. Skipping the notifications when the value is unchanged lets
                // code reassign the same ID to an attached entity without an exception; only a
                // different value, such as 7 replaced by 8, reaches ReportPropertyChanging.
                if (_MeteringLogID != value)
                {
                    // ReportPropertyChanging has to run before the field is written, and
                    // ReportPropertyChanged after it. This order lets the tracker capture the old
                    // value first and then record the new one; swapping or dropping either call
                    // breaks original-value tracking.
                    ReportPropertyChanging("MeteringLogID");
                    // For a non-nullable value type, SetValidValue returns its argument unchanged,
                    // so an Int32 is stored exactly as given.
                    _MeteringLogID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MeteringLogID");
                }
            }
        }
        /// <summary>
        /// These are the backing fields for the scalar properties. A MeteringLog created with new
        /// rather than with CreateMeteringLog starts with ID 0 and a null _LogEntry, even though
        /// the model treats LogEntry as required; the null check runs only when a value passes
        /// through the setter.
        /// </summary>
        private global::System.Int32 _MeteringLogID;
        private global::System.String _LogEntry;
        /// <summary>
        /// Nullable DateTime fields start as null, so a new entity carries no dates until a caller
        /// assigns them.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String LogEntry
        {
            get
            {
                return _LogEntry;
            }
            set
            {
                // Unlike the key setter, this setter has no equality check, so assigning the
                // current text still raises both notifications.
                ReportPropertyChanging("LogEntry");
                // The false argument makes SetValidValue throw ConstraintException on null, which
                // matches IsNullable=false above; an empty string still passes. When the exception
                // is thrown, ReportPropertyChanging has already run, but the field keeps its old
                // value and ReportPropertyChanged is not reached.
                _LogEntry = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LogEntry");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                // For a Nullable<DateTime>, SetValidValue passes the value through unchanged, null
                // included, so CreatedDate can be cleared.
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }
        /// <summary>
        /// The audit fields that follow are filled by no code in this class; they hold only what a
        /// caller assigns.
        /// </summary>
        private global::System.String _CreatedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                ReportPropertyChanging("CreatedByUser");
                // The true argument lets null through, in line with IsNullable=true on this
                // column, and the write is still reported to the tracker.
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
            }
        }
        private global::System.String _CreatedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByHost
        {
            get
            {
                return _CreatedByHost;
            }
            set
            {
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate
        {
            get
            {
                return _ModifiedDate;
            }
            set
            {
                ReportPropertyChanging("ModifiedDate");
                // No code here changes ModifiedDate when other properties change, so it keeps
                // whatever value a caller last assigned, or null.
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
            }
        }
        private global::System.String _ModifiedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByUser
        {
            get
            {
                return _ModifiedByUser;
            }
            set
            {
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
            }
        }
        private global::System.String _ModifiedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByHost
        {
            get
            {
                return _ModifiedByHost;
            }
            set
            {
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringLog_MeteringAction", "MeteringAction")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MeteringAction MeteringAction
        {
            get
            {
                // Reads the single entity at the MeteringAction end of
                // FK_MeteringLog_MeteringAction through the relationship manager rather than from
                // a field. The result can be null when the related MeteringAction has not been
                // loaded or attached. The relationship and role strings must stay identical in
                // this getter, the setter and MeteringActionReference, because all three address
                // the same EntityReference.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MeteringAction>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringAction").Value;
            }
            // Assigning writes the reference's Value. Assigning null removes the link only; it
            // does not delete the MeteringAction entity itself.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MeteringAction>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringAction").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<MeteringAction> MeteringActionReference
        {
            get
            {
                // Returns the EntityReference itself. Its Load, IsLoaded and EntityKey members let
                // a caller fetch or identify the related MeteringAction without going through the
                // MeteringAction property.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MeteringAction>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringAction");
            }
            set
            {
                // A null value is ignored, so a serializer that supplies no reference leaves the
                // current one in place. A non-null reference is bound to this entity by
                // InitializeRelatedReference, under the same relationship and role that the getter
                // uses.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<MeteringAction>("EFSModel.FK_MeteringLog_MeteringAction", "MeteringAction", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="MeteringStatusType")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class MeteringStatusType : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new MeteringStatusType object.
        /// </summary>
        /// <param name="meteringStatusTypeID">Initial value of the MeteringStatusTypeID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="displayName">Initial value of the DisplayName property.</param>
        public static MeteringStatusType CreateMeteringStatusType(global::System.Int32 meteringStatusTypeID, global::System.String name, global::System.String displayName)
        {
            // Follows the same pattern as CreateMeteringLog, with three required values that all
            // pass through setters. A null name or displayName therefore throws before the
            // instance is returned; for example, CreateMeteringStatusType(2, "Open", null) fails
            // in the DisplayName setter.
            MeteringStatusType meteringStatusType = new MeteringStatusType();
            meteringStatusType.MeteringStatusTypeID = meteringStatusTypeID;
            meteringStatusType.Name = name;
            meteringStatusType.DisplayName = displayName;
            return meteringStatusType;
        }

        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 MeteringStatusTypeID
        {
            get
            {
                return _MeteringStatusTypeID;
            }
            set
            {
                // This is the same key guard as MeteringLogID. Setting 3 on an attached entity
                // whose ID is already 3 raises no notifications, while setting 4 reaches the
                // tracker, which refuses key changes on tracked entities that were not newly
                // added.
                if (_MeteringStatusTypeID != value)
                {
                    ReportPropertyChanging("MeteringStatusTypeID");
                    _MeteringStatusTypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MeteringStatusTypeID");
                }
            }
        }
        /// <summary>
        /// _Name and _DisplayName back required columns, yet both start as null in a
        /// MeteringStatusType built with new instead of the factory.
        /// </summary>
        private global::System.Int32 _MeteringStatusTypeID;
        private global::System.String _Name;
        private global::System.String _DisplayName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // Name and DisplayName are both required. The false argument makes SetValidValue
                // throw on null but accept any non-null string, including an empty one.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                ReportPropertyChanging("DisplayName");
                // DisplayName follows the same rule as Name. The two values are stored separately,
                // and nothing here keeps them in step.
                _DisplayName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DisplayName");
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }
        private global::System.String _CreatedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                ReportPropertyChanging("CreatedByUser");
                // The audit strings of MeteringStatusType accept null just as MeteringLog's do;
                // only the key, Name and DisplayName are required.
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
            }
        }
        private global::System.String _CreatedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByHost
        {
            get
            {
                return _CreatedByHost;
            }
            set
            {
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate
        {
            get
            {
                return _ModifiedDate;
            }
            set
            {
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
            }
        }
        private global::System.String _ModifiedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByUser
        {
            get
            {
                return _ModifiedByUser;
            }
            set
            {
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
            }
        }
        private global::System.String _ModifiedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByHost
        {
            get
            {
                return _ModifiedByHost;
            }
            set
            {
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringAction_MeteringStatusType", "MeteringAction")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<MeteringAction> MeteringActions
        {
            get
            {
                // Returns the many end of FK_MeteringAction_MeteringStatusType as an
                // EntityCollection owned by the relationship manager, and hands back the same
                // collection on every get for this entity. Adding or removing MeteringAction items
                // changes the links the context will save, not the MeteringAction rows themselves.
                // The collection may hold only the items loaded so far; Load fetches the rest.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MeteringAction>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringAction");
            }
            set
            {
                // A null collection is ignored. A non-null one is attached through
                // InitializeRelatedCollection, which lets a deserialized collection become this
                // entity's end of the relationship.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MeteringAction>("EFSModel.FK_MeteringAction_MeteringStatusType", "MeteringAction", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="Node")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Node : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Node object.
        /// </summary>
        /// <param name="nodeID">Initial value of the NodeID property.</param>
        /// <param name="brokerID">Initial value of the BrokerID property.</param>
        /// <param name="machineName">Initial value of the MachineName property.</param>
        public static Node CreateNode(global::System.Int32 nodeID, global::System.String brokerID, global::System.String machineName)
        {
            // BrokerID and MachineName are the required strings. The key setter checks only for
            // change, not range, so CreateNode(0, "b", "m") is accepted and skips the key
            // notifications, because the field already holds 0.
            Node node = new Node();
            node.NodeID = nodeID;
            node.BrokerID = brokerID;
            node.MachineName = machineName;
            return node;
        }

        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 NodeID
        {
            get
            {
                return _NodeID;
            }
            set
            {
                // This is the same key guard as in the other two entities. It lets code reassign
                // an unchanged NodeID to an attached Node without triggering the tracker's refusal
                // of key changes.
                if (_NodeID != value)
                {
                    ReportPropertyChanging("NodeID");
                    _NodeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NodeID");
                }
            }
        }
        /// <summary>
        /// _LastLogon is the only scalar field that the other two entities in this file lack. Like
        /// the audit dates, it stays null until a caller assigns it.
        /// </summary>
        private global::System.Int32 _NodeID;
        private global::System.String _BrokerID;
        private global::System.String _MachineName;
        private global::System.Nullable<global::System.DateTime> _LastLogon;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String BrokerID
        {
            get
            {
                return _BrokerID;
            }
            set
            {
                ReportPropertyChanging("BrokerID");
                // The false argument makes a null BrokerID throw ConstraintException. This holds
                // whether the value arrives through CreateNode or a direct assignment, and after
                // the throw the previous value stays in the field.
                _BrokerID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("BrokerID");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String MachineName
        {
            get
            {
                return _MachineName;
            }
            set
            {
                ReportPropertyChanging("MachineName");
                // MachineName is required in the same way as BrokerID: any non-null string passes,
                // and null throws.
                _MachineName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MachineName");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> LastLogon
        {
            get
            {
                return _LastLogon;
            }
            set
            {
                ReportPropertyChanging("LastLogon");
                // LastLogon accepts null or any DateTime unchanged; nothing in this class assigns
                // it.
                _LastLogon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastLogon");
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }
        private global::System.String _CreatedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                ReportPropertyChanging("CreatedByUser");
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
            }
        }
        private global::System.String _CreatedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String CreatedByHost
        {
            get
            {
                return _CreatedByHost;
            }
            set
            {
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
            }
        }
        private global::System.Nullable<global::System.DateTime> _ModifiedDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ModifiedDate
        {
            get
            {
                return _ModifiedDate;
            }
            set
            {
                ReportPropertyChanging("ModifiedDate");
                _ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ModifiedDate");
            }
        }
        private global::System.String _ModifiedByUser;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByUser
        {
            get
            {
                return _ModifiedByUser;
            }
            set
            {
                ReportPropertyChanging("ModifiedByUser");
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
            }
        }
        private global::System.String _ModifiedByHost;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ModifiedByHost
        {
            get
            {
                return _ModifiedByHost;
            }
            set
            {
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_InstalledProduct_Node", "InstalledProduct")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<InstalledProduct> InstalledProduct
        {
            get
            {
                // This is the many end of FK_InstalledProduct_Node. The property name is singular,
                // but it holds a collection of InstalledProduct entities.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<InstalledProduct>("EFSModel.FK_InstalledProduct_Node", "InstalledProduct");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<InstalledProduct>("EFSModel.FK_InstalledProduct_Node", "InstalledProduct", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_NodeParent", "Node1")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<Node> Node1
        {
            get
            {
                // Node1 and Node2 are the two ends of the same self-referencing relationship,
                // FK_Node_NodeParent. Node1 is the many end, under role Node1; Node2 is the single
                // end, under role Node. The relationship manager fixes up both ends in memory, so
                // setting a.Node2 = b also places a in b.Node1.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Node>("EFSModel.FK_Node_NodeParent", "Node1");
            }
            set
            {
                // A null value is ignored; a non-null collection is bound as this node's Node1 end
                // of FK_Node_NodeParent.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Node>("EFSModel.FK_Node_NodeParent", "Node1", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_NodeParent", "Node")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Node Node2
        {
            get
            {
                // The role string here is "Node", not "Node2", because the property name and the
                // role name differ. Renaming the property must leave the string alone, and the
                // string must match Node2Reference, or the two views of the link would address
                // different ends.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_Node_NodeParent", "Node").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_Node_NodeParent", "Node").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Node> Node2Reference
        {
            get
            {
                // Returns the same EntityReference that Node2 reads. Use it when the related
                // node's key, or a Load call, is needed rather than the node itself.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_Node_NodeParent", "Node");
            }
            set
            {
                // A null value is ignored; a non-null reference becomes this node's single end of
                // FK_Node_NodeParent, with the role "Node" as in the getter.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Node>("EFSModel.FK_Node_NodeParent", "Node", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_Practice", "Practice")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Practice Practice
        {
            get
            {
                // The Practice is reached only through this reference. Assigning null removes the
                // link to the Practice without deleting that entity.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Node_Practice", "Practice").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Node_Practice", "Practice").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<Practice> PracticeReference
        {
            get
            {
                // Exposes the EntityReference behind Practice, under the same relationship and
                // role strings.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Practice>("EFSModel.FK_Node_Practice", "Practice");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Practice>("EFSModel.FK_Node_Practice", "Practice", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeTypeDefinition_Node", "NodeTypeDefinition")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<NodeTypeDefinition> NodeTypeDefinition
        {
            get
            {
                // This is the many end of FK_NodeTypeDefinition_Node. Like InstalledProduct, it
                // has a singular name but holds a collection that only the relationship manager
                // stores.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NodeTypeDefinition>("EFSModel.FK_NodeTypeDefinition_Node", "NodeTypeDefinition");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NodeTypeDefinition>("EFSModel.FK_NodeTypeDefinition_Node", "NodeTypeDefinition", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeInstallNotification_Node", "NodeInstallNotification")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<NodeInstallNotification> NodeInstallNotification
        {
            get
            {
                // This is the many end of FK_NodeInstallNotification_Node. Adding or removing
                // items here changes links, not the notification rows themselves.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NodeInstallNotification>("EFSModel.FK_NodeInstallNotification_Node", "NodeInstallNotification");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NodeInstallNotification>("EFSModel.FK_NodeInstallNotification_Node", "NodeInstallNotification", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_MeteringAction_NodeID", "MeteringAction")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<MeteringAction> MeteringActions
        {
            get
            {
                // FK_MeteringAction_NodeID is a separate relationship from the
                // FK_MeteringAction_MeteringStatusType used by MeteringStatusType.MeteringActions.
                // Adding a MeteringAction here does not touch its status-type link, because the
                // two are tracked independently.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MeteringAction>("EFSModel.FK_MeteringAction_NodeID", "MeteringAction");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MeteringAction>("EFSModel.FK_MeteringAction_NodeID", "MeteringAction", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Node_EFSUpdate", "EFSUpdate")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EFSUpdate EFSUpdate
        {
            get
            {
                // This is the single end of FK_Node_EFSUpdate. It can be null when no EFSUpdate is
                // linked or loaded, and assigning null removes the link only.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EFSUpdate>("EFSModel.FK_Node_EFSUpdate", "EFSUpdate").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EFSUpdate>("EFSModel.FK_Node_EFSUpdate", "EFSUpdate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<EFSUpdate> EFSUpdateReference
        {
            get
            {
                // Exposes the EntityReference behind EFSUpdate, and must use the same relationship
                // and role strings as the EFSUpdate property.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EFSUpdate>("EFSModel.FK_Node_EFSUpdate", "EFSUpdate");
            }
            set
            {
                // As with the other reference setters, null is ignored; a non-null reference is
                // bound to this node under FK_Node_EFSUpdate and the role "EFSUpdate".
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<EFSUpdate>("EFSModel.FK_Node_EFSUpdate", "EFSUpdate", value);
                }
            }
        }

        #endregion
    }

    #endregion

    
}
