using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Brivino.Logging;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// Provides the ability to serialize and de-serialize Ultradock configuration. 
    /// Used in Prefs(Pelnero settings) and Chart Customizations.
    /// Add items to this class to serialize new member variables. 
    /// </summary>
    internal static class InfragisticsExtensionMethods
    {

        internal static readonly ILog log = Logging.MakeLogger( "InfragisticsExtensionMethods" );

		/// <summary>
		/// gets the Internall ID information from the UltraDockManager item(e.g docking group)
		/// </summary>
		internal static string GetInternalId( this DockablePaneBase value )
        {
            string internalIdValue = string.Empty;
            PropertyInfo idProperty = typeof( DockablePaneBase ).GetProperty( "InternalId", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
            if (idProperty != null)
            {
                internalIdValue = idProperty.GetValue( value, new object[0] ).ToString();
            }

            return internalIdValue;
        }
        /// <summary>
        /// Serializes the ultradock to an XML format
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string ToXML(this UltraDockManager value)
        {
            if (null == value)
            {
                throw new ArgumentNullException("value");
            }
            var duss = new UltraDockDetails(value );
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            var serializer = new XmlSerializer(typeof(UltraDockDetails));
            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            var sb = new StringBuilder();
            var writer = XmlWriter.Create(new StringWriter(sb), settings);
            serializer.Serialize(writer, duss, ns);
            writer.Flush();
            return sb.ToString();
        }

        /// <summary>
        /// Used to de-serialize ultra dock controls in web mode (no controls loaded see static functions in ThirdPartyCOntrolIntegrators)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="xmlText"></param>
        /// <returns></returns>
        /// <remarks>
        /// if for some reason we fail to de-serialize the XML data do not clear the docking manager
        /// </remarks>
        internal static bool FromXML(this UltraDockManager value, string xmlText)
        {
            bool retValue = true;
            if (null == xmlText)
            {
                throw new ArgumentNullException("xmlText");
            }

            var serializer = new XmlSerializer(typeof(UltraDockDetails));
            try
            {
                var reader = XmlReader.Create(new StringReader(xmlText));

                if (serializer.CanDeserialize(reader))
                {
                    /*
                     * We should always have a serialized UltraDockDetails node , 
                     * if this fails we just need to clear UD and continue 
                     * assume we have exceptions on any and all XML Parsing Errors
                     */
                    var list = (UltraDockDetails)serializer.Deserialize(reader);
                    //We clear below if we have some settings
                    if ( 0 == list.Panes.Count )
                    {
                        //we have nothing to restore leave as is; default layout
                        return false;
                    }
                    PinUnpinnedPanes( value );
                    value.DockAreas.Clear();
                    foreach (var pane in list.Panes)
                    {
                        //Clean out panes that were in unpinned state, causing undock/un-hide eratic dock posistions.
                        try
                        {
                            WalkPaneChildren(value, pane, null);
                        }
                        catch (Exception ex)
                        {
                            log.Error("An error occurred restoring chart customizations for pane(" + pane.Key + ")", ex);
                        }
                    }
                    
                }
                else
                {
                    retValue = false;
                }
            }
            catch (Exception ex)
            {
                log.Error("An error occured restoring chart customizations: ", ex);
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Code used to re-pin unpinned panes; to protect against the un-dock/empty container bug in 12.2
        /// </summary>
        /// <param name="dockManager">the dock manager in action</param>
        static void PinUnpinnedPanes( UltraDockManager dockManager )
        {
            foreach (var container in dockManager.DockAreas)
            {
                foreach (var unpinnedControl in from unpinnedControls in container.Panes.OfType<DockableControlPane>()
                                                where false == unpinnedControls.Pinned
                                                select unpinnedControls)
                {
                    try
                    {
                        unpinnedControl.Pin();
                    }
                    catch (Exception ex)
                    {
                        log.Error("Cannot pin[" + unpinnedControl.Text + ", " + unpinnedControl.GetInternalId() + "], reason:", ex);
                    }
                }
            }
        }

        /// <summary>
        /// walks the Ultra dock pane children and performs contextual actions depending if the parent is a container or
        /// a control postion pane
        /// </summary>
        /// <param name="value">the ultra dock manager that is the entry point to the panes</param>
        /// <param name="keyedObject">the UltraDockComponent detail containing whether or not it is a compound docking group</param>
        /// <param name="parent">the parent pane of this sub-component (if any)</param>
        /// <returns>if the pane was pinned or not, compound panes, only the child pane unpinned restores to previous posistion</returns>
        internal static bool WalkPaneChildren(this UltraDockManager value, ISettingsKeyObject keyedObject, DockablePaneBase parent)
        {
            bool panePinned = true;
            
            if (keyedObject is UltraDockPaneDetails)
            {
                BuildDockPaneFromXMLDetail(value, keyedObject, parent, ref panePinned);
            }
            else if (keyedObject is UltraDockControlDetails)
            {
                BuildControlPaneFromXMLDetail(value, keyedObject, parent, ref panePinned );
            }
            return panePinned;

        }
        private static void BuildDockPaneFromXMLDetail(this UltraDockManager value, 
            ISettingsKeyObject keyedObject, DockablePaneBase parent, ref bool panePinned)
        {
            var childrenPinned = new List<bool>();
            DockablePaneBase foundPane = null;
            var duss = (UltraDockPaneDetails)keyedObject;
            foreach (DockablePaneBase pane in value.DockAreas)
            {
                
                if (pane.GetInternalId() == duss.InternalId && pane is DockAreaPane)
                {
                    foundPane = (DockAreaPane)pane;
                    break;
                }
            }
            if (null == foundPane && null != parent)
            {
                if ( parent is DockAreaPane )
                {
                    foreach (DockablePaneBase pane in ( parent as DockAreaPane).Panes)
                    {
                        if (pane.GetInternalId() == duss.InternalId)
                        {
                            foundPane = pane;
                            break;
                        }
                    }
                }
                else if (parent is DockableGroupPane)
                {
                    foreach (DockablePaneBase pane in ( parent as DockableGroupPane ).Panes)
                    {
                        if (pane.GetInternalId() == duss.InternalId)
                        {
                            foundPane = pane;
                            break;
                        }
                    }
                }
                

            }
            if (null == foundPane)
            {
                if ( duss.IsGroupPane )
                {
                    foundPane = new DockableGroupPane(new Guid(duss.InternalId), new Guid(), 0, new Guid(parent.GetInternalId()), 0);
                    (foundPane as DockableGroupPane).ResetPanes();
                    (foundPane as DockableGroupPane).ChildPaneStyle = duss.ChildPaneStyle;
                }
                else
                {
                    foundPane = new DockAreaPane(duss.DockedLocation, new Guid(duss.InternalId));
                    (foundPane as DockAreaPane).DockedBefore = new Guid(duss.DockedBefore);
                    (foundPane as DockAreaPane).ResetPanes();
                    value.DockAreas.Add(foundPane as DockAreaPane);
                    (foundPane as DockAreaPane).ChildPaneStyle = duss.ChildPaneStyle;
                }
                
                
            }
            foreach (var child in duss.Children)
            {
                childrenPinned.Add( WalkPaneChildren( value, child, foundPane ) );
            }
            if (null == parent)
            {
                if ( foundPane is DockAreaPane && !value.DockAreas.Cast<DockablePaneBase>().Contains( foundPane ) )
                {
                  value.DockAreas.Add(foundPane as DockAreaPane);  
                }
                
            }
            else if (parent is DockAreaPane)
            {
                (parent as DockAreaPane).Panes.Add(foundPane);
            }
            else if (parent is DockableGroupPane)
            {
                (parent as DockableGroupPane).Panes.Add(foundPane);
            }
            if ( foundPane is DockAreaPane )
            {
                var ufull = foundPane as DockAreaPane;
                if ( duss.DockedLocation == DockedLocation.Floating )
                {
                    if ( ufull.FloatingLocation != duss.FloatingLocation )
                    {
                        if ( ufull.DockedLocation != DockedLocation.Floating )
                        {
                               ufull.Float( true, duss.FloatingLocation );
                        }
                        else
                        {
                            ufull.FloatingLocation = duss.FloatingLocation;
                        }
                    }

                }
                else
                {
                    if ( ufull.DockedLocation != duss.DockedLocation )
                    {
                        ufull.Dock( duss.DockedLocation );
                    }
                    
                }
                if ( duss.IsVisible != foundPane.IsVisible )
                {
                    if ( duss.IsVisible )
                    {
                        foundPane.Show();

                    }
                    else
                    {
                        foundPane.Close();
                    }
                    
                }
                try
                {
                    ufull.SelectedTabIndex = duss.SelectedTabIndex;
                }
                catch (Exception ex )
                {
                    log.Error( "Unable to set tab index: ", ex );
                }
            }
            foundPane.Size = duss.Size;
            if ( foundPane.DockedState == DockedState.Docked)
            {
                for (var i = 0; i < childrenPinned.Count; i++)
                {
                    try
                    {
                        if ( !childrenPinned[i] )
                        {
                            if ( foundPane is DockAreaPane )
                            {
                                (foundPane as DockAreaPane).Panes[i].Show();
                                (foundPane as DockAreaPane).Panes[i].Unpin();
                            }
                            else if ( foundPane is DockableGroupPane )
                            {
                                (foundPane as DockableGroupPane).Panes[i].Show();
                                (foundPane as DockableGroupPane).Panes[i].Unpin();
                                
                            }
                        }
                        else
                        {
                            if (foundPane is DockAreaPane)
                            {
                                (foundPane as DockAreaPane).Panes[i].Pin();
                            }
                            else if (foundPane is DockableGroupPane)
                            {
                                (foundPane as DockableGroupPane).Panes[i].Pin();

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error( "Attempted to restore panel that could not be re-created: ", ex );
                    }
                }
            }
        }
        private static void BuildControlPaneFromXMLDetail(this UltraDockManager value, ISettingsKeyObject keyedObject, DockablePaneBase parent, ref bool panePinned)
        {
            var duss = (UltraDockControlDetails)keyedObject;
            var control = value.PaneFromKey(duss.Key); //May not have a control to pair this with, might be a control provided by product
            if ( null == control && ThirdPartyControlIntegrator.ComponentAvailable( duss.Key ))
            {
                 //We need a control, but there is not one available for the docking section,
                 //we need to build a new control pane and load it into UD
                control = new DockableControlPane( duss.Key );
                control.Text = duss.Text;
                control.TextTab = duss.Text;
            }
            
            if (control is DockableControlPane)
            {
                if (parent is DockAreaPane)
                {
                    var daParent= (DockAreaPane)parent;
                    if ( null != control.Parent )
                    {
                        control.Pin();
                        control.Show();
                        if ( control.Parent != parent )
                        {
                          control.Parent.Panes.Remove( control );
                        }
                        
                    }
                    daParent.Panes.Add(control);
                    if (!duss.Pinned)
                    {
                        panePinned = false;
                        control.Unpin();
                    }

                }
                else if (parent is DockableGroupPane)
                {
                    var dgParent = (DockableGroupPane)parent;
                    if (null != control.Parent)
                    {
                        control.Parent.Panes.Remove(control);
                    }
                    dgParent.Panes.Add(control);
                }
                if ( null != control)
                {
                    if (control is DockableControlPane )
                    {
                        (control as DockableControlPane).FlyoutSize = duss.FlyoutSize;
                    }
                    control.Closed = duss.IsClosed;
                    if (control.IsVisible != duss.IsVisible)
                    {
                        if (!duss.IsVisible && duss.Pinned)
                        {
                            control.Close();
                        }
                        else
                        {
                            control.Show();
                        }
                    }
						if (duss.Size.Width != -1)
						{
							if (duss.Size.Height != -1)
							{
								control.Size = duss.Size;
							}
						}
                }
            }
            
        }
    }
}
