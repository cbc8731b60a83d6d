/*
 * Writes an object of type T to an XML file with XmlSerializer and reads it back, optionally under
 * a replacement root element name fixed at construction. Save creates missing parent directories
 * and logs any failure instead of throwing. Load opens the file and passes the stream to ReadFile,
 * which deserializes it, always closes it, and logs then rethrows any failure. Each call builds a
 * new serializer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Brivino.Logging;

namespace Pelnero.DataAccess.File
{
	public class XmlDao<T>
	{
		/// <summary>
		/// Null when built with the one-argument constructor; null or empty means the root name
		/// comes from T's own XML mapping.
		/// </summary>
		private readonly string overrideRootElementName;

		private static readonly ILog Log = Logging.MakeLogger(typeof(XmlDao<T>));

		public string FileLocation { get; }

		public XmlDao(string fileLocation)
		{
			FileLocation = fileLocation;
		}

		public XmlDao(string fileLocation, string overrideRootElementName)
		{
			FileLocation = fileLocation;
			this.overrideRootElementName = overrideRootElementName;
		}

		public void Save(T data)
		{
			XmlWriter writer = null;
			try
			{
				EnsureDirectoryExists(FileLocation);
				// Uses the same choice as ReadFile, so a file written under an override reads back
				// under it.
				var xmlSerializer = string.IsNullOrEmpty(overrideRootElementName) ? GetSerializer() : GetSerializerWithRootElementOverride();
				// Entitize writes line breaks in values as character references, so they are kept
				// when the file is parsed again.
				var xmlSettings = new XmlWriterSettings { NewLineHandling = NewLineHandling.Entitize };
				writer = XmlWriter.Create(FileLocation, xmlSettings);
				xmlSerializer.Serialize(writer, data);
			}
			catch (Exception ex)
			{
				// Any failure, including directory creation, ends here, and the caller gets no
				// exception.
				Log.Error("Unable to save XML file " + FileLocation, ex);
			}
			finally
			{
				// The writer is still null if the failure came before XmlWriter.Create returned.
				if (writer != null)
				{
					writer.Close();
				}
			}
		}
		
		private static void EnsureDirectoryExists(string path){
			// A bare name such as "settings.xml" gives an empty directory, so nothing is created.
			var directory = Path.GetDirectoryName(path);
			if(!string.IsNullOrEmpty(directory) && !Directory.Exists(directory)){
				Directory.CreateDirectory(directory);
			}
		}

		public T Load()
		{
			// ReadFile closes this stream whether deserializing succeeds or fails.
			FileStream fileStream = OpenFile();
			return ReadFile(fileStream);
		}

		private FileStream OpenFile()
		{
			try
			{
				// FileMode.Open throws when the file is missing.
				return new FileStream(FileLocation, FileMode.Open, FileAccess.Read);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format("Loading file from [{0}] failed with exception: [{1}]", FileLocation, ex));
				throw;
			}
		}

		private T ReadFile(Stream fileStream)
		{
			try
			{
				var xmlReaderSettings = new XmlReaderSettings { XmlResolver = null }; // no resolve of external DTD references
				var xmlReader = XmlReader.Create(fileStream, xmlReaderSettings);
				// The override is applied when reading and writing. An empty override counts as none.
				XmlSerializer serializer = string.IsNullOrEmpty(overrideRootElementName) ? GetSerializer() : GetSerializerWithRootElementOverride();
				return (T) serializer.Deserialize(xmlReader);
			}
			catch (Exception ex)
			{
				Log.Warn(string.Format("Reading file from [{0}] failed with exception: [{1}]", FileLocation, ex));
				throw;
			}
			finally
			{
				fileStream.Close();
			}
		}

		private XmlSerializer GetSerializerWithRootElementOverride()
		{
			// For example, an override of "Config" maps a file whose root element is <Config> onto
			// T.
			return new XmlSerializer(typeof(T), new XmlRootAttribute(overrideRootElementName));
		}

		private static XmlSerializer GetSerializer()
		{
			return new XmlSerializer(typeof(T));
		}
	}
}
