/*
 * Json.NET contract resolver that drops the ApiToken property of TerminalReceipt from serialized
 * output and keeps every other member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Evtedor;

namespace Brivino.Pos.Moneris.Terminals
{
    public class TerminalReceiptSerializeContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            // Matches only a property declared on TerminalReceipt itself and named exactly
            // ApiToken; same-named properties declared on other types still serialize.
            if (property.DeclaringType == typeof(TerminalReceipt) &&
                property.PropertyName == "ApiToken")
            {
                property.Ignored = true;
            }

            return property;
        }
    }
}
