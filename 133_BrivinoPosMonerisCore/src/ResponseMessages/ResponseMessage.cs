/*
 * One row of the response message table: a response code and ISO code pair with its message text.
 */
namespace Brivino.Pos.Moneris.Core.ResponseMessages
{
    public class ResponseMessage
    {
        public string ResponseCode { get; set; }

        public string IsoCode { get; set; }

        public string Message { get; set; }
    }
}
