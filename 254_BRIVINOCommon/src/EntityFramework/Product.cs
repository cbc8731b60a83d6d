/*
 * Defines two Entity Framework entities of the EFSModel model, Product and ProductType, joined by
 * the FK_Product_ProductType association; Product also carries one end of FK_Install_Product. Each
 * scalar setter follows the same sequence: a partial changing hook, ReportPropertyChanging,
 * StructuralObject.SetValidValue, ReportPropertyChanged, then a partial changed hook. That
 * sequence is how an ObjectContext learns of edits. Navigation properties keep no fields of their
 * own; they read and write through the RelationshipManager, so related objects live in its
 * relationship tracking. The attributes map the classes to the model and decide which members data
 * contract, XML and SOAP serialization include.
 */
namespace BRIVINO.Common.EntityFramework
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="Product")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Product : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new Product object.
        /// </summary>
        /// <param name="productID">Initial value of the ProductID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="iconXAML">Initial value of the IconXAML property.</param>
        public static Product CreateProduct(global::System.Int32 productID, global::System.String name, global::System.String iconXAML)
        {
            // Sets only the non-nullable properties. ProductID's setter skips equal values, so
            // CreateProduct(0, ...) leaves the key at its default and reports no change for it.
            // Name and IconXAML always run their full setters, so passing null for either throws
            // ConstraintException here.
            return new Product() { ProductID = productID, Name = name, IconXAML = iconXAML };
        }

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ProductID
        {
            get
            {
                // Plain field read; the getter never touches the change tracker.
                return _ProductID;
            }
            set
            {
                // Only key properties compare before assigning. Reassigning the same key to a
                // tracked entity therefore does nothing, while a real change reaches
                // ReportPropertyChanging, where the state manager refuses key edits on entities
                // that are attached and not newly added.
                if (_ProductID != value)
                {
                    // Runs before any tracking call, so an implementation that throws stops the
                    // change while the old value is still in place.
                    OnProductIDChanging(value);
                    // ReportPropertyChanging must come before the field is written and
                    // ReportPropertyChanged after it. The tracker pairs the two calls and throws
                    // if Changed arrives without a matching Changing, so keep this order when
                    // editing any setter.
                    ReportPropertyChanging("ProductID");
                    // An Int32 has no null to reject, so the value passes through.
                    _ProductID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ProductID");
                    // Runs last, so an implementation sees the new value already stored and
                    // reported.
                    OnProductIDChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key; 0 on a new instance until a different value is
        /// assigned.
        /// </summary>
        private global::System.Int32 _ProductID;
        /// <summary>
        /// Partial hooks. When they have no body, calls to them and the evaluation of their
        /// arguments are removed.
        /// </summary>
        partial void OnProductIDChanging(global::System.Int32 value);
        partial void OnProductIDChanged();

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
                // Unlike ProductID there is no equality check, so assigning the current name again
                // still runs both hooks and both change reports.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // isNullable is false: assigning null throws ConstraintException and _Name keeps
                // its previous value.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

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
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                // A nullable DateTime, so null is accepted and clears the date.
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
                // isNullable is true: null is stored as is, unlike Name and IconXAML.
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private global::System.String _CreatedByUser;
        partial void OnCreatedByUserChanging(global::System.String value);
        partial void OnCreatedByUserChanged();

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
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private global::System.String _CreatedByHost;
        partial void OnCreatedByHostChanging(global::System.String value);
        partial void OnCreatedByHostChanged();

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
                // The Created and Modified date, user and host properties are plain values.
                // Nothing in these classes fills them in, so whoever saves an entity must set
                // them.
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
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private global::System.String _ModifiedByUser;
        partial void OnModifiedByUserChanging(global::System.String value);
        partial void OnModifiedByUserChanged();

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
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByHost");
                OnModifiedByHostChanged();
            }
        }
        private global::System.String _ModifiedByHost;
        partial void OnModifiedByHostChanging(global::System.String value);
        partial void OnModifiedByHostChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String IconXAML
        {
            get
            {
                return _IconXAML;
            }
            set
            {
                OnIconXAMLChanging(value);
                ReportPropertyChanging("IconXAML");
                // Required like Name, so null throws. The XAML is kept as an opaque string;
                // nothing here parses it.
                _IconXAML = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("IconXAML");
                OnIconXAMLChanged();
            }
        }
        private global::System.String _IconXAML;
        partial void OnIconXAMLChanging(global::System.String value);
        partial void OnIconXAMLChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Install_Product", "Install")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::BRIVINO.Common.EntityFramework.Install> Install
        {
            get
            {
                // Returns the EntityCollection the RelationshipManager keeps for the Install role
                // of FK_Install_Product; adding to it sets each install's product end. XmlIgnore
                // and SoapIgnore keep this property out of XML and SOAP output, while DataMember
                // keeps it in data contract serialization.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_Install_Product", "Install");
            }
            set
            {
                // A non-null collection is attached through InitializeRelatedCollection. Null is
                // ignored, so assigning null never clears the relationship.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::BRIVINO.Common.EntityFramework.Install>("EFSModel.FK_Install_Product", "Install", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Product_ProductType", "ProductType")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::BRIVINO.Common.EntityFramework.ProductType ProductType
        {
            get
            {
                // Unwraps the EntityReference. Value is null when no ProductType is related or
                // none has been loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.ProductType>("EFSModel.FK_Product_ProductType", "ProductType").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.ProductType>("EFSModel.FK_Product_ProductType", "ProductType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::BRIVINO.Common.EntityFramework.ProductType> ProductTypeReference
        {
            get
            {
                // Exposes the EntityReference itself. Callers can Load the related type through
                // it, or read and set its EntityKey without fetching the ProductType.
                // Browsable(false) hides it from property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::BRIVINO.Common.EntityFramework.ProductType>("EFSModel.FK_Product_ProductType", "ProductType");
            }
            set
            {
                // Null is ignored; a non-null reference is attached with
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::BRIVINO.Common.EntityFramework.ProductType>("EFSModel.FK_Product_ProductType", "ProductType", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EFSModel", Name="ProductType")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class ProductType : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new ProductType object.
        /// </summary>
        /// <param name="productTypeID">Initial value of the ProductTypeID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static ProductType CreateProductType(global::System.Int32 productTypeID, global::System.String name)
        {
            // Only ProductTypeID and Name are required. As with Product, an ID of 0 matches the
            // default and skips the setter body, while a null name throws ConstraintException.
            return new ProductType() { ProductTypeID = productTypeID, Name = name };
        }

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ProductTypeID
        {
            get
            {
                return _ProductTypeID;
            }
            set
            {
                // Same key guard as ProductID. Assigning the current ID is a no-op, so it never
                // triggers the tracker's refusal of key edits.
                if (_ProductTypeID != value)
                {
                    OnProductTypeIDChanging(value);
                    ReportPropertyChanging("ProductTypeID");
                    // Passes the int through unchanged.
                    _ProductTypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ProductTypeID");
                    OnProductTypeIDChanged();
                }
            }
        }
        /// <summary>
        /// Key backing field, 0 until set.
        /// </summary>
        private global::System.Int32 _ProductTypeID;
        partial void OnProductTypeIDChanging(global::System.Int32 value);
        partial void OnProductTypeIDChanged();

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
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Required: null throws ConstraintException before _Name is written.
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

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
                // No equality check here, so equal values still run both hooks and both reports.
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
                // Nullable, so null is accepted.
                _CreatedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByUser");
                OnCreatedByUserChanged();
            }
        }
        private global::System.String _CreatedByUser;
        partial void OnCreatedByUserChanging(global::System.String value);
        partial void OnCreatedByUserChanged();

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
                OnCreatedByHostChanging(value);
                ReportPropertyChanging("CreatedByHost");
                _CreatedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CreatedByHost");
                OnCreatedByHostChanged();
            }
        }
        private global::System.String _CreatedByHost;
        partial void OnCreatedByHostChanging(global::System.String value);
        partial void OnCreatedByHostChanged();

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
                OnModifiedDateChanging(value);
                ReportPropertyChanging("ModifiedDate");
                // Same nullable handling as CreatedDate; callers supply the value.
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
                _ModifiedByUser = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ModifiedByUser");
                OnModifiedByUserChanged();
            }
        }
        private global::System.String _ModifiedByUser;
        partial void OnModifiedByUserChanging(global::System.String value);
        partial void OnModifiedByUserChanged();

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
                OnModifiedByHostChanging(value);
                ReportPropertyChanging("ModifiedByHost");
                // Accepts null, like the other user and host fields.
                _ModifiedByHost = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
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
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EFSModel", "FK_Product_ProductType", "Product")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::BRIVINO.Common.EntityFramework.Product> Product
        {
            get
            {
                // The inverse end of FK_Product_ProductType: the products whose ProductType is
                // this instance, kept in step with Product.ProductType by the RelationshipManager.
                // Both classes set IsReference on DataContract, so data contract serialization
                // writes each object once and refers back to it, which lets this
                // Product-ProductType cycle serialize.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::BRIVINO.Common.EntityFramework.Product>("EFSModel.FK_Product_ProductType", "Product");
            }
            set
            {
                // Null is ignored; a non-null collection is attached through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::BRIVINO.Common.EntityFramework.Product>("EFSModel.FK_Product_ProductType", "Product", value);
                }
            }
        }

        #endregion

    }

    #endregion
    
}
