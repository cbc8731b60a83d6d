/*
 * Serializes objects to indented JSON with Newtonsoft.Json and logs them with sensitive values
 * masked. For logging, a MaskResolver built from a fixed list of property names gives each
 * matching property a MaskDataProvider as its value provider. That provider reads the real value
 * and returns a masked one: letters and digits become asterisks, string collections become the
 * word Masked, and in a RawResponse string only the BillingZipcode and ReferenceNumber tag
 * contents are masked.
 */
using Brivino.Logging;
using Brivino.Pos.Core.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Pelnero.Common.Main.Json
{
    public class JsonConvertService : IJsonConvertService
    {
        public string SerializeObject(object jsonObject)
        {
            // No masking is applied here; only LogInfo with a title uses the masking resolver.
            return JsonConvert.SerializeObject(jsonObject, Formatting.Indented);
        }

        /// <summary>
        /// This overload writes nothing to the logger.
        /// </summary>
        public void LogInfo(ILog logger, object jsonObject)
        {
        }

        public void LogInfo(ILog logger, string title, object jsonObject)
        {
            // Each call builds new settings and a new resolver, so Newtonsoft's per-resolver
            // contract cache starts empty every time.
            logger.Info(title + Environment.NewLine + JsonConvert.SerializeObject(jsonObject, Formatting.Indented, GetJsonMaskSettings()));
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively against CLR property names, not JSON
        /// names; a field, or a property cased differently, is written unmasked.
        /// </summary>
        private static JsonSerializerSettings GetJsonMaskSettings()
        {
            //Properties to be masked while printing into log files
            return new JsonSerializerSettings { ContractResolver = new MaskResolver(new List<string>
                {
                    "ReferenceNumber", 
                    "LastFour",
                    "BillingName",
                    "BillingPostalCode",
                    "AccountNumber",
                    "CardHolderName",
                    "ProcessorReferenceNumber",
                    "PatientName",
                    "GuarantorName",
                    "ZipCode",
                    "ShippingName",
                    "ShippingPostalCode",
                    "Logs",
                    "PaymentAccountID",
                    "Token",
                    "RawResponse"
                }) };
        }


        public class MaskResolver : DefaultContractResolver
        {
            private readonly List<string> propertiesToMask;

            public MaskResolver(List<string> propertiesToMask)
            {
                this.propertiesToMask = propertiesToMask;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);

                if (IsSensitiveProperty(member))
                {
                    // The cast holds because IsSensitiveProperty has already confirmed that the
                    // member is a PropertyInfo.
                    property.ValueProvider = new MaskDataProvider((PropertyInfo)member);
                }

                return property;
            }

            private bool IsSensitiveProperty(MemberInfo member)
            {
                var prop = member as PropertyInfo;
                return prop != null && propertiesToMask.Contains(prop.Name);
            }
        }

        public class MaskDataProvider : IValueProvider
        {
            private readonly PropertyInfo valueProvider;

            public MaskDataProvider(PropertyInfo valueProvider)
            {
                this.valueProvider = valueProvider;
            }

            public void SetValue(object target, object value)
            {
                // Within this class the resolver is used only for serializing, which reads values
                // through GetValue; setting a value through this provider, as deserializing would,
                // throws.
                throw new NotImplementedException();
            }

            public bool IsArray(object property)
            {
                // Only values implementing ICollection<string>, such as List<string> or string[],
                // count here; other collections fall through to the string cast below.
                return property is ICollection<String>;
            }

            public object GetValue(object target)
            {
                var val = valueProvider.GetValue(target);

                if (val == null) { return null; }

                // This check comes first and ignores case, so the RawResponse property is masked
                // tag by tag rather than as a whole.
                if (string.Compare(valueProvider.Name, "rawResponse", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return this.MaskRawResponseFields((string)val);
                }
                else if (IsArray(val))
                {
                    return "Masked";
                }
                else
                {
                    // A listed property must hold a string by this point; any other type, such as
                    // a number, makes this cast throw InvalidCastException during serialization.
                    return Mask((string)val);
                }
            }

            private string MaskRawResponseFields(string rawResponseText)
            {
                rawResponseText = this.ReplaceRawResponseFieldsWithMaskedValues(rawResponseText, "BillingZipcode");
                rawResponseText = this.ReplaceRawResponseFieldsWithMaskedValues(rawResponseText, "ReferenceNumber");

                return rawResponseText;
            }

            private string ReplaceRawResponseFieldsWithMaskedValues(string rawResponseText, string tag)
            {
                // Captures the text after the first <tag> up to the next '<'; for example,
                // <ReferenceNumber>AB12</ReferenceNumber> captures AB12. With no match the group
                // is empty, and the replace below then changes nothing.
                var value = Regex.Match(rawResponseText, @"(\<" + tag + @"\>)([^\<]*)").Groups[2].Value;
                var maskedValue = Mask(value);
                // Replace swaps every occurrence of the tag followed by that same value, so
                // <ReferenceNumber>AB12 becomes <ReferenceNumber>****, but a later tag holding a
                // different value stays unmasked.
                rawResponseText = rawResponseText.Replace("<" + tag + ">" + value, "<" + tag + ">" + maskedValue);

                return rawResponseText;
            }

            private string Mask(string value)
            {
                // Example: "ab-12 Z" becomes "**-** *"; punctuation and spaces stay in place, so
                // the length and layout of the value survive.
                return new string((value.Select(ch => char.IsLetterOrDigit(ch) ? '*': ch)).ToArray());
            }
        }
    }
}
