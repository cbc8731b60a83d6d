/*
 * Turns an HTML receipt template into a finished merchant or cardholder receipt by replacing HTML
 * comment markers. BuildHtml loads the template, cuts out the section reserved for the other copy,
 * then runs a fixed chain of Insert steps, each taking the previous string and returning a new
 * one. Blocks bounded by "-Start"/"-End" markers are removed or expanded through one non-greedy
 * regex, while single markers are replaced with values. EMV fields are driven by the ReceiptTypes
 * enum, with each member's name used as its marker. Failures are logged and rethrown.
 */
using System;
using System.Globalization;
using System.Net;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintReceiptBasePresenter
    {
        private readonly IReceiptTemplateDao receiptTemplateDao;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(PrintReceiptBasePresenter));
        /// <summary>
        /// These strings must match the template's markers exactly; a mismatch leaves the marker
        /// unreplaced, as an invisible HTML comment.
        /// </summary>
        private const string TransactionTypeTag ="<!--TransactionType-->";
        private const string AccountTypeTag = "<!--AccountType-->";
        private const string MaskedCardNumberTag = "<!--MaskedCardNumber-->";
        private const string MerchantOnlyStartTag = "<!--MerchantOnly-Start-->";
        private const string MerchantOnlyEndTag = "<!--MerchantOnly-End-->";
        private const string CardholderOnlyStartTag = "<!--CardholderOnly-Start-->";
        private const string CardholderOnlyEndTag = "<!--CardholderOnly-End-->";
        private const string CustomFooterTag = "<!--CustomFooter-->";
        private const string OrderIdTag = "<!--OrderId-->";
        private const string EntityNameTag = "<!--EntityName-->";
        private const string EntityNameIdentifierTag = "<!--EntityNameIdentifier-->";
        private const string SignatureImageTag = "<!--SignatureImageData-->";
        private const string TagsStartTag = "<!--Tags-Start-->";
        private const string TagsEndTag = "<!--Tags-End-->";

        /// <summary>
        /// Selects which copy is built; it also picks the section to strip, the copy label and
        /// whether the footer appears.
        /// </summary>
        protected enum ReceiptType
        {
            Merchant,
            Cardholder,
        }

        public PrintReceiptBasePresenter(IReceiptTemplateDao receiptTemplateDao)
        {
            this.receiptTemplateDao = receiptTemplateDao;
        }
        
        /// <summary>
        /// The copy-specific section is removed before any value is inserted, so markers inside the
        /// removed section are never filled.
        /// </summary>
        protected string BuildHtml(PrintCreditCardReceiptModel printCreditCardReceipt, ReceiptType receiptType)
        {
            string htmlTemplate;

            var receipt = printCreditCardReceipt.Receipt;

            try
            {
                htmlTemplate = receiptTemplateDao.GetTemplateFile();

                // Exactly one of these two branches runs. A cardholder copy loses the
                // merchant-only blocks, and a merchant copy loses the cardholder-only blocks,
                // markers included.
                if (receiptType == ReceiptType.Cardholder)
                {
                    htmlTemplate = RemoveSection(htmlTemplate, MerchantOnlyStartTag, MerchantOnlyEndTag);
                }

                if (receiptType == ReceiptType.Merchant)
                {
                    htmlTemplate = RemoveSection(htmlTemplate, CardholderOnlyStartTag, CardholderOnlyEndTag);
                }

                htmlTemplate = InsertDateTime(htmlTemplate, receipt.TransactionDateTime);
                htmlTemplate = InsertTransactionType(htmlTemplate, receipt.TransactionType);
                htmlTemplate = InsertAccountType(htmlTemplate, receipt.CardType);
                htmlTemplate = InsertMaskedCardNumber(htmlTemplate, receipt.CardType, receipt.LastFour);
                htmlTemplate = InsertAmount(htmlTemplate, receipt.Amount, receipt.TransactionType);
                htmlTemplate = InsertReceiptType(htmlTemplate, receiptType);
                htmlTemplate = InsertOrderId(htmlTemplate, receipt.OrderId);
                htmlTemplate = InsertSignatureImage(htmlTemplate, printCreditCardReceipt.SignatureData);
                htmlTemplate = InsertEmvValues(receiptType, htmlTemplate, receipt);
                htmlTemplate = InsertTags(htmlTemplate, receipt);
                htmlTemplate = InsertPracticeInfo(htmlTemplate, printCreditCardReceipt.PracticeInformation);
                htmlTemplate = InsertCustomFooter(htmlTemplate, printCreditCardReceipt, receiptType);
                htmlTemplate = InsertEntityName(htmlTemplate, printCreditCardReceipt.EntityName);
                htmlTemplate = InsertEntityNameIdentifier(htmlTemplate, printCreditCardReceipt.EntityNameIdentifier);
            }
            catch (Exception e)
            {
                log.Error($@"Unable to build receipt html, failed with exception: [{e}]");
                // Rethrowing keeps the original stack trace, so the caller sees the same exception
                // after it has been logged.
                throw;
            }

            return htmlTemplate;
        }

        /// <summary>
        /// Uses the first Tags section, markers included, as a row template and makes one copy per
        /// TagsData entry with its key and value filled in. It then removes every Tags section and
        /// inserts the rows where the first section began. With two entries, two rows replace the
        /// section. If the template has no section, the failed match gives an empty Value at index
        /// 0, so nothing is added.
        /// </summary>
        private static string InsertTags(string htmlTemplate, CreditCardReceipt receipt)
        {
            var tagsStringBuilder = new System.Text.StringBuilder();

            var tagSection = GetSection(htmlTemplate, TagsStartTag, TagsEndTag);

            // TagsData must not be null, because foreach over null throws.
            foreach (var tag in receipt.TagsData)
            {
                var tagString = tagSection.Value.Replace("<!--Tag-->", tag.Key).Replace("<!--Value-->", tag.Value);
                tagsStringBuilder.Append(tagString);
            }

            htmlTemplate = RemoveSection(htmlTemplate, TagsStartTag, TagsEndTag);
            // Removal starts at the same index that GetSection reported, so that index still marks
            // where the removed block stood.
            return htmlTemplate.Insert(tagSection.Index, tagsStringBuilder.ToString());
        }

        /// <summary>
        /// Visits every ReceiptTypes member in enum order. SupplimentalDataFromPanEntry gets its
        /// own visibility rule, and every other member goes through InsertData.
        /// </summary>
        private static string InsertEmvValues(ReceiptType receiptType, string htmlTemplate, CreditCardReceipt receipt)
        {
            foreach (ReceiptTypes value in Enum.GetValues(typeof(ReceiptTypes)))
            {
                htmlTemplate = value == ReceiptTypes.SupplimentalDataFromPanEntry ? 
                                   InsertSupplimentalDataFromPanEntry(htmlTemplate, receiptType, receipt) :
                                   InsertData(htmlTemplate, receipt, value);
            }

            return htmlTemplate;
        }

        /// <summary>
        /// Embeds the signature bytes as a base64 BMP data URI. A missing signature or empty byte
        /// array replaces the marker with an empty string. Data must not be null when signatureData
        /// is present.
        /// </summary>
        private string InsertSignatureImage(string htmlTemplate, SignatureData signatureData)
        {
            if (signatureData != null && signatureData.Data.Length > 0)
            {
                return htmlTemplate.Replace(SignatureImageTag, "data:image/bmp;base64," + Convert.ToBase64String(signatureData.Data));
            }

            return htmlTemplate.Replace(SignatureImageTag, string.Empty);
        }

        /// <summary>
        /// Removes the whole section when the value is hidden. Otherwise only the inner marker is
        /// replaced, and the Start/End comments stay in the output. The value is cast to string, so
        /// a non-string value throws InvalidCastException.
        /// </summary>
        private static string InsertSupplimentalDataFromPanEntry(string htmlTemplate, ReceiptType receiptType, CreditCardReceipt receipt)
        {
            var tag = GetEnumName(ReceiptTypes.SupplimentalDataFromPanEntry);

            var supplimentalDataFromPanEntry = receipt.GetValue(ReceiptTypes.SupplimentalDataFromPanEntry);

            if (SupplimentaryDataFromPanEntryShouldNotAppearOnReceipt(receiptType, supplimentalDataFromPanEntry))
                return RemoveSection(htmlTemplate, BuildStartTag(tag), BuildEndTag(tag));

            return htmlTemplate.Replace(BuildTag(tag), (string)supplimentalDataFromPanEntry);
        }

        /// <summary>
        /// Hidden when there is no value, or when the value is exactly "Chip card malfunction" on a
        /// cardholder copy. The merchant copy still shows that text.
        /// </summary>
        private static bool SupplimentaryDataFromPanEntryShouldNotAppearOnReceipt(ReceiptType receiptType, object supplimentalDataFromPanEntry)
        {
            return supplimentalDataFromPanEntry == null ||
                   ((string) supplimentalDataFromPanEntry == "Chip card malfunction" && receiptType == ReceiptType.Cardholder);
        }

        /// <summary>
        /// A field the receipt lacks has its whole section removed. A field that is present but
        /// null is replaced with null, which String.Replace treats as empty, so the marker simply
        /// disappears.
        /// </summary>
        private static string InsertData(string htmlTemplate, CreditCardReceipt receipt, ReceiptTypes tag)
        {
            var tagString = GetEnumName(tag);

            if (!receipt.ContainsValue(tag))
                return RemoveSection(htmlTemplate, BuildStartTag(tagString), BuildEndTag(tagString));

            return htmlTemplate.Replace(BuildTag(tagString), receipt.GetValue(tag)?.ToString());
        }

        private static string GetEnumName(ReceiptTypes tag)
        {
            return Enum.GetName(typeof(ReceiptTypes), tag);
        }

        /// <summary>
        /// For a tag named Name, the marker is "&lt;!--Name--&gt;", and the start and end builders
        /// give "&lt;!--Name-Start--&gt;" and "&lt;!--Name-End--&gt;".
        /// </summary>
        private static string BuildTag(string tag)
        {
            return $"<!--{tag}-->";
        }

        private static string BuildStartTag(string tag)
        {
            return $"<!--{tag}-Start-->";
        }

        private static string BuildEndTag(string tag)
        {
            return $"<!--{tag}-End-->";
        }

        /// <summary>
        /// A null entity name removes the marker, since Replace treats a null replacement as empty;
        /// the same holds for the identifier and the order id below.
        /// </summary>
        private static string InsertEntityName(string htmlTemplate, string entityName)
        {
            return htmlTemplate.Replace(EntityNameTag, entityName);
        }

        private static string InsertEntityNameIdentifier(string htmlTemplate, string entityNameIdentifier)
        {
            return htmlTemplate.Replace(EntityNameIdentifierTag, entityNameIdentifier);
        }

        private static string InsertOrderId(string htmlTemplate, string orderId)
        {
            return htmlTemplate.Replace(OrderIdTag, orderId);
        }

        /// <summary>
        /// On merchant copies, or when the flag is off, the marker is left in place as an HTML
        /// comment. The footer is HTML-encoded, so "A &amp; B" becomes "A &amp;amp; B", and a null
        /// footer removes the marker.
        /// </summary>
        private static string InsertCustomFooter(string htmlTemplate, PrintCreditCardReceiptModel printCreditCardReceipt, ReceiptType receiptType)
        {
            if (receiptType == ReceiptType.Cardholder && printCreditCardReceipt.PrintCustomFooter)
            {
                var footer = WebUtility.HtmlEncode(printCreditCardReceipt.CustomFooter);

                return htmlTemplate.Replace(CustomFooterTag, footer);
            }

            return htmlTemplate;
        }

        private static string InsertAccountType(string htmlTemplate, CreditCardType cardType)
        {
            var cardTypeAbbreviation = CreditCardTypeUtility.GetAbbreviation(cardType);

            return htmlTemplate.Replace(AccountTypeTag, cardTypeAbbreviation);
        }

        /// <summary>
        /// Masks with 12 asterisks, or 11 for AmericanExpress. With last four digits "1234" that
        /// gives "************1234", or "***********1234" for AmericanExpress. A null or empty last
        /// four leaves an empty card number.
        /// </summary>
        private static string InsertMaskedCardNumber(string htmlTemplate, CreditCardType cardType, string lastFour)
        {
            var mask = "************";
            
            if (cardType == CreditCardType.AmericanExpress)
            {
                mask = "***********";
            }

            var cardNumber = string.IsNullOrEmpty(lastFour) ? string.Empty : mask + lastFour;
            return htmlTemplate.Replace(MaskedCardNumberTag, cardNumber);
        }

        private static string InsertTransactionType(string htmlTemplate, CreditCardTransactionType transType)
        {
            var transactionType = GetTransactionTypeText(transType);

            return htmlTemplate.Replace(TransactionTypeTag, transactionType);
        }

        /// <summary>
        /// Payment and PreAuthorizationCapture both print as SALE, and any value not listed prints
        /// as UNKNOWN.
        /// </summary>
        private static string GetTransactionTypeText(CreditCardTransactionType transactionType)
        {
            switch (transactionType)
            {
                case CreditCardTransactionType.Payment:
                case CreditCardTransactionType.PreAuthorizationCapture:
                    return "SALE";
                case CreditCardTransactionType.Refund:
                    return "REFUND";
                case CreditCardTransactionType.Void:
                    return "VOID";
                case CreditCardTransactionType.PreAuthorization:
                    return "PREAUTH";
                default:
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Every practice field is HTML-encoded before insertion. practiceSettings must not be
        /// null, because its properties are read directly.
        /// </summary>
        private static string InsertPracticeInfo(string htmlTemplate, PracticeSettings practiceSettings)
        {
            return htmlTemplate.Replace("<!--PracticeName-->", WebUtility.HtmlEncode(practiceSettings.PracticeName))
                    .Replace("<!--PracticeStreet1-->", WebUtility.HtmlEncode(practiceSettings.Street1))
                    .Replace("<!--PracticeStreet2-->", WebUtility.HtmlEncode(practiceSettings.Street2))
                    .Replace("<!--PracticeLastLine-->", WebUtility.HtmlEncode(practiceSettings.LastLine));
        }

        /// <summary>
        /// Any type other than Cardholder gets the merchant label.
        /// </summary>
        private static string InsertReceiptType(string htmlTemplate, ReceiptType receiptType)
        {
            if (receiptType == ReceiptType.Cardholder)
            {
                return htmlTemplate.Replace("<!--ReceiptType-->", "*** Cardholder Copy ***");    
            }

            return htmlTemplate.Replace("<!--ReceiptType-->", "*** Merchant Copy ***");
        }

        /// <summary>
        /// Splices the two markers into a regex. Singleline lets "." match newlines, so sections
        /// that span several lines are matched. The lazy ".*?" stops at the nearest end marker, and
        /// Replace deletes every such section, markers included. For example,
        /// "a&lt;!--X-Start--&gt;b&lt;!--X-End--&gt;c" becomes "ac".
        /// </summary>
        private static string RemoveSection(string htmlTemplate, string startTag, string endTag)
        {
            var pattern = @"(?<start>" + @"{StartTag}" + @")(.*?)(?<end>" + @"{EndTag}" + @")";
            pattern = pattern.Replace(@"{StartTag}", startTag);
            pattern = pattern.Replace(@"{EndTag}", endTag);
            var regexPrice = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Singleline);
            return regexPrice.Replace(htmlTemplate, "");
        }

        /// <summary>
        /// Uses the same pattern as RemoveSection but returns only the first match. When nothing
        /// matches, Success is false, Value is empty and Index is 0.
        /// </summary>
        private static System.Text.RegularExpressions.Match GetSection(string htmlTemplate, string startTag, string endTag)
        {
            var pattern = @"(?<start>" + @"{StartTag}" + @")(.*?)(?<end>" + @"{EndTag}" + @")";
            pattern = pattern.Replace(@"{StartTag}", startTag);
            pattern = pattern.Replace(@"{EndTag}", endTag);
            var regexPrice = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.Singleline);
            return regexPrice.Match(htmlTemplate);
        }

        /// <summary>
        /// Day and month names follow the current culture, and HH gives a 24-hour clock, so 2:05:07
        /// PM prints as "14:05:07".
        /// </summary>
        private static string InsertDateTime(string htmlTemplate, DateTime dateTime)
        {
            var dateTimeCorrected = string.Format(CultureInfo.CurrentCulture, "{0:dddd, MMMM dd, yyyy HH:mm:ss}", dateTime);
            return htmlTemplate.Replace(@"<!--DateTime-->", dateTimeCorrected);
        }

        /// <summary>
        /// "##,0.00" gives group separators and two decimals in the current culture, so 1234.5
        /// becomes "$1,234.50". A refund appends " (Refund)".
        /// </summary>
        private static string InsertAmount(string htmlTemplate, decimal amount, CreditCardTransactionType transType)
        {
            var amountString = $"${amount:##,0.00}{TransTypeForAmount(transType)}";
            return htmlTemplate.Replace(@"<!--Amount-->", amountString);
        }

        private static string TransTypeForAmount(CreditCardTransactionType transType)
        {
            return transType == CreditCardTransactionType.Refund ? " (Refund)" : String.Empty;
        }
    }
}
