/*
 * Converts between the POS CreditCardReceipt and the stored CreditCardReceiptRecord. Scalar fields
 * map through casts between same-named enums in the two libraries, so their numeric values must
 * agree. Receipt values and tags are kept in ReceiptJson, written as a DBReceiptData envelope.
 * They are read back either in that shape or as an older bare dictionary of receipt values. A JSON
 * parse failure is logged and leaves the receipt without the values it had not yet reached.
 */
using Rallato.Common;
using Rallato.PORep.Finance;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Pelnero.DorroRix.DataAccess
{
    public static class CreditCardReceiptRecordConverter
    {
        /// <summary>
        /// Used only to log JSON parse failures.
        /// </summary>
        private static readonly ILog Log = Logging.MakeLogger(typeof(CreditCardReceiptRecordConverter));

        public static CreditCardReceipt Convert(CreditCardReceiptRecord record)
        {
            // The DataId carries only the receipt and patient ids.
            var receipt = new CreditCardReceipt
            {
                TransactionDateTime = record.CreatedDateTime,
                Amount = record.Amount,
                TransactionType = (CreditCardTransactionType)record.TransactionType,
                CardType = (CreditCardType)record.CreditCardType,
                TransactionStatus = (CreditCardReceiptTransactionStatus)record.Status,
                OrderId = record.OrderId,
                TransactionNumber = record.TransactionNumber,
                DataId = new DorroRixDataId
                {
                    ReceiptId = record.CreditCardReceiptId,
                    PatientId = record.PatientId,
                },
                LastFour = record.LastFour,
                SignatureDataId = GetDataId(record),
                PosProvider = ConvertPosProvider((PosProvider)record.PosProvider),
                Source = GetSourceFieldTypeFromCreditCardReceiptRecord(record)
            };

            // A null or empty ReceiptJson skips parsing, which is what an empty envelope is saved
            // as.
            if (!string.IsNullOrEmpty(record.ReceiptJson))
            {
                ConvertReceiptJson(record.ReceiptJson, receipt);
            }

            return receipt;
        }

        private static SourceFieldType GetSourceFieldTypeFromCreditCardReceiptRecord(CreditCardReceiptRecord record)
        {
            SourceFieldType sourceFieldType = SourceFieldType.Undefined;

            // Source values that are not defined in SourceFieldType become Undefined instead of an
            // undefined enum value.
            if (Enum.IsDefined(typeof(SourceFieldType), record.Source))
            {
                sourceFieldType = (SourceFieldType)record.Source;
            }

            return sourceFieldType;
        }

        private static DorroRixDataId GetDataId(CreditCardReceiptRecord record)
        {
            // A signature id of 0 means no signature. GetSignatureId maps a null SignatureDataId
            // back to 0, so it round-trips.
            if (record.SignaureId == 0)
            {
                return null;
            }

            return new DorroRixDataId
            {
                SignatureId = record.SignaureId
            };
        }

        private static PosProvider ConvertPosProvider(PosProvider recordPosProvider)
        {
            // An Unassigned provider is read back as Moneris, so a loaded receipt never reports
            // Unassigned.
            if (recordPosProvider == PosProvider.Unassigned)
            {
                return PosProvider.Moneris;
            }

            return recordPosProvider;
        }

        private static void ConvertReceiptJson(string receiptJson, CreditCardReceipt receipt)
        {
            try
            {
                // The format is told apart by a plain substring test of the raw text for the
                // DBReceiptData.Version value.
                if (receiptJson.Contains(DBReceiptData.Version))
                {
                    var dbReceiptData = JsonConvert.DeserializeObject<DBReceiptData>(receiptJson);

                    AddReceiptData(dbReceiptData.ReceiptData, receipt);
                    AddReceiptTagsData(dbReceiptData.TagsData, receipt);
                }
                else
                {
                    // The older format is a bare dictionary keyed by ReceiptTypes, with no tags.
                    var converted = JsonConvert.DeserializeObject<Dictionary<ReceiptTypes, object>>(receiptJson);

                    AddReceiptData(converted, receipt);
                }

            }
            catch(Exception ex)
            {
                Log.Error($"Unable to parse receipt types", ex);
            }
        }

        private static void AddReceiptData(Dictionary<ReceiptTypes, object> receiptData, CreditCardReceipt receipt)
        {
            foreach (var currentViewData in receiptData)
            {
                // Only bool and string values are copied. Json.NET gives other JSON values other
                // runtime types, for example a number comes back as long, and those are skipped.
                switch (currentViewData.Value)
                {
                    case bool _:
                        {
                            var transactionFailureFlow = (bool) currentViewData.Value;
                            receipt.AddValue(currentViewData.Key, transactionFailureFlow);
                            break;
                        }
                    case string textString:
                        receipt.AddValue(currentViewData.Key, textString);
                        break;
                }
            }
        }

        private static void AddReceiptTagsData(Dictionary<string, string> tagsData, CreditCardReceipt receipt)
        {
            foreach (var tag in tagsData)
            {
                // Add throws on a key already in receipt.TagsData, and that exception ends up in
                // the catch in ConvertReceiptJson.
                receipt.TagsData.Add(tag.Key, tag.Value);
            }
        }

        public static CreditCardReceiptRecord Convert(CreditCardReceipt receipt)
        {
            // An empty string comes back when the receipt has no values and no tags.
            var receiptJson = ConvertReceiptDataToJson(receipt);

            return new CreditCardReceiptRecord
            {
                CreatedDateTime = receipt.TransactionDateTime,
                Amount = receipt.Amount,
                TransactionType = (Rallato.Common.CreditCard.CreditCardTransactionType)receipt.TransactionType,
                CreditCardType = (Rallato.Common.CreditCard.CreditCardType)receipt.CardType,
                Status = (Rallato.Common.CreditCard.CreditCardReceiptTransactionStatus)receipt.TransactionStatus,
                OrderId = receipt.OrderId,
                TransactionNumber = receipt.TransactionNumber,
                DataId = receipt.GetValue(ReceiptTypes.TransactionId)?.ToString(),
                LastFour = receipt.LastFour,
                ReceiptJson = receiptJson,
                SignaureId = GetSignatureId(receipt),
                PosProvider = (Rallato.Common.CreditCard.PosProvider)receipt.PosProvider,
                Source = (short)receipt.Source
            };
        }

        private static int GetSignatureId(CreditCardReceipt receipt)
        {
            // The direct cast throws if SignatureDataId is another IDataId type, and null gives 0.
            var id = (DorroRixDataId) receipt.SignatureDataId;
            return id?.SignatureId ?? 0;
        }

        private static string ConvertReceiptDataToJson(CreditCardReceipt receipt)
        {
            DBReceiptData dbReceiptData = new DBReceiptData();
            var receiptData = dbReceiptData.ReceiptData;
            var tagsData    = dbReceiptData.TagsData;

            // Walks every ReceiptTypes value so that only keys the receipt holds are written.
            foreach (var currentDataType in (ReceiptTypes[]) Enum.GetValues(typeof(ReceiptTypes)))
            {
                if (receipt.ContainsValue(currentDataType))
                {
                    receiptData.Add(currentDataType, receipt.GetValue(currentDataType));
                }
                
            }
            foreach (var tag in receipt.TagsData)
            {
                tagsData.Add(tag.Key, tag.Value);
            }
            // With no values and no tags, an empty string is stored instead of an empty envelope.
            if(receiptData.Count == 0 && tagsData.Count == 0)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(dbReceiptData);

        }

        /// <summary>
        /// Envelope for ReceiptJson. The dictionaries have getters only and are created in the
        /// constructor; Json.NET fills these existing collections when it deserializes.
        /// </summary>
        public class DBReceiptData
        {
            /// <summary>
            /// Static, so every instance shares the one marker string that ConvertReceiptJson looks
            /// for.
            /// </summary>
            [JsonProperty]
            public static string Version { get; set; } = "Receipt_v2.0";
            public DBReceiptData()
            {
                ReceiptData = new Dictionary<ReceiptTypes, object>();
                TagsData = new Dictionary<string, string>();
            }

            public Dictionary<ReceiptTypes, object> ReceiptData { get; }
            public Dictionary<string, string> TagsData { get; }
        }
    }
}
