/*
 * Holds the settings of a late-charge run, stores them as XML bytes and reads them back through
 * XmlSerializer, and gives a short text summary of the provider and bill-type choices. Serialize
 * writes the public properties as XML with no namespace declarations, and Reconstitute reads such
 * bytes back. On an exception, both write the message to the console and return null instead of
 * throwing. BuildLineDescription reads only the two "all" flags, ProvidersString and
 * BillTypesList.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Text;

namespace Rallato.AccountAPI.Late_Charges.Managers
{
    public class ApplyLateChargesData
    {
        //Serialized settings
        public bool SelAllProviders { get; set; }
        public string ProvidersString { get; set; }
        public bool SelAllBillTypes { get; set; }
        public List<byte> BillTypesList { get; set; }
        public bool SkipAccWithoutStandingClaim { get; set; }
        public decimal PatPortionLessthanAmt { get; set; }

        /// <summary>
        /// XmlSerializer calls this parameterless constructor before it sets properties, so any
        /// element missing from stored XML keeps these default values.
        /// </summary>
        public ApplyLateChargesData()
        {
            SelAllProviders =                        true;
            ProvidersString =             string.Empty;
            SelAllBillTypes =                        true;
            BillTypesList =         new List<byte>();
            PatPortionLessthanAmt =           (decimal)20;
            SkipAccWithoutStandingClaim =           false;
        }

        /// <summary>
        /// Builds a provider part and a bill-type part, each ending in ", ", joins them and trims
        /// the final separator. Example: SelAllProviders false, ProvidersString "A,B",
        /// SelAllBillTypes false and BillTypesList [1, 3] give "Prov:[A,B], BT:[1,3]".
        /// </summary>
        public string BuildLineDescription()
        {
            string sBillTypes = string.Empty;
            string sProviders = string.Empty;

            if (SelAllProviders)
                sProviders = "Prov:All, ";
            else if (ProvidersString.Length > 40)
                sProviders = "Prov:[" + ProvidersString.Substring(0, 40) + "...], ";
            else
                sProviders = "Prov:[" + ProvidersString + "], ";

            if (SelAllBillTypes)
                sBillTypes = "BT:All, ";
            else if (BillTypesList.Count == 1)
                sBillTypes = "BT:[" + BillTypesList[0].ToString() + "], ";
            else
            {
                // An empty list also takes this branch and yields "BT:[]".
                sBillTypes = "BT:[";
                for (int i = 0; i < BillTypesList.Count; i++)
                {
                    sBillTypes += BillTypesList[i].ToString();
                    // Adds a comma between items but not after the last one.
                    if(i < (BillTypesList.Count -1))
                        sBillTypes += ",";
                }

                sBillTypes += "], ";
            }

            sProviders += sBillTypes;
            if (sProviders.EndsWith(", "))
                sProviders = sProviders.Substring(0, sProviders.Length - 2);

            return sProviders;
        }

        /// <summary>
        /// Callers must check for null, because bytes that cannot be read as this type give null
        /// rather than an exception.
        /// </summary>
        public static ApplyLateChargesData Reconstitute(byte[] serializeData)
        {
            ApplyLateChargesData dataInstance = null;

            try
            {
                using (MemoryStream memStream = new MemoryStream(serializeData))
                {
                    var serializer = new XmlSerializer(typeof(ApplyLateChargesData));
                    dataInstance = (ApplyLateChargesData)serializer.Deserialize(memStream);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error Reconstituting Apply Finance Charge data: " + ex.Message);
            }

            return dataInstance;
        }

        public byte[] Serialize()
        {
            byte[] serializedData = null;

            try
            {
                var serializer = new XmlSerializer(GetType());

                using (var memStream = new MemoryStream())
                {
                    using (var writer = new XmlTextWriter(memStream, Encoding.UTF8))
                    {
                        if (writer.Settings != null)
                        {
                            writer.Settings.OmitXmlDeclaration = true; //Suppress Xml Header
                            writer.Settings.NamespaceHandling = System.Xml.NamespaceHandling.OmitDuplicates;
                        }

                        // Passing a namespaces object that holds only the empty name keeps the
                        // default xsi and xsd declarations off the root element.
                        serializer.Serialize(writer, this, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));

                        serializedData = memStream.ToArray();

                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializedData;
        }
    }
}
