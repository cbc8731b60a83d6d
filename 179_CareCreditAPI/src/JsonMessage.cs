using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CareCreditAPI
{
    /// <summary>
    /// A request or response body of the CareCredit web service, sent and read as JSON. Its text
    /// (the JSON) is what the controller's log strings hold.
    /// </summary>
    [DataContract]
    public abstract class JsonMessage
    {
        public override string ToString()
        {
            return ToJson(this);
        }

        protected static string ToJson(JsonMessage message)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(message.GetType()).WriteObject(stream, message);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
