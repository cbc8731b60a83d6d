/*
 * Connects a chart engine user control to a message broker so that other components can drive it
 * through XML strings. The constructor subscribes handlers under the "ChartingControl" key: they
 * register glyph images, assign them to teeth, and read back the tooth selection or the control's
 * screen bounds. Events go the other way. The engine's selection changes and odontogram clicks are
 * sent out through the broker, and selection changes also go to the older broker when one was
 * supplied. Registered glyphs are kept in a list keyed by name, which the tooth-assignment handler
 * searches. SetChartingControl swaps the engine and moves the event wiring with it, and many
 * public methods do nothing while no engine is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Rallato.Common.Broker;
using Rallato.POAssist.DTOObjects;
using Rallato.Common.Mouth;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist.Progress;
using System.Globalization;
using Rallato.Shared;
using System.Drawing;

namespace Rallato.Chart
{
    public class ChartingControlManager
    {
        #region Private Fields
        /// <summary>
        /// Key under which every subscription in this class is registered, and under which its
        /// outgoing messages are sent.
        /// </summary>
        public const string CHARTINGCONTROL_KEY = "ChartingControl";
        private const string REGISTERGLYPH = "RegisterGlyph";
        private const string SETGLYPHS = "SetGlyphs";
        private const string ADDGLYPHS = "AddGlyphs";
        private const string GETSELECTION = "GetSelectedTeeth";
        private const string GETBOUNDS = "Bounds";
        private Rallato.Common.Broker.IStandardBroker _broker;
        private OldChartBroker _obsoleteBroker;
        private IChartEngine _chartingControl;
        /// <summary>
        /// Registry of glyph images that broker callers refer to by key. It holds at most one entry
        /// per key, because both AddOdontogramGlyph overloads drop an existing entry before adding.
        /// </summary>
        private List<OdontogramGlyph> _odontogramImages;
        #endregion

        #region Win 32 Interop
        /// <summary>
        /// Used by GetChartImage to copy pixels from the control's device context into a bitmap's
        /// device context.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth,
           int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, Int32 dwRop);
        #endregion

        /// <summary>
        /// Subscriptions are registered before the engine is attached, so the handlers must cope
        /// with a null engine; SetToothGlyph_Handler, for one, then returns Success with no
        /// per-item results. SETGLYPHS and ADDGLYPHS share one handler, which tells them apart by
        /// the operation string.
        /// </summary>
        internal ChartingControlManager(Rallato.Common.Broker.IStandardBroker broker, OldChartBroker oldBroke, IChartEngine control)
        {
            _broker = broker;
            _obsoleteBroker = oldBroke;
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, REGISTERGLYPH, new SubscriptionRequestHandler(RegisterGlyph_Handler));
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, SETGLYPHS, new SubscriptionRequestHandler(SetToothGlyph_Handler));
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, ADDGLYPHS, new SubscriptionRequestHandler(SetToothGlyph_Handler));
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, ADDGLYPHS, new SubscriptionRequestHandler(SetToothGlyph_Handler));
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, GETSELECTION, new SubscriptionRequestHandler(GetToothSelection_Handler));
            _broker.RegisterNewSubscription(CHARTINGCONTROL_KEY, GETBOUNDS, new SubscriptionRequestHandler(ChartingControlRequestHandler));

            _odontogramImages = new List<OdontogramGlyph>();
            SetChartingControl(control);
        }

        public void SetChartingControl(IChartEngine control)
        {
            // Assigning the same instance again does nothing, so its events are never hooked
            // twice.
            if (_chartingControl != control)
            {
                if (_chartingControl != null)
                {
                    // Unhooks the outgoing engine so that events it raises later are not forwarded
                    // as if they came from the current one.
                    _chartingControl.SelectionChanged -= new SelectionChangedHandler(ChartingControl_SelectionChanged);
                    _chartingControl.OdontogramClicked -= new OdontogramGlyphClickedHandler(ChartingControl_OdontogramClicked);
                }

                _chartingControl = control;

                if (_chartingControl != null)
                {
                    _chartingControl.SelectionChanged += new SelectionChangedHandler(ChartingControl_SelectionChanged);
                    _chartingControl.OdontogramClicked += new OdontogramGlyphClickedHandler(ChartingControl_OdontogramClicked);
                }
            }
        }

        public IChartEngine ChartingEngine
        {
            get { return _chartingControl; }
        }

        /// <summary>
        /// Clearing the remembered selection as well means the next SelectionChanged from the
        /// engine is compared against an empty list. That selection is then broadcast unless it is
        /// also empty.
        /// </summary>
        public void ClearControlToothSelections()
        {
            if(_chartingControl != null )
            {
                _chartingControl.SelectedToothPositions = null;
                _curSelectedTeeth.Clear();
            }
        }

        /// <summary>
        /// Returns an empty array rather than null when no engine is attached, so callers can read
        /// Length directly.
        /// </summary>
        public EToothPosition[] SelectedToothPositions
        {
            get
            {
                if(_chartingControl != null)
                {
                    return _chartingControl.SelectedToothPositions;
                }
                
                return new EToothPosition[0];
            }
        }
        
        /// <summary>
        /// Reads the engine directly, with no null check, so an engine must be set first. A null or
        /// empty array from the engine both give false.
        /// </summary>
        public bool AreAnyToothPositionsSelected()
        {
            EToothPosition[] teeth = _chartingControl.SelectedToothPositions;

            return teeth != null && teeth.Length > 0;
        }

        public void FocusControl()
        {
            if(_chartingControl != null)
            {
                (_chartingControl as UserControl).Focus();
            }
        }

        public void SetChartingViewFlavor(EChartViewFlavor eViewFlavor)
        {
            if(_chartingControl != null )
            {
                _chartingControl.ChartView = eViewFlavor;
            }
        }

        public void SetMouthFilter(IChartMouthFilter filter)
        {
            if(_chartingControl != null)
            {
                _chartingControl.Mouth = filter;
            }
        }

        public void AllowToothSelection( bool allow )
        {
            _chartingControl.SelectionEnabled = allow;
            _chartingControl.RightClickEnabled = allow;
        }

        /// <summary>
        /// The current engine is docked into the parent and shown only when it differs from
        /// oldChartingControl, so call SetChartingControl before this. The old control is then
        /// hidden and its Mouth filter cleared.
        /// </summary>
        public void DockChartingControl(Control parent, IChartEngine oldChartingControl)
        {
            if(ChartingEngine != oldChartingControl)
            {
                (_chartingControl as UserControl).Parent = parent;
                (_chartingControl as UserControl).Dock = DockStyle.Fill;
                (_chartingControl as UserControl).Show();

                if(oldChartingControl != null)
                {
                    oldChartingControl.Mouth = null;
                    (oldChartingControl as UserControl).Hide();
                }
            }
        }

        /// <summary>
        /// Builds 32 entries, one per tooth slot, with all four icon positions null. Passing them
        /// to the engine removes every glyph at once. An engine must be attached.
        /// </summary>
        public void ClearOdontogramGlyphs()
        {
            ToothIcons[] icons = new ToothIcons[32];

            for (short i = 0; i < 32; i++)
            {
                icons[i] = new ToothIcons();
                icons[i].MidLeftIcon = null;
                icons[i].MidRightIcon = null;
                icons[i].LeftIcon = null;
                icons[i].RightIcon = null;
            }

            _chartingControl.SetToothIcons(icons);
        }

        /// <summary>
        /// Copies what the control currently shows on screen into a new bitmap of its client size,
        /// via the device-context copy. The caller owns the returned bitmap. The Graphics objects
        /// made here are not disposed in this method. Returns null when no engine is attached.
        /// </summary>
        public System.Drawing.Image GetChartImage()
        {
            if (_chartingControl != null)
            {
                UserControl cc = (UserControl)_chartingControl;
                Graphics srcGraphics = cc.CreateGraphics();
                Bitmap canvas = new Bitmap(cc.ClientRectangle.Width, cc.ClientRectangle.Height, srcGraphics);
                Graphics destGraphics = Graphics.FromImage(canvas);
                IntPtr srcDC = srcGraphics.GetHdc();
                // Both HDCs must be released before the bitmap or the control's Graphics is used
                // again, which the two calls after BitBlt do.
                IntPtr destDC = destGraphics.GetHdc();
                BitBlt(destDC, 0, 0, cc.ClientRectangle.Width, cc.ClientRectangle.Height, srcDC, 0, 0, 0xCC0020);
                srcGraphics.ReleaseHdc(srcDC);
                destGraphics.ReleaseHdc(destDC);

                return canvas;
            }

            return null;
        }

        #region Chart Event Handlers
        /// <summary>
        /// Sends the tooth as its short value and the glyph key as XML. For tooth value 5 and key
        /// "Crown" the message is
        /// &lt;Odontogram&gt;&lt;Tooth&gt;5&lt;/Tooth&gt;&lt;GylphKey&gt;Crown&lt;/GylphKey&gt;&lt;/Odontogram&gt;,
        /// with the element name spelled as written.
        /// </summary>
        private void ChartingControl_OdontogramClicked(OdontogramClickedEventArg e)
        {
            _broker.Execute(CHARTINGCONTROL_KEY, "OdontogramClicked", 
                            new object[]{String.Format("<Odontogram><Tooth>{0}</Tooth><GylphKey>{1}</GylphKey></Odontogram>", 
                                                (short)e.ToothPosition, e.Key)});
        }

        /// <summary>
        /// Last selection received from the engine, in the engine's order. It is replaced on every
        /// SelectionChanged event and cleared by ClearControlToothSelections.
        /// </summary>
        private List<EToothPosition> _curSelectedTeeth = new List<EToothPosition>();
        /// <summary>
        /// Returns true when selection matches _curSelectedTeeth element by element, and false when
        /// the lengths or any position differ. Order counts: previous [3,14] against new [3,14]
        /// gives true, while [14,3] gives false.
        /// </summary>
        private bool DidToothSelectionChange(EToothPosition[] selection)
        {
            bool ret = _curSelectedTeeth.Count == selection.Length;
            if( ret )
            {
                for(int i = 0; i < _curSelectedTeeth.Count; i++)
                {
                    if(!_curSelectedTeeth[i].Equals(selection[i]))
                    {
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Broadcasts only when DidToothSelectionChange returns false, meaning the new selection
        /// differs from the remembered one. Repeated identical events are therefore swallowed. The
        /// remembered selection is updated afterwards either way.
        /// </summary>
        private void ChartingControl_SelectionChanged(EToothPosition[] selection)
        {
            if (!DidToothSelectionChange(selection))
            {
                if (_obsoleteBroker != null)
                {
                    object[] teeth = new object[selection.Length];

                    for (int k = 0; k < selection.Length; ++k)
                    {
                        // Each tooth is sent to the older broker as the enum value's name with its
                        // first eight characters removed. This assumes every name is at least that
                        // long, because Remove throws otherwise.
                        teeth[k] = selection.GetValue(k).ToString().Remove(0, 8);
                    }

                    _obsoleteBroker.MakeRequest(this, new SubscriptionKey(EViewOperationType.ControlOperation, EOperationType.SelectionChanged, EEntityType.DentitionInfo), teeth);
                }

                //Send a selection changed message on the IStandardBroker
                _broker.Execute(CHARTINGCONTROL_KEY, "SelectionChanged", new object[] { GenerateSelectionXML(selection) });
            }
            _curSelectedTeeth.Clear();
            _curSelectedTeeth.AddRange(selection);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Joins the positions' short values with commas inside a Selection element. Positions 3
        /// and 14 give &lt;Selection&gt;3,14&lt;/Selection&gt;, and an empty array gives
        /// &lt;Selection&gt;&lt;/Selection&gt;.
        /// </summary>
        private static string GenerateSelectionXML(EToothPosition[] selection)
        {
            string teeth = string.Empty;

            foreach (EToothPosition position in selection)
            {
                if (teeth != string.Empty)
                {
                    teeth += string.Format(",{0}", (short)position);
                }
                else
                {
                    teeth += String.Format("{0}", (short)position);
                }
            }

            teeth = "<Selection>" + teeth + "</Selection>";

            return teeth;
        }
        #endregion

        #region Odontogram Glyphs
        /// <summary>
        /// DTO that a broker caller sends as XML to register an image under a key. The image
        /// travels as base64 PNG text in the Glyph element.
        /// </summary>
        [XmlInclude(typeof(Bitmap))]
        [XmlRoot("Glyph")]
        public class OdontogramGlyph : BasePOAssistDTO<Object>
        {
            public OdontogramGlyph() { }

            [XmlIgnore]
            public Image Glyph { get; set; }

            /// <summary>
            /// The getter encodes Glyph as PNG and then base64. If encoding throws, for example
            /// because Glyph is null, it logs the error and returns an empty string.
            /// </summary>
            [XmlElement("Glyph")]
            public string GlyphData
            {
                get
                {
                    string data = "";
                    try
                    {
                        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                        {
                            Glyph.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                            data = System.Convert.ToBase64String(stream.ToArray());
                            stream.Close();
                        }
                    }
                    catch(Exception ex)
                    {
                        System.Console.WriteLine("Error getting image bytes for OdontogramGlyph : " + ex.Message);
                    }
                    return data;
                }

                // A null value leaves Glyph unchanged, and bad base64 or image data is logged and
                // ignored. The decoded bitmap is copied into a new Bitmap because a GDI+ bitmap
                // loaded from a stream needs that stream to stay open, and this stream is disposed
                // when the using block ends.
                set
                {
                    if( value != null )
                    {
                        try
                        {
                            Byte[] byteArray = System.Convert.FromBase64String(value);
                            Bitmap image = null;
                            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray))
                            {
                                Bitmap tempImage = new System.Drawing.Bitmap(stream);
                                //BUG: If you didn't remake this bitmap from the orignal image the stream would close on after this funciton
                                image = new Bitmap(tempImage);
                                tempImage.Dispose();

                                stream.Close();
                            }
                            Glyph = image;
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine("Error setting image bytes info for OdontogramGlyph : " + ex.Message);
                        }
                    }
                }
            }
            
            [XmlElement("Key")]
            public string Key { get; set; }
        }

        /// <summary>
        /// DTO naming one tooth and the ordered glyph keys to place on it. ToothPosition stays -1
        /// when the XML leaves it out.
        /// </summary>
        [XmlRoot("ToothGlyphData")]
        public class ToothGlyphs : BasePOAssistDTO<Object>
        {
            public ToothGlyphs()
            {
                ToothPosition = -1;
                Keys = new List<string>();
            }

            [XmlArray("Keys")]
            [XmlArrayItem("Key")]
            public List<string> Keys { get; set; }

            [XmlElement("ToothPosition")]
            public int ToothPosition { get; set; }
        }
        #endregion Odontogram Glyphs

        #region Register Request Handlers
        /// <summary>
        /// Returns the current selection in the same XML form that SelectionChanged broadcasts, or
        /// an empty Selection element when no engine is attached.
        /// </summary>
        private BrokerRequestResult GetToothSelection_Handler(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);
            result.AddResult(EBrokerRequestResult.Success, GenerateSelectionXML(this.SelectedToothPositions), null);
            return result;
        }

        /// <summary>
        /// Each string item is parsed as an OdontogramGlyph and stored, replacing any glyph with
        /// the same key, and each item gets its own result entry. Non-string items are reported as
        /// failures. A string that parses to null gets no entry at all, and a null items array
        /// returns bare Success.
        /// </summary>
        private BrokerRequestResult RegisterGlyph_Handler(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);
            if (items != null)
            {
                foreach (object item in items)
                {
                    if (item is string)
                    {
                        try
                        {
                            OdontogramGlyph glyph = BasePOAssistDTO<Object>.FromXML<OdontogramGlyph>(item as string);
                            if (glyph != null)
                            {
                                AddOdontogramGlyph(glyph);
                                result.AddResult(EBrokerRequestResult.Success, item, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine("There was a issue adding an odontogram glyph " + ex.Message + ".");
                            result.AddResult(EBrokerRequestResult.Failure, item, "There was a issue adding an odontogram glyph " + ex.Message + ".");
                        }
                    }
                    else
                    {
                        result.AddResult(EBrokerRequestResult.Failure, item, "Object is not XML");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// SETGLYPHS starts each tooth from a fresh ToothIconsEx, replacing its icons. ADDGLYPHS
        /// starts from the tooth's current icons when the engine returns a ToothIconsEx, so new
        /// glyphs fill the remaining slots.
        /// </summary>
        private BrokerRequestResult SetToothGlyph_Handler(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);

            if (_chartingControl != null)
            {
                foreach (object item in items)
                {
                    if (item is string)
                    {
                        try
                        {
                            ToothGlyphs glyphData = BasePOAssistDTO<object>.FromXML<ToothGlyphs>(item as string);
                            if (glyphData == null)
                            {
                                result.AddResult(EBrokerRequestResult.Failure, item, "XML is malformed and couldn't be parsed.");
                            }
                            else if (!((EToothPosition)glyphData.ToothPosition).RangeValid())
                            {
                                result.AddResult(EBrokerRequestResult.Failure, item, "Tooth Range invalid.");
                            }
                            else
                            {
                                ToothIconsEx glyphs = new ToothIconsEx();

                                if (operation == ADDGLYPHS)
                                {
                                    ToothIcons curIcons = this._chartingControl.GetToothIcon((EToothPosition)glyphData.ToothPosition);
                                    if (curIcons is ToothIconsEx)
                                    {
                                        glyphs = curIcons as ToothIconsEx;
                                    }
                                }
                                int glyphsSet = 0;
                                // Keys with no registered glyph are skipped. The loop stops at the
                                // first key that SetNextGlyph rejects. The engine is updated after
                                // each glyph that is placed.
                                foreach (string picKey in glyphData.Keys)
                                {
                                    OdontogramGlyph odontoGlyph;
                                    if (TryFindOdontogramGlyphByKey(picKey, out odontoGlyph))
                                    {
                                        if (!glyphs.SetNextGlyph(odontoGlyph.Glyph, picKey))
                                        {
                                            System.Console.WriteLine("More than 4 glyphs where given only the first 4 used:");
                                            break; //we don't want to go farther than 4 glyphs
                                        }
                                        else
                                        {
                                            this._chartingControl.SetToothIcons((EToothPosition)glyphData.ToothPosition, glyphs);
                                            glyphsSet += 1;
                                        }
                                    }
                                }

                                //Set the result
                                if (glyphsSet == glyphData.Keys.Count)
                                {
                                    result.AddResult(EBrokerRequestResult.Success, item, null);
                                }
                                else
                                {
                                    if (glyphsSet == 0)
                                    {
                                        result.AddResult(EBrokerRequestResult.Failure, item, "Unable to set any of the glyphs.");
                                    }
                                    else
                                    {
                                        result.AddResult(EBrokerRequestResult.Failure, item, "Not all the glyphs could be set.");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine("There was an issue assigning a Glyph to a tooth " + ex.Message);
                            result.AddResult(EBrokerRequestResult.Failure, item, "There was an issue assigning a Glyph to a tooth " + ex.Message);
                        }
                    }
                    else
                    {
                        result.AddResult(EBrokerRequestResult.Failure, item, "Object is not XML");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The operation is compared case-insensitively with "Bounds". The reply gives the client
        /// area in screen coordinates, for example
        /// &lt;Bounds&gt;&lt;X&gt;100&lt;/X&gt;&lt;Y&gt;50&lt;/Y&gt;&lt;Width&gt;400&lt;/Width&gt;&lt;Height&gt;300&lt;/Height&gt;&lt;/Bounds&gt;.
        /// Any other operation returns Success with no entries.
        /// </summary>
        private BrokerRequestResult ChartingControlRequestHandler(string key, string operation, object[] items)
        {
            BrokerRequestResult result = new BrokerRequestResult(EBrokerRequestResult.Success);

            if (operation.ToUpper(CultureInfo.InvariantCulture) == GETBOUNDS.ToUpper(CultureInfo.InvariantCulture))
            {
                Rectangle clientRect = (_chartingControl as Control).RectangleToScreen((_chartingControl as Control).ClientRectangle);
                string retValue = String.Format("<Bounds><X>{0}</X><Y>{1}</Y><Width>{2}</Width><Height>{3}</Height></Bounds>",
                    (int)clientRect.X, (int)clientRect.Y, (int)clientRect.Width, (int)clientRect.Height);
                result.AddResult(EBrokerRequestResult.Success, retValue, null);
            }

            return result;
        }
        #endregion

        #region Odontogram Helper Methods
        /// <summary>
        /// Linear search with ordinal key equality that returns the first match; the uniqueness
        /// kept by the add methods makes that the only match.
        /// </summary>
        private bool TryFindOdontogramGlyphByKey(string key, out OdontogramGlyph found)
        {
            found = null;

            foreach(OdontogramGlyph glyph in _odontogramImages)
            {
                if(glyph.Key == key )
                {
                    found = glyph;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Public entry point for registering an image from code. A glyph already stored under the
        /// same key is removed and the new one is added at the end of the list.
        /// </summary>
        public void AddOdontogramGlyph(string key, Image image)
        {
            OdontogramGlyph oldGlyph;

            OdontogramGlyph newGlyph = new OdontogramGlyph();
            newGlyph.Glyph = image;
            newGlyph.Key = key;

            if(TryFindOdontogramGlyphByKey(newGlyph.Key, out oldGlyph))
            {
                //remove the old glyph.
                _odontogramImages.Remove(oldGlyph);
            }

            //Add the newGlyph.
            _odontogramImages.Add(newGlyph);
        }

        /// <summary>
        /// Used by RegisterGlyph_Handler. It has the same replace-by-key behaviour as the public
        /// overload, but stores the deserialized DTO itself.
        /// </summary>
        private void AddOdontogramGlyph(OdontogramGlyph addMe)
        {
            OdontogramGlyph found;
            if (TryFindOdontogramGlyphByKey(addMe.Key, out found))
            {
                //remove the old glyph.
                _odontogramImages.Remove(found);
            }

            //Add the new glyph.
            _odontogramImages.Add(addMe);
        }
        #endregion Odontogram Helper Methods
    }
}
