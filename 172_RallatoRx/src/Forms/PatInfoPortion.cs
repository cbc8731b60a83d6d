/*
 * Lays out and draws the patient-information block of an Rx form. The layout constructor places
 * label and value items at fixed offsets inside a given rectangle, and DrawDebugBoxes renders each
 * visible item onto a Graphics surface. An item prints its own fixed text when it has some;
 * otherwise it prints the form's string data looked up by the item's Name, so item names double as
 * data keys. Each draw first runs SetMultiLineAdjust, which computes a vertical shift that
 * GetAddressRect applies to items flagged MultiLineAdjust.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Rx.Forms
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot("PatInfoPortion")]
    [XmlInclude(typeof(RxTextItem))]
    public class PatInfoPortion
    {
        /// <summary>
        /// Set only by the layout constructor; being private, it is not written out by XML
        /// serialization.
        /// </summary>
        private Rectangle _patInfoRect;
        /// <summary>
        /// Vertical shift in pixels for items flagged MultiLineAdjust. SetMultiLineAdjust
        /// recomputes it at the start of every DrawDebugBoxes call, and it is 0 when no shift
        /// applies.
        /// </summary>
        private int _multiLineAdjust;

        /// <summary>
        /// Public and settable so XmlSerializer can save and restore it. The initializer keeps it
        /// non-null for either constructor, and list order is drawing order.
        /// </summary>
        public List<RxTextItem> TextItems { get; set; } = new List<RxTextItem>();

        /// <summary>
        /// Leaves TextItems empty for the serializer to fill.
        /// </summary>
        [Obsolete("This constructor is meant to be used for deserilization only)")]
        public PatInfoPortion()
        { }

        /// <summary>
        /// Positions are offsets from patInfoRect's top-left corner. Labels sit at +9 and +323,
        /// values at +76 and +355 or +386, with rows near +13, +30, +43, +49 and +57 and two extra
        /// ID rows at +131 and +145. Value items use a size 9 font in 14-pixel boxes, labels size 7
        /// in 12-pixel boxes.
        /// </summary>
        public PatInfoPortion(Rectangle patInfoRect)
        {
            _patInfoRect = patInfoRect;

            // Patient info
            TextItems.Add(new RxTextItem("PatLbl", true,
                new Rectangle(patInfoRect.Left + 9, patInfoRect.Top + 15, 60, 12),
                new Font("Courier New", 7), true, false, Color.AliceBlue,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("AddrLbl", true,
                new Rectangle(patInfoRect.Left + 9, patInfoRect.Top + 32, 60, 12),
                new Font("Courier New", 7), true, false, Color.Beige,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("TelephoneLbl", true,
                new Rectangle(patInfoRect.Left + 323, patInfoRect.Top + 15, 62, 12),
                new Font("Courier New", 7), true, false, Color.Chartreuse,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("DOBLbl", true,
                new Rectangle(patInfoRect.Left + 323, patInfoRect.Top + 32, 29, 12),
                new Font("Courier New", 7), true, false, Color.DeepPink,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatInfoDateLbl", true,
                new Rectangle(patInfoRect.Left + 323, patInfoRect.Top + 49, 29, 12),
                new Font("Courier New", 7), true, false, Color.Firebrick,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatAdditionalIDLbl", true,
                new Rectangle(patInfoRect.Left + 9, patInfoRect.Top + 131, 60, 12),
                new Font("Courier New", 7), false, false, Color.Firebrick,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatAdditionalIDLbl2", true,
                new Rectangle(patInfoRect.Left + 9, patInfoRect.Top + 145, 60, 12),
                new Font("Courier New", 7), false, false, Color.Firebrick,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatName", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 13, 245, 14),
                new Font("Courier New", 9), true, false, Color.Gainsboro,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            // PatAddr at Top+30 and PatAddr2 at Top+43 sit one 13-pixel row apart;
            // SetMultiLineAdjust reads these two Y values.
            TextItems.Add(new RxTextItem("PatAddr", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 30, 245, 14),
               new Font("Courier New", 9), true, false, Color.Honeydew,
               TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatAddr2", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 43, 245, 14),
                new Font("Courier New", 9), true, false, Color.Honeydew,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatCitySTZip", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 57, 245, 14),
                new Font("Courier New", 9), true, false, Color.Ivory,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatAdditionalID", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 131, 245, 14),
                new Font("Courier New", 9), false, false, Color.Firebrick,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatAdditionalID2", true,
                new Rectangle(patInfoRect.Left + 76, patInfoRect.Top + 145, 245, 14),
                new Font("Courier New", 9), false, false, Color.Firebrick,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("Telephone", true,
                new Rectangle(patInfoRect.Left + 386, patInfoRect.Top + 13, 116, 14),
                new Font("Courier New", 9), true, false, Color.Khaki,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("DOB", true,
                new Rectangle(patInfoRect.Left + 355, patInfoRect.Top + 30, 147, 14),
                new Font("Courier New", 9), true, false, Color.Lavender,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
            TextItems.Add(new RxTextItem("PatInfoDate", true,
                new Rectangle(patInfoRect.Left + 355, patInfoRect.Top + 49, 147, 14),
                new Font("Courier New", 9), true, false, Color.Magenta,
                TextFormatFlags.VerticalCenter, string.Empty, false, false));
        }

        /// <summary>
        /// Fixed text replaces the default type name, for example in a property grid.
        /// </summary>
        public override string ToString()
        {
            return "PatInfo Portion Control";
        }

        /// <summary>
        /// On a preprinted form, only items marked ShowOnPreprintedForm produce any output. A fill
        /// is drawn only on screen when the form asks for field colors, and an outline only when
        /// the item asks for designer boxes. fromGenerator turns the address shift off.
        /// </summary>
        public void DrawDebugBoxes(System.Drawing.Graphics cont, RxForm form, bool preprintedform, bool toScreen = true,
            bool fromGenerator = false)
        {
            System.Drawing.Rectangle r;
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black);
            System.Drawing.StringFormat sf = RxForm.LftMidFormat;

            // Must come before the loop, because GetAddressRect reads the shift this computes.
            SetMultiLineAdjust(form, fromGenerator);

            foreach (RxTextItem rti in TextItems)
            {
                if (!rti.Visible) continue;
                r = GetAddressRect(form, rti);
                if (toScreen && form.FillFieldColors)
                {
                    if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                    {
                        using (System.Drawing.SolidBrush x = new System.Drawing.SolidBrush(rti.DebugBackgroundColor))
                            cont.FillRectangle(x, r);
                    }
                }

                sf = rti.TextStringFormat;

                if (rti.DrawDesignerBoxes)
                {
                    if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                        cont.DrawRectangle(p, r);
                }
                
                if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                {
                    // Fixed text wins. With none, the item named PatName, for example, prints
                    // form.StrData.GetDataStr("PatName").
                    if (rti.TextString.Length > 0)
                        cont.DrawString(rti.TextString, rti.TextFont, System.Drawing.Brushes.Black, r, sf);
                    else
                            cont.DrawString(form.StrData.GetDataStr(rti.Name), rti.TextFont, System.Drawing.Brushes.Black, r,
                                sf);
                }                
            }
        }

        /// <summary>
        /// Gets a rectangle that corresponds with the location of an item in the Address
        /// portion of the form.
        /// </summary>
        private System.Drawing.Rectangle GetAddressRect(RxForm form, RxTextItem rti)
        {
            // Form offsets move every item by the same amount, so the whole block can be
            // repositioned on the page.
            System.Drawing.Rectangle retval = new System.Drawing.Rectangle(form.Offsets.X + rti.TextRect.X,
                form.Offsets.Y + rti.TextRect.Y, rti.TextRect.Width, rti.TextRect.Height);

            // With the default layout and empty second-address data the shift is -13, so a flagged
            // item at Top+57 draws at Top+44.
            if (rti.MultiLineAdjust)
            {
                retval.Y += _multiLineAdjust;
            }
            
            return retval;
        }

        /// <summary>
        /// Resets the shift first so an earlier value never carries over. Outside generator mode,
        /// when the form's PatAddr2 data is empty, the shift becomes PatAddr's Y minus PatAddr2's
        /// Y, here 30 - 43 = -13, pulling flagged items up one row. A missing item counts as Y 0,
        /// and with duplicate names the last match wins.
        /// </summary>
        private void SetMultiLineAdjust(RxForm form, bool fromGenerator = false)
        {
            _multiLineAdjust = 0;
            int pos1 = 0;
            int pos2 = 0;

            if (!fromGenerator)
            {
                foreach (RxTextItem rti in TextItems)
                {
                    if (string.Compare(rti.Name, "PatAddr2") == 0)
                        pos2 = rti.TextRect.Y;
                    if (string.Compare(rti.Name, "PatAddr") == 0)
                        pos1 = rti.TextRect.Y;
                }

                // The form data decides this, not the PatAddr2 item's own fixed text.
                if (form.StrData.GetDataStr("PatAddr2").Length < 1)
                {
                    _multiLineAdjust = pos1 - pos2;
                }
            }
        }
    }
}
