/*
 * Common response body for the sale, void, return, credit reversal and debit reversal wrappers,
 * each of which exposes it as Response. The two response codes are held as enums for code.
 * Serializers see them only as strings, through ExpressResponseCodeXml and HostResponseCodeValue,
 * because the enum properties are excluded from XML and data-contract output. Date, time and
 * timezone stay as raw strings. Batch, Card, Transaction and Terminal are nested objects.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.TriPos.Api.Express
{
    public class ExpVoidResponse
    {
        #region ExpressResponse Code - Public Properties

        [IgnoreDataMember]
        [XmlIgnore]
        public ExpressResponseCode ExpressResponseCode { get; set; }
        /// <summary>
        /// String view of ExpressResponseCode used for serialization. Reading gives the enum's
        /// ToString: the member name, or the number if the value is not a defined member.
        /// </summary>
        [DataMember(Name = "ExpressResponseCode")]
        [XmlElement(ElementName = "ExpressResponseCode")]
        public string ExpressResponseCodeXml
        {
            get => ExpressResponseCode.ToString();
            set
            {
                var value1 = ExpressResponseCode.Unknown;
                // TryParse matches names case-insensitively and also accepts numeric text. If
                // parsing fails, including on null, it assigns the enum's zero value to value1,
                // replacing the Unknown it was initialised with. No exception is thrown either
                // way.
                Enum.TryParse(value, true, out value1);
                this.ExpressResponseCode = value1;
            }
        }
        #endregion
        #region ExpressResponse Message - Public Properties

        [DataMember(Name = "ExpressResponseMessage")]
        [XmlElement(ElementName = "ExpressResponseMessage")]
        public string ExpressResponseMessage { get; set; }

        #endregion

        #region HostResponse Code - Public Properties
        [IgnoreDataMember]
        [XmlIgnore]
        public HostResponseCode HostResponseCode { get; set; }
        /// <summary>
        /// Same conversion as ExpressResponseCodeXml, applied to HostResponseCode.
        /// </summary>
        [DataMember(Name = "HostResponseCode")]
        [XmlElement(ElementName = "HostResponseCode")]
        public string HostResponseCodeValue
        {
            get => HostResponseCode.ToString();
            set
            {
                var value1 = HostResponseCode.Unknown;
                // On a failed parse, value1 receives the enum's zero value rather than keeping
                // Unknown. The setter never throws.
                Enum.TryParse(value, true, out value1);
                this.HostResponseCode = value1;
            }
        }
        #endregion

        #region HostResponse Message - Public Properties

        [DataMember(Name = "HostResponseMessage")]
        [XmlElement(ElementName = "HostResponseMessage")]
        public string HostResponseMessage { get; set; }

        #endregion

        #region ExpressTransactionDate - Public Properties

        [DataMember(Name = "ExpressTransactionDate")]
        [XmlElement(ElementName = "ExpressTransactionDate")]
        public string ExpressTransactionDate { get; set; }

        #endregion

        #region ExpressTransactionTime - Public Properties

        [DataMember(Name = "ExpressTransactionTime")]
        [XmlElement(ElementName = "ExpressTransactionTime")]
        public string ExpressTransactionTime { get; set; }

        #endregion

        #region ExpressTransactionTimezone - Public Properties

        [DataMember(Name = "ExpressTransactionTimezone")]
        [XmlElement(ElementName = "ExpressTransactionTimezone")]
        public string ExpressTransactionTimezone { get; set; }

        #endregion

        #region Batch - public properties

        [DataMember(Name = "Batch")]
        [XmlElement(ElementName = "Batch")]
        public Batch Batch { get; set; }

        #endregion
        #region Card - Public Properties

        [DataMember(Name = "Card")]
        [XmlElement(ElementName = "Card")]
        public Card Card { get; set; }

        #endregion

        #region Transaction - Public Properties

        [DataMember(Name = "Transaction")]
        [XmlElement(ElementName = "Transaction")]
        public ExpressResponseTransaction Transaction { get; set; }

        #endregion

        #region Terminal - Public Properties

        [DataMember(Name = "Terminal")]
        [XmlElement(ElementName = "Terminal")]
        public Terminal Terminal { get; set; }

        #endregion
    }
}
