#pragma warning disable 1591

using System;

namespace BRIVINO.Common.EntityFramework {
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="Node_NodeHierarchy")]
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class Node_NodeHierarchy : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new Node_NodeHierarchy object.
        /// </summary>
        /// <param name="nodeID">Initial value of the NodeID property.</param>
        /// <param name="brokerID">Initial value of the BrokerID property.</param>
        /// <param name="brokerAddress">Initial value of the BrokerAddress property.</param>
        /// <param name="machineName">Initial value of the MachineName property.</param>
        public static Node_NodeHierarchy CreateNode_NodeHierarchy(int nodeID, string brokerID, string brokerAddress, string machineName) {
            Node_NodeHierarchy node_NodeHierarchy = new Node_NodeHierarchy();
            node_NodeHierarchy.NodeID = nodeID;
            node_NodeHierarchy.BrokerID = brokerID;
            node_NodeHierarchy.BrokerAddress = brokerAddress;
            node_NodeHierarchy.MachineName = machineName;
            return node_NodeHierarchy;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NodeID {
            get {
                return this._NodeID;
            }
            set {
                if ((this._NodeID != value)) {
                    this.NodeIDChanging(value);
                    this.ReportPropertyChanging("NodeID");
                    this._NodeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NodeID");
                    this.NodeIDChanged();
                }
            }
        }
        private int _NodeID;
        partial void NodeIDChanging(int value);
        partial void NodeIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> PracticeID {
            get {
                return this._PracticeID;
            }
            set {
                this.PracticeIDChanging(value);
                this.ReportPropertyChanging("PracticeID");
                this._PracticeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PracticeID");
                this.PracticeIDChanged();
            }
        }
        private Nullable<int> _PracticeID;
        partial void PracticeIDChanging(Nullable<int> value);
        partial void PracticeIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> NodeParentID {
            get {
                return this._NodeParentID;
            }
            set {
                this.NodeParentIDChanging(value);
                this.ReportPropertyChanging("NodeParentID");
                this._NodeParentID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("NodeParentID");
                this.NodeParentIDChanged();
            }
        }
        private Nullable<int> _NodeParentID;
        partial void NodeParentIDChanging(Nullable<int> value);
        partial void NodeParentIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BrokerID {
            get {
                return this._BrokerID;
            }
            set {
                if ((this._BrokerID != value)) {
                    this.BrokerIDChanging(value);
                    this.ReportPropertyChanging("BrokerID");
                    this._BrokerID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BrokerID");
                    this.BrokerIDChanged();
                }
            }
        }
        private string _BrokerID;
        partial void BrokerIDChanging(string value);
        partial void BrokerIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string BrokerAddress {
            get {
                return this._BrokerAddress;
            }
            set {
                if ((this._BrokerAddress != value)) {
                    this.BrokerAddressChanging(value);
                    this.ReportPropertyChanging("BrokerAddress");
                    this._BrokerAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("BrokerAddress");
                    this.BrokerAddressChanged();
                }
            }
        }
        private string _BrokerAddress;
        partial void BrokerAddressChanging(string value);
        partial void BrokerAddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentBrokerAddress {
            get {
                return this._ParentBrokerAddress;
            }
            set {
                this.ParentBrokerAddressChanging(value);
                this.ReportPropertyChanging("ParentBrokerAddress");
                this._ParentBrokerAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ParentBrokerAddress");
                this.ParentBrokerAddressChanged();
            }
        }
        private string _ParentBrokerAddress;
        partial void ParentBrokerAddressChanging(string value);
        partial void ParentBrokerAddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GrandParentBrokerAddress {
            get {
                return this._GrandParentBrokerAddress;
            }
            set {
                this.GrandParentBrokerAddressChanging(value);
                this.ReportPropertyChanging("GrandParentBrokerAddress");
                this._GrandParentBrokerAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("GrandParentBrokerAddress");
                this.GrandParentBrokerAddressChanged();
            }
        }
        private string _GrandParentBrokerAddress;
        partial void GrandParentBrokerAddressChanging(string value);
        partial void GrandParentBrokerAddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineName {
            get {
                return this._MachineName;
            }
            set {
                if ((this._MachineName != value)) {
                    this.MachineNameChanging(value);
                    this.ReportPropertyChanging("MachineName");
                    this._MachineName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("MachineName");
                    this.MachineNameChanged();
                }
            }
        }
        private string _MachineName;
        partial void MachineNameChanging(string value);
        partial void MachineNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> LastLogon {
            get {
                return this._LastLogon;
            }
            set {
                this.LastLogonChanging(value);
                this.ReportPropertyChanging("LastLogon");
                this._LastLogon = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LastLogon");
                this.LastLogonChanged();
            }
        }
        private Nullable<global::System.DateTime> _LastLogon;
        partial void LastLogonChanging(Nullable<global::System.DateTime> value);
        partial void LastLogonChanged();
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="NodeFilterGroups")]
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class NodeFilterGroups : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new NodeFilterGroups object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        /// <param name="gUID">Initial value of the GUID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="sQLNode">Initial value of the SQLNode property.</param>
        public static NodeFilterGroups CreateNodeFilterGroups(int id, string gUID, string name, string sQLNode) {
            NodeFilterGroups nodeFilterGroups = new NodeFilterGroups();
            nodeFilterGroups.ID = id;
            nodeFilterGroups.GUID = gUID;
            nodeFilterGroups.Name = name;
            nodeFilterGroups.SQLNode = sQLNode;
            return nodeFilterGroups;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this._ID;
            }
            set {
                if ((this._ID != value)) {
                    this.IDChanging(value);
                    this.ReportPropertyChanging("ID");
                    this._ID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ID");
                    this.IDChanged();
                }
            }
        }
        private int _ID;
        partial void IDChanging(int value);
        partial void IDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GUID {
            get {
                return this._GUID;
            }
            set {
                this.GUIDChanging(value);
                this.ReportPropertyChanging("GUID");
                this._GUID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("GUID");
                this.GUIDChanged();
            }
        }
        private string _GUID;
        partial void GUIDChanging(string value);
        partial void GUIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this._Name;
            }
            set {
                this.NameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
                this.NameChanged();
            }
        }
        private string _Name;
        partial void NameChanging(string value);
        partial void NameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SQLNode {
            get {
                return this._SQLNode;
            }
            set {
                this.SQLNodeChanging(value);
                this.ReportPropertyChanging("SQLNode");
                this._SQLNode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("SQLNode");
                this.SQLNodeChanged();
            }
        }
        private string _SQLNode;
        partial void SQLNodeChanging(string value);
        partial void SQLNodeChanged();
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="NodeInstallNotification")]
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class NodeInstallNotification : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new NodeInstallNotification object.
        /// </summary>
        /// <param name="nodeInstallNotificationID">Initial value of the NodeInstallNotificationID property.</param>
        /// <param name="notificationBrokerAddress">Initial value of the NotificationBrokerAddress property.</param>
        /// <param name="transactionID">Initial value of the TransactionID property.</param>
        public static NodeInstallNotification CreateNodeInstallNotification(int nodeInstallNotificationID, string notificationBrokerAddress, string transactionID) {
            NodeInstallNotification nodeInstallNotification = new NodeInstallNotification();
            nodeInstallNotification.NodeInstallNotificationID = nodeInstallNotificationID;
            nodeInstallNotification.NotificationBrokerAddress = notificationBrokerAddress;
            nodeInstallNotification.TransactionID = transactionID;
            return nodeInstallNotification;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NodeInstallNotificationID {
            get {
                return this._NodeInstallNotificationID;
            }
            set {
                if ((this._NodeInstallNotificationID != value)) {
                    this.NodeInstallNotificationIDChanging(value);
                    this.ReportPropertyChanging("NodeInstallNotificationID");
                    this._NodeInstallNotificationID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NodeInstallNotificationID");
                    this.NodeInstallNotificationIDChanged();
                }
            }
        }
        private int _NodeInstallNotificationID;
        partial void NodeInstallNotificationIDChanging(int value);
        partial void NodeInstallNotificationIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string NotificationBrokerAddress {
            get {
                return this._NotificationBrokerAddress;
            }
            set {
                this.NotificationBrokerAddressChanging(value);
                this.ReportPropertyChanging("NotificationBrokerAddress");
                this._NotificationBrokerAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("NotificationBrokerAddress");
                this.NotificationBrokerAddressChanged();
            }
        }
        private string _NotificationBrokerAddress;
        partial void NotificationBrokerAddressChanging(string value);
        partial void NotificationBrokerAddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                this.CreatedDateChanging(value);
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
                this.CreatedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreatedDate;
        partial void CreatedDateChanging(Nullable<global::System.DateTime> value);
        partial void CreatedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return this._CreatedByUser;
            }
            set {
                this.CreatedByUserChanging(value);
                this.ReportPropertyChanging("CreatedByUser");
                this._CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByUser");
                this.CreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void CreatedByUserChanging(string value);
        partial void CreatedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return this._CreatedByHost;
            }
            set {
                this.CreatedByHostChanging(value);
                this.ReportPropertyChanging("CreatedByHost");
                this._CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByHost");
                this.CreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void CreatedByHostChanging(string value);
        partial void CreatedByHostChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> ModifiedDate {
            get {
                return this._ModifiedDate;
            }
            set {
                this.ModifiedDateChanging(value);
                this.ReportPropertyChanging("ModifiedDate");
                this._ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifiedDate");
                this.ModifiedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ModifiedDate;
        partial void ModifiedDateChanging(Nullable<global::System.DateTime> value);
        partial void ModifiedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return this._ModifiedByUser;
            }
            set {
                this.ModifiedByUserChanging(value);
                this.ReportPropertyChanging("ModifiedByUser");
                this._ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByUser");
                this.ModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void ModifiedByUserChanging(string value);
        partial void ModifiedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return this._ModifiedByHost;
            }
            set {
                this.ModifiedByHostChanging(value);
                this.ReportPropertyChanging("ModifiedByHost");
                this._ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByHost");
                this.ModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void ModifiedByHostChanging(string value);
        partial void ModifiedByHostChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TransactionID {
            get {
                return this._TransactionID;
            }
            set {
                this.TransactionIDChanging(value);
                this.ReportPropertyChanging("TransactionID");
                this._TransactionID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TransactionID");
                this.TransactionIDChanged();
            }
        }
        private string _TransactionID;
        partial void TransactionIDChanging(string value);
        partial void TransactionIDChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeInstallNotification_Node", "Node")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnore()]
        public Node Node {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeInstallNotification_Node", "Node").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeInstallNotification_Node", "Node").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Node> NodeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeInstallNotification_Node", "Node");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Node>("EFSModel.FK_NodeInstallNotification_Node", "Node", value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="NodeType")]
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class NodeType : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new NodeType object.
        /// </summary>
        /// <param name="nodeTypeID">Initial value of the NodeTypeID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static NodeType CreateNodeType(int nodeTypeID, string name) {
            NodeType nodeType = new NodeType();
            nodeType.NodeTypeID = nodeTypeID;
            nodeType.Name = name;
            return nodeType;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NodeTypeID {
            get {
                return this._NodeTypeID;
            }
            set {
                if ((this._NodeTypeID != value)) {
                    this.NodeTypeIDChanging(value);
                    this.ReportPropertyChanging("NodeTypeID");
                    this._NodeTypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NodeTypeID");
                    this.NodeTypeIDChanged();
                }
            }
        }
        private int _NodeTypeID;
        partial void NodeTypeIDChanging(int value);
        partial void NodeTypeIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this._Name;
            }
            set {
                this.NameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
                this.NameChanged();
            }
        }
        private string _Name;
        partial void NameChanging(string value);
        partial void NameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                this.CreatedDateChanging(value);
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
                this.CreatedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreatedDate;
        partial void CreatedDateChanging(Nullable<global::System.DateTime> value);
        partial void CreatedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return this._CreatedByUser;
            }
            set {
                this.CreatedByUserChanging(value);
                this.ReportPropertyChanging("CreatedByUser");
                this._CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByUser");
                this.CreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void CreatedByUserChanging(string value);
        partial void CreatedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return this._CreatedByHost;
            }
            set {
                this.CreatedByHostChanging(value);
                this.ReportPropertyChanging("CreatedByHost");
                this._CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByHost");
                this.CreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void CreatedByHostChanging(string value);
        partial void CreatedByHostChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> ModifiedDate {
            get {
                return this._ModifiedDate;
            }
            set {
                this.ModifiedDateChanging(value);
                this.ReportPropertyChanging("ModifiedDate");
                this._ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifiedDate");
                this.ModifiedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ModifiedDate;
        partial void ModifiedDateChanging(Nullable<global::System.DateTime> value);
        partial void ModifiedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return this._ModifiedByUser;
            }
            set {
                this.ModifiedByUserChanging(value);
                this.ReportPropertyChanging("ModifiedByUser");
                this._ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByUser");
                this.ModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void ModifiedByUserChanging(string value);
        partial void ModifiedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return this._ModifiedByHost;
            }
            set {
                this.ModifiedByHostChanging(value);
                this.ReportPropertyChanging("ModifiedByHost");
                this._ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByHost");
                this.ModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void ModifiedByHostChanging(string value);
        partial void ModifiedByHostChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_DeploymentRequirement_NodeType", "DeploymentRequirement")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnore()]
        public global::System.Data.Objects.DataClasses.EntityCollection<DeploymentRequirement> DeploymentRequirement {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DeploymentRequirement>("EFSModel.FK_DeploymentRequirement_NodeType", "DeploymentRequirement");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DeploymentRequirement>("EFSModel.FK_DeploymentRequirement_NodeType", "DeploymentRequirement", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeTypeDefinition_NodeType", "NodeTypeDefinition")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnore()]
        public global::System.Data.Objects.DataClasses.EntityCollection<NodeTypeDefinition> NodeTypeDefinition {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NodeTypeDefinition>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeTypeDefinition");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NodeTypeDefinition>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeTypeDefinition", value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="NodeTypeDefinition")]
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class NodeTypeDefinition : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new NodeTypeDefinition object.
        /// </summary>
        /// <param name="nodeTypeDefinitionID">Initial value of the NodeTypeDefinitionID property.</param>
        public static NodeTypeDefinition CreateNodeTypeDefinition(int nodeTypeDefinitionID) {
            NodeTypeDefinition nodeTypeDefinition = new NodeTypeDefinition();
            nodeTypeDefinition.NodeTypeDefinitionID = nodeTypeDefinitionID;
            return nodeTypeDefinition;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NodeTypeDefinitionID {
            get {
                return this._NodeTypeDefinitionID;
            }
            set {
                if ((this._NodeTypeDefinitionID != value)) {
                    this.NodeTypeDefinitionIDChanging(value);
                    this.ReportPropertyChanging("NodeTypeDefinitionID");
                    this._NodeTypeDefinitionID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NodeTypeDefinitionID");
                    this.NodeTypeDefinitionIDChanged();
                }
            }
        }
        private int _NodeTypeDefinitionID;
        partial void NodeTypeDefinitionIDChanging(int value);
        partial void NodeTypeDefinitionIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                this.CreatedDateChanging(value);
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
                this.CreatedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CreatedDate;
        partial void CreatedDateChanging(Nullable<global::System.DateTime> value);
        partial void CreatedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByUser {
            get {
                return this._CreatedByUser;
            }
            set {
                this.CreatedByUserChanging(value);
                this.ReportPropertyChanging("CreatedByUser");
                this._CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByUser");
                this.CreatedByUserChanged();
            }
        }
        private string _CreatedByUser;
        partial void CreatedByUserChanging(string value);
        partial void CreatedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedByHost {
            get {
                return this._CreatedByHost;
            }
            set {
                this.CreatedByHostChanging(value);
                this.ReportPropertyChanging("CreatedByHost");
                this._CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByHost");
                this.CreatedByHostChanged();
            }
        }
        private string _CreatedByHost;
        partial void CreatedByHostChanging(string value);
        partial void CreatedByHostChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> ModifiedDate {
            get {
                return this._ModifiedDate;
            }
            set {
                this.ModifiedDateChanging(value);
                this.ReportPropertyChanging("ModifiedDate");
                this._ModifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ModifiedDate");
                this.ModifiedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ModifiedDate;
        partial void ModifiedDateChanging(Nullable<global::System.DateTime> value);
        partial void ModifiedDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByUser {
            get {
                return this._ModifiedByUser;
            }
            set {
                this.ModifiedByUserChanging(value);
                this.ReportPropertyChanging("ModifiedByUser");
                this._ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByUser");
                this.ModifiedByUserChanged();
            }
        }
        private string _ModifiedByUser;
        partial void ModifiedByUserChanging(string value);
        partial void ModifiedByUserChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedByHost {
            get {
                return this._ModifiedByHost;
            }
            set {
                this.ModifiedByHostChanging(value);
                this.ReportPropertyChanging("ModifiedByHost");
                this._ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ModifiedByHost");
                this.ModifiedByHostChanged();
            }
        }
        private string _ModifiedByHost;
        partial void ModifiedByHostChanging(string value);
        partial void ModifiedByHostChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeTypeDefinition_Node", "Node")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnore()]
        public Node Node {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeTypeDefinition_Node", "Node").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeTypeDefinition_Node", "Node").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<Node> NodeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Node>("EFSModel.FK_NodeTypeDefinition_Node", "Node");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Node>("EFSModel.FK_NodeTypeDefinition_Node", "Node", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_NodeTypeDefinition_NodeType", "NodeType")]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public NodeType NodeType {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NodeType>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeType").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NodeType>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<NodeType> NodeTypeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NodeType>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeType");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NodeType>("EFSModel.FK_NodeTypeDefinition_NodeType", "NodeType", value);
                }
            }
        }

        #endregion
    }
}

#pragma warning restore 1591
