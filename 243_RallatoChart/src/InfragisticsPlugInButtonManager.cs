using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Broker;
using Infragistics.Win.UltraWinToolbars;
using System.Xml.Serialization;
using Rallato.POAssist.DTOObjects;
using System.Drawing;
using System.Xml;

namespace Rallato.Chart
{
    /// <summary>
    /// Connects outside add-ons to the toolbars of one UltraToolbarsManager through the broker. All
    /// work happens in broker handlers and in the tool click handler, and every failure is logged
    /// to the console rather than thrown.
    /// </summary>
    public class InfragisticsPlugInButtonManager
    {
        /// <summary>
        /// Key for message broker
        /// </summary>
        public const string PLUGINBUTTON_KEY = "PlugInButton";
        /// <summary>
        /// Tag disernes PartnetInstalls from Pelnero
        /// </summary>
        public const string PLUGINBUTTON_TAG = "Plug-In Button";
        StandardBroker _broker;
        UltraToolbarsManager _toolManager;
        /// <summary>
        /// The plugin button feature's DTO object for xml serialization message broker.
        /// </summary>
        #region XML Serialization DTO
        /// <summary>
        /// The XMLE Schema.
        /// </summary>
        [XmlRoot(PLUGINBUTTON_KEY)]
        public class ButtonDTO : BasePOAssistDTO<object>
        {
            public ButtonDTO()
                : base()
            {
                // XmlSerializer leaves constructor values in place for missing elements, so XML
                // without an Enabled element produces an enabled button.
                Image = null;
                Enabled = true;
            }
            /// <summary>
            /// Fetch the image stored in the DTO by expectation of content.
            /// </summary>
            [XmlIgnore]
            public Image Image { get; set; }
            /// <summary>
            /// The base64 encoded image data meant for Xml Serializtion.
            /// </summary>
            [XmlElement("Glyph")]
            public string GlyphData
            {
                get
                {
                    // Any failure, including a null Image (Save then throws and is caught), yields
                    // an empty string. The serialized DTO then carries an empty Glyph element
                    // instead of failing.
                    string glyphData = "";
                    try
                    {
                        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                        {
                            Image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                            glyphData = Convert.ToBase64String(stream.ToArray());
                            stream.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error getting image bytes for OdontogramGlyph : " + e.Message);
                    }

                    return glyphData;
                }

                set
                {
                    //Decode the bytes and turn them into a bitmaps.
                    if (value != null)
                    {
                        try
                        {
                            byte[] imageBytes = Convert.FromBase64String(value);
                            Bitmap bitmap = null;
                            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(imageBytes))
                            {
                                var newbitmap = new Bitmap(ms);
                                // A GDI+ Bitmap built from a stream needs that stream for its
                                // whole lifetime. Copying it into a second Bitmap detaches the
                                // image, so the stream and the first bitmap can be disposed here.
                                bitmap = new Bitmap(newbitmap);
                                newbitmap.Dispose();
                                ms.Close();
                            }
                            this.Image = bitmap;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Error setting image bytes info for OdontogramGlyph : " + e.Message);
                        }
                    }
                }
            }
            /// <summary>
            /// The unique key for the button.
            /// </summary>
            [XmlElement("Name")]
            public string Key { get; set; }
            /// <summary>
            /// The text displayed on the tool.
            /// </summary>
            [XmlElement("Text")]
            public string Text { get; set; }
            /// <summary>
            /// The ToolTip to display.
            /// </summary>
            [XmlElement("ToolTip")]
            public string ToolTip { get; set; }
            /// <summary>
            /// Are we enabled.
            /// </summary>
            [XmlElement("Enabled")]
            public bool Enabled { get; set; }
            /// <summary>
            /// The toolbar name to put the item on.
            /// </summary>
            [XmlElement("ToolBarKey")]
            public string ToolBarName { get; set; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default contructuctor to initialize the Infragistics toolbar
        /// </summary>
        /// <param name="broker"></param>
        /// <param name="tbmanager"></param>
        public InfragisticsPlugInButtonManager(StandardBroker broker, UltraToolbarsManager tbmanager)
        {
            _broker = broker;
            _toolManager = tbmanager;
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "Add", new SubscriptionRequestHandler(HandleToolbarRequest));
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "Exists", new SubscriptionRequestHandler(HandleToolbarRequest));
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "Delete", new SubscriptionRequestHandler(HandleToolbarRequest));
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "Update", new SubscriptionRequestHandler(HandleToolbarRequest));
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "GetToolbarKeys", new SubscriptionRequestHandler(HandleToolbarRequest));
            _broker.RegisterNewSubscription(PLUGINBUTTON_KEY, "GetButtonKeys", new SubscriptionRequestHandler(HandleToolbarRequest));
            Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(_toolManager);
        }

        #endregion

        #region Broker Communication Plumbing

        /// <summary>
        /// Handle all broker requests for add, exists, update, and delete
        /// </summary>
        /// <param name="key">unique broker key for partner button.</param>
        /// <param name="operation">Add, Exists, Update, and Delete</param>
        /// <param name="data">The button data.</param>
        /// <returns>A broker result.</returns>
        BrokerRequestResult HandleToolbarRequest(string key, string operation, object[] data)
        {
            //A blank result...
            BrokerRequestResult returnValue = new BrokerRequestResult(EBrokerRequestResult.Undefined);

            //No toolbar object, no service
            if (_toolManager == null) { return returnValue; }

            //Run through all the requests in the array.
            foreach (object buttonData in data)
            {
                // Every element of data is handled with the same operation, and each element adds
                // its own result. GetToolbarKeys ignores the element's content and returns the
                // full list once per element. An empty array returns only the initial NoAction
                // result.
                switch (operation)
                {
                    case "Add":
                        //Try to add the partnerbutton
                        if (AddPartnerButton(buttonData))
                        {
                            returnValue.AddResult(EBrokerRequestResult.Success, buttonData);
                        }
                        else
                        {
                            returnValue.AddResult(EBrokerRequestResult.Failure, buttonData);
                        }
                        break;
                    case "Exists":
                        try
                        {
                            // The element may be a ButtonDTO or its XML string. Any other type
                            // fails the cast, which is caught and reported as Failure for that
                            // element.
                            ButtonDTO data2 = buttonData is ButtonDTO ? buttonData as ButtonDTO : BasePOAssistDTO<object>.FromXML<ButtonDTO>((string)buttonData);
                            returnValue.AddResult(ToolExists(data2.Key) ? EBrokerRequestResult.Success : EBrokerRequestResult.Failure, buttonData);
                        }
                        catch (Exception ex)
                        {
                            Console.Write("Unable to Update plug-in Button: " + ex.Message);
                            returnValue.AddResult(EBrokerRequestResult.Failure, buttonData, "Unable to Update plug-in Button: " + ex.Message);
                        }
                        break;
                    case "Delete":
                        //Attempt to delete the button.
                        if (DeletePartnerButton(buttonData))
                        {
                            returnValue.AddResult(EBrokerRequestResult.Success, buttonData);
                        }
                        else
                        {
                            returnValue.AddResult(EBrokerRequestResult.Failure, buttonData);
                        }
                        break;
                    case "Update":
                        //Attempt to update the button
                        if (UpdateExistingButton(buttonData))
                        {
                            returnValue.AddResult(EBrokerRequestResult.Success, buttonData);
                        }
                        else
                        {
                            returnValue.AddResult(EBrokerRequestResult.Failure, buttonData);
                        }
                        break;
                    case "GetToolbarKeys":
                        //Try to get all the toolbar keys.
                        try
                        {
                            //Start with empty.
                            string keys = string.Empty;
                            // The keys are built as text, for example bars "A" and "B" give
                            // "<Key>A</Key><Key>B</Key>" inside the wrapper.
                            foreach (UltraToolbar bar in _toolManager.Toolbars)
                            {
                                keys += "<Key>" + bar.Key + "</Key>";
                            }
                            //Wrap them up wth a tag.
                            string returnKeys = "<ToolbarKeys>" + keys + "</ToolbarKeys>";
                            // The result carries the key string, not the request element.
                            returnValue.AddResult(EBrokerRequestResult.Success, returnKeys);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Unable to get toolbar keys: " + e.Message);
                            returnValue.AddResult(EBrokerRequestResult.Failure, buttonData, "Unable to get toolbar keys: " + e.Message);
                        }
                        break;
                    case "GetButtonKeys":
                        GetKeysForToolbar(returnValue, buttonData);
                        break;
                    default:
                        // An unknown operation adds no result for that element.
                        continue;
                }
            }
            //Return all the results so everyone knows what happened behind the scenes.
            return returnValue;


        }
        #endregion

        #region Toolbar Helpers
        /// <summary>
        /// Get all the button keys for a toolbar by toolbar name.
        /// </summary>
        /// <param name="returnValue">The result structure we use to communicate.</param>
        /// <param name="buttonData">The name of the toolbar.</param>
        void GetKeysForToolbar(BrokerRequestResult returnValue, object buttonData)
        {
            try
            {
                //Start with empth...
                string keys = string.Empty;
                //Get the appropriate toolbar.
                UltraToolbar bar = _toolManager.Toolbars[(string)buttonData];
                // If the lookup yields null, no result is added for this element. An exception
                // from the lookup or the cast is reported as Failure.
                if (bar != null)
                {
                    //Concatenat all the buttons.
                    foreach (ToolBase tool in bar.Tools)
                    {
                        keys += "<Key>" + tool.Key + "</Key>";
                    }

                    //Give us some structure for parsing the send as a string.
                    string returnKeys = "<ButtonKeys>" + keys + "</ButtonKeys>";
                    //Send it all back to the requestor.
                    returnValue.AddResult(EBrokerRequestResult.Success, returnKeys);

                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to get toolbar keys: " + e.Message);
                returnValue.AddResult(EBrokerRequestResult.Failure, buttonData, string.Format("Unable to get Button keys for {0} : {1}", buttonData, e.Message));
            }
        }
        #endregion

        #region Broker Func Support
        /// <summary>
        /// Add a plug-in button from a DTO object
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool AddPartnerButton(object data)
        {
            //Assume failure.
            bool returnValue = false;
            try
            {
                //Cast or deserialize
                ButtonDTO buttonData = data is ButtonDTO ? data as ButtonDTO : BasePOAssistDTO<object>.FromXML<ButtonDTO>((string)data);

                //We do not have a tool wit this key, we can add.
                if (!ToolExists(buttonData.Key))
                {
                    //Get the existing or new tool bar.
                    UltraToolbar bar = GetOrCreateNewToolBar(buttonData.ToolBarName);
                    //Assuming we got a toolbar.
                    if (bar != null)
                    {
                        //Make sure it's visible.
                        if (!bar.Visible) { bar.Visible = true; }
                        //Return whether we could add th element or not.
                        returnValue = AddAsNewButton(buttonData, bar) != null;
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Unable to add plug-in Button: " + e.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Delete the plug-in button by a data structure.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool DeletePartnerButton(object data)
        {
            bool returnValue = false;
            try
            {
                ButtonDTO buttonData = data is ButtonDTO ? data as ButtonDTO : BasePOAssistDTO<object>.FromXML<ButtonDTO>((string)data);
                // The tool is fetched once, before the loop. After each removal the toolbars are
                // searched again, because the same key can sit on several toolbars. The loop ends
                // when no toolbar holds it.
                ToolBase tidyToolbar = _toolManager.Tools[buttonData.Key];

                //Get the tool from the main repository.

                //If we find him remove him.
                UltraToolbar bar = FindFirstInstanceOfToolByKey(buttonData.Key);
                while (bar != null)
                {
                    bar.Tools.Remove(tidyToolbar);
                    //If we don't have any more, then hide the whole toolbar.
                    if (bar.Tools.Count == 0)
                    {
                        // A toolbar left with no tools is hidden rather than removed, so a later
                        // Add can reuse it by name.
                        bar.Visible = false;
                    }
                    bar = FindFirstInstanceOfToolByKey(buttonData.Key);
                }

                // The tool is removed from the manager's own collection only after it has been
                // taken off every toolbar.
                _toolManager.Tools.Remove(tidyToolbar);
                returnValue = true;
            }
            catch (Exception e)
            {
                Console.Write("Unable to remove plug-in Button: " + e.Message);
            }
            return returnValue;
        }
        /// <summary>
        /// Either returns a handle to an existing toolbar, or creates a new toolbar on the top of the stack.
        /// </summary>
        /// <param name="key">The key for the toolbar we are looking for.</param>
        /// <returns>An existing or new instance of a toolbar.</returns>
        UltraToolbar GetOrCreateNewToolBar(string key)
        {
            UltraToolbar returnValue = null;

            try
            {
                //Sanity check to make sure we have a toolbarManager.
                if (_toolManager != null)
                {
                    //If we already have a tool with this key, then just return it.
                    if (!_toolManager.Toolbars.Exists(key))
                    {
                        // A new toolbar is placed on the top dock, on the highest row used by the
                        // other visible top toolbars.
                        returnValue = _toolManager.Toolbars.AddToolbar(key);
                        SetToolBarPosition(returnValue);


                        returnValue.Text = key;
                        // The tag and the non-stock flag mark this toolbar as a plug-in toolbar
                        // rather than one of the screen's own.
                        returnValue.Tag = PLUGINBUTTON_TAG;
                        returnValue.IsStockToolbar = false;
                    }
                    else
                    {
                        // An existing toolbar is returned unchanged. Its position, text and tag
                        // are left as they are.
                        return _toolManager.Toolbars[key];
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("There was an error creating the tool bar key=" + key + " : " + e.Message);
            }
            return returnValue;
        }

        void SetToolBarPosition(UltraToolbar setMe)
        {
            // The row must be set before the column, because the column search looks only at
            // toolbars on the row just chosen.
            SetRowPosition(setMe);
            SetColumnPosition(setMe);
        }

        void SetColumnPosition(UltraToolbar setMyRow)
        {
            // For example, if visible top toolbars sit on row 2 at columns 1 and 3, the new bar
            // gets row 2, column 3. With no other visible top toolbars, both values stay 1.
            int largestColumn = 1;
            foreach (UltraToolbar toolbar in _toolManager.Toolbars)
            {
                if (toolbar.Visible && toolbar.DockedColumn > largestColumn && toolbar.DockedRow == setMyRow.DockedRow && toolbar.DockedPosition == DockedPosition.Top && toolbar != setMyRow)
                {
                    largestColumn = toolbar.DockedColumn;
                }
            }

            setMyRow.DockedColumn = largestColumn;
        }

        void SetRowPosition(UltraToolbar setMyRow)
        {
            // Only visible toolbars docked at the top, other than this one, count. For example,
            // rows 1 and 2 give 2.
            int largestRow = 1;
            foreach (UltraToolbar toolbar in _toolManager.Toolbars)
            {
                if (toolbar.Visible && toolbar.DockedRow > largestRow && toolbar != setMyRow && toolbar.DockedPosition == DockedPosition.Top)
                {
                    largestRow = toolbar.DockedRow;
                }
            }

            setMyRow.DockedRow = largestRow;
        }
        /// <summary>
        /// Adds a new button to the tool chain and the toolbar object.
        /// </summary>
        /// <param name="buttonData">The button data from scheduler.</param>
        /// <param name="addToMe">The toolbarobject we are adding the button to.</param>
        /// <returns>The button added to the tool tree.</returns>
        protected ButtonTool AddAsNewButton(ButtonDTO buttonData, UltraToolbar addToMe)
        {

            //Get the key as a unique identifier.
            string buttonKey = buttonData.Key;
            ButtonTool returnValue = null;

            try
            {
                //Make an new button tool.
                returnValue = new ButtonTool(buttonKey);

                //Set the tag so we can filter on it in the customizer.
                returnValue.Tag = PLUGINBUTTON_TAG;

                // The category matches the tag, so plug-in buttons can be grouped by it.
                returnValue.SharedProps.Category = PLUGINBUTTON_TAG;
                //Make sure their are tool tips
                returnValue.SharedProps.Enabled = buttonData.Enabled;
                SetToolTipText(buttonData.ToolTip, returnValue);

                //Set the actual glyph used for the buttons.
                Infragistics.Win.Appearance buttonAppearanceSmall = new Infragistics.Win.Appearance();

                buttonAppearanceSmall.Image = buttonData.Image;
                // Both the large and the small appearance get the same image, so the button shows
                // the glyph at either size.
                returnValue.SharedProps.AppearancesLarge.Appearance = buttonAppearanceSmall;

                Infragistics.Win.Appearance buttonAppearanceLarge = new Infragistics.Win.Appearance();

                buttonAppearanceLarge.Image = buttonData.Image;
                returnValue.SharedProps.AppearancesSmall.Appearance = buttonAppearanceLarge;

                //Make it so we cannot user customize this tool.
                returnValue.SharedProps.ShowInCustomizer = false;

                // The button is hidden from the customizer so users cannot move or remove it.
                returnValue.SharedProps.Visible = true;

                //Attach an event handle so we can get the message.
                returnValue.ToolClick += new ToolClickEventHandler(PluginButton_ToolClick);

                //Actually Add it to the tool chain.
                _toolManager.Tools.Add(returnValue);

                //Add it to the parent UltraToolbar.
                addToMe.Tools.AddTool(buttonKey);
            }
            catch (Exception e)
            {
                //Catch and print.
                Console.WriteLine("Error creating the toolbar " + e.Message);
            }
            //Hopefully it's successful.
            return returnValue;
        }

        UltraToolbar FindFirstInstanceOfToolByKey(string key)
        {
            // Returns null when the manager has no tool with this key, even if a toolbar still
            // lists it.
            if (_toolManager != null && _toolManager.Tools[key] != null)
            {
                foreach (UltraToolbar bar in _toolManager.Toolbars)
                {
                    if (bar.Tools.Contains(key))
                    {
                        return bar;
                    }
                }
            }
            return null;
        }

        bool ToolExists(string key)
        {
            // The key comparison is exact and case-sensitive, scanning every tool in the manager.
            foreach (ToolBase item in _toolManager.Tools)
            {
                if (item.Key == key)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Give us an update to an existing button.
        /// </summary>
        /// <param name="buttonInfo">A plug-in button dto.</param>
        /// <returns>Success or failure.</returns>
        protected bool UpdateExistingButton(object buttonInfo)
        {
            bool returnValue = false;
            try
            {
                ButtonDTO buttonData = buttonInfo is ButtonDTO ? buttonInfo as ButtonDTO : BasePOAssistDTO<object>.FromXML<ButtonDTO>((string)buttonInfo);
                //Make sure we have a tool to work with.
                if (ToolExists(buttonData.Key))
                {
                    // If the tool with this key is not a ButtonTool, the cast throws, and the
                    // update is caught and reported as false.
                    ButtonTool tool = (ButtonTool)_toolManager.Tools[buttonData.Key];
                    //Set the tool tip, since that could change betwixt instances.
                    SetToolTipText(buttonData.ToolTip, tool);
                    //Set the tool enabled style.
                    tool.SharedProps.Enabled = buttonData.Enabled;
                    //Only set the glyph if we actually have one.
                    if (buttonData.Image != null)
                    {
                        tool.SharedProps.AppearancesLarge.Appearance.Image = buttonData.Image;
                        tool.SharedProps.AppearancesSmall.Appearance.Image = buttonData.Image;
                    }
                    //We should try and add it, if it's not already in the list. That way ignominiousness is assured.
                    if (!string.IsNullOrWhiteSpace(buttonData.ToolBarName))
                    {
                        UltraToolbar bar = GetOrCreateNewToolBar(buttonData.ToolBarName);
                        if (bar != null && !bar.Tools.Contains(buttonData.Key))
                        {
                            bar.Tools.AddTool(buttonData.Key);
                            if (!bar.Visible)
                            {
                                bar.Visible = true;
                            }
                        }
                    }
                    returnValue = true;
                }
            }
            catch (Exception e)
            {
                Console.Write("Unable to Update plug-in Button: " + e.Message);
            }
            return returnValue;
        }

        static void SetToolTipText(string toolTip, ButtonTool updateButton)
        {
            // The tooltip text also becomes the caption, and the DTO's Text property is not used.
            updateButton.SharedProps.Caption = toolTip;
            updateButton.SharedProps.ToolTipText = toolTip;
        }
        /// <summary>
        /// Iterates through all the toolbars, if any are empty it hides them. We'll definitively want to execute this
        /// at the end of processing all additions, deletions, and updates.
        /// </summary>
        public void HideEmptyToolBars()
        {
            if (_toolManager != null)
            {
                foreach (UltraToolbar currentToolBar in _toolManager.Toolbars)
                {
                    if (currentToolBar.Tools.Count == 0)
                    {
                        currentToolBar.Visible = false;
                    }
                }
            }
        }
        #endregion

        #region UltraToolbar Event_Handler
        /// <summary>
        /// Fires off a signal to the broker anytime the a plugin button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PluginButton_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The broker receives only the clicked tool's key, as the single item of the data
            // array.
            _broker.Execute(PLUGINBUTTON_KEY, "Click", new object[] { e.Tool.Key });
        }
        #endregion
    }
}
