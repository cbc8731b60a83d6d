/*
 * Builds an HTML remittance advice page as a series of string fragments, each returned by a static
 * member and meant to be joined in order. Several fragments leave elements open for later ones to
 * close: GetPageHeader opens the scrolling patient-list table that PatientListFooter closes,
 * GetServicePaymentInformationSection opens the service table that ClaimSectionFooter closes, and
 * EndDocument closes the html element. Each patient link from GetPatientListPatient points at the
 * anchor that GetPayerIdentificationSection writes for the same claim control number. Text taken
 * from the models passes through Encode, while amount strings built here are inserted as they are.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brivino.Logging;
using ERA.Interfaces;
using ERA.ExtensionMethods;
using ERA.Models;
using System.Globalization;
using System.Net;

namespace ERA.Html
{
    /// <summary>
    /// Holds no state besides the logger; each fragment depends only on its arguments, except that
    /// date fallbacks use the current time.
    /// </summary>
    internal class HtmlPageTemplates
    {
        /// <summary>
        /// Used only by GetDateFromPossibleNull to report missing or unparseable service dates.
        /// </summary>
        private static ILog log = Logging.MakeLogger<HtmlPageTemplates>();

        /// <summary>
        /// The embedded style sheet defines every class the later fragments use (twoColumn,
        /// twoColumnLeftSide, twoColumnRightSide, serviceDetail, adjustmentDetail, sectionName,
        /// overflow), so renaming a class here means changing those fragments too. The result ends
        /// inside the tbody of a table within the fixed-height, scrollable overflow div, so patient
        /// rows follow and PatientListFooter must close it.
        /// </summary>
        internal static string GetPageHeader(string createDate)
        {
            // Let's convert create date into yyyy-MM-dd from yyyyMMdd
            var outputDate = string.Format("{0:yyyy-MM-dd}", ParseDate(createDate));
            //If something has gone wrong with the provided data, then we will default to todays date
            return @"<!DOCTYPE html><html lang=""en""><head><meta charset=""utf-8""><meta http-equiv=""X-UA-Compatible"" content=""IE=edge"" /><title>Health Care Claim Payment/Advice</title><style>" +
            "BODY {LINE-HEIGHT: 1.1em; FONT-FAMILY: Verdana}" + "TD {PADDING-RIGHT: 2px; PADDING-LEFT: 2px; FONT-SIZE: 11px; PADDING-BOTTOM: 2px; VERTICAL-ALIGN: top; PADDING-TOP: 2px}" +
            "TH {PADDING-RIGHT: 2px; PADDING-LEFT: 2px; FONT-SIZE: 11px; PADDING-BOTTOM: 2px; VERTICAL-ALIGN: top; PADDING-TOP: 2px}" +
            "HR {height: 1px;border: 1px solid #003b6f;}" +
            "TABLE{ padding: 0px; border: 0px; border-collapse: collapse; border-spacing: 15px;}" +
            "TABLE.twoColumn {WIDTH: 700px}" + "TABLE.twoColumn TH {FONT-WEIGHT: normal; VERTICAL-ALIGN: top; TEXT-ALIGN: left}" + "TABLE.twoColumn TD {FONT-WEIGHT: bold}" + "TABLE.twoColumn TH.col1 {WIDTH: 150px; padding-left: 8px}" +

            "TABLE.fourColumn {WIDTH: 700px}" + "TABLE.fourColumn TH {FONT-WEIGHT: normal; VERTICAL-ALIGN: top; TEXT-ALIGN: left}" + "TABLE.fourColumn TD {FONT-WEIGHT: bold}" + "TABLE.fourColumn TH.col1 {WIDTH: 150px}" + "TABLE.fourColumn TD.col2 {WIDTH: 207px}" + "TABLE.fourColumn TH.col3 {WIDTH: 152px}" + "TABLE.fourColumn TD.col4 {WIDTH: 191px}" +

            "TABLE.twoColumnLeftSide {WIDTH: 350px}" + "TABLE.twoColumnLeftSide TH {FONT-WEIGHT: normal; VERTICAL-ALIGN: top; TEXT-ALIGN: left}" + "TABLE.twoColumnLeftSide TD {FONT-WEIGHT: bold}" + "TABLE.twoColumnLeftSide TH.col1 {WIDTH: 146px; TEXT-ALIGN: left}" + "TABLE.twoColumnLeftSide TD.col2 {WIDTH: 204px; TEXT-ALIGN: right}" +

            "TABLE.twoColumnRightSide {WIDTH: 350px}" + "TABLE.twoColumnRightSide TH {FONT-WEIGHT: normal; VERTICAL-ALIGN: top; TEXT-ALIGN: left}" + "TABLE.twoColumnRightSide TD {FONT-WEIGHT: bold}" + "TABLE.twoColumnRightSide TH.col1 {WIDTH: 150px; TEXT-ALIGN: left}" + "TABLE.twoColumnRightSide TD.col2 {WIDTH: 200px; TEXT-ALIGN: right}" +

            "TABLE.serviceDetail {WIDTH: 700px; BORDER-COLLAPSE: collapse; BORDER-SPACING: 1px;}" +
            "TABLE.serviceDetail TH {BORDER-RIGHT: #ffffff 1px solid; BORDER-TOP: #003b6f 1px solid; BORDER-LEFT: #003b6f 1px solid; COLOR: #ffffff; BACKGROUND-COLOR: #003b6f; TEXT-ALIGN: left}" +
            "TABLE.serviceDetail TH.end {BORDER-RIGHT: #003b6f 1px solid}" + "TABLE.serviceDetail TD {BORDER-RIGHT: #003b6f 1px solid; BORDER-TOP: #003b6f 1px solid; BORDER-LEFT: #003b6f 1px solid; BORDER-BOTTOM: #003b6f 1px solid}" +
            "TABLE.serviceDetail TH.col1 {WIDTH: 80px}" + "TABLE.serviceDetail TD.col1 {WIDTH: 80px}" +
            "TABLE.serviceDetail TD.col5 {TEXT-ALIGN: right}" + "TABLE.serviceDetail TH.col5 {TEXT-ALIGN: right}" +
            "TABLE.serviceDetail TD.col6 {TEXT-ALIGN: right}" + "TABLE.serviceDetail TH.col6 {TEXT-ALIGN: right}" + "TABLE.serviceDetail TD.indentCol {PADDING-LEFT: 15px}" +

            "TABLE.adjustmentDetail { WIDTH: 700px; BORDER - COLLAPSE: collapse; BORDER - SPACING: 1px; }" +
            "TABLE.adjustmentDetail TH {BORDER-RIGHT: #ffffff 1px solid" +
            "BORDER-TOP: #003b6f 1px solid; BORDER-LEFT: #003b6f 1px solid; COLOR: #ffffff; BACKGROUND-COLOR: #003b6f; TEXT-ALIGN: left}" + "TABLE.adjustmentDetail TH.end  {BORDER-RIGHT: #003b6f 1px solid}" +
            "TABLE.adjustmentDetail TD {BORDER-RIGHT: #003b6f 1px solid; BORDER-TOP: #003b6f 1px solid; BORDER-LEFT: #003b6f 1px solid; BORDER-BOTTOM: #003b6f 1px solid}" +
            "TABLE.adjustmentDetail TH.col1 { WIDTH: 160px}" + "TABLE.adjustmentDetail TD.col1 { WIDTH: 160px}" + "TABLE.adjustmentDetail TH.col2 { WIDTH: 160px}" + "TABLE.adjustmentDetail TD.col2 { WIDTH: 160px}" +
            "TABLE.adjustmentDetail TH.col3 { WIDTH: 160px; TEXT-ALIGN: LEFT}" + "TABLE.adjustmentDetail TD.col3 { WIDTH: 160px; TEXT-ALIGN: RIGHT}" + "TABLE.adjustmentDetail TD.indentCol { PADDING-LEFT: 15px}" +

            "DIV.sectionName {FONT-WEIGHT: bold; FONT-SIZE: 17px; COLOR: #007fac; PADDING-TOP: 8px; FONT-STYLE: italic; FONT-FAMILY: arial}" + "DIV.pageHeader {FONT-WEIGHT: bold; FONT-SIZE: 19px; MARGIN-BOTTOM: 8px; COLOR: #007fac; FONT-FAMILY: arial}" + "DIV.overflow {background-color:#FFFFFF; width:200px; height:75px; overflow-x: hidden; overflow-y: auto; border: 1px solid #003b6f}" +

            ".disclaimer { font-size: 10px}" +

            @"</style></head><body><div class=""pageHeader"">Health Care Claim Payment/Advice created on " + outputDate + @"</div>" +
          @"<div class=""sectionName"">Patient List:</div><div class=""overflow""><table class=""twoColumn""><tbody>";
        }

        /// <summary>
        /// The link target is the encoded claim control number, or "0" when it is null, and must
        /// equal the anchor id GetPayerIdentificationSection writes for that claim; claims without
        /// a number all share the target "0".
        /// </summary>
        internal static string GetPatientListPatient(string name, string claimControlNumber)
        {
            return @"<tr class=""twoColumn""><th class=""col1""><a href=""#" + Encode(claimControlNumber ?? "0") + @""">" + Encode(name) + @"</a></th></tr>";
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string and other values into their default
        /// current-culture text, so a double 12.5 passed here stays "12.5" rather than "12.50";
        /// HtmlEncode then escapes characters such as &lt; and &amp;.
        /// </summary>
        private static string Encode(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Closes the tbody, table and overflow div left open by GetPageHeader.
        /// </summary>
        internal static readonly string PatientListFooter = @"</tbody></table></div>";

        /// <summary>
        /// Starts with a rule and an empty anchor whose id matches the patient-list link, then
        /// lists the payer name, address and reference ids.
        /// </summary>
        internal static string GetPayerIdentificationSection(IPayerModel payer, string claimControlNumber)
        {
            var referenceIds = new StringBuilder();

            var count = 0;

            if (payer.RefIdNumbers != null)
            {
                foreach (var refId in payer.RefIdNumbers)
                {
                    if (string.IsNullOrEmpty(refId.RefId))
                    {
                        continue;
                    }

                    // count advances only for non-empty ids, so the first kept id gets no
                    // separator: ids A, empty, B give "A/B". A null RefIdNumbers leaves the Payer
                    // ID cell empty.
                    if (count++ == 0)
                    {
                        referenceIds.Append(Encode(refId.RefId));
                        continue;
                    }

                    referenceIds.Append(@"/" + Encode(refId.RefId));
                }
            }

            // referenceIds already holds encoded text, so it is inserted without a second Encode,
            // which would turn &amp; into &amp;amp;.
            return @"<br><hr>  <div><a id=""" + Encode(claimControlNumber ?? "0") + @"""></a></div>" +
                   @"      <div class=""sectionName"">Payer Identification</div>" +
                   @"      <table class=""twoColumn""><tbody>" +
                   @"          <tr class=""twoColumn""><th class=""col1"">Payer</th><td>" + Encode(payer.PayerName) + "</td></tr>" +
                   @"          <tr class=""twoColumn""><th class=""col1"">Address</th><td>" + Encode(payer.PayerAddress.StreetAddress1) + " " + Encode(payer.PayerAddress.StreetAddress2) + @"</td></tr>" +
                   @"          <tr class=""twoColumn""><th class=""col1"">City St Zip</th><td>" + Encode(payer.PayerAddress.City) + ", " + Encode(payer.PayerAddress.State) + " " + Encode(payer.PayerAddress.ZipCode) + "</td></tr>" +
                   $@"          <tr class=""twoColumn""><th class=""col1"">Payer ID</th><td>{referenceIds}</td></tr>" +
                   @"      </tbody></table>";
        }

        internal static string GetPayeeIdentificationSection(IPayeeModel payee)
        {
            // A null qualifier stays null, and Encode then turns it into an empty row label.
            var idCodeQualifier = payee.IdCodeQualifier?.ToUpper(); // this came out lower case.  Rather than matching sender exactly, add here (PAYEE or PO or NPINUM)

            var payeeReferenceIds = new StringBuilder();
            var count = 0;

            if (payee.AdditionalPayeeIds != null)
            {
                foreach (var refId in payee.AdditionalPayeeIds)
                {
                    if (string.IsNullOrEmpty(refId.RefId))
                    {
                        continue;
                    }

                    // Non-empty ids are joined with ", "; count grows only for kept ids, so ids A,
                    // empty, B give "A, B".
                    payeeReferenceIds.Append((count++ == 0) ? Encode(refId.RefId) : @", " + Encode(refId.RefId));
                }
            }

            return
                @"<div class=""sectionName"">Payee Identification</div>" +
                @"<table class=""twoColumn""><tbody>" +
                @"<tr class=""twoColumn""><th class=""col1"">Payee</th><td>" + Encode(payee.PayeeName) + "</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Address</th><td>" + Encode(payee.PayeeAddress.StreetAddress1) +
                " " + Encode(payee.PayeeAddress.StreetAddress2) + "</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">City St Zip</th><td>" + Encode(payee.PayeeAddress.City) + " " +
                Encode(payee.PayeeAddress.State) + " " + Encode(payee.PayeeAddress.ZipCode) + "</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">" + Encode(idCodeQualifier) + "</th><td>" + Encode(payee.PayeeIdNumber) +
                "</td></tr>" + $@"<tr class=""twoColumn""><th class=""col1"">Payee Identification</th><td>{payeeReferenceIds}</td></tr>" +
                @"</tbody></table>";
        }

        /// <summary>
        /// Amounts and the date are formatted here; the amount strings are inserted unencoded,
        /// while every other value, the date included, passes through Encode.
        /// </summary>
        internal static string GetFinancialInformationSection(IFinancialInfoModel financeInfo)
        {
            // Amounts below 0.01, including zero and negatives, show as an empty cell; others
            // become "$" plus the N2 form in the current culture, so 1234.5 shows as $1,234.50
            // under en-US.
            string paymentAmount = financeInfo.PaymentAmount >= 0.01
                ? "$" + ((decimal)financeInfo.PaymentAmount).ToString("N2")
                : "";
            string splitPaymentAmount = financeInfo.SplitPaymentAmount >= 0.01
                ? "$" + ((decimal)financeInfo.SplitPaymentAmount).ToString("N2")
                : "";
            // The date is cut by position from yyyyMMdd into yyyy-MM-dd without parsing, so it
            // needs at least eight characters; a shorter value makes Substring throw
            // ArgumentOutOfRangeException.
            string paymentEffectiveDate = financeInfo.PaymentEffectiveDate.Substring(0, 4) + "-" +
                                          financeInfo.PaymentEffectiveDate.Substring(4, 2) + "-" +
                                          financeInfo.PaymentEffectiveDate.Substring(6, 2);

            return
                @"<div class=""sectionName"">Financial Information</div>" +
                @"<table class=""twoColumn""><tbody><tr class=""twoColumn""><th class=""col1"">Description</th><td>" +
                Encode(financeInfo.TransactionHandleCodeDescription) + @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Payment Method</th><td>" +
                Encode(financeInfo.PaymentMethodDescription) + @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Original Payment Amount</th><td>" + paymentAmount +
                @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Split Payment Amount</th><td>" + splitPaymentAmount +
                @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">CHK/EFT Date</th><td>" + Encode(paymentEffectiveDate) +
                @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">CHK/EFT Number</th><td>" + Encode(financeInfo.TraceNumber) +
                @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Payer Routing Number</th><td>" +
                Encode(financeInfo.PayerBankRoutingNumber) + @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Payer Account Number</th><td>" +
                Encode(financeInfo.PayerBankACNumber) + @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Provider Bank ID Number</th><td>" +
                Encode(financeInfo.ProviderBankRoutingNumber) + @"</td></tr>" +
                @"<tr class=""twoColumn""><th class=""col1"">Provider Account Number</th><td>" +
                Encode(financeInfo.ProviderBankACNumber) + @"</td></tr>" +
                @"</tbody></table>";
        }

        internal static string GetClaimPaymentInformationSection(IClaimInfoModel claimInfo)
        {
            // Corrected insured names take precedence over the original ones, part by part.
            var subscriberName = GetSubscriberNameAsString(claimInfo.Patient.CorrectedInsuredFirstName,
                claimInfo.Patient.CorrectedInsuredLastName, claimInfo.Patient.InsuredFirstName,
                claimInfo.Patient.InsuredLastName);

            var phoneNumber = "";
            var faxNumber = "";
            // Only the first qualifier and number of each contact are read; when several contacts
            // match, the last phone and the last fax win, and a missing one leaves its cell empty.
            if (claimInfo.ClaimOfficeContactInfos.Count > 0)
            {
                foreach (var contactInfo in claimInfo.ClaimOfficeContactInfos)
                {
                    if (string.Compare(contactInfo.CommunicationNumberQualifier1, "Phone", true) == 0)
                    {
                        phoneNumber = contactInfo.CommunicationNumber1;
                    }
                    else if (string.Compare(contactInfo.CommunicationNumberQualifier1, "Fax", true) == 0)
                    {
                        faxNumber = contactInfo.CommunicationNumber1;
                    }
                }
            }

            // The insured id falls back from the corrected id to the insured id and then to the
            // patient id, skipping null or empty values.
            var insuredID = claimInfo.Patient.CorrectedInsuredId;
            if (string.IsNullOrEmpty(insuredID))
                insuredID = claimInfo.Patient.InsuredId;
            if (string.IsNullOrEmpty(insuredID))
                insuredID = claimInfo.Patient.PatientId;

            // Two side-by-side tables sit in one outer row: patient and reference details on the
            // left, amounts and status on the right. The amounts go through Encode, so they carry
            // a literal $ followed by their default number text rather than two fixed decimals.
            return
                @"<div class=""sectionName"">Claim Payment Information</div>" + @"<table><tbody><tr><td style=""vertical-align:top"">" +
                @"<table class=""twoColumnLeftSide""><tbody><tr><th class=""col1"">Patient</th><td>" + Encode(claimInfo.Patient.PatientLastName) + ", " + Encode(claimInfo.Patient.PatientFirstName) + @"</td></tr>" +
                @"<tr><th class=""col1"">Insured</th><td>" + Encode(subscriberName) + @"</td></tr>" +
                @"<tr><th class=""col1"">Insured ID</th><td>" + Encode(insuredID) + @"</td></tr>" +
                @"<tr><th class=""col1"">Claim Control Number</th><td>" + Encode(claimInfo.eTransClaimControlNo) + @"</td></tr>" +
                @"<tr><th class=""col1"">Payer Telephone</th><td>" + Encode(phoneNumber) + @"</td></tr>" +
                @"<tr><th class=""col1"">Payer Reference Number</th><td>" + Encode(claimInfo.PayerClaimControlNumber) + @"</td></tr>" +
                @"</tbody></table>" +

                @"</td><td style=""vertical-align:top""><table class=""twoColumnRightSide""><tbody>" +
                $@"<tr><th class=""col1"">Billed Amount</th><td>${Encode(claimInfo.BilledAmount)}</td></tr>" +
                $@"<tr><th class=""col1"">Approved Amount</th><td>${Encode(claimInfo.ClaimPaymentAmount)}</td></tr>" +
                $@"<tr><th class=""col1"">Patient Resp Amount</th><td>${Encode(claimInfo.PatientResponsibilityAmount)}</td></tr>" +
                @"<tr><th class=""col1"">Claim Status</th><td>" + Encode(claimInfo.ClaimStatusCodeDescription) + @"</td></tr>" +
                @"<tr><th class=""col1"">Payer FAX</th><td>" + Encode(faxNumber) + @"</td></tr>" +
                @"</tbody></table>" +

                @"</td></tr></tbody></table>";
        }

        /// <summary>
        /// Builds "Last, First" from whichever value of each pair is non-empty; with only one part
        /// present it returns that part alone, and with neither it returns an empty string. For
        /// example, corrected first "First", an empty corrected last and insured last "Last" give
        /// "Last, First".
        /// </summary>
        private static string GetSubscriberNameAsString(string correctedInsuredFirstName, string correctedInsuredLastName, string insuredFirstName, string insuredLastName)
        {
            var subscriberName = !string.IsNullOrEmpty(correctedInsuredFirstName)
                ? correctedInsuredFirstName
                : insuredFirstName;

            var lastName = !string.IsNullOrEmpty(correctedInsuredLastName)
                ? correctedInsuredLastName
                : insuredLastName;

            var subscriber = string.Empty;
            if (!string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(subscriberName))
            {
                subscriber = lastName + ", " + subscriberName;
            }
            else
            {
                if (string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(subscriberName))
                {
                    subscriber = subscriberName;
                }
                else
                {
                    if (!string.IsNullOrEmpty(lastName) && string.IsNullOrEmpty(subscriberName))
                    {
                        subscriber = lastName;
                    }
                }
            }

            return subscriber;
        }

        internal static string GetServicePaymentInformationSection()
        {
            // Opens the serviceDetail table with its five-column header and leaves it open; rows
            // come from GetServicePaymentInfoProcedure and ClaimSectionFooter closes it. The
            // Charge and Allowed headers share the col5 class, so both align right.
            return
                @"<div class=""sectionName"">Service Payment Information</div>" +
                @"<table class=""serviceDetail""><tbody><tr><th class=""col1"">Date</th><th class=""col2"">Procedure Code</th><th class=""col5"">Charge Amount</th><th class=""col5"">Allowed Amount</th><th class=""col6 end"">Payment Amount</th></tr>";
        }

        internal static string GetServicePaymentInfoProcedure(IServiceInfoModel procedure, string claimDate)
        {
            // Values within 0.001 of zero print as $0.00, so rounding residue such as 0.0004 never
            // shows; others use N2, so 12.5 becomes $12.50.
            string chargeAmount = procedure.ChargeAmount.DoubleEqualsZeroWithTolerance() ? "$0.00" : $"${procedure.ChargeAmount:N2}";
            string paymentAmount = procedure.PaymentAmount.DoubleEqualsZeroWithTolerance() ? "$0.00" : $"${procedure.PaymentAmount:N2}";
            // The allowed amount comes from the first B6 supplemental amount; the service date
            // falls back to claimDate, which is shown as given without reformatting.
            var allowedAmount = GetAllowedAmount(procedure.ServiceLineSupplementalInfoAmounts);
            var dateOfService = GetServiceDate(procedure.ServiceDates, claimDate);

            // A 3px top border marks the start of each procedure; a composite identifier, when
            // present, follows the procedure code with a (Submitted) marker.
            var serviceLines = new StringBuilder(@"<tr style=""border-top:3px solid""> <td class=""col1"">" + Encode(dateOfService) + @"</td>" +
                                @"<td class=""col2"">" + Encode(procedure.ProcedureCode) + (string.IsNullOrEmpty(procedure.CompositeMedicalProcedureIdentifier) ? string.Empty : ", " + Encode(procedure.CompositeMedicalProcedureIdentifier) + "(Submitted)") + @"</td>" +
                                @"<td class=""col5"">" + chargeAmount + @"</td><td class=""col5"">" + allowedAmount + @"</td>" +
                                @"<td class=""col6"">" + paymentAmount + @"</td></tr>");

            if (procedure.ClaimAdjustments.Count > 0)
            {
                foreach (ClaimAdjustmentsModel t in procedure.ClaimAdjustments)
                {
                    // Each adjustment detail adds two rows under the procedure: the group
                    // description with the amount, then the indented reason description; a group
                    // with no details adds nothing.
                    string adjustmentAmount2 = string.IsNullOrEmpty(t.ClaimAdjustmentGroupCodeDescription) ? "" : t.ClaimAdjustmentGroupCodeDescription;

                    foreach (var claimAdjustmentDetailModel in t.ClaimAdjustmentDetailList)
                    {
                        var adjustmentAmount1 = string.IsNullOrEmpty(claimAdjustmentDetailModel?.ClaimAdjustmentReasonCodeDescription) ? string.Empty : claimAdjustmentDetailModel.ClaimAdjustmentReasonCodeDescription;

                        // A null detail shows $0.00 with an empty reason instead of failing.
                        var adjustmentAmountAsString = claimAdjustmentDetailModel == null || claimAdjustmentDetailModel.ClaimAdjustmentAmount.DoubleEqualsZeroWithTolerance() ? "$0.00" : $" ${claimAdjustmentDetailModel?.ClaimAdjustmentAmount:N2}";

                        serviceLines.Append(@"<tr><td></td><td colspan=""4"">" + Encode(adjustmentAmount2) + @"     " +
                                            adjustmentAmountAsString +
                                            @"</td></tr><tr><td></td><td class=""indentCol"" colspan=""4"">" +
                                            Encode(adjustmentAmount1) + @"</td></tr>");
                    }
                }
            }

            if (procedure.ClaimPaymentRemarks.Count > 0)
            {
                var remarkCodes = new List<string>();
                foreach (var t in procedure.ClaimPaymentRemarks)
                {
                    remarkCodes.Add(Encode(t.ClaimPaymentRemarkCode) + " - " + Encode(t.RemarkCodeDescription));
                }

                // The first remark row carries the Remark Codes label in its own cell; later rows
                // replace the blank cell and the label with one two-column cell, so every row
                // still spans five columns (1+1+3 and 2+3).
                serviceLines.Append(@"<tr><td></td><td>Remark Codes</td><td colspan=""3"">" + remarkCodes[0] +
                                    "</td></tr>");
                for (var i = 1; i < remarkCodes.Count; i++)
                {
                    serviceLines.Append(@"<tr><td colspan=""2""></td><td colspan=""3"">" + remarkCodes[i] +
                                        "</td></tr>");
                }
            }

            return serviceLines.ToString();
        }
        /// <summary>
        /// Closes the tbody and table opened by GetServicePaymentInformationSection or
        /// GetProviderAdjustmentSection.
        /// </summary>
        internal static readonly string ClaimSectionFooter = @"</tbody></table>";

        internal static string GetProviderAdjustmentSection()
        {
            // Opens the three-column adjustmentDetail table; GetProviderAdjustments calls this and
            // closes the table afterwards.
            return
                @"<br><div class=""sectionName"">Provider Adjustments</div>" +
                @"<table class=""adjustmentDetail""><tbody><tr><th class=""col1"">Provider Identifier Adjustment Reason</th><th class=""col2"">Fiscal Period Date Adjustment Identifier</th><th class=""col3"">Provider Adjustment Amount</th></tr>";
        }

        /// <summary>
        /// Returns a complete table: the header, then for each adjustment a heading row with the
        /// provider id and fiscal date followed by up to six detail rows, then the closing footer.
        /// An empty list yields a table with only its header row.
        /// </summary>
        internal static string GetProviderAdjustments(List<ProviderAdjustmentModel> providerAdjustments)
        {
            var builder = new StringBuilder();

            builder.Append(GetProviderAdjustmentSection());

            //Now append the provider adjustments
            foreach (ProviderAdjustmentModel providerAdjustment in providerAdjustments)
            {
                // The fiscal period date is cut by position from yyyyMMdd into yyyy/MM/dd, so it
                // needs at least eight characters.
                var date = providerAdjustment.FiscalPeriodDate.Substring(0, 4) + "/" + providerAdjustment.FiscalPeriodDate.Substring(4, 2) + "/" + providerAdjustment.FiscalPeriodDate.Substring(6, 2);
                builder.Append(@"<tr style=""border-top:3px solid""> <td class=""col1"">" + Encode(providerAdjustment.ProviderIdentifier) + @"</td>" + @"<td class=""col2"">" + Encode(date) + @"</td><td></td></tr>");

                // A slot is shown only when its identifier is non-empty, yet the row displays the
                // slot's description, reference and amount rather than the identifier itself. The
                // six checks are independent, so empty slots between filled ones are simply
                // skipped.
                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier1))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription1) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification1) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount1)}</td></tr>");

                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier2))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription2) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification2) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount2)}</td></tr>");

                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier3))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription3) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification3) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount3)}</td></tr>");

                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier4))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription4) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification4) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount4)}</td></tr>");

                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier5))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription5) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification5) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount5)}</td></tr>");

                if (!string.IsNullOrEmpty(providerAdjustment.AdjustmentIdentifier6))
                    builder.Append(@"<tr> <td class=""col1"">" + Encode(providerAdjustment.AdjustmentIdentifierDescription6) + @"</td>" + @"<td class=""col2"">" + Encode(providerAdjustment.AdjustmentReferenceIdentification6) + @"</td>" +
                                   $@"<td class=""col3"">${Encode(providerAdjustment.AdjustmentAmount6)}</td></tr>");
            }

            builder.Append(HtmlPageTemplates.ClaimSectionFooter);

            return builder.ToString();
        }

        /// <summary>
        /// Returns the first qualifying date as yyyy-MM-dd. When none is found or parsing fails,
        /// the MinValue sentinel makes it return defaultDate unchanged, in whatever format the
        /// caller passed.
        /// </summary>
        public static string GetServiceDate(List<DateTypeModel> dates, string defaultDate)
        {
            DateTime date = GetDateFromPossibleNull(dates);

            if (date == DateTime.MinValue)
                return defaultDate;

            return date.ToString("yyyy-MM-dd");
        }

        private static DateTime GetDateFromPossibleNull(List<DateTypeModel> claimDates)
        {
            try
            {
                // A null or empty list returns the sentinel without logging.
                if (claimDates == null || claimDates.Count <= 0)
                {
                    return DateTime.MinValue;
                }

                foreach (var date in claimDates)
                {
                    // Qualifiers are matched case-insensitively against three phrases; entries
                    // with any other qualifier are skipped.
                    if (!"claim start date".Equals(date.DateQualifier, StringComparison.InvariantCultureIgnoreCase) &&
                        !"service period start date".Equals(date.DateQualifier,
                            StringComparison.InvariantCultureIgnoreCase) &&
                        !"service date".Equals(date.DateQualifier, StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    // The first matching entry decides: if it does not parse, the exception is
                    // caught below and later matching entries are not tried.
                    return DateTime.ParseExact(date.Date, "yyyyMMdd", CultureInfo.InvariantCulture);
                }

                // Reached only when the list had entries but none carried a matching qualifier.
                log.Info("Couldn't find a valid date");
            }
            catch (Exception e)
            {
                log.Info("Could not parse claim/service date", e);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Only the first entry with qualifier B6 counts; a missing or unparseable B6 amount,
        /// including a null string, shows $0.00.
        /// </summary>
        private static string GetAllowedAmount(List<SupplementalInformationAmountModel> supplimentalModels)
        {
            foreach (var model in supplimentalModels)
            {
                //This is optional so we keep it quiet.
                if (model.AmountQualifierCode == "B6")
                {
                    try
                    {
                        // The amount is read with the sent decimal point, whatever the host's
                        // culture; it is shown in the host's number format.
                        return $"${decimal.Parse(model.MonetaryAmount, CultureInfo.InvariantCulture):N2}";
                    }
                    catch
                    {
                        return "$0.00";
                    }
                }
            }

            return "$0.00";
        }

        /// <summary>
        /// Parses an exact yyyyMMdd string; any failure, including null, returns the local current
        /// time, which GetPageHeader then shows as the creation date.
        /// </summary>
        private static DateTime ParseDate(string createDate)
        {
            try
            {
                return DateTime.ParseExact(createDate, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch { }
            return DateTime.Now;
        }
        /// <summary>
        /// Closes the html element as the last fragment of the page.
        /// </summary>
        internal static readonly string EndDocument = @"</html>";
    }
}
