using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;
using Brivino.Logging;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;

using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.SettingsEngine.Helpers;

using WpfApplication = System.Windows.Application;
using WpfControl = System.Windows.Controls.Control;
using WinFormsControl = System.Windows.Forms.Control;
using DataGrid = System.Windows.Controls.DataGrid;
using XmlSerializer = System.Xml.Serialization.XmlSerializer;

namespace Rallato.SettingsEngine
{
    /// <summary>
    /// Root element of a settings file; nested SettingsArray values are written through
    /// SettingsNode.Value, so a child component's settings form a subtree of the same shape.
    /// </summary>
    [XmlRoot(Namespace = "", ElementName = "ArrayRootNode")]

    public class SettingsArray
    {
        internal static readonly ILog log = Logging.MakeLogger<SettingsArray>();

        /// <summary>
        /// Key under which the file version is stored; AddItem(string, ...) refuses this key so
        /// callers cannot overwrite it.
        /// </summary>
        internal static string RESERVERED_SETTINGS_VERSION = "SettingsFileVersion";
        /// <summary>
        /// DisplayIndex value that marks a grid column as not yet placed; such columns are neither
        /// saved nor restored.
        /// </summary>
        private const int COLUMN_NOT_SHOWN = -1;

        private List<SettingsNode> _items = new List<SettingsNode>();

        /// <summary>
        /// Per-column grid state stored as a generic list under the key "dataGrid"; Visibility
        /// holds the Visibility enum cast to a byte.
        /// </summary>
        public struct ColumnSetting
        {
            public string Name { get; set; }

            public int DisplayIndex { get; set; }

            public double Width { get; set; }

            public byte Visibility { get; set; }
        }

        [XmlArray("Items", Namespace = "")]
        public List<SettingsNode> Items_DO_NOT_USE_DIRECTLY { get { return _items; } set { _items = value; } }

        /// <summary>
        /// Linear search that returns the first node with a matching key, or null. Keys are kept
        /// unique because both AddItem overloads reject a key that is already present.
        /// </summary>
        private SettingsNode FindByKey(string key)
        {
            foreach (SettingsNode node in Items_DO_NOT_USE_DIRECTLY)
            {
                if (node.Key == key)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Adds the node directly, bypassing AddItem, because the public AddItem refuses the
        /// reserved key. Calling this twice leaves two version nodes, and FindByKey reads only the
        /// first.
        /// </summary>
        internal void AddVersion(int assemeblyVersion)
        {
            Items_DO_NOT_USE_DIRECTLY.Add(new SettingsNode(RESERVERED_SETTINGS_VERSION, assemeblyVersion));
        }

        /// <summary>
        /// Returns 0 when the file has no version node or the stored value cannot be read as an
        /// int.
        /// </summary>
        internal int GetVersion()
        {
            int retValue = 0;
            TryGetItem<int>(RESERVERED_SETTINGS_VERSION, ref retValue);

            return retValue;
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift the items still to be visited. Nested arrays
        /// are pruned recursively, and an array left empty is dropped. When toolbar changes are not
        /// kept, toolbar nodes are replaced with their layout-only form.
        /// </summary>
        internal void RemoveItemsInvalidForLayout(bool keepToolBarNode)
        {
            int nCount = Items_DO_NOT_USE_DIRECTLY.Count;
            while (nCount-- > 0)
            {
                if (!Items_DO_NOT_USE_DIRECTLY[nCount].UseInLayout)
                    Items_DO_NOT_USE_DIRECTLY.RemoveAt(nCount);

                else if (Items_DO_NOT_USE_DIRECTLY[nCount].Value is SettingsArray)
                {
                    (Items_DO_NOT_USE_DIRECTLY[nCount].Value as SettingsArray).RemoveItemsInvalidForLayout(keepToolBarNode);
                    if ((Items_DO_NOT_USE_DIRECTLY[nCount].Value as SettingsArray)._items.Count == 0) Items_DO_NOT_USE_DIRECTLY.RemoveAt(nCount);
                }
                else if (Items_DO_NOT_USE_DIRECTLY[nCount] is ToolBarManagerNode && !keepToolBarNode)
                    Items_DO_NOT_USE_DIRECTLY[nCount] = (Items_DO_NOT_USE_DIRECTLY[nCount] as ToolBarManagerNode).ConvertToLayoutForm();
            }
        }

        /// <summary>
        /// adds an item to the custom file structure that will delay load as an xml object, this requires all  types to
        /// be non native to xml serialization be liquified into xml nodes so it can be safely reconstructed later.
        /// The purpose of this node is to get around serializable, you need to pass the type T in so you can reconstitute the item later from the file
        /// you cannot pass this object and get an object back in the xml node, you have to know type T, which is why you have to use the generic version
        /// This maybe not the best for security but it does not add risk
        /// ITEMS CREATED BY THIS MUST BE RECONSTITUTED VIA A GENERIC CALL !!!!!
        /// </summary>
        /// <param name="sKey">the unique key used to retreive the item</param>
        /// <param name="item">the item to be saved</param>
        /// <param name="includeInLayouts">true if this item should be saved in a layout</param>
        /// <returns>returns true if an xml Item was created and added, this will not create an item if it already exists</returns>
        public bool AddDelayLoadXMLItem(string sKey, object item, bool includeInLayouts = false)
        {
            XMLAbstractionSettingNode newNode = new XMLAbstractionSettingNode();
            newNode.Key = sKey;
            newNode.Value = item;
            // The liquefied form replaces the live object, so the stored value is what gets
            // serialized and what the reader must reconstitute.
            newNode.Value = newNode.Liquefy(item);
            newNode.UseInLayout = includeInLayouts;


            return AddItem(newNode);
        }

        /// <summary>
        /// adds an item wrapped in a serializable helper node, the item is liquified so it can be reconstituted
        /// later through a generic call
        /// </summary>
        /// <param name="key">the unique key to use for retrieving the value when loaded from a file</param>
        /// <param name="addMe">the item to store</param>
        /// <param name="includeInLayouts">default to false, setting this to true will add the object to the custom files</param>
        /// <returns>true if the item was added</returns>
        [System.Obsolete("this was extended to make the conversion possible in the time line I had do not use in new code")]
        public bool AddItemWithSerializableAttribute(string key, object addMe, bool includeInLayouts = false)
        {
            SerializableHelperNode newNode = new SerializableHelperNode();
            newNode.Key = key;
            newNode.Value = addMe;

            newNode.Value = newNode.Liquefy(addMe);

            newNode.UseInLayout = includeInLayouts;
            return AddItem(newNode);
        }

        /// <summary>
        /// Add the item as an xml engine node this hopefully will allow for data objects to be saved as is.
        /// </summary>
        public bool AddItemAsXMLEngineNode(string key, object addMe, bool includeInLayouts = false)
        {
            XMLEngineNode newNode = new XMLEngineNode();
            newNode.Key = key;
            newNode.Value = addMe;

            // Unlike the other helpers, the result of Liquefy is not assigned back, so Value keeps
            // the object passed in.
            newNode.Liquefy(addMe);

            newNode.UseInLayout = includeInLayouts;
            return AddItem(newNode);
        }

        /// <summary>
        /// add an basic item , items should not be added by the users of this class the information added to this class 
        /// should only be added in this api.
        /// </summary>
        /// <param name="sKey">the unique key to use for retrieving the value when loaded from a file</param>
        /// <param name="item">the item to store, it must have the xmlserializer attribute or be guranteed that it will be liquified at a later point</param>
        /// <param name="includeInLayouts">default to false, setting this to true will add the object to the custom files</param>
        /// <returns>true if the key was not already present</returns>
        public bool AddItem(string sKey, object item, bool includeInLayouts = false)
        {
            // The version key is reserved for AddVersion.
            if (string.Compare(sKey, RESERVERED_SETTINGS_VERSION) == 0)
                return false;

            SettingsNode retValue = FindByKey(sKey);
            if (retValue == null)
            {
                // A null item adds nothing but still returns true, so a later add with the same
                // key succeeds. On load the key is then missing and TryGetItem returns false.
                if (item != null)
                {
                    // TimeSpan gets its own node type, and it ignores includeInLayouts.
                    if (item is TimeSpan)
                        retValue = new TimeSpanNode(sKey, (TimeSpan)item);
                    else
                        retValue = new SettingsNode(sKey, item, includeInLayouts);

                    Items_DO_NOT_USE_DIRECTLY.Add(retValue);
                }
                return true;
            }
            else
                return false;
        }

        public bool AddGenericList<T>(string key, List<T> source)
        {
            // An empty or null list stores nothing; GetGenericList then returns an empty list.
            if (source == null || source.Count == 0)
                return true;

            GenericListHelperNode newNode = new GenericListHelperNode(key, source);
            return AddItem(newNode);

        }

        /// <summary>
        /// Nodes with a null Value are not stored, but the call still reports success when the key
        /// is new.
        /// </summary>
        internal bool AddItem(SettingsNode addme)
        {
            if (FindByKey(addme.Key) == null)
            {
                if (addme.Value != null)
                    Items_DO_NOT_USE_DIRECTLY.Add(addme);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns default for value types only if the helper yields a value; a missing key yields
        /// null, and casting null to a non-nullable T throws.
        /// </summary>
        public T GetItem<T>(string sKey)
        {
            SettingsNode val = FindByKey(sKey);
            return (T)GetValueFromHelper<T>(val);
        }

        /// <summary>
        /// gets an Untyped Item, use this thing at the lowest level possible, it is only intended for use in extreme cases which is not pointed at above what a simple 
        /// object should contain a UI element removed or things like that 
        /// </summary>
        internal object GetItem(string sKey)
        {
            SettingsNode val = FindByKey(sKey);
            // Throws when the key is absent, because val is null.
            return val.Value;
        }

        //tries to reconstute the node object if it is the wrong type..
        private object GetValueFromHelper<T>(SettingsNode helper)
        {
            object retValue = null;
            if (helper != null)
            {
                // Abstraction nodes reconstitute until Value holds a T; after that Value is cached.
                // The other helper types rebuild Value from their stored form on every call.
                if (helper as XMLAbstractionSettingNode != null)
                {
                    if (!(helper.Value is T))
                        helper.Value = (helper as XMLAbstractionSettingNode).Reconstitute<T>();
                }
                else if (helper as TimeSpanNode != null)
                    helper.Value = (helper as TimeSpanNode).TimeValue;

                else if (helper as SerializableHelperNode != null)
                    helper.Value = (helper as SerializableHelperNode).Reconstitute<T>();

                else if (helper as GenericListHelperNode != null)
                    helper.Value = (helper as GenericListHelperNode).Reconstitute<T>();

                else if (helper as SerializableHelperNode != null)
                    helper.Value = (helper as SerializableHelperNode).Reconstitute<T>();
                else if(helper as XMLEngineNode != null)
                    helper.Value = (helper as XMLEngineNode).Reconstitute<T>();
                else if (helper as GenericListHelperNode != null)
                    helper.Value = (helper as GenericListHelperNode).Reconstitute<T>();


                // The reconstituted object is cached on the node, so later reads return the same
                // instance.
                retValue = helper.Value;                
            }

            return retValue;
        }

        public bool TryGetItem<T>(string key, ref T returnValue)
        {
            try
            {
                SettingsNode helper = FindByKey(key);

                // On a missing key returnValue is left unchanged, so the caller's initial value
                // acts as the default.
                if (helper == null) return false;

                // A failed cast or reconstitution is logged and reported as false instead of being
                // thrown.
                returnValue = (T)GetValueFromHelper<T>(helper);

                return true;
            }
            catch (Exception ex)
            {
                log.Error("Error getting item form cust file [" + key + "]", ex);
                return false;
            }
        }

        public List<T> GetGenericList<T>(string key)
        {
            List<T> retValue = new List<T>();

            // A key that holds some other node type gives an empty list, not an error.
            object obj = FindByKey(key);
            GenericListHelperNode realObj = (obj as GenericListHelperNode);

            if (realObj != null)
                retValue = (List<T>)(object)realObj.Reconstitute<T>();


            return retValue;
        }

        public void AddFormInfo(Form form, bool saveSizeAndLocation = true, bool saveFormState = false)
        {
            // Nothing is recorded unless at least one of the two aspects is requested.
            if (form == null || (!saveSizeAndLocation && !saveFormState))
                return;

            FormSettingsNode info = new FormSettingsNode(form, saveSizeAndLocation, saveFormState);
            AddItem(info);
        }

        public void AddWPFFormInfo(Window window, bool saveSizeAndLocation, bool saveFormState)
        {
            if (window == null || (!saveSizeAndLocation && !saveFormState))
                return;

            WpfFormSettingsNode info = WpfFormSettingsNode.FromWindow(window, saveSizeAndLocation, saveFormState);
            AddItem(info);
        }

        public void AddSaveSettingsInfo<T>(IList<T> settingsObjects)
        {
            // The key uses the index from IndexOf, which returns the first match. Duplicate
            // elements therefore share a key, and only the first one's values are stored.
            settingsObjects.ForEach(o => AddSaveSettingsInfo("SettingsObject" + settingsObjects.IndexOf(o), o));
        }

        public void AddSaveSettingsInfo<T>(IList<T> settingsObjects, Func<T, string> uniuqueKeyGetter)
        {
            settingsObjects.ForEach(o => AddSaveSettingsInfo(uniuqueKeyGetter(o), o));
        }

        public void AddSaveSettingsInfo(object settingsObject)
        {
            // An empty prefix makes the key the type name plus the property name, so two objects
            // of the same type collide and only the first is saved.
            AddSaveSettingsInfo(string.Empty, settingsObject);
        }

        public void AddSaveSettingsInfo(string uniqueKey, object settingsObject)
        {
            if (settingsObject == null)
                return;
            IEnumerable<System.Reflection.PropertyInfo> saveProperties = GetPropertiesWithSaveSettingAttribute(settingsObject);

            foreach (System.Reflection.PropertyInfo property in saveProperties)
            {
                try
                {
                    // Save with the uniqueKey key plus property name to make sure the key does not conflict between objects of the same type
                    this.AddItem(uniqueKey + GetPropertyName(property), property.GetValue(settingsObject));
                }
                catch (Exception e)
                {
                    log.Error("Unable to save property settings " + property.Name, e);
                }
            }
        }

        public void ApplySaveSettingsInfo<T>(IList<T> settingsObjects)
        {
            // These keys must be built the same way as in AddSaveSettingsInfo for the values to
            // match back up.
            settingsObjects.ForEach(o => ApplySaveSettingsInfo("SettingsObject" + settingsObjects.IndexOf(o), o));
        }

        public void ApplySaveSettingsInfo<T>(IList<T> settingsObjects, Func<T, string> uniuqueKeyGetter)
        {
            settingsObjects.ForEach(o => ApplySaveSettingsInfo(uniuqueKeyGetter(o), o));
        }

        public void ApplySaveSettingsInfo(string keyUniquePrefix, object settingsObject)
        {
            if (settingsObject == null)
                return;

            IEnumerable<System.Reflection.PropertyInfo> saveProperties = GetPropertiesWithSaveSettingAttribute(settingsObject);
            foreach (System.Reflection.PropertyInfo property in saveProperties)
            {
                // The key has to combine with the given unique prefix and the property name to make sure the key does not conflict between objects of the same type
                SetPropertyValue(keyUniquePrefix + GetPropertyName(property), property, settingsObject);
            }
        }

        public void ApplySaveSettingsInfo(object settingsObject)
        {
            // A null prefix makes SetPropertyValue fall back to the type name plus the property
            // name. This produces the same key as the empty-prefix save.
            ApplySaveSettingsInfo(null, settingsObject);
        }

        private IEnumerable<System.Reflection.PropertyInfo> GetPropertiesWithSaveSettingAttribute(object settingsObject)
        {
            return settingsObject.GetType()
                .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(property => property.IsDefined(typeof(SaveSettingAttribute), false));
        }

        private string GetPropertyName(System.Reflection.PropertyInfo property)
        {
            // Example: property Width on type A.B.Pane gives "A.B.PaneWidth".
            return property.ReflectedType?.FullName + property.Name;
        }

        private void SetPropertyValue(string key, System.Reflection.PropertyInfo saveProperty, object settingsObject)
        {
            try
            {
                // A missing key makes GetItem throw, and that is logged here. The value is the raw
                // stored object and is not reconstituted, so a property whose type differs fails
                // when it is set.
                object value = this.GetItem(key ?? GetPropertyName(saveProperty));
                saveProperty.SetValue(settingsObject, value);
            }
            catch (Exception e)
            {
                log.Error("Unable to set the property " + saveProperty.Name, e);
            }
        }

        public void ApplyFormInfo(Form form)
        {
            if (form == null)
                return;

            // Only the first form node is applied; a file holds at most one of them.
            foreach (object item in Items_DO_NOT_USE_DIRECTLY)
            {
                if (item as FormSettingsNode != null)
                {
                    (item as FormSettingsNode).Apply(form);
                    break;
                }
            }
        }

        public void ApplyWPFFormInfo(Window window)
        {
            if (window == null)
                return;

            foreach (object item in Items_DO_NOT_USE_DIRECTLY)
            {
                if (item as WpfFormSettingsNode != null)
                {
                    (item as WpfFormSettingsNode).Apply(window);
                    break;
                }
            }
        }

        public void AddControlState(WinFormsControl con)
        {
            if (con == null)
                return;
            AddItem(ControlHelper.GetControlState(con));
        }

        public void ApplyControlState(WinFormsControl con)
        {
            if (con == null)
                return;

            // Control state is looked up by control name, so two controls with the same name share
            // one saved entry.
            SettingsNode obj = FindByKey(con.Name);
            if (obj != null)
                ControlHelper.ApplyControlState(con, obj.Value);
        }

        public void AddUtlraToolbarMananger(UltraToolbarsManager utm)
        {
            if (utm != null)
                AddItem(new ToolBarManagerNode(utm));
        }

        public void ApplyUtlraToolbarMananger(SettingInfo si, UltraToolbarsManager utm)
        {
            if (utm == null)
                return;

            foreach (object item in Items_DO_NOT_USE_DIRECTLY)
            {
                // The check against ToolBarManagerNode comes first because that type is also a
                // ToolbarManagerLayoutNode. The full node is used when toolbar changes were kept.
                if (item as ToolbarManagerLayoutNode != null)
                {
                    if (item as ToolBarManagerNode != null)
                        (item as ToolBarManagerNode).Apply(si, utm);
                    else
                        (item as ToolbarManagerLayoutNode).Apply(si, utm);
                    break;
                }
            }
        }

        public void AddDockManagerState(UltraDockManager udm)
        {
            if (udm != null)
                AddItem(new DockManangerNode(udm));
        }

        /// <summary>
        /// Returns true when there is no manager or no dock node; otherwise returns the result of
        /// Apply for the validation value.
        /// </summary>
        public bool ApplyDockManagerState(UltraDockManager udm, string validationValue = null)
        {
            bool retValue = true;
            if (udm != null)
            {
                foreach (object item in Items_DO_NOT_USE_DIRECTLY)
                {
                    if (item as DockManangerNode != null)
                    {
                        retValue = (item as DockManangerNode).Apply(udm, validationValue);
                        break;
                    }
                }
            }

            return retValue;
        }

        public Object[] ToArray()
        {
            List<object> retList = new List<object>();
            foreach (SettingsNode val in Items_DO_NOT_USE_DIRECTLY)
                retList.Add(val.Value);
            return retList.ToArray();
        }

        private bool IsValidColumnIndex(int columnIndex)
        {
            return columnIndex != COLUMN_NOT_SHOWN; // HACK: COLUMN_NOT_SHOWN is an internal filler value from the WPF grid's solution, so we replaced.
        }

        public void AddWpfDataGridInfo(DataGrid dataGrid)
        {
            List<ColumnSetting> settings = new List<ColumnSetting>();

            foreach (DataGridColumn column in dataGrid.Columns)
            {
                // we don't want to save settings for columns that are pending being set because they aren't quite ready
                //  and having the ability to grab a DisplayIndex that is still in flux screws with the save/load
                if (IsValidColumnIndex(column.DisplayIndex))
                {
                    // Width stores DisplayValue, the rendered width in pixels, so star or auto
                    // sizing is restored as a fixed width.
                    settings.Add(new ColumnSetting() { Name = GetColumnName(column), Width = column.Width.DisplayValue, DisplayIndex = column.DisplayIndex, Visibility = (byte)column.Visibility });
                }
            }

            AddGenericList("dataGrid", settings);
        }

        public void ApplyWpfDataGridInfo(DataGrid dataGrid)
        {
            List<ColumnSetting> retrieved = GetGenericList<ColumnSetting>("dataGrid");

            if (retrieved == null)
                return;

            // DataGrid source doesn't allow for the column display and index to be set before 
            // setting the ItemSource. This need to be locked and concurrent prevent due to causing 
            // graphical issues. this could be better done in the add information to cust file
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                foreach (ColumnSetting columnSetting in retrieved)
                {
                    // Dynamic columns will need to set stuff later because they aren't always created when this is called.

                    if (GetColumnName(column).Equals(columnSetting.Name) && IsValidColumnIndex(columnSetting.DisplayIndex))
                    {
                        column.SetValue(DataGridColumn.WidthProperty, new DataGridLength(columnSetting.Width));
                        // The index is clamped to the current column count, so a file saved with
                        // more columns cannot set an index out of range. Example: a saved index of
                        // 7 on a grid with 5 columns gives 4.
                        column.SetValue(DataGridColumn.DisplayIndexProperty, Math.Min(columnSetting.DisplayIndex, dataGrid.Columns.Count - 1));
                        column.SetValue(DataGridColumn.VisibilityProperty, (Visibility)columnSetting.Visibility);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the name of the specified DataGridColumn.
        /// </summary>
        private string GetColumnName(DataGridColumn column)
        {
            // A header that is bound or missing is not a stable name, so SortMemberPath is
            // preferred. Otherwise a string header, then the element's Name, then ToString() is
            // used, and as a last resort an empty string.
            if (column == null)
                return null;
            else if (BindingOperations.GetBinding(column, DataGridColumn.HeaderProperty) != null || column.Header == null)
            {
                string retVal = column.SortMemberPath;
                if (retVal != null)
                    return retVal;
            }

            String retValue = column.Header as String;
            if (retValue != null)
                return retValue;

            var fe = column.Header as FrameworkElement;
            if (fe != null && fe.Name != null)
                return fe.Name;

            return column.Header?.ToString() ?? string.Empty;
        }

    }
}
