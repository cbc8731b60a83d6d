/*
 * Holds the layout of every toolbar in a toolbars manager and restores it. The manager constructor
 * stores a full ToolbarChangesNode for each toolbar, while the ToolBarManagerNode constructor
 * converts each item to layout form only. Apply floats all toolbars and docks the main menu at the
 * top. It then applies the saved nodes in sorted order, creating any toolbar that is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using Infragistics.Win.UltraWinToolbars;

namespace Rallato.SettingsEngine.Helpers
{
    [XmlRoot("_TBM_State", Namespace = "", IsNullable = false)]
    public class ToolbarManagerLayoutNode : SettingsNode
    {
        internal const string TOOLBAR_MANAGER_NODE = "_TBM_State";

        public SettingsArray ToolBarChanges { get; set; }

        public ToolbarManagerLayoutNode()
        {
            ToolBarChanges = new SettingsArray();
        }

        public ToolbarManagerLayoutNode(ToolBarManagerNode source)
        {
            ToolBarChanges = new SettingsArray();
            foreach (SettingsNode node in source.ToolBarChanges.Items_DO_NOT_USE_DIRECTLY)
            {
                // Each item must be a ToolbarChangesNode. Any other type becomes null from the
                // cast, and the call to ConvertToLayoutForm then throws.
                ToolBarChanges.AddItem((node as ToolbarChangesNode).ConvertToLayoutForm());
            }
        }

        public ToolbarManagerLayoutNode(UltraToolbarsManager utm)
        {
            ToolBarChanges = new SettingsArray();
            foreach (UltraToolbar toolbar in utm.Toolbars)
            {
                ToolbarChangesNode tbchange = new ToolbarChangesNode(toolbar);
                ToolBarChanges.AddItem(tbchange);
            }
        }

        public virtual void Apply(SettingInfo si, UltraToolbarsManager utm)
        {
            try
            {
                UltraToolbar mainMenu = null;
                // With no saved toolbars nothing is touched, so the toolbars keep their current
                // layout.
                if (ToolBarChanges.Items_DO_NOT_USE_DIRECTLY.Count == 0)
                {
                    return;
                }
                foreach (UltraToolbar toolbar in utm.Toolbars)
                {
                    if (toolbar.IsMainMenuBar)
                    {
                        mainMenu = toolbar;
                    }
                    // Because every toolbar is floated first, only saved nodes re-dock toolbars.
                    // Any toolbar with no saved node, other than the main menu, stays floating.
                    toolbar.DockedPosition = DockedPosition.Floating;
                }
                if (mainMenu != null)
                {
                    mainMenu.DockedRow = 0;
                    mainMenu.DockedColumn = 0;
                    mainMenu.DockedPosition = DockedPosition.Top;
                }
                foreach (ToolbarChangesLayoutNode node in GetSortTBChanges())
                {
                    if (!utm.Toolbars.Exists(node.Key))
                    {
                        utm.Toolbars.AddToolbar(node.Key);
                    }
                    // Apply is virtual, so a full node also rebuilds the toolbar's tools, while a
                    // layout-only node sets position alone. An exception is logged and stops the
                    // loop, which can leave toolbars partly restored.
                    node.Apply(si, utm.Toolbars[node.Key]);
                }
            }
            catch (Exception e)
            {
                log.Error("Error applying toolbar settings : ", e);
            }
        }

        private List<ToolbarChangesLayoutNode> GetSortTBChanges()
        {
            var workingList = new List<ToolbarChangesLayoutNode>();            
            foreach (ToolbarChangesLayoutNode node in ToolBarChanges.Items_DO_NOT_USE_DIRECTLY)
            {
                workingList.Add(node);
            }            
            workingList.Sort();
            return workingList;
        }
    }
}
