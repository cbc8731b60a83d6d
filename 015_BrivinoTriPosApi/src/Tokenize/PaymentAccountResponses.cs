namespace Brivino.TriPos.Api.Tokenize
{
    using System.Xml.Serialization;

    using Express;

    [XmlRoot("PaymentAccountQueryResponse", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccountQueryResponse : IExpressResponse
    {
        public Response Response { get; set; }
    }

    [XmlRoot("PaymentAccountDeleteResponse", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccountDeleteResponse : IExpressResponse
    {
        public Response Response { get; set; }
    }
}
