/*
 * Holds a toolbar's position and visibility: docked row, column and edge, floating location and
 * size, and whether it is shown. Apply writes these back inside a customizing bracket from
 * RallatoCustomizationHelper. CompareTo orders nodes so that docked toolbars can be restored row
 * by row, with floating ones last.
 */
using System;
using System.Drawing;

using Infragistics.Win.UltraWinToolbars;

namespace Rallato.SettingsEngine.Helpers
{
    public class ToolbarChangesLayoutNode : SettingsNode, IComparable<ToolbarChangesLayoutNode>
    {
        public bool Visible { get; set; }
        public int DockedColumn { get; set; }
        public DockedPosition DockedPos { get; set; }
        public int DockedRow { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }

        public ToolbarChangesLayoutNode()
        {

        }

        public ToolbarChangesLayoutNode(UltraToolbar toolbar)
        {
            Visible = toolbar.Visible;
            DockedColumn = toolbar.DockedColumn;
            DockedPos = toolbar.DockedPosition;
            DockedRow = toolbar.DockedRow;
            FloatingLocation = toolbar.FloatingLocation;
            FloatingSize = toolbar.FloatingSize;
            Key = toolbar.Key;
        }

        public ToolbarChangesLayoutNode(ToolbarChangesNode source)
        {
            Visible = source.Visible;
            DockedColumn = source.DockedColumn;
            DockedPos = source.DockedPos;
            DockedRow = source.DockedRow;
            FloatingLocation = source.FloatingLocation;
            FloatingSize = source.FloatingSize;
            Key = source.Key;
            // A node without a value is not stored, so the layout form keeps the toolbar's key as
            // its value as the full node does.
            Value = source.Value;
        }

        /// <summary>
        /// Applies the layout inside its own customizing bracket.
        /// </summary>
        public virtual void Apply(SettingInfo si, UltraToolbar toolbar)
        {
            Apply(si, toolbar, false);
        }

        /// <summary>
        /// Pass AlreadyInCust as true when the caller has already started customizing the toolbar,
        /// as the full toolbar node does. The Start and End calls are then skipped, so they are not
        /// nested.
        /// </summary>
        public void Apply(SettingInfo si, UltraToolbar toolbar, bool AlreadyInCust)
        {
            if (!AlreadyInCust)
            {
                RallatoCustomizationHelper.StartCustomizingToolbar(toolbar);
            }

            // ClearToolbarTargetPositionInDockedRow is called only for docked nodes, before row
            // and column are set.
            if (DockedPos != DockedPosition.Floating)
            {
                RallatoCustomizationHelper.ClearToolbarTargetPositionInDockedRow(toolbar);
            }

            toolbar.DockedColumn = DockedColumn;
            toolbar.DockedRow = DockedRow;
            toolbar.FloatingLocation = FloatingLocation;
            toolbar.FloatingSize = FloatingSize;
            toolbar.DockedPosition = DockedPos;
            toolbar.Visible = Visible;

            if (!AlreadyInCust)
            {
                RallatoCustomizationHelper.EndCustomizingToolbar(toolbar);
            }
        }

        /// <summary>
        /// Floating nodes sort after all docked ones and tie with each other. Docked nodes sort by
        /// row, then by column. For example, row 1 column 3 compared with row 1 column 0 returns 1,
        /// and a floating node compared with row 0 column 0 also returns 1. other must not be null,
        /// because its DockedPos is read at once.
        /// </summary>
        public int CompareTo(ToolbarChangesLayoutNode other)
        {
            // First, put any floating toolbars last
            if (DockedPos == DockedPosition.Floating && other.DockedPos == DockedPosition.Floating)
            {
                return 0;
            }

            if (DockedPos == DockedPosition.Floating)
            {
                return 1;
            }

            if (other.DockedPos == DockedPosition.Floating)
            {
                return -1;
            }

            // Then sort by row
            if (DockedRow < other.DockedRow)
            {
                return -1;
            }

            if (DockedRow > other.DockedRow)
            {
                return 1;
            }

            // Row is the same, so sort by column
            if (DockedColumn < other.DockedColumn)
            {
                return -1;
            }

            if (DockedColumn > other.DockedColumn)
            {
                return 1;
            }

            // Everything is the same so return 0
            return 0;
        }
    }
}
