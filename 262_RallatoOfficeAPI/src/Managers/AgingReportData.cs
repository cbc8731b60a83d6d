/*
 * Holds the filter and option settings for an aging report and turns them into a short
 * comma-separated summary for a previewer. The constructor sets every string range filter to the
 * "<ALL>" marker and gives the numeric, enum and flag settings their starting values.
 * BuildLineDescription reads the current property values and maps "<ALL>" to "All". It then
 * appends one segment per setting, so it can be called again after any property changes.
 */
using ETrndRelDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset;

#pragma warning disable 1591
namespace Rallato.Office.API.Managers
{
  public class AgingReportData
  {
    #region Public Properties

    public string GuarFrom { get; set; }

    public string GuarTo { get; set; }

    public int GuarIdFrom { get; set; }

    public int GuarIdTo { get; set; }

    public string ProviderFrom { get; set; }

    public string ProviderTo { get; set; }

    public string BillingTypeFrom { get; set; }

    public string BillingTypeTo { get; set; }

    /// <summary>
    /// Held as a string. BuildLineDescription parses it as a decimal and divides by 100, so "2500"
    /// is shown as "Min Bal:25".
    /// </summary>
    public string MinBalToPrint { get; set; }

    public int LastPaymentBeforeUnits { get; set; }

    public ETrndRelDateOffset LastPaymentBeforeOffset { get; set; }

    public EDaysPastDue MinimumDaysPastDue { get; set; }

    public EAgingSortOptions AgingSortOptions { get; set; }

    public bool PrintGuarNote { get; set; }

    public bool StandardAging { get; set; }
    
    public bool CreditBalances { get; set; }

    public bool ProviderCredits { get; set; }

    public bool CalculateAgedBalanceAsOf { get; set; }

    public int CalculateAgedBalanceAsOfUnits { get; set; }

    public ETrndRelDateOffset CalculateAgedBalanceAsOfOffset { get; set; }

    public bool PrintToFile { get; set; }

    public string FileName { get; set; }

    #endregion

    #region Constructors

    public AgingReportData()
    {
      // BuildLineDescription compares against this same literal, so the two must stay identical
      // for a default to read as "All".
      const string all = "<ALL>";

      GuarFrom                     = all;
      GuarTo                       = all;
      GuarIdFrom                   = 0;
      GuarIdTo                     = 0;
      ProviderFrom                 = all;
      ProviderTo                   = all;
      BillingTypeFrom              = all;
      BillingTypeTo                = all;
      MinBalToPrint                = all;
      LastPaymentBeforeUnits       = 0;
      LastPaymentBeforeOffset      = ETrndRelDateOffset.Days;
      MinimumDaysPastDue           = EDaysPastDue.Over0;
      AgingSortOptions             = EAgingSortOptions.ByGuarantorName;
      PrintGuarNote                = false;
      StandardAging                = true;
      CreditBalances               = false;
      ProviderCredits              = false;
      CalculateAgedBalanceAsOf     = false;
      CalculateAgedBalanceAsOfUnits= 0;
      CalculateAgedBalanceAsOfOffset = ETrndRelDateOffset.Days;
      PrintToFile                  = false;
      FileName                     = string.Empty;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// This is used in the Previewer to allow users to view a line description of what they've selected.
    /// </summary>
    /// <returns>string</returns>
    public string BuildLineDescription()
    {
      var lineDescription = string.Empty;
      var all             = "<ALL>";
      var allString       = "All";
      var pFrom           = allString;
      var pTo             = allString;
      var btFrom          = allString;
      var btTo            = allString;
      var guarIdFrom      = allString;
      var guarIdTo        = allString;
      var daysPastDue     = 0;


      if (ProviderFrom == all)
        pFrom = allString;
      else
        pFrom = ProviderFrom;

      if (ProviderTo == all)
        pTo = allString;
      else
        pTo = ProviderTo;

      // pFrom is "All" both when ProviderFrom was "<ALL>" and when it was literally "All". For
      // example, ProviderFrom "<ALL>" with ProviderTo "12" gives "Prov:All-12, ".
      if (pFrom == allString && pTo == allString)
        lineDescription += "Prov:" + allString + ", ";
      else
        lineDescription += "Prov:" + pFrom + "-" + pTo + ", ";

      // The start of the billing range counts as all for "<ALL>", "0" or an empty string. The end,
      // checked below, counts as all for "<ALL>", "0" or null.
      if (BillingTypeFrom == all || BillingTypeFrom == "0" || BillingTypeFrom == "")
        btFrom = allString;
      else
        btFrom = BillingTypeFrom;

      if (BillingTypeTo == all || BillingTypeTo == "0" || BillingTypeTo == null)
        btTo = allString;
      else
        btTo = BillingTypeTo;

      if (btFrom == "All" && btTo == "All")
        lineDescription += "BT:" + allString + ", ";
      else
        lineDescription += "BT:" + btFrom + "-" + btTo + ", ";

      // The segment reads "Guar:All" only when both ends are "<ALL>". Otherwise an "<ALL>" end
      // keeps the "All" default, so GuarFrom "<ALL>" with GuarTo "K" gives "Guar:All-K, ".
      if (GuarFrom == all && GuarTo == all)
        lineDescription += "Guar:" + allString + ", ";
      else
      {
        guarIdFrom = GuarFrom == all ? guarIdFrom : GuarFrom;
        guarIdTo   = GuarTo   == all ? guarIdTo   : GuarTo;

        lineDescription += "Guar:" + guarIdFrom + "-" + guarIdTo + ", ";
      }

      lineDescription += "Payments " + LastPaymentBeforeUnits.ToString()+ " ";
      // Only Weeks and Months get their own wording here. Every other offset, Years included, is
      // worded as days.
      switch (LastPaymentBeforeOffset)
      {
        case ETrndRelDateOffset.Weeks:
          lineDescription += "Week(s) ago, ";
          break;

        case ETrndRelDateOffset.Months:
          lineDescription += "Month(s) ago, ";
          break;

        default:
          lineDescription += "Day(s) ago, ";
          break;
      }

      // Any value other than "<ALL>" must parse as a decimal, or decimal.Parse throws and no
      // description is returned.
      if (MinBalToPrint != all)
        lineDescription += string.Format("Min Bal:{0}, ", decimal.Parse(MinBalToPrint) / 100);

      // Each listed enum value maps to its day threshold. A value not listed leaves daysPastDue at
      // 0.
      switch (MinimumDaysPastDue)
      {
        case EDaysPastDue.Over0:
          daysPastDue = 0;
          break;

        case EDaysPastDue.Over30:
          daysPastDue = 30;
          break;

        case EDaysPastDue.Over60:
          daysPastDue = 60;
          break;

        case EDaysPastDue.Over90:
          daysPastDue = 90;
          break;
      }
      lineDescription += string.Format("Min Overdue:{0} days, ", daysPastDue);

      // This segment appears only when the flag is set. Unlike the payments wording above, Years
      // has its own text here.
      if (CalculateAgedBalanceAsOf)
      {
        lineDescription += "As of " + CalculateAgedBalanceAsOfUnits.ToString()+ " ";
        switch (CalculateAgedBalanceAsOfOffset)
        {
          case ETrndRelDateOffset.Weeks:
            lineDescription += "Week(s) ago, ";
            break;

          case ETrndRelDateOffset.Months:
            lineDescription += "Month(s) ago, ";
            break;

          case ETrndRelDateOffset.Years:
            lineDescription += "Year(s) ago, ";
            break;

          case ETrndRelDateOffset.Days:
          default:
            lineDescription += "Day(s) ago, ";
            break;
        }
      }

      if (StandardAging)
        lineDescription += "Std Aging, ";

      if (CreditBalances)
        lineDescription += "Credit Bal, ";

      if (ProviderCredits)
        lineDescription += "Prov Credits, ";

      if (PrintGuarNote)
        lineDescription += "Print Guar Note, ";

      if (PrintToFile)
        lineDescription += "Print To File, ";

      // Every segment ends with ", ", and the provider, billing, guarantor, payments and overdue
      // segments are always added. The last two characters are therefore always a separator, and
      // they are cut here: "…, Std Aging, " becomes "…, Std Aging".
      if(lineDescription.EndsWith(", "))
        lineDescription = lineDescription.Substring(0, lineDescription.Length - 2);

      return lineDescription;
    }

    #endregion
  }
}
