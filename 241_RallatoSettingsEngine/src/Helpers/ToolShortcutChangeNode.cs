/*
 * Stores a tool's customized keyboard shortcut as an int under the tool's key, and restores it by
 * casting the value back to Shortcut.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinToolbars;

#pragma warning disable

namespace Rallato.SettingsEngine.Helpers
{
    [XmlRoot("_ToolSCut", Namespace = "", IsNullable = false)]
    public class ToolShortcutChangeNode : SettingsNode
    {
        public ToolShortcutChangeNode()
        {

        }

        public ToolShortcutChangeNode(ToolBase tool)
            : base(tool.Key, (int)tool.SharedProps.CustomizedShortcut, true)
        {
        }

        public void Apply(ToolBase tool)
        {
            // Only a tool whose key matches this node is changed.
            if (tool.Key == Key)
            {
                tool.SharedProps.CustomizedShortcut = (Shortcut)Value;
            }
        }
    }
}
