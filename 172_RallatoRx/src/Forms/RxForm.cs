/*
 * Describes one printable prescription layout as fixed rectangles and portion objects for the
 * header, patient info, Rx info, quantity, refill and footer areas. XML attributes let the layout
 * be saved and reloaded, and members needed only at run time are marked XmlIgnore. The constructor
 * rebuilds nine shared text alignments, builds each portion from its default rectangle, and loads
 * the print offsets from the "Prescriptions" app settings, moving an older setting to a newer key
 * along the way. PrintPage has the shape of a PrintDocument page handler: it refreshes Data from
 * RxPatRecord, draws the outline boxes, then has each portion draw itself with this form passed
 * in.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Text;
using System.Collections.Generic;
using Rallato.Shared.Nondb;


namespace Rallato.Rx.Forms
{
    [XmlRoot("RxForm")]
    [XmlInclude(typeof(Rectangle))]    
    [XmlInclude(typeof(Point))]    
    public class RxForm
    {
        /// <summary>
        /// Print shift added to the header and patient-info boxes in DrawBoxes. It is a field so
        /// LoadOffsets can set X and Y in place; setting a member of a Point returned by a property
        /// would not compile.
        /// </summary>
        Point _offsets;
        FooterPortion _footer;
        protected RxData _rxData;
        protected Rallato.PORep.Rx.RxRecord _rxPatRecord;
        int _rightMargin;
        /// <summary>
        /// Static, so every RxForm shares one set; each constructor call replaces all nine with new
        /// objects.
        /// </summary>
        public static StringFormat LftTopFormat { get; set; }
        public static StringFormat LftMidFormat { get; set; }
        public static StringFormat LftBotFormat { get; set; }
        public static StringFormat CtrTopFormat { get; set; }
        public static StringFormat CtrMidFormat { get; set; }
        public static StringFormat CtrBotFormat { get; set; }
        public static StringFormat RgtTopFormat { get; set; }
        public static StringFormat RgtMidFormat { get; set; }
        public static StringFormat RgtBotFormat { get; set; }
        /// <summary>
        /// Row-major list: the top row comes first, ordered left to right, so index = row * 3 +
        /// column; CtrMidFormat is at 1 * 3 + 1 = 4.
        /// </summary>
        public static List<StringFormat> StringFormats { get; private set; }


        [System.ComponentModel.Category("Creation")]
        public string Name { get; set; }

        [System.ComponentModel.Category("Creation")]
        [XmlIgnore]
        public bool DrawDebugGrid { get; set; }
        [System.ComponentModel.Category("Creation")]
        [XmlIgnore]
        public bool FillRectColors { get; set; }
        [System.ComponentModel.Category("Creation")]
        [XmlIgnore]
        public bool FillFieldColors { get; set; }
        [System.ComponentModel.Category("Creation")]
        public bool DrawHeaderBox { get; set; } = true;
        [System.ComponentModel.Category("Creation")]
        public bool DrawMiddleBox { get; set; } = true;
        [System.ComponentModel.Category("Creation")]
        public bool DrawPatInfoBox { get; set; } = true;

        [System.ComponentModel.Category("Form")]
        public Point Offsets => _offsets;
        [System.ComponentModel.Category("Form")]
        [XmlIgnore]
        public IRxPrintData StrData { get; set; }
        [System.ComponentModel.Category("Form")]
        [XmlIgnore]
        public RxData Data
        {
            // Created on first read: it pulls from whatever RxPatRecord holds at that moment and
            // turns on PrePrintedPaper and PrintNum. A value assigned through the setter does not
            // get these defaults.
            get
            {
                if (_rxData == null)
                {
                    _rxData = new RxData();
                    _rxData.PullData(RxPatRecord);
                    _rxData.PrePrintedPaper = true;
                    _rxData.PrintNum = true;
                }

                return _rxData;
            }
            set => _rxData = value;
        }
        [System.ComponentModel.Category("Form")]
        [XmlIgnore]
        public Rallato.PORep.Rx.RxRecord RxPatRecord
        {
            get { return _rxPatRecord; }
            set { _rxPatRecord = value; }
        }
        [System.ComponentModel.Category("Form")]
        [XmlIgnore]
        public string UsePreprinted { get; set; }
        [System.ComponentModel.Category("Form")]
        [XmlIgnore]
        public string UseDispText { get; set; }

        /// <summary>
        /// The default layout stacks the areas: the header covers 0–58, and patient info starts at
        /// 61 with height 78, ending at 139, where RxInfoRect starts; 139 + 244 = 383 is where
        /// FooterRect begins.
        /// </summary>
        [System.ComponentModel.Category("Header")]
        public Rectangle HeaderRect { get; set; } = new Rectangle(0, 0, 507, 58);
        [System.ComponentModel.Category("Header")]
        public HeaderPortion Header { get; set; }

        [System.ComponentModel.Category("PatInfo")]
        public Rectangle PatInfoRect { get; set; } = new Rectangle(0, 61, 507, 78);
        [System.ComponentModel.Category("PatInfo")]
        public PatInfoPortion Patinfo { get; set; }

        [System.ComponentModel.Category("RxInfo")]
        public Rectangle RxInfoRect { get; set; } = new Rectangle(0, 139, 507, 244);
        [System.ComponentModel.Category("RxInfo")]
        public RxInfoPortion RxInfo { get; set; }
        [System.ComponentModel.Category("RxInfo")]
        public bool RxInfoShowRefillRect { get; set; } = true;
        [System.ComponentModel.Category("RxInfo")]
        public Rectangle RxInfoRefillRect
        {
            get { return _rxInfoRefillRect; }
            set { _rxInfoRefillRect = value; }
        }
        private Rectangle _rxInfoRefillRect = new Rectangle(5, 270, 300, 20);
        [System.ComponentModel.Category("RxInfo")]
        public RxInfoRefillPortion RxInfoRefill { get; set; }
        [System.ComponentModel.Category("RxInfo")]
        public bool RxInfoShowQuantityRect { get; set; } = true;
        [System.ComponentModel.Category("RxInfo")]
        public Rectangle RxInfoQuantityRect { get; set; } = new Rectangle(400, 160, 100, 100);
        [System.ComponentModel.Category("RxInfo")]
        public RxInfoQuantityPortion RxInfoQuantity { get; set; }

        [System.ComponentModel.Category("Footer")]
        public Rectangle CutLineRect { get; set; } = new Rectangle(0, 408, 507, 15);
        [System.ComponentModel.Category("Footer")]
        public Rectangle FooterRect { get; set; } = new Rectangle(0, 383, 507, 200);
        [System.ComponentModel.Category("Footer")]
        public FooterPortion Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }
        //Printer stuff;
        [System.ComponentModel.Category("Printer")]
        [XmlIgnore]
        public int PrintHeight { get; set; }
        [System.ComponentModel.Category("Printer")]
        [XmlIgnore]
        public int PrintWidth { get; set; }
        [System.ComponentModel.Category("Printer")]
        [XmlIgnore]
        public int LeftMargin { get; set; }
        [System.ComponentModel.Category("Printer")]
        [XmlIgnore]
        public int RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        //End of printer stuff

        public RxForm()
        {
            LftTopFormat = new StringFormat();
            LftMidFormat = new StringFormat();
            LftBotFormat = new StringFormat();
            CtrTopFormat = new StringFormat();
            CtrMidFormat = new StringFormat();
            CtrBotFormat = new StringFormat();
            RgtTopFormat = new StringFormat();
            RgtMidFormat = new StringFormat();
            RgtBotFormat = new StringFormat();
            StringFormats = new List<StringFormat>
            {
                LftTopFormat,
                CtrTopFormat,
                RgtTopFormat,
                LftMidFormat,
                CtrMidFormat,
                RgtMidFormat,
                LftBotFormat,
                CtrBotFormat,
                RgtBotFormat
            };

            // Rectangle is a struct, so each portion gets a copy of its rectangle as it is now;
            // changing HeaderRect or the others later does not move the portions.
            Header = new HeaderPortion(HeaderRect);
            Patinfo = new PatInfoPortion(PatInfoRect);
            RxInfo = new RxInfoPortion(RxInfoRect);
            RxInfoQuantity = new RxInfoQuantityPortion(RxInfoQuantityRect);
            RxInfoRefill = new RxInfoRefillPortion(_rxInfoRefillRect);
            _footer = new FooterPortion(FooterRect);

            _offsets = new Point(0, 0);
            LoadOffsets();

            // Alignment sets horizontal placement and LineAlignment sets vertical placement. Near
            // is left or top, Center is the middle, and Far is right or bottom, matching the
            // Lft/Ctr/Rgt and Top/Mid/Bot parts of each name.
            LftTopFormat.Alignment = StringAlignment.Near;
            LftMidFormat.Alignment = StringAlignment.Near;
            LftBotFormat.Alignment = StringAlignment.Near;
            CtrTopFormat.Alignment = StringAlignment.Center;
            CtrMidFormat.Alignment = StringAlignment.Center;
            CtrBotFormat.Alignment = StringAlignment.Center;
            RgtTopFormat.Alignment = StringAlignment.Far;
            RgtMidFormat.Alignment = StringAlignment.Far;
            RgtBotFormat.Alignment = StringAlignment.Far;
            LftTopFormat.LineAlignment = StringAlignment.Near;
            LftMidFormat.LineAlignment = StringAlignment.Center;
            LftBotFormat.LineAlignment = StringAlignment.Far;
            CtrTopFormat.LineAlignment = StringAlignment.Near;
            CtrMidFormat.LineAlignment = StringAlignment.Center;
            CtrBotFormat.LineAlignment = StringAlignment.Far;
            RgtTopFormat.LineAlignment = StringAlignment.Near;
            RgtMidFormat.LineAlignment = StringAlignment.Center;
            RgtBotFormat.LineAlignment = StringAlignment.Far;

        }


        /// <summary>
        /// Only HeaderRect and PatInfoRect are shifted by the offsets. Reading Data here creates it
        /// on first use.
        /// </summary>
        public void DrawBoxes(Graphics cont)
        {

            Rectangle headerBox = new Rectangle(HeaderRect.X + _offsets.X, HeaderRect.Y + _offsets.Y, HeaderRect.Width, HeaderRect.Height);
            Rectangle patInfoBox = new Rectangle(PatInfoRect.X + _offsets.X, PatInfoRect.Y + _offsets.Y, PatInfoRect.Width, PatInfoRect.Height);


            if (DrawHeaderBox)
                cont.DrawRectangle(new Pen(Brushes.Black, 1), headerBox);
            // The middle box is the strip between the header bottom and the patient top: 58 to 61
            // with the defaults, so 3 units tall. It and the patient box are left off only when
            // Data reports pre-printed paper and Name is "IN01" or "IN02".
            if (DrawMiddleBox)
                if (!Data.PrePrintedPaper || ((Name != "IN01") && (Name != "IN02")))
                    cont.DrawRectangle(new Pen(Brushes.Black, 1), new Rectangle(headerBox.Left, headerBox.Bottom, headerBox.Width, patInfoBox.Top - headerBox.Bottom));
            // Height is PatInfoRect.Height plus RxInfoRect.Height, 78 + 244 = 322 with the
            // defaults, so one rectangle frames both the patient and Rx areas.
            if (DrawPatInfoBox)
                if (!Data.PrePrintedPaper || ((Name != "IN01") && (Name != "IN02")))
                    cont.DrawRectangle(new Pen(Brushes.Black, 1), new Rectangle(patInfoBox.Left, patInfoBox.Top, patInfoBox.Width, patInfoBox.Height + RxInfoRect.Height));

            if (DrawDebugGrid)
                DrawGridLines(cont);
        }

        public void DrawGridLines(Graphics cont)
        {
            if (DrawDebugGrid)
                for (int x = 0; x < 81; x++)
                {
                    //draw the horizontal lines
                    if ((x % 10) != 0)
                        cont.DrawLine(new Pen(Brushes.Black), 0, x * 10, 1000, x * 10);
                    else
                        cont.DrawLine(new Pen(Brushes.Red), 0, x * 10, 1000, x * 10);

                    //draw the vertical 
                    if ((x % 10) != 0)
                        cont.DrawLine(new Pen(Brushes.Black), x * 10, 0, x * 10, 1000);
                    else
                        cont.DrawLine(new Pen(Brushes.Red), x * 10, 0, x * 10, 1000);
                }
        }


        /// <summary>
        /// Writes a text column at x 550, starting at y 10, with one line per visible text item
        /// showing its name and TextRect. Each line takes 15 units, and an extra 15-unit gap
        /// follows each portion, in header, patient info, Rx info, quantity, refill, footer order.
        /// </summary>
        public void DrawRectCoords(Graphics cont)
        {
            int xOrg = 550;
            int yOrg = 10;

            foreach (RxTextItem rxItem in Header.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }

            yOrg += 15;
            foreach (RxTextItem rxItem in Patinfo.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }
            yOrg += 15;

            foreach (RxTextItem rxItem in RxInfo.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }
            yOrg += 15;

            foreach (RxTextItem rxItem in RxInfoQuantity.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }

            yOrg += 15;


            foreach (RxTextItem rxItem in RxInfoRefill.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }
            yOrg += 15;

            foreach (RxTextItem rxItem in _footer.TextItems)
            {
                if (!rxItem.Visible)
                    continue;
                string str = rxItem.Name + " " + rxItem.TextRect.ToString();
                cont.DrawString(str, rxItem.TextFont, Brushes.Black, new PointF(xOrg, yOrg));
                yOrg += 15;
            }

        }

        /// <summary>
        /// Pulls from RxPatRecord on every page, so record changes between pages show up; on the
        /// first page, the lazy creation of Data has already pulled once. The boxes are drawn
        /// before SmoothingMode is set to None, so they use the mode the Graphics had on entry.
        /// Only the three Rx portions get the display-as-text flag, which is true only when
        /// Data.DispText is exactly "True". The coordinate listing follows FillFieldColors, not
        /// DrawDebugGrid.
        /// </summary>
        public void PrintPage(object sender, PrintPageEventArgs e)
        {
            Data.PullData(RxPatRecord);
            DrawBoxes(e.Graphics);
            e.Graphics.SmoothingMode = SmoothingMode.None;

            Header.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, false, false);
            Patinfo.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, false, false);
            RxInfo.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, Data.DispText == "True", false, false);
            RxInfoQuantity.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, Data.DispText == "True", false, false);
            RxInfoRefill.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, Data.DispText == "True", false, false);
            _footer.DrawDebugBoxes(e.Graphics, this, Data.PrePrintedPaper, false, false);

            if (FillFieldColors)
                DrawRectCoords(e.Graphics);

        }

        /// <summary>
        /// X comes from the left-offset settings and Y from the top-offset settings, each through
        /// GetOffset.
        /// </summary>
        public void LoadOffsets()
        {
            _offsets.X = GetOffset(true);
            _offsets.Y = GetOffset(false);

        }

        /// <summary>
        /// Tries the older key (PrintLeftOffset or PrintTopOffset) first; if that key is absent,
        /// reads the newer one (XOffset or YOffset).
        /// </summary>
        private int GetOffset(bool leftOffset)
        {
            int theOffset = 0;
            string nodeStr = string.Empty;
            string nodeStrPre = string.Empty;
            if (leftOffset)
            {
                nodeStrPre = "PrintLeftOffset";
                nodeStr = "XOffset";
            }
            else
            {
                nodeStrPre = "PrintTopOffset";
                nodeStr = "YOffset";
            }
            if (!GetOldOffset(nodeStrPre, nodeStr, out theOffset))
                theOffset = GetNewOffset(nodeStr);

            return theOffset;
        }

        /// <summary>
        /// A missing key yields the default "0", and text that does not parse also gives 0, because
        /// TryParse sets its out value to 0 on failure.
        /// </summary>
        private int GetNewOffset(string strValue)
        {
            int theOffset = 0;
            Int32.TryParse(Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Prescriptions", strValue, "0"), out theOffset);
            return theOffset;
        }

        /// <summary>
        /// "Not Found" is a sentinel default that marks an absent key; any other text counts as
        /// found, even text that fails to parse and becomes 0. Magnitudes between 2.25 and 10 clamp
        /// to ±2.25, magnitudes up to 2.25 are multiplied by 1000, and larger ones are used as they
        /// are; the result is then integer-divided by 10. Examples: "0.5" → 500 → 50; "3" → 2.25 →
        /// 2250 → 225; "150" → 15.
        /// </summary>
        private bool GetOldOffset(string oldStrValue, string newStrValue, out int theOffset)
        {
            bool foundOldOffset = false;
            theOffset = 0;
            string docStr = string.Empty;
            docStr = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Prescriptions", oldStrValue, "Not Found");
            if (string.Compare(docStr, "Not Found") != 0)
            {
                foundOldOffset = true;
                double tempD = 0.0;
                Double.TryParse(docStr, out tempD);
                if ((tempD > 2.25) && (tempD < 10.0))
                    tempD = 2.25;
                if ((tempD < -2.25) && (tempD > -10.0))
                    tempD = -2.25;
                if ((tempD <= 2.25) && (tempD >= -2.25))
                    theOffset = (int)(tempD * 1000);
                else
                    theOffset = (int)(tempD);

                theOffset = theOffset / 10;
                // Deleting the old key and writing the converted value under the new key means
                // later loads take the GetNewOffset path and do not convert again.
                Rallato.Shared.Nondb.RegFuncs.DeleteRegistryObject("Prescriptions", oldStrValue);
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("Prescriptions", newStrValue, theOffset.ToString());
            }
            return foundOldOffset;
        }
    }
}
