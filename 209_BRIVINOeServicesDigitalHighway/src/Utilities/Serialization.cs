/*
 * XML helpers that let commands and responses travel as strings. XmlDeserialize escapes the text
 * inside a parameters element through Preparse and then reads the result with XmlSerializer.
 * XmlSerialize writes an object through an ASCII XmlTextWriter into memory and returns the bytes
 * as a string. Both methods wrap serializer failures in an Exception that names the type.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
	/// <summary>
	/// Encapsualte the serialization logic.
	/// </summary>
	public class Serialization
	{
		/// <summary>
		/// Deserialize type T from the provided xml.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static T XmlDeserialize<T>(string xml)
		{
			// T needs a public parameterless constructor. This instance only supplies the runtime
			// type and the type name for the error message, and it is replaced on success.
			T xmlObject = Activator.CreateInstance<T>();

			try
			{
				XmlSerializer serializer = new XmlSerializer(xmlObject.GetType());
				StringReader reader = new StringReader(Preparse(xml));
				xmlObject = (T)serializer.Deserialize(reader);
			}
			catch( Exception ex )
			{
				throw new Exception(xmlObject.GetType().ToString() + " could not be constructed from the provided xml.", ex);
			}
			return xmlObject;
		}

		/// <summary>
		/// Serializes the provided type T object to xml.
		/// </summary>
		/// <returns></returns>
		public static string XmlSerialize<T>(T xmlObject)
		{
			MemoryStream memStream = new MemoryStream();
			System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(memStream, Encoding.ASCII);
			// Uses the runtime type, so a derived object is written as itself. A null object
			// throws NullReferenceException here, outside the try, so it is not wrapped.
			XmlSerializer serializer = new XmlSerializer(xmlObject.GetType());

			try
			{
				serializer.Serialize(writer, xmlObject);
				// Closing the writer flushes it, so the memory stream holds the whole document;
				// ToArray still works on the closed MemoryStream.
				writer.Close();
			}
			catch(Exception ex)
			{
				throw new Exception(xmlObject.GetType().ToString() + " could not be serialized to xml.", ex);
			}

			byte[] xmlData = memStream.ToArray();
			string xml     = Encoding.ASCII.GetString(xmlData);
			return xml;
		}
		
		private static string Preparse(string xml)
		{
			const string parametersOpnen = "<parameters>";
			const string parametersClose = "</parameters>";
			
			int indexOfOpeningMarker = xml.IndexOf(parametersOpnen, StringComparison.CurrentCultureIgnoreCase);
			int indexOfCloseMarker   = xml.IndexOf(parametersClose, StringComparison.CurrentCultureIgnoreCase);

			// Escapes everything between the first <parameters> and the first </parameters>,
			// matched case-insensitively, so nested XML is read as text. For example,
			// "<parameters><a/></parameters>" becomes "<parameters>&lt;a/&gt;</parameters>".
			// Without both markers the input is returned unchanged.
			if( indexOfOpeningMarker >= 0 && indexOfCloseMarker >= 0 )
			{
				string preXml     = xml.Substring(0, indexOfOpeningMarker + parametersOpnen.Length);
				string innerXml   = xml.Substring(indexOfOpeningMarker + parametersOpnen.Length, indexOfCloseMarker - (indexOfOpeningMarker + parametersOpnen.Length));
				string postXml    = xml.Substring(indexOfCloseMarker, xml.Length - indexOfCloseMarker);
				
				innerXml = innerXml.Replace("<", "&lt;");
				innerXml = innerXml.Replace(">", "&gt;");
				
				return preXml + innerXml + postXml;
			}
			else
			{
				return xml;
			}
		}
	}
}
