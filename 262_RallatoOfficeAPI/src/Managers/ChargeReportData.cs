/*
 * Holds the provider range, billing type range, sort choice and date offset for a charge report,
 * and turns itself into and back from XML bytes. Reconstitute returns null instead of throwing
 * when the bytes cannot be read, and Serialize returns null on failure. Describe builds the short
 * summary from the same fields, collapsing "<ALL>" ranges to "All" and removing the trailing
 * separator.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using Rallato.Common.RecurringTasks;

namespace Rallato.Office.API.Managers
{
    public class ChargeReportData
    {
        public string ProviderFrom { get; set; }
        public string ProviderTo { get; set; }
        public string BillingTypeFrom { get; set; }
        public string BillingTypeTo { get; set; }
        public bool SortByPatientName { get; set; }
        public ERelativeDateOffset StatementDateOffset { get; set; }
        public int StatementDateUnits { get; set; }

        /// <summary>
        /// Static so it can be called without an instance; a null array, bad XML or any other
        /// failure is written to the console and gives null, so callers must check the result.
        /// </summary>
        public static ChargeReportData Reconstitute(byte[] serializeData)
        {
            ChargeReportData data = null;

            try
            {
                using (MemoryStream st = new MemoryStream(serializeData))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ChargeReportData));
                    data = (ChargeReportData)serializer.Deserialize(st);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Reconstituting charge report data: " + ex.Message);
            }

            return data;
        }

        /// <summary>
        /// Writes this object as UTF-8 XML without the default namespace declarations and returns
        /// null on any error.
        /// </summary>
        public byte[] Serialize()
        {
            //Serialize it into a byte[]
            byte[] serializedData = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlTextWriter xmltw = new XmlTextWriter(stream, Encoding.UTF8))
                    {
                        if (xmltw.Settings != null)
                        {
                            xmltw.Settings.OmitXmlDeclaration = true;
                            xmltw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                        }
                        serializer.Serialize(xmltw, this, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));

                        // Flush the writer so the stream holds the whole XML, then copy only the written bytes.
                        xmltw.Flush();
                        serializedData = stream.ToArray();
                        xmltw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializedData;
        }

        /// <summary>
        /// Sections are appended in the order provider, billing type, date, sort; for example both
        /// ranges "&lt;ALL&gt;", Weeks with 2 units and sorting on gives "Prov:All, BT:All,
        /// Previous 2 Week(s), Sort by Guar".
        /// </summary>
        public string Describe()
        {
            string lineDescription = String.Empty;
            string ALL = "<ALL>";
            string from = "All";
            string to = "All";

            if (ProviderFrom == ALL)
            {
                from = "All";
            }
            else
            {
                from = ProviderFrom;
            }
            if (ProviderTo == ALL)
            {
                to = "All";
            }
            else
            {
                to = ProviderTo;
            }
            // The provider pair collapses only when both ends became "All"; "<ALL>" and "7" give
            // "Prov:All-7, ".
            if (from == "All" && to == "All")
            {
                lineDescription += "Prov:All, ";
            }
            else
            {
                lineDescription += "Prov:" + from + "-" + to + ", ";
            }

            // The start of the billing type range counts as "All" for "<ALL>", "0" or an empty
            // string.
            if (BillingTypeFrom == ALL || BillingTypeFrom == "0" || BillingTypeFrom == "")
            {
                from = "All";
            }
            else
            {
                from = BillingTypeFrom;
            }
            // The end of the billing type range counts as "All" for "<ALL>", "0" or null.
            if (BillingTypeTo == ALL || BillingTypeTo == "0" || BillingTypeTo == null)
            {
                to = "All";
            }
            else
            {
                to = BillingTypeTo;
            }
            if (from == "All" && to == "All")
            {
                lineDescription += "BT:All, ";
            }
            else
            {
                lineDescription += "BT:" + from + "-" + to + ", ";
            }

            // Today gives "Today"; Weeks, Months and Years print their unit, and any other offset,
            // including Days, is described in days, so 5 with Days gives "Previous 5 Day(s), ".
            if (StatementDateOffset == ERelativeDateOffset.Today)
            {
                lineDescription += "Today, ";
            }
            else
            {
                lineDescription += "Previous " + StatementDateUnits.ToString() + " ";
                switch (StatementDateOffset)
                {
                    case ERelativeDateOffset.Weeks:
                        lineDescription += "Week(s), ";
                        break;
                    case ERelativeDateOffset.Months:
                        lineDescription += "Month(s), ";
                        break;
                    case ERelativeDateOffset.Years:
                        lineDescription += "Year(s), ";
                        break;
                    default:
                        lineDescription += "Day(s), ";
                        break;

                }
            }
            if (SortByPatientName == true)
            {
                lineDescription += "Sort by Guar, ";
            }

            // Trimming only when the separator is there keeps an empty description unchanged.
            if (lineDescription.EndsWith(", "))
                lineDescription = lineDescription.Substring(0, lineDescription.Length - 2);

            return lineDescription;
        }
    }
}
