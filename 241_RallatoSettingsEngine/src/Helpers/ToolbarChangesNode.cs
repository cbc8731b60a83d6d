/*
 * Extends the toolbar layout node with the toolbar's tool list and per-tool changes, so a whole
 * toolbar can be rebuilt from saved settings. The toolbar constructor records every tool key and
 * keeps a ToolChangesNode only for tools that carry a change. Apply runs only for the toolbar with
 * the same key. It rebuilds the tool list from ToolKeys, restores tools newer than the settings
 * file, applies each tool change, and finally applies the inherited layout, all inside one
 * customizing bracket.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Infragistics.Win.UltraWinToolbars;

namespace Rallato.SettingsEngine.Helpers
{
    public class ToolbarChangesNode : ToolbarChangesLayoutNode, IComparable<ToolbarChangesNode>
    {
        public SettingsArray ToolChanges { get; set; }

        public List<string> ToolKeys { get; set; }

        public ToolbarChangesNode()
        {
            ToolChanges = new SettingsArray();
            ToolKeys = new List<string>();
        }
        public ToolbarChangesNode(UltraToolbar toolbar) : base(toolbar)
        {
            ToolChanges = new SettingsArray();
            ToolKeys = new List<string>();
            Value = toolbar.Key;
            // Tool keys and changes are recorded only when the toolbar allows customizing.
            // Otherwise ToolKeys stays empty, and Apply leaves the tool list as it is.
            if (toolbar.SettingsResolved.AllowCustomizeResolved)
            {
                foreach (ToolBase tool in toolbar.Tools)
                {
                    ToolKeys.Add(tool.Key);
                    ToolChangesNode node = new ToolChangesNode(tool);
                    if (node.ToolbaseChanged())
                    {
                        ToolChanges.AddItem(node);
                    }
                }
            }
        }

        internal ToolbarChangesLayoutNode ConvertToLayoutForm()
        {
            return new ToolbarChangesLayoutNode(this);
        }

        private void CopyToolCollection(UltraToolbar toolbar, Hashtable dest)
        {
            foreach (ToolBase tool in toolbar.Tools)
            {
                dest.Add(tool.Key, tool);
            }
        }

        public override void Apply(SettingInfo si, UltraToolbar toolbar)
        {
            if (toolbar.Key != Key)
            {
                return;
            }
            RallatoCustomizationHelper.StartCustomizingToolbar(toolbar);

            Hashtable oldTools = new Hashtable();
            // The old instances are kept by key for two reasons: their IsFirstInGroup can be
            // copied onto the new instances, and tools missing from the saved list can be
            // considered for re-adding below. Hashtable.Add throws on a repeated key.
            if (ToolKeys.Count != 0)
            {
                CopyToolCollection(toolbar, oldTools);
                toolbar.Tools.Clear();
                try
                {
                    // Keys the manager no longer knows are dropped from ToolKeys for good before
                    // the range is added. If adding still fails, the error is logged and applying
                    // continues.
                    RemovedDeletedButtons(toolbar.ToolbarsManager);
                    toolbar.Tools.AddToolRange(ToolKeys.ToArray());
                }
                catch (Exception e)
                {
                    log.Error("Unable to add tool to toolbar: ", e);
                }

                foreach (ToolBase tool in toolbar.Tools)
                {
                    if (oldTools.Contains(tool.Key))
                    {
                        tool.InstanceProps.IsFirstInGroup = (oldTools[tool.Key] as ToolBase).InstanceProps.IsFirstInGroup;
                    }
                }

                IDictionaryEnumerator etor = oldTools.GetEnumerator();
                while (etor.MoveNext())
                {
                    DictionaryEntry de = (DictionaryEntry)etor.Current;
                    ToolBase tool = (ToolBase)de.Value;
                    if (tool.Tag != null && tool.Tag is string)
                    {
                        if (!ToolExists(toolbar.Tools, tool.Key))
                        {
                            try
                            {
                                // Check for version information in the tag
                                if ((tool.Tag != null) && (tool.Tag is string))
                                {
                                    // Only tools with a numeric string tag are considered. The
                                    // version is raised to at least 150, and the tool is re-added
                                    // when that version is not lower than the file's version. For
                                    // example, tag "120" becomes 150, so the tool is re-added for
                                    // a FileVersion of 140 but not for 160. A tag that does not
                                    // parse is skipped silently.
                                    int toolVersion = int.Parse((string)tool.Tag);
                                    // Adjust to from least version
                                    if (toolVersion < 150)
                                    {
                                        toolVersion = 150;
                                    }

                                    if (toolVersion >= si.FileVersion)
                                    {
                                        toolbar.Tools.AddTool(tool.Key);
                                    }
                                }
                            }
                            catch
                            {
                            }

                        }
                    }
                }

            }
            // Each saved tool change is applied only to a tool that is still on the rebuilt
            // toolbar.
            foreach (ToolChangesNode node in ToolChanges.Items_DO_NOT_USE_DIRECTLY)
            {
                if (toolbar.Tools.Exists(node.Key))
                {
                    node.Apply(toolbar.Tools[node.Key]);
                }
            }
            base.Apply(si, toolbar, true);
            RallatoCustomizationHelper.EndCustomizingToolbar(toolbar);
        }

        private void RemovedDeletedButtons(UltraToolbarsManager toolbarManager)
        {
            // Walks backwards so that RemoveAt does not shift the entries not yet checked.
            int i = ToolKeys.Count;
            while (i-- > 0)
            {
                if ((toolbarManager.Tools.IndexOf(ToolKeys[i]) == -1))
                {
                    ToolKeys.RemoveAt(i);
                }
            }
        }

        private bool ToolExists(ToolsCollection tools, string key)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.Key == key)
                {
                    return true;
                }
            }
            return false;
        }

        public int CompareTo(ToolbarChangesNode other)
        {
            return base.CompareTo(other);
        }
    }
}
