/*
 * Static helpers that read and write a tool's customized settings (first-in-group, image, caption,
 * display style, visibility, recently-used), move a tool within a collection, and snapshot a
 * toolbar's tool list. StartCustomizingToolbar stores a clone of a toolbar's tools in one static
 * field, and EndCustomizingToolbar passes that clone back to the toolbar's Tools collection, so
 * Start must come before End. Because the field is shared by all toolbars and calls, a second
 * Start before End replaces the first snapshot.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Soap;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region RallatoCustomizationHelper

	/// <summary>
	/// This class provides internal implementations to access Customized ToolBar properties. 
	/// </summary>
	public class RallatoCustomizationHelper
	{
		#region Private members

		/// <summary>
		/// Snapshot taken by StartCustomizingToolbar; null until Start first runs, and End does not
		/// clear it, so it stays set after End.
		/// </summary>
		static private ArrayList m_UnCustomizedCollection = null;

		#endregion Private members

		#region Constructor

		/// <summary>
		/// Private default constructor.
		/// </summary>
		private RallatoCustomizationHelper()
		{
		}

		#endregion Constructor

		#region Static Helper Accessors

		#region CustomizedIsFirstInGroup

		/// <summary>
		/// Each get/set pair below passes straight through to the matching Customized property on
		/// the tool, with no null check on the tool.
		/// </summary>
		public static  DefaultableBoolean GetCustomizedIsFirstInGroup(ToolBase tool)
		{
			return tool.CustomizedIsFirstInGroup;
		}

		public static void SetCustomizedIsFirstInGroup(ToolBase tool,  DefaultableBoolean val)
		{
			tool.CustomizedIsFirstInGroup = val;
		}

		#endregion CustomizedIsFirstInGroup

		#region CustomizedImage

		public static Image GetCustomizedImage(ToolBase tool)
		{
			return tool.CustomizedImage;
		}

		public static void SetCustomizedImage(ToolBase tool, Image val)
		{
			tool.CustomizedImage = val;
		}

		#endregion CustomizedImage

		#region CustomizedCaption

		public static string GetCustomizedCaption(ToolBase tool)
		{
			return tool.CustomizedCaption;
		}

		public static void SetCustomizedCaption(ToolBase tool, String val)
		{
			tool.CustomizedCaption = val;
		}

		#endregion CustomizedCaption

		#region CustomizedDisplayStyle

		public static ToolDisplayStyle GetCustomizedDisplayStyle(ToolBase tool)
		{
			return tool.CustomizedDisplayStyle;
		}

		public static void SetCustomizedDisplayStyle(ToolBase tool, ToolDisplayStyle val)
		{
			tool.CustomizedDisplayStyle = val;
		}

		#endregion CustomizedDisplayStyle

		#region CustomizedIsVisible

		public static DefaultableBoolean GetCustomizedVisible(ToolBase tool)
		{
			return tool.CustomizedVisible;
		}

		public static void SetCustomizedVisible(ToolBase tool, DefaultableBoolean val)
		{
			tool.CustomizedVisible = val;
		}

		#endregion CustomizedIsVisible

		#region CustomizedRecentlyUsed

		public static DefaultableBoolean GetCustomizedRecentlyUsed(ToolBase tool)
		{
			return tool.CustomizedRecentlyUsed;
		}

		public static void SetCustomizedRecentlyUsed(ToolBase tool, DefaultableBoolean val)
		{
			tool.CustomizedRecentlyUsed = val;
		}

		#endregion  CustomizedRecentlyUsed

		#region ChangeIndexOf

		/// <summary>
		/// Delegates the move to the collection's own ChangeIndexOf, which decides how the index is
		/// applied.
		/// </summary>
		public static void ChangeIndexOf(ToolsCollectionBase srcCollection, ToolBase tool, int idx)
		{			
			srcCollection.ChangeIndexOf(tool, idx);
		}

		#endregion ChangeIndexOf


		#region StartCustomizingToolbar 

		/// <summary>
		/// Clones the tools as they are at this moment, before any customization, replacing any
		/// earlier snapshot.
		/// </summary>
		public static void StartCustomizingToolbar( UltraToolbar toolbar )
		{			
			m_UnCustomizedCollection = toolbar.Tools.CloneCollection();
		}

		#endregion StartCustomizingToolbar 

		#region EndCustomizingToolbar 

		/// <summary>
		/// Does nothing if StartCustomizingToolbar has never run; otherwise hands over the most
		/// recent snapshot, whichever toolbar it came from.
		/// </summary>
		public static void EndCustomizingToolbar( UltraToolbar toolbar )
		{			
			if( m_UnCustomizedCollection != null )
				toolbar.Tools.SetUnCustomizedCollection( m_UnCustomizedCollection );
		}

		#endregion EndCustomizingToolbar 

		#region ClearToolbarTargetPositionInDockedRow

		public static void ClearToolbarTargetPositionInDockedRow( UltraToolbar toolbar )
		{			
			toolbar.TargetPositionInDockedRow = 0;
		}

		#endregion ClearToolbarTargetPositionInDockedRow

		#region IsShortcutCustomized

		/// <summary>
		/// Reads the flag from the tool's SharedProps rather than from the tool itself.
		/// </summary>
		public static bool IsShortcutCustomized( ToolBase tool )
		{						
			return tool.SharedProps.IsShortcutCustomized; 
		}

		#endregion IsShortcutCustomized

		#endregion Static Helper Accessors
	}

	#endregion RallatoCustomizationHelper
}
