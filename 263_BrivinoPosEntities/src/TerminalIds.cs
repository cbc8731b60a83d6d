namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;



    #endregion namespace using statements



    /// <summary>
    /// Data structure containing key value pairs.
    /// </summary>
    public class TerminalIds : IEquatable<TerminalIds>, IXmlSerializable
    {
        /// <summary>
        /// Data structure containing key value pairs.
        /// </summary>
        private readonly Dictionary<string, string> ids;
        /// <summary>
        /// These names are the XML element names used by ReadXml and WriteXml; renaming them breaks
        /// the files already written.
        /// </summary>
        private const string SerialNumber = "SerialNumber";
        private const string EcrId = "EcrId";
        private const string TerminalId = "TerminalId";



        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalIds"/> class.
        /// </summary>
        public TerminalIds()
        {
            this.ids = new Dictionary<string, string>();
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalIds"/> class.
        /// </summary>
        private TerminalIds(TerminalIds original)
        {
            // Copies the entries into a new dictionary, so the copy's map can change without
            // affecting the original; the strings themselves are shared.
            this.ids = new Dictionary<string, string>(original.ids);
        }



        /// <summary>
        /// Gets the number of id instances present.
        /// </summary>
        public int Count
        {
            get { return this.ids.Count; }
        }



        /// <summary>
        /// Sets the ecrId with the given serial number.
        /// </summary>
        /// <param name="serialNumber">The device's serial number.</param>
        /// <param name="ecrId">The device's ecrId number.</param>
        public void Set(string serialNumber, string ecrId)
        {
            // Setting an existing serial number overwrites its ecrId; a null serial number throws.
            this.ids[serialNumber] = ecrId;
        }



        /// <summary>
        /// Returns the ecrId connected to the given serial number. If the serial number is not mapped to an ecrId, then return <see cref="String.Empty"/>.
        /// </summary>
        /// <param name="serialNumber">The device's serial number.</param>
        /// <returns>The device's mapped ecrId.</returns>
        public string GetEcrId(string serialNumber)
        {
            // A missing key is turned into an empty string by catching the exception, so an
            // unmapped serial number and one mapped to an empty ecrId both return empty.
            try
            {
                return this.ids[serialNumber];
            }
            catch
            {
                return string.Empty;
            }
        }



        /// <summary>
        /// Returns the serial number that the terminal ID maps to.
        /// </summary>
        public string GetSerialNumber(string ecrid)
        {
            // Scans linearly and returns the first serial number found; the map does not keep
            // ecrIds unique, so later serial numbers sharing that ecrId are not reported.
            foreach (var keyValuePair in this.ids)
            {
                if (keyValuePair.Value == ecrid)
                {
                    return keyValuePair.Key;
                }
            }

            return string.Empty;
        }



        /// <summary>
        /// Removes the ecrId associated with the given serialNumber.
        /// </summary>
        /// <param name="serialNumber">The device's serial number.</param>
        public void Remove(string serialNumber)
        {
            this.ids.Remove(serialNumber);
        }



        /// <summary>
        /// Removes the ecrId and serialNumber associated with the given ecrId.
        /// </summary>
        /// <param name="ecrId">The device's ecrId number.</param>
        public void RemoveByEcrId(string ecrId)
        {
            // Removes only the first serial number mapped to this ecrId; the break is required
            // because changing the dictionary during foreach would throw.
            foreach (var keyValuePair in this.ids)
            {
                if (keyValuePair.Value == ecrId)
                {
                    this.Remove(keyValuePair.Key);
                    break;
                }
            }
        }



        /// <summary>
        /// Gets all the serial number ecr id pairs.
        /// </summary>
        /// <returns>List of serial number ecr id pairs.</returns>
        public List<SerialNumberEcrIdPair> GetSerialNumberAndEcrIdPairs()
        {
            return this.ids.Select(pair => new SerialNumberEcrIdPair
            {
                SerialNumber = pair.Key,
                EcrId = pair.Value
            }).ToList();
        }



        /// <summary>
        /// Create a copy of a <see cref="TerminalIds"/> object.
        /// </summary>
        /// <param name="original">Object to copy.</param>
        /// <returns>copy</returns>
        public static TerminalIds Copy(TerminalIds original)
        {
            return new TerminalIds(original);
        }



        /// <summary>
        /// Determines whether the specified <see cref="object"/>, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(TerminalIds other)
        {
            if (other == null)
            {
                return false;
            }

            // Two maps are equal when they have the same count and every key maps to the same
            // ecrId; because GetEcrId returns empty for a missing key, a key mapped to an empty
            // value in one map matches a missing key in the other.
            return this.Count == other.Count && this.ids.Keys.All(key => this.GetEcrId(key) == other.GetEcrId(key));
        }



        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as TerminalIds);
        }

        public override int GetHashCode()
        {
            // Uses the dictionary's reference hash, so two instances that Equals treats as equal
            // can still give different hash codes.
            return this.ids.GetHashCode();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An empty element such as <TerminalIds /> has no end tag, so the reader is moved past
            // it and the method returns without calling ReadEndElement.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // Steps into the content; each entry must be TerminalId containing SerialNumber and
            // then EcrId, in that order.
            reader.Read();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement(TerminalId);
                var serialNumber = reader.ReadElementString(SerialNumber);
                var eCrId = reader.ReadElementString(EcrId);

                // A duplicate serial number in the XML throws here, because Add does not
                // overwrite.
                this.ids.Add(serialNumber, eCrId);
                reader.ReadEndElement();

                // Skips whitespace so the loop test sees the next TerminalId or the closing tag.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // The serialiser writes the outer element; only the entries are written here, in
            // dictionary order.
            foreach (var id in this.ids.Keys)
            {
                writer.WriteStartElement(TerminalId);
                writer.WriteElementString(SerialNumber, id);
                writer.WriteElementString(EcrId, this.ids[id]);
                writer.WriteEndElement();
            }
        }
    }
}
