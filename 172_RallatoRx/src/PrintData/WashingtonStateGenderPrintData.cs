/*
 * Print data that, after the text is drawn, circles the patient's gender and refill count on the
 * form. AdjustForm reads Gender and Refills from the record data and picks the items to circle by
 * Name from the patient-info and refill item lists.
 */
using System.ComponentModel;
using Rallato.PORep.Rx;
using Rallato.Rx.Forms;

namespace Rallato.Rx.PrintData
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class WashingtonStateGenderPrintData : RxBasePrintData
	{
        public WashingtonStateGenderPrintData(RxRecord rec, RxForm form)
            : base(rec, form)
		{ }


        public override void AdjustForm(System.Drawing.Graphics cont, bool preprintedform, bool toScreen,
            bool dispAsText)
        {
            System.Drawing.Rectangle r;
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black);
            // If Refills is not an integer, no refill choice is circled.
            int refils;
            if (!int.TryParse(_data.Refills, out refils)) refils = -1;

            // Hidden items are skipped, and on a preprinted form so are items not marked
            // ShowOnPreprintedForm.
            foreach (RxTextItem rti in _form.Patinfo.TextItems)
            {
                if (!rti.Visible) continue;
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                if (preprintedform == false || rti.ShowOnPreprintedForm == true)
                {
                    // Gender is matched ignoring case, so "male" or "MALE" circles
                    // PatInfoMaleRect. Any other value, including empty, circles neither item.
                    if ((string.Compare(rti.Name, "PatInfoMaleRect") == 0) && (string.Compare(_data.Gender, "Male", true) == 0))
                    {
                        cont.DrawEllipse(p, r);
                    }
                    else if ((string.Compare(rti.Name, "PatInfoFemaleRect") == 0) && (string.Compare(_data.Gender, "Female", true) == 0))
                    {
                        cont.DrawEllipse(p, r);
                    }
                }
            }

            foreach (RxTextItem rti in _form.RxInfoRefill.TextItems)
            {
                r = new System.Drawing.Rectangle(_form.Offsets.X + rti.TextRect.X, _form.Offsets.Y + rti.TextRect.Y,
                    rti.TextRect.Width, rti.TextRect.Height);
                // Refill counts 0 to 5 circle NR or One through Five. The -1 from an unparsable
                // value, or any count above 5, circles nothing.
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
