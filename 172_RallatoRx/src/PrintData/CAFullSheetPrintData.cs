/*
 * Adapts the base prescription print data to a full-sheet layout. Several header, Rx-info and
 * footer getters return empty strings, the practice-name slot shows "(zero)" when there are no
 * refills, and the refill-void text spells the refill count in words. AdjustForm then draws on the
 * page: underlines under four patient fields and the RxX item on blank stock, an X in the DAW box
 * when the record is marked as written, and square refill boxes with an X in the one matching the
 * refill count.
 */
using System.ComponentModel;
using System.Drawing;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show this object's properties as an
    /// expandable node.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class CAFullSheetPrintData : RxBasePrintData
    {
        public CAFullSheetPrintData(RxRecord rec, RxForm form)
            : base(rec, form)
        {
        }

        #region Rx INFO getters

        // modify getter behavior
        public override string RxInfoSubstitutionChkBoxStr => string.Empty;

        /// <summary>
        /// Returns empty in place of the base value, like the substitution string above.
        /// </summary>
        public override string RxInfoSubstitutionChkBoxRect => string.Empty;

        public override string RxInfoDAWChkBoxRect => string.Empty;

        #endregion

        #region HEADER PART getters

        // modify getter behavior
        public override string HeaderPracNameStr
        {
            get
            {
                // TryParse leaves refills at 0 when Refills is empty or not a number, so "", "abc"
                // and "0" all give "(zero)", while "2" gives an empty string.
                int refills = 0;
                int.TryParse(_data.Refills, out refills);
                if (refills == 0) return "(zero)";
                return string.Empty;
            }
        }

        #endregion

        #region PATIENT PART getters

        public override string PatInfoPatAddr
        {
            get
            {
                string secline = string.Empty;
                // The separator is added only when Address2 has text: Address1 "A" and Address2
                // "B" give "A, B", and an empty Address2 gives just "A".
                if (_data.Address2.Length > 0) secline = ", " + _data.Address2;
                return _data.Address1 + secline;
            }
        }

        #endregion

        #region Rx info getters 

        public override string RxInfoSignatureLineRect => string.Empty;

        public override string RxInfoRefillVoidDateRect
        {
            get
            {
                try
                {
                    // int.Parse throws on empty, non-numeric or out-of-range text; the catch
                    // swallows that, and the getter falls through to an empty string, as it also
                    // does for zero or negative counts. For "3" the result is "( " +
                    // NumberToWords(3) + " )".
                    int x = int.Parse(_data.Refills);
                    if (x > 0)
                        return "( " + NumberToWords(x) + " )";
                }
                catch (System.Exception)
                {
                }
                return string.Empty;
            }
        }

        public override string RxInfoSubstitutionPermittedLineRect => string.Empty;

        #endregion

        #region FOOTER PART getters

        public override string FooterCutLine => string.Empty;

        #endregion

        #region Print

        /// <summary>
        /// Crosses the rectangle with both of its diagonals, corner to corner.
        /// </summary>
        private static void PrintAnX(Graphics cont, Pen thePen, Rectangle rect)
        {
            cont.DrawLine(thePen, rect.Left, rect.Top, rect.Right, rect.Bottom);
            cont.DrawLine(thePen, rect.Left, rect.Bottom, rect.Right, rect.Top);
        }

        public override void AdjustForm(Graphics cont, bool preprintedform, bool toScreen, bool dispAsText)
        {
            // Default one-unit black pen, used for every line, box and X drawn below.
            Pen myPen = new Pen(Brushes.Black);
            Rectangle TheRectangle;

            // patient info
            foreach (RxTextItem rti in _form.Patinfo.TextItems)
            {
                if (rti.Visible)
                {
                    // Page position is the item's TextRect moved by the form offsets: Offsets
                    // (10,20) and TextRect (100,50,80,12) give (110,70,80,12).
                    TheRectangle = new Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                                              rti.TextRect.Width, rti.TextRect.Height);
                    // Patient underlines are drawn only when preprintedform is false, along the
                    // bottom edge of the four named items; other items get nothing.
                    if (!preprintedform)
                    {
                        if (rti.Name.CompareTo("PatName") == 0)
                        {
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right,
                                          TheRectangle.Bottom);
                        }
                        else if (rti.Name.CompareTo("PatCitySTZip") == 0)
                        {
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right,
                                          TheRectangle.Bottom);
                        }
                        else if (rti.Name.CompareTo("DOB") == 0)
                        {
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right,
                                          TheRectangle.Bottom);
                        }
                        else if (rti.Name.CompareTo("PatInfoDate") == 0)
                        {
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right,
                                          TheRectangle.Bottom);
                        }
                    }
                }
            }

            // RX INFO
            int numRefills = 0;
            // As in HeaderPracNameStr, an unparsable Refills counts as 0, which later puts the X
            // in the NR box.
            int.TryParse(_data.Refills, out numRefills);

            foreach (RxTextItem rti in _form.RxInfo.TextItems)
            {
                if (rti.Visible)
                {
                    TheRectangle = new Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                                              rti.TextRect.Width, rti.TextRect.Height);

                    // On a preprinted form, only items flagged ShowOnPreprintedForm are drawn.
                    if (!preprintedform || rti.ShowOnPreprintedForm)
                    {
                        if (rti.Name.CompareTo("RxX") == 0)
                        {
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right,
                                          TheRectangle.Bottom);
                        }
                        else if (rti.Name == "DAWChkBoxRect" && (string.Equals(_data.AsWritten, "True", System.StringComparison.OrdinalIgnoreCase)))
                        {
                            // The DAW box gets an X only when AsWritten equals "True" ignoring
                            // case, so "true" counts but "1" or "Yes" do not.
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Top, TheRectangle.Right, TheRectangle.Bottom);
                            cont.DrawLine(myPen, TheRectangle.Left, TheRectangle.Bottom, TheRectangle.Right, TheRectangle.Top);
                        }
                    }
                }
            }

            // Refill indicators area
            foreach (RxTextItem rti in _form.RxInfoRefill.TextItems)
            {
                if (rti.Visible)
                {
                    TheRectangle = new Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                                              rti.TextRect.Width, rti.TextRect.Height);

                    // Turns the text area into a square box to its left: (200,300,60,14) becomes
                    // (187,299,14,14), moved 13 left and 1 up, with the width set to the height.
                    TheRectangle.X -= 13;
                    TheRectangle.Width = TheRectangle.Height;
                    TheRectangle.Y -= 1;

                    // The six refill boxes are outlined even on preprinted forms, because this
                    // runs before the preprinted check below.
                    if (rti.Name == "NRRect" || rti.Name == "OneRect" || rti.Name == "TwoRect" ||
                        rti.Name == "ThreeRect" || rti.Name == "FourRect" || rti.Name == "FiveRect")
                    {
                        cont.DrawRectangle(myPen, TheRectangle);
                    }

                    if (!preprintedform || rti.ShowOnPreprintedForm)
                    {
                        // At most one box is crossed, the one whose name matches numRefills: 3
                        // crosses only ThreeRect, and counts above 5 or below 0 cross none.
                        if (numRefills == 0 && rti.Name == "NRRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                        else if (numRefills == 1 && rti.Name == "OneRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                        else if (numRefills == 2 && rti.Name == "TwoRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                        else if (numRefills == 3 && rti.Name == "ThreeRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                        else if (numRefills == 4 && rti.Name == "FourRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                        else if (numRefills == 5 && rti.Name == "FiveRect")
                        {
                            PrintAnX(cont, myPen, TheRectangle);
                        }
                    }
                }
            }
        }
        #endregion
    }

}
