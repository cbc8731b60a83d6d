using System;
using System.IO;
using System.Xml.Serialization;

namespace Rallato.Common.Helpers
{
	public static class XMLisfier
	{
        // These methods are better placed in an Extension method class. However, the reason they are being place in
        // a class is to make them easily accessible by other developers. With the right "using" statement, the programmer
        // already know that they have access to "ToXML<T>()" and "FromXML<T>()", simply by looking at their objects.

		/// <summary>
		/// Take any object and return a string representation of it.
		/// </summary>
		/// <typeparam name="T">type of the source object</typeparam>
		/// <param name="o">any objects (usually a dto</param>
		/// <returns></returns>
		public static string ToXML<T>(this T o)
		{
			// Mapping the empty prefix to an empty namespace keeps the xmlns:xsi and xmlns:xsd
			// declarations off the root element.
			var emptyNamepsaces = new XmlSerializerNamespaces();
			emptyNamepsaces.Add("", "");

			// The serializer is built from the runtime type, so a derived object writes its own
			// members. A null object throws NullReferenceException here.
			var x = new XmlSerializer(o.GetType());
			using (StringWriter textWriter = new StringWriter())
			{
				x.Serialize(textWriter, o, emptyNamepsaces);
				return textWriter.ToString();
			}
		}

		/// <summary>
		/// Convert the XML string representaion into an oboject of type T
		/// </summary>
		/// <typeparam name="T">Type of the of the Resultant Object</typeparam>
		/// <param name="xml">The XML string representaton</param>
		/// <returns></returns>
		public static T FromXML<T>(this string xml)
		{
			// This uses typeof(T), so the root element must be the one T serializes to.
			var x = new XmlSerializer(typeof(T));
			using (StringReader textReader = new StringReader(xml))
			{
				return (T)x.Deserialize(textReader);
			}
		}
	}
}
