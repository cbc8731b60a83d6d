/*
 * Builds the HTML for ERA claim documents by appending fragments from HtmlPageTemplates to one
 * StringBuilder. CreateSingleClaimForm renders the claim at one index. CreateMultiClaimForm lists
 * every claim's patient first, then repeats the payer, payee, financial, claim and service
 * sections for each claim. Both start with the page header for the model's create date, close each
 * service table with ClaimSectionFooter, may add provider adjustments through
 * GetProviderAdjustments, and end with EndDocument. Adjustment rows are built inline here, and
 * their text cells are encoded by HtmlText.
 */
using ERA.ExtensionMethods;
using ERA.Interfaces;
using System;
using System.Net;
using System.Text;

namespace ERA.Html
{
    /// <summary>
    /// USAGE:  Html strings necessary for completing Html ERA Documents, that are Inserted into Combined PDF Html Version.
    /// </summary>
    public static class HtmlDocFuncs
    {
        /// <summary>
        /// claimIndex must be within the range of _data.ClaimInfo, since every claim section reads
        /// that entry directly.
        /// </summary>
        public static string CreateSingleClaimForm(IDataModel _data, int claimIndex)
        {
            // The service date is worked out once for the claim and reused for each service row
            // below; today's date as a yyyy-MM-dd string is passed as the second argument.
            string _ServiceDateFrom = HtmlPageTemplates.GetServiceDate(_data.ClaimInfo[claimIndex].ClaimDates, DateTime.Now.ToString("yyyy-MM-dd"));
            StringBuilder htmlPage = new StringBuilder(HtmlPageTemplates.GetPageHeader(_data.CreateDate));

            // The string holds only "Last, First"; the claim control number is passed to the
            // template as a separate argument.
            string _PatientName_WithEtransClaimControlNo = _data.ClaimInfo[claimIndex].Patient.PatientLastName + ", " + _data.ClaimInfo[claimIndex].Patient.PatientFirstName;
            htmlPage.Append(HtmlPageTemplates.GetPatientListPatient(_PatientName_WithEtransClaimControlNo, _data.ClaimInfo[claimIndex].eTransClaimControlNo));
            htmlPage.Append(HtmlPageTemplates.PatientListFooter);

            string html = HtmlPageTemplates.GetPayerIdentificationSection(_data.Payer, _data.ClaimInfo[claimIndex].eTransClaimControlNo);

            string html2 = HtmlPageTemplates.GetPayeeIdentificationSection(_data.Payee);

            string html3 = HtmlPageTemplates.GetFinancialInformationSection(_data.FinancialInfo);

            // Payer, payee and financial sections go in the same order the multi-claim page uses
            // for each claim.
            htmlPage.Append(html);
            htmlPage.Append(html2);
            htmlPage.Append(html3);

            string html4 = HtmlPageTemplates.GetClaimPaymentInformationSection(_data.ClaimInfo[claimIndex]);
            string html5 = HtmlPageTemplates.GetServicePaymentInformationSection();

            htmlPage.Append(html4);
            htmlPage.Append(html5);

            // One procedure row per service, each showing the same claim-level date from above.
            for (int j = 0; j < _data.ClaimInfo[claimIndex].ServiceInfo.Count; j++)
            {
                var curr_service = _data.ClaimInfo[claimIndex].ServiceInfo[j];
                string html6 = HtmlPageTemplates.GetServicePaymentInfoProcedure(curr_service, _ServiceDateFrom);
                htmlPage.Append(html6);
            }
            // The service table is closed before any adjustments, as on the multi-claim page.
            htmlPage.Append(HtmlPageTemplates.ClaimSectionFooter);

            // The Count check guards the [0] access. Only the first adjustment's AdjustmentAmount1
            // decides this: if it is zero within tolerance, the whole section is skipped, even
            // when later adjustments or amounts are nonzero.
            if (_data.ProviderAdjustment.Count > 0 && !_data.ProviderAdjustment[0].AdjustmentAmount1.DoubleEqualsZeroWithTolerance()) //correctly shows only one provider adjustment for an era if it is non zero
            {
                GetProviderAdjustments(_data, htmlPage, claimIndex);
            }

            // EndDocument closes the page, so any other section must be appended before it.
            htmlPage.Append(HtmlPageTemplates.EndDocument);

            return htmlPage.ToString();
        }

        /// <summary>
        /// Claims are rendered in ClaimInfo order. With an empty ClaimInfo the result is just the
        /// header, the patient list footer and EndDocument.
        /// </summary>
        public static string CreateMultiClaimForm(IDataModel Data)
        {
            StringBuilder HtmlPage = new StringBuilder(HtmlPageTemplates.GetPageHeader(Data.CreateDate));

            for (int i = 0; i < Data.ClaimInfo.Count; i++)
            {
                string _PatientName_WithEtransClaimControlNo = Data.ClaimInfo[i].Patient.PatientLastName + ", " + Data.ClaimInfo[i].Patient.PatientFirstName;
                HtmlPage.Append(HtmlPageTemplates.GetPatientListPatient(_PatientName_WithEtransClaimControlNo, Data.ClaimInfo[i].eTransClaimControlNo));
            }
            HtmlPage.Append(HtmlPageTemplates.PatientListFooter);


            //Create sections that do not depend on variable data
            string html3 = HtmlPageTemplates.GetPayeeIdentificationSection(Data.Payee);
            string html4 = HtmlPageTemplates.GetFinancialInformationSection(Data.FinancialInfo);
            //It is necessary to loop through Control Numbers here
            for (int i = 0; i < Data.ClaimInfo.Count; i++)
            {
                // The payer section is rebuilt for each claim because it carries that claim's
                // control number.
                HtmlPage.Append(HtmlPageTemplates.GetPayerIdentificationSection(Data.Payer, Data.ClaimInfo[i].eTransClaimControlNo));
                HtmlPage.Append(html3);
                HtmlPage.Append(html4);
                HtmlPage.Append(HtmlPageTemplates.GetClaimPaymentInformationSection(Data.ClaimInfo[i]));
                HtmlPage.Append(HtmlPageTemplates.GetServicePaymentInformationSection());
                string _ServiceDateFrom = HtmlPageTemplates.GetServiceDate(Data.ClaimInfo[i].ClaimDates, DateTime.Now.ToString("yyyy-MM-dd"));

                for (int j = 0; j < Data.ClaimInfo[i].ServiceInfo.Count; j++)
                {
                    var curr_service = Data.ClaimInfo[i].ServiceInfo[j];
                    string html7 = HtmlPageTemplates.GetServicePaymentInfoProcedure(curr_service, _ServiceDateFrom);
                    HtmlPage.Append(html7);
                }
                HtmlPage.Append(HtmlPageTemplates.ClaimSectionFooter);

                // This check sits inside the claim loop, so the full adjustment list is repeated
                // after each claim, filled with that claim's rendering provider and payer claim
                // control number.
                if (Data.ProviderAdjustment.Count > 0 && !Data.ProviderAdjustment[0].AdjustmentAmount1.DoubleEqualsZeroWithTolerance()) //correctly shows only one provider adjustment for an era if it is non zero
                {
                    GetProviderAdjustments(Data, HtmlPage, i);
                }
            }

            HtmlPage.Append(HtmlPageTemplates.EndDocument);

            return HtmlPage.ToString();
        }

        /// <summary>
        /// Appends the adjustment header, then for each adjustment a row with the claim's rendering
        /// provider and fiscal date, followed by one row for each of the six identifier slots that
        /// is filled. It closes the table with ClaimSectionFooter. claimInfoIndex only supplies the
        /// provider id and the payer claim control number.
        /// </summary>
        private static void GetProviderAdjustments(IDataModel Data, StringBuilder HtmlPage, int claimInfoIndex)
        {
            HtmlPage.Append(HtmlPageTemplates.GetProviderAdjustmentSection());
            for (int i = 0; i < Data.ProviderAdjustment.Count; i++)
            {
                // FiscalPeriodDate is split by position, so "12345678" becomes "1234/56/78". A
                // null value, or one shorter than 8 characters, makes Substring throw.
                string format_date = Data.ProviderAdjustment[i].FiscalPeriodDate.Substring(0, 4) + "/" +
                     Data.ProviderAdjustment[i].FiscalPeriodDate.Substring(4, 2) + "/" + Data.ProviderAdjustment[i].FiscalPeriodDate.Substring(6, 2);
                HtmlPage.Append("<tr style=\"border-top:3px solid\"> <td class=\"col1\">" + HtmlText(Data.ClaimInfo[claimInfoIndex].RenderingProviderId) + "</td><td class=\"col2\">" + HtmlText(format_date) + "</td><td></td></tr>");
                string payerClaimControlNumber = HtmlText(Data.ClaimInfo[claimInfoIndex].PayerClaimControlNumber);

                // A slot prints only when its identifier is non-empty, but the row shows the
                // slot's description, not the identifier. The amount goes in through string.Format
                // with no format specifier and is not HTML-encoded.
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier1))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription1) +
                    "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount1) + "</tr>");
                }
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier2))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription2) +
                  "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount2) + "</tr>");

                }
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier3))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription3) +
                   "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount3) + "</tr>");
                }
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier4))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription4) +
                  "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount4) + "</tr>");
                }
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier5))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription5) +
                  "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount5) + "</tr>");
                }
                if (!String.IsNullOrEmpty(Data.ProviderAdjustment[i].AdjustmentIdentifier6))
                {
                    HtmlPage.Append("<tr> <td class=\"col1\">" + HtmlText(Data.ProviderAdjustment[i].AdjustmentIdentifierDescription6) +
                  "</td><td class=\"col2\">" + payerClaimControlNumber + "</td>" + string.Format("<td class=\"col3\">${0}</td>", Data.ProviderAdjustment[i].AdjustmentAmount6) + "</tr>");
                }

            }
            // The adjustment table is closed with the same footer that ends the claim's service
            // table.
            HtmlPage.Append(HtmlPageTemplates.ClaimSectionFooter);
        }

        /// <summary>
        /// Convert.ToString returns an empty string for null, and WebUtility.HtmlEncode escapes
        /// characters such as &lt;, &gt; and &amp; so that values cannot break the surrounding
        /// markup.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}
