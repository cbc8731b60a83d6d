/*
 * Holds the settings for a list setup dialog: providers, appointment types, a named date range
 * with its from and to dates, and a minimum length, all kept in the BlastASAPSettings options
 * group. Setting DateRangeSelection recomputes the dates and the enabled flags, so the constructor
 * loads the stored values and then applies the selection again. A preset range takes its dates
 * from today and disables date editing. Only Custom uses stored dates and leaves them editable,
 * and SaveOptions writes those dates back only while Custom is chosen.
 */
using System;
using System.Linq;
using Rallato.PORep.Misc;

namespace BlastASAP.Core.Dialogs
{
    public class BlastASAPListSetupViewModel
    {
        private string dateSelection = "Custom";
        public string DateRangeSelection
        {
            get { return dateSelection; }
            set
            {
                // The field is set before recomputing, since SetValuesBasedOnDateType switches on
                // the property's new value.
                dateSelection = value;
                SetValuesBasedOnDateType();
            }
        }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool FromDateEnabled { get; set; }
        public bool ToDateEnabled { get; set; }
        public string ProvIDs { get; set; }
        public string ApptTypes { get; set; }
        public string MinimumLength { get; set; }
        public int MinimumLengthNum { 
            get
            {
                // Takes the first listed number found in the text, so "30 min" gives 30, while
                // null, "All" or text with none of the numbers gives -1.
                int min = -1;
                if (MinimumLength != null)
                    if (MinimumLength.Contains("15"))
                        min = 15;
                    else if (MinimumLength.Contains("30"))
                        min = 30;
                    else if (MinimumLength.Contains("60"))
                        min = 60;
                    else if (MinimumLength.Contains("90"))
                        min = 90;
                    else if (MinimumLength.Contains("120"))
                        min = 120;
                return min;
            }
        }


        public BlastASAPListSetupViewModel()
        {
            LoadOptions();
            // LoadOptions replaces the range-derived dates with the stored custom ones, so this
            // call derives them again for a preset such as Last 1 Month.
            SetValuesBasedOnDateType();

            FromDateEnabled = (DateRangeSelection == "Custom");
            ToDateEnabled = (DateRangeSelection == "Custom");
        }

        #region Private/Protected Subroutines
        private void SetValuesBasedOnDateType()
        {
            // Only Custom enables the date fields. A preset or an unrecognised selection disables
            // them, and an unrecognised one also leaves both dates unchanged.
            bool enable = false;
            switch (DateRangeSelection)
            {
                case "Custom":
                    // DateTime.Parse throws if the stored text isn't a date. With nothing stored,
                    // the range defaults to one month before today through one month after.
                    FromDate = DateTime.Parse(OptionsRecord.GetOptionsValue("BlastASAPSettings", "CustomFromDate", DateTime.Today.AddMonths(-1).ToShortDateString()));
                    ToDate = DateTime.Parse(OptionsRecord.GetOptionsValue("BlastASAPSettings", "CustomToDate", DateTime.Today.AddMonths(1).ToShortDateString()));
                    enable = true;
                    break;
                case "Today":
                    FromDate = DateTime.Today;
                    ToDate = DateTime.Today;
                    break;
                case "Last 1 Month":
                    // AddMonths clamps to the month's last day, so the 31st minus one month in a
                    // 30-day month lands on the 30th.
                    FromDate = DateTime.Today.AddMonths(-1);
                    ToDate = DateTime.Today;
                    break;
                case "Last 3 Months":
                    FromDate = DateTime.Today.AddMonths(-3);
                    ToDate = DateTime.Today;
                    break;
                case "Next 1 Month":
                    FromDate = DateTime.Today;
                    ToDate = DateTime.Today.AddMonths(1);
                    break;
                case "Next 3 Months":
                    FromDate = DateTime.Today;
                    ToDate = DateTime.Today.AddMonths(3);
                    break;
                case "Last 1 Month to Next 1 Month":
                    FromDate = DateTime.Today.AddMonths(-1);
                    ToDate = DateTime.Today.AddMonths(1);
                    break;
                case "Last 3 Months to Next 3 Months":
                    FromDate = DateTime.Today.AddMonths(-3);
                    ToDate = DateTime.Today.AddMonths(3);
                    break;
            }
            FromDateEnabled = enable;
            ToDateEnabled = enable;
        }
        #endregion

        public void SaveOptions()
        {
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultProviders", ProvIDs);
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultTypes", ApptTypes);
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultTimeRange", DateRangeSelection);
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultMinimumLength", MinimumLength);
            // Custom dates are written only while Custom is chosen, so picking a preset keeps the
            // last custom dates for when Custom is chosen again.
            if (DateRangeSelection == "Custom")
            {
                // ToShortDateString and DateTime.Parse both follow the current culture, so the
                // stored text uses that culture's short date format.
                OptionsRecord.SetOptionsValue("BlastASAPSettings", "CustomFromDate", FromDate.ToShortDateString());
                OptionsRecord.SetOptionsValue("BlastASAPSettings", "CustomToDate", ToDate.ToShortDateString());
            }
        }
        public void LoadOptions()
        {            
            ProvIDs = OptionsRecord.GetOptionsValue("BlastASAPSettings", "DefaultProviders", "<ALL>");
            ApptTypes = OptionsRecord.GetOptionsValue("BlastASAPSettings", "DefaultTypes", "<ALL>");
            // Assigning the property runs SetValuesBasedOnDateType at once, before MinimumLength
            // and the stored dates are loaded.
            DateRangeSelection = OptionsRecord.GetOptionsValue("BlastASAPSettings", "DefaultTimeRange", "Custom");
            MinimumLength = OptionsRecord.GetOptionsValue("BlastASAPSettings", "DefaultMinimumLength", "All");            
            // These reads overwrite whatever dates the range setter just derived, whatever range
            // is selected.
            FromDate = DateTime.Parse(OptionsRecord.GetOptionsValue("BlastASAPSettings", "CustomFromDate", DateTime.Today.AddMonths(-1).ToShortDateString()));
            ToDate = DateTime.Parse(OptionsRecord.GetOptionsValue("BlastASAPSettings", "CustomToDate", DateTime.Today.AddMonths(1).ToShortDateString()));
        }
    }
}
