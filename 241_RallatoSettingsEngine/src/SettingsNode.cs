/*
 * Base key/value entry stored in a SettingsArray and written as a CustNode element. The XmlInclude
 * list names the subclasses XmlSerializer may meet behind the object-typed Value and in node
 * lists; an unlisted subclass makes serialization fail. UseInLayout is internal, so XmlSerializer
 * neither writes nor reads it.
 */
using System;
using System.Xml.Serialization;

using Brivino.Logging;

using Rallato.SettingsEngine.Helpers;

namespace Rallato.SettingsEngine
{
    [XmlInclude(typeof(TimeSpanNode))]
    [XmlInclude(typeof(FormSettingsNode))]
    [XmlInclude(typeof(WpfFormSettingsNode))]
    [XmlInclude(typeof(ToolBarManagerNode))]
    [XmlInclude(typeof(XMLAbstractionSettingNode))]
    [XmlInclude(typeof(DockManangerNode))]
    [XmlInclude(typeof(SerializableHelperNode))]
    [XmlInclude(typeof(ToolbarChangesNode))]
    [XmlInclude(typeof(ToolShortcutChangeNode))]
    [XmlInclude(typeof(ToolChangesNode))]
    [XmlInclude(typeof(XMLEngineNode))]
    [XmlInclude(typeof(GenericListHelperNode))]
    
    [XmlRoot(Namespace = "", ElementName = "CustNode", IsNullable = false)]
    public class SettingsNode
    {
        internal static readonly ILog log = Logging.MakeLogger<SettingsNode>();

        /// <summary>
        /// Defaults useInLayout to true, unlike SettingsArray.AddItem(string, ...), which defaults
        /// it to false.
        /// </summary>
        public SettingsNode(string key, object value, bool useInLayout = true)
        {
            Value = value;
            Key = key;
            UseInLayout = useInLayout;
        }

        public SettingsNode()
        {
            // Nodes rebuilt from a file come through this constructor, so after loading every node
            // counts as a layout item.
            UseInLayout = true;
        }


        [XmlElement("Key", Type = typeof(string))]
        public string Key { get; set; }

        [XmlElement("Value", Namespace = "")]
        public object Value { get; set; }

        internal bool UseInLayout { get; set; }
    }

}
