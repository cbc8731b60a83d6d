/*
 * Supplies the text and marks for a multi-state form whose quantity and refill choices are printed
 * boxes. The six quantity-box text properties return empty strings; instead, AdjustForm crosses
 * the box whose range holds the dispensed count and circles the matching refill choice, both found
 * by item Name. Other overrides reword the disposition, refill and brand lines and fold the second
 * clinic address line into the first street line.
 */
using System.Drawing;
using System.ComponentModel;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class QuantityCheckboxesMultiStatePrintData : RxBasePrintData
    {
        public QuantityCheckboxesMultiStatePrintData(RxRecord rec, RxForm form)
            : base(rec, form)
        { }

        /// <summary>
        /// No text is printed on the signature line.
        /// </summary>
        public override string RxInfoSignatureLineRect
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This form prints the one-prescription-per-blank notice in the brand-necessary slot.
        /// </summary>
        public override string RxInfoBrandNecessary
        {
            get
            {
                return "Prescription is void if more than (1) prescription is written per blank";
            }
        }

        /// <summary>
        /// When ClinicAdd2 is empty, ClinicAdd1 is returned alone, with no trailing space.
        /// </summary>
        public override string HeaderPracStreet1
        {
            get
            {
                if (_data.ClinicAdd2.Length > 0)
                    return _data.ClinicAdd1 + " " + _data.ClinicAdd2;
                else
                    return _data.ClinicAdd1;
            }
        }

        public override string RxInfoCopyright
        {
            get
            {
                return "©1997-2020 WelveNex, Inc. QC01";
            }
        }


        /// <summary>
        /// With PrintNum set, DispInt is also spelled out by NumberToWords inside parentheses, with
        /// a space before the closing one. Disp and DispInt are separate fields, so the words
        /// follow DispInt.
        /// </summary>
        public override string RxInfoDisp
        {
            get
            {
                string retval = "Disp: " + _data.Disp;
                if (_data.PrintNum)
                {
                    retval += " (" + NumberToWords(_data.DispInt) + " )";
                }
                return retval;
            }
        }

        /// <summary>
        /// Refills is shown as written, so a non-integer value prints as is even though AdjustForm
        /// treats it as 0.
        /// </summary>
        public override string RxInfoRefills
        {
            get
            {
                return "Refills: " + _data.Refills;
            }
        }

        /// <summary>
        /// Adjusts for the shader boxes displayed before or after
        /// printing the text.  This is a virtual function so it 
        /// can be overriden and customized per state.
        /// </summary>
        /// <param name="cont">Graphics surface we are drawing to</param>
        /// <param name="preprintedform">True if adjusting for preprinted form</param>
        public override void AdjustForm(Graphics cont, bool preprintedform, bool toScreen,
            bool dispAsText)
        {
            System.Drawing.Rectangle r;
            System.Drawing.Pen p = new System.Drawing.Pen(Brushes.Black);

            // A Refills that is not an integer counts as 0.
            int refils;
            int.TryParse(_data.Refills, out refils);
            // Items are skipped when hidden, and on a preprinted form unless marked
            // ShowOnPreprintedForm. The ranges are 1–24, 25–49, 50–74, 75–100, 101–150 and 151 up.
            // DispInt 50 crosses RxQuant50_74Rect, while 0 or less crosses nothing.
            foreach (RxTextItem rti in _form.RxInfoQuantity.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                {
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
            }
            
            // Refill counts 0 to 5 circle NR or One through Five; larger counts circle nothing.
            foreach (RxTextItem rti in _form.RxInfoRefill.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                {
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

        /// <summary>
        /// Each quantity box gets empty text, leaving the cross drawn by AdjustForm as its mark.
        /// </summary>
        public override string RxQuant1_24Rect
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RxQuant25_49Rect
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RxQuant50_74Rect
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RxQuant75_100Rect
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RxQuant101_150Rect
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RxQuant151PlusRect
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
