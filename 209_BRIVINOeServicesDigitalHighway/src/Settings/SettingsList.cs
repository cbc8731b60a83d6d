using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    /// <summary>
    /// A class to store settings in the form of a List
    /// </summary>
    public class SettingsList
    {
        /// <summary>
        /// Nodes keep insertion order; keys are unique only because SetValue overwrites the first
        /// match.
        /// </summary>
        [XmlElement]
        private List<SettingsNode> SettingNodes = new List<SettingsNode>();

        /// <summary>
        /// Returns the number of settings in the list
        /// </summary>
        public int Count { get { return this.SettingNodes.Count; } }

        /// <summary>
        /// Searches the Key collection to determine if a setting exists
        /// </summary>
        /// <param name="Key">Key to examine</param>
        /// <returns>True if the setting exists, false if it does not</returns>
        public bool ContainsValue(string Key)
        {
            bool IsFound = false;
            // Keys are compared with ==, so the match is exact and case-sensitive.
            foreach (SettingsNode CurrentNode in this.SettingNodes)
            {
                if (CurrentNode.Key == Key)
                {
                    IsFound = true;
                    break;
                }
            }

            return IsFound;
        }

        /// <summary>
        /// Sets a new setting or overrides an existing one
        /// </summary>
        /// <param name="Key">Key</param>
        /// <param name="Value">Value</param>
        public void SetValue(string Key, string Value)
        {
            bool Override = false;
            // An existing key keeps its position and only its value changes; a new key is appended
            // at the end.
            foreach (SettingsNode CurrentNode in this.SettingNodes)
            {
                if (CurrentNode.Key == Key)
                {
                    CurrentNode.Value = Value;
                    Override = true;
                    break;
                }
            }

            if (!Override)
                this.SettingNodes.Add(new SettingsNode(Key, Value));
        }

        /// <summary>
        /// Gets a setting value
        /// </summary>
        /// <param name="Key">Key</param>
        /// <returns>Setting value</returns>
        public string GetValue(string Key)
        {
            // A missing key returns an empty string, so callers cannot tell a missing setting from
            // one stored as empty.
            string Result = string.Empty;
            foreach (SettingsNode CurrentNode in this.SettingNodes)
            {
                if (CurrentNode.Key == Key)
                {
                    Result = CurrentNode.Value;
                    break;
                }
            }

            return Result;
        }// end method GetValue

        /// <summary>
        /// Serializes the settings in this list to an XML string
        /// </summary>
        /// <returns>XML string of settings Key/Value pairs in this list</returns>
        public string SerializeToXML()
        {
             
            // Only the node list is written, so the XML root is the list of SettingsNode entries.
            return Serialization.XmlSerialize<List<SettingsNode>>(this.SettingNodes);
        }// end serializeToXML

        /// <summary>
        /// Deserialized the settings from XML back into a settings list
        /// </summary>
        /// <param name="serializedXML">Serialized XML string</param>
        public void DeserializeFromXML(string serializedXML)
        {
            try
            {
                // The list is replaced only after deserialization succeeds, so on failure the
                // previous settings stay in place.
                this.SettingNodes = Serialization.XmlDeserialize<List<SettingsNode>>(serializedXML);
            }
            catch (InvalidOperationException ex)
            {
                // The invalid XML is logged and carried in the rethrown message, with the original
                // exception kept as inner exception.
                string message = "Error: The serialized XML passed in to hydrate the List<Schedule> is invalid: " + serializedXML;
                Logger.Error(message, ex);
                throw new Exception(message, ex);
            }

        }// end deserializeFromXML

    }// end class SettingsList
}
