/*
 * Prints form text overrides and, after the text is drawn, marks the form graphically. AdjustForm
 * makes three passes over the form's item lists. It draws a rule over the DAW and substitution
 * checkbox text items, crosses the one quantity box whose range holds the dispensed count, and
 * circles the refill choice matching the refill count. Items are chosen by Name, so renaming one
 * in the layout stops it being marked.
 */
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
    /// <summary>
    /// The _data and _form used by AdjustForm come from the base classes, which receive the record
    /// and form here.
    /// </summary>
    public class IN02PrintData : QuantityCheckboxesIndianaPrintData
    {
        public IN02PrintData(RxRecord rec, RxForm form)
            : base(rec, form)
        { }

        public override string RxInfoSubstitutionChkBoxStr
        {
            get
            {
                return "May Substitute";
            }
        }

        public override string RxInfoRefills
        {
            get
            {
                return "Prescription is void if more than (1) prescription is written per blank";
            }
        }

        public override string RxInfoCopyright
        {
            get
            {
                return "©1997-2020 WelveNex, Inc. IN02";
            }
        }

        /// <summary>
        /// Adjusts for the shader boxes displayed before or after
        /// printing the text.  This is a virtual function so it 
        /// can be overriden and customized per state.
        /// </summary>
        /// <param name="cont">Graphics surface we are drawing to</param>
        /// <param name="preprintedform">True if adjusting for preprinted form</param>
        public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen,
            bool dispAsText)
        {
            System.Drawing.Rectangle r;
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black);

            // Hidden items are skipped, and on a preprinted form so are items not marked
            // ShowOnPreprintedForm.
            foreach (RxTextItem rti in _form.RxInfo.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                {
                    // Only these two names get the rule, drawn along the item's top edge from left
                    // to right.
                    if (rti.Name == "DAWChkBoxStr" || rti.Name == "SubstitutionChkBoxStr")
                    {
                        cont.DrawLine(p, r.Left, r.Top, r.Right, r.Top);
                    }                       
                }                                 
            }

            // An empty or non-whole Refills counts as 0.
            int refils;
            int.TryParse(_data.Refills, out refils);
            foreach (RxTextItem rti in _form.RxInfoQuantity.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                // The ranges are 1–24, 25–49, 50–74, 75–100, 101–150 and 151 up, each crossed with
                // both diagonals of its box. DispInt 100 crosses RxQuant75_100Rect and 101 crosses
                // RxQuant101_150Rect, while zero or a negative count crosses nothing.
                if ((_data.DispInt > 0) && (_data.DispInt < 25) && (rti.Name == "RxQuant1_24Rect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if ((_data.DispInt >= 25) && (_data.DispInt < 50) && (rti.Name == "RxQuant25_49Rect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if ((_data.DispInt >= 50) && (_data.DispInt < 75) && (rti.Name == "RxQuant50_74Rect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if ((_data.DispInt >= 75) && (_data.DispInt < 101) && (rti.Name == "RxQuant75_100Rect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if ((_data.DispInt >= 101) && (_data.DispInt < 151) && (rti.Name == "RxQuant101_150Rect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if ((_data.DispInt >= 151) && (rti.Name == "RxQuant151PlusRect"))
                {
                    cont.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
                    cont.DrawLine(p, r.Left, r.Bottom, r.Right, r.Top);
                }


            }
            
            foreach (RxTextItem rti in _form.RxInfoRefill.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                // Refill counts 0 to 5 circle NR or One through Five, and 6 or more circles
                // nothing. Because an unparsable value counts as 0, it circles NR.
                if ((refils == 0) && (rti.Name == "NRRect"))
                {
                    cont.DrawEllipse(p, r);
                }
                else if ((refils == 1) && (rti.Name == "OneRect"))
                {
                    cont.DrawEllipse(p, r);
                }
                else if ((refils == 2) && (rti.Name == "TwoRect"))
                {
                    cont.DrawEllipse(p, r);
                }
                else if ((refils == 3) && (rti.Name == "ThreeRect"))
                {
                    cont.DrawEllipse(p, r);
                }
                else if ((refils == 4) && (rti.Name == "FourRect"))
                {
                    cont.DrawEllipse(p, r);
                }
                else if ((refils == 5) && (rti.Name == "FiveRect"))
                {
                    cont.DrawEllipse(p, r);
                }
            }
        }
    }
}
