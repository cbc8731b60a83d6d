/*
 * Captures the per-tool customizations of a toolbar tool into a serializable node and writes them
 * back later. The tool constructor reads each customized value through RallatoCustomizationHelper.
 * Apply sets only the values that differ from their defaults, and ToolbaseChanged uses the same
 * tests to tell whether a node carries anything worth keeping. The image is not serialized
 * directly; it travels as bytes through PictureByteArray.
 */
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System;
using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

#pragma warning disable

namespace Rallato.SettingsEngine.Helpers
{

    [XmlRoot("_ToolChange", Namespace = "", IsNullable = false)]
    public class ToolChangesNode : SettingsNode
    {
        public DefaultableBoolean Visible { get; set; }

        public DefaultableBoolean FirstInGroup { get; set; }

        public DefaultableBoolean RecentlyUsed { get; set; }

        [XmlIgnore]
        public System.Drawing.Image TheImage { get; set; }

        public bool CaptionChanged { get; set; }

        public string Caption { get; set; }

        public ToolDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        /// Parameterless form used by XmlSerializer. Every value starts at its default, so a bare
        /// node applies nothing and ToolbaseChanged returns false.
        /// </summary>
        public ToolChangesNode()
        {
            Visible = DefaultableBoolean.Default;
            FirstInGroup = DefaultableBoolean.Default;
            RecentlyUsed = DefaultableBoolean.Default;
            TheImage = null;
            CaptionChanged = false;
            Caption = string.Empty;
            DisplayStyle = ToolDisplayStyle.Default;
        }

        /// <summary>
        /// CaptionChanged is true only for a non-blank customized caption, so Apply never writes
        /// back a blank or whitespace caption.
        /// </summary>
        public ToolChangesNode(ToolBase tool)
        {
            TheImage = RallatoCustomizationHelper.GetCustomizedImage(tool);
            Visible = RallatoCustomizationHelper.GetCustomizedVisible(tool);
            FirstInGroup = RallatoCustomizationHelper.GetCustomizedIsFirstInGroup(tool);
            Caption = RallatoCustomizationHelper.GetCustomizedCaption(tool);
            DisplayStyle = RallatoCustomizationHelper.GetCustomizedDisplayStyle(tool);
            RecentlyUsed = RallatoCustomizationHelper.GetCustomizedRecentlyUsed(tool);
            CaptionChanged = !string.IsNullOrWhiteSpace(RallatoCustomizationHelper.GetCustomizedCaption(tool));

            Key = tool.Key;
            Value = "X";
        }

        /// <summary>
        /// The getter converts the image to bytes with its type's TypeDescriptor converter, and
        /// gives null when there is no image. The setter rebuilds a Bitmap from the bytes, and null
        /// clears the image. XML serialization stores this pair under Image, since TheImage itself
        /// is ignored.
        /// </summary>
        [XmlElement("Image")]
        [field:System.Diagnostics.CodeAnalysis.SuppressMessage("NonSerialized", "-_ToolChange-PictureByteArray: Serializable class contains non-serializable field")]
        public byte[] PictureByteArray
        {
            get
            {
                return (TheImage == null) ? null : (byte[])TypeDescriptor.GetConverter(TheImage.GetType()).ConvertTo(TheImage, typeof(byte[]));
            }
            set
            {
                if (value != null)
                {
                    TheImage = new System.Drawing.Bitmap(new MemoryStream(value));
                }
                else
                {
                    TheImage = null;
                }
            }
        }

        /// <summary>
        /// Each setting is pushed to the tool only when it is not Default, or, for caption and
        /// image, only when one was recorded. Properties left unchanged keep whatever the tool
        /// already has.
        /// </summary>
        internal virtual void Apply(ToolBase tool)
        {
            if (FirstInGroup != DefaultableBoolean.Default)
            {
                RallatoCustomizationHelper.SetCustomizedIsFirstInGroup(tool, FirstInGroup);
            }
            if (RecentlyUsed != DefaultableBoolean.Default)
            {
                RallatoCustomizationHelper.SetCustomizedRecentlyUsed(tool, RecentlyUsed);
            }
            if (Visible != DefaultableBoolean.Default)
            {
                RallatoCustomizationHelper.SetCustomizedVisible(tool, Visible);
            }
            if (CaptionChanged)
            {
                RallatoCustomizationHelper.SetCustomizedCaption(tool, Caption);
            }
            if (DisplayStyle != ToolDisplayStyle.Default)
            {
                RallatoCustomizationHelper.SetCustomizedDisplayStyle(tool, DisplayStyle);
            }
            if (TheImage != null)
            {
                RallatoCustomizationHelper.SetCustomizedImage(tool, TheImage);
            }
        }

        public bool ToolbaseChanged()
        {
            if (Visible != DefaultableBoolean.Default ||
                TheImage != null ||
                FirstInGroup != DefaultableBoolean.Default ||
                CaptionChanged ||
                RecentlyUsed != DefaultableBoolean.Default ||
                DisplayStyle != ToolDisplayStyle.Default)
            {
                return true;
            }
            return false;
        }
    }
}
