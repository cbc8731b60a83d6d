using System.Xml.Serialization;
using Infragistics.Win.UltraWinDock;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// The panes of a dock manager, kept as the XML of UltraDockDetails.
    /// </summary>
    [XmlRoot("_UDM_State")]
    public class DockManangerNode : SettingsNode
    {
        internal const string DOCK_MANAGER_NODE = "_UDM_State";

        /// <summary>
        /// Cleared by Apply when a dock node could not be applied, so the layout manager can fall
        /// back to the backup startup file.
        /// </summary>
        public static bool LastDockNodeWasValid { get; set; } = true;

        public DockManangerNode()
        {
        }

        internal DockManangerNode(UltraDockManager udm)
            : base(DOCK_MANAGER_NODE, udm.ToXML(), true)
        {
        }

        /// <summary>
        /// Restores the panes. A node whose XML is missing, does not hold the validation value
        /// (when one is given) or can't be read is not valid, and the panes stay as they are.
        /// </summary>
        internal bool Apply(UltraDockManager udm, string validationValue)
        {
            string xml = Value as string;
            bool applied = !string.IsNullOrEmpty(xml)
                && (validationValue == null || xml.Contains(validationValue))
                && udm.FromXML(xml);
            if (!applied)
                LastDockNodeWasValid = false;
            return applied;
        }
    }
}
