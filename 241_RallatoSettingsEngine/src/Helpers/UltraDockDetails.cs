/*
 * Builds an XML-serializable snapshot of a dock manager's layout, which the ToXML and FromXML
 * extension methods write and read. UltraDockDetails takes each top-level dock area.
 * UltraDockPaneDetails records area and group panes and recurses into their nested panes.
 * UltraDockControlDetails records the leaf control panes. The parameterless constructors set the
 * values that any element missing from the XML falls back to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// Describes one leaf control pane; when restoring, Key is matched to an existing pane with
    /// PaneFromKey.
    /// </summary>
    [XmlRoot("Pane")]
    public class UltraDockControlDetails : ISettingsKeyObject
    {
        public string Key { get; set; }
        public bool Pinned { get; set; }
        public bool IsClosed { get; set; }
        public bool IsVisible { get; set; }
        public string Text { get; set; }
        public Size FlyoutSize { get; set; }
        public Size Size { get; set; }

        /// <summary>
        /// The -1 by -1 sizes mean "not recorded": when restoring, Size is applied only when both
        /// its width and height differ from -1.
        /// </summary>
        public UltraDockControlDetails()
        {
            Key = string.Empty;
            Pinned = true;
            IsVisible = true;
            IsClosed = false;
            Text = string.Empty;
            FlyoutSize = new Size( -1, -1 );
            Size = new Size( -1, -1 );
        }

        public UltraDockControlDetails(DockableControlPane controlPane)
        {
           Key = controlPane.Key;
           Pinned = controlPane.Pinned;
           IsVisible = controlPane.IsVisible;
           IsClosed = controlPane.Closed;
           Text = controlPane.Text;
           FlyoutSize = controlPane.FlyoutSize;
           Size = controlPane.Size;
        }
    }

    [XmlRoot("DockDetails")]
    [XmlInclude(typeof(UltraDockPaneDetails))]
    [XmlInclude(typeof(UltraDockControlDetails))]
    public class UltraDockDetails
    {
        /// <summary>
        /// The element names used here are the ones FromXML expects when it reads the layout back.
        /// </summary>
        [XmlArray("Panes")]
        [XmlArrayItem("Pane")]
        public List<UltraDockPaneDetails> Panes { get; set; }

        public UltraDockDetails()
        {
            Panes = new List<UltraDockPaneDetails>();
        }

        /// <summary>
        /// Adds one entry per dock area, in DockAreas order; nested panes are captured by the
        /// UltraDockPaneDetails constructors as they recurse.
        /// </summary>
        public UltraDockDetails(UltraDockManager man)
        {
            Panes = new List<UltraDockPaneDetails>();
            foreach (var area in man.DockAreas)
            {
                Panes.Add(new UltraDockPaneDetails(area));
            }

        }
    }

    public class UltraDockPaneDetails  : ISettingsKeyObject
    {
        /// <summary>
        /// Holds a mix of pane and control details in the same order as the live panes; restoring
        /// pins or unpins the rebuilt children by index, so this order matters.
        /// </summary>
        [XmlArray("Panes")]
        [XmlArrayItem("Pane")]
        public List<ISettingsKeyObject> Children { get; set; }
        public Point FloatingLocation { get; set; }
        public Size Size { get; set; }
        public string Key { get; set; }

        public DockedLocation DockedLocation { get; set; }
        public ChildPaneStyle ChildPaneStyle { get; set; }

        public int SelectedTabIndex { get; set; }
        public bool IsVisible { get; set; }
        public string DockedBefore { get; set; }
        public string InternalId { get; set; }
        public bool IsGroupPane { get; set; }

        /// <summary>
        /// Sets the defaults used when an element is absent, for example a pane that is docked at
        /// the top and visible.
        /// </summary>
        [ObsoleteAttribute( "This constructor is needed for serialization only do not use in actual code.")]
        public UltraDockPaneDetails()
        {
            Children = new List<ISettingsKeyObject>();
            FloatingLocation = new Point();
            Size = new Size();
            Key = string.Empty;
            DockedLocation = DockedLocation.DockedTop;
            IsVisible = true;
            DockedBefore = string.Empty;
            InternalId = string.Empty;
            IsGroupPane = false;
        }
        public UltraDockPaneDetails(DockAreaPane pane)
        {
            Children = new List<ISettingsKeyObject>();
            DockedLocation = pane.DockedLocation;
            FloatingLocation = pane.FloatingLocation;
            Size = pane.Size;
            Key = pane.Key;
            // Stored as text and parsed back with new Guid when a missing dock area is rebuilt.
            DockedBefore = pane.DockedBefore.ToString();
            // Read through the reflection helper; when restoring, existing panes are located by
            // comparing this value.
            InternalId = pane.GetInternalId();
            //Older installations didn't have this set. but DockKayes were set.
            if (string.IsNullOrWhiteSpace(Key))
            {
                Key = InternalId;
            }

            SelectedTabIndex = pane.SelectedTabIndex;
            IsVisible = pane.IsVisible;
            // False tells the restoring code to rebuild this entry as a DockAreaPane rather than a
            // DockableGroupPane.
            IsGroupPane = false;

            ChildPaneStyle = pane.ChildPaneStyle;

            // Each child is classified by its type, and any pane that matches none of the three
            // types is left out of the snapshot.
            foreach (DockablePaneBase child in pane.Panes)
            {
                if (child is DockableControlPane)
                {
                    Children.Add(new UltraDockControlDetails((DockableControlPane)child));
                }
                else if (child is DockAreaPane)
                {

                    Children.Add(new UltraDockPaneDetails((DockAreaPane)child));
                }
                else if (child is DockableGroupPane)
                {
                    Children.Add(new UltraDockPaneDetails((DockableGroupPane)child));
                }
            }
        }
        /// <summary>
        /// This constructor never sets DockedLocation, FloatingLocation or DockedBefore, so they
        /// keep their type defaults (null for DockedBefore).
        /// </summary>
        public UltraDockPaneDetails(DockableGroupPane groupPane)
        {
            Children = new List<ISettingsKeyObject>();
            Size = groupPane.Size;
            Key = groupPane.Key;
            InternalId = groupPane.GetInternalId();

            if (string.IsNullOrWhiteSpace(Key))
            {
                Key = InternalId;
            }

            SelectedTabIndex = groupPane.SelectedTabIndex;
            IsVisible = groupPane.IsVisible;
            // True makes the restoring code create a DockableGroupPane under the parent's internal
            // id.
            IsGroupPane = true;

            ChildPaneStyle = groupPane.ChildPaneStyle;

            foreach (DockablePaneBase child in groupPane.Panes)
            {
                if (child is DockableControlPane )
                {
                    Children.Add(new UltraDockControlDetails( (DockableControlPane)child ));
                }
                else if (child is DockAreaPane)
                {

                    Children.Add(new UltraDockPaneDetails((DockAreaPane)child));
                }
                else if (child is DockableGroupPane)
                {
                    Children.Add(new UltraDockPaneDetails((DockableGroupPane)child));
                }
            }
        }
        /// <summary>
        /// Used to include this or ignore this property, XML Serializer Convention
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeFloatingLocation()
        {
            // XmlSerializer calls this ShouldSerialize method by naming convention: a pane at
            // DockedTop writes no FloatingLocation element and reads back an empty Point.
            return DockedLocation == DockedLocation.Floating;
        }
    }
}
