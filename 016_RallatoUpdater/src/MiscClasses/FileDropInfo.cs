/*
 * Describes one file to drop into a destination with its checksum, serialized as XML; the
 * originating location is written only when SaveOrig is true.
 */
using System.Xml.Serialization;
namespace Rallato.Updater.MiscClasses
{
    public class FileDropInfo
    {
        #region Properties

        [XmlElement]
        public string FileToDrop { get; set; }

        [XmlElement]
        public string Destination { get; set; }

        [XmlElement]
        public string CheckSum { get; set; }

        [XmlElement]
        public string OriginatingFileLocation { get; set; }

        public bool ShouldSerializeOriginatingFileLocation()
        {
            return this.SaveOrig;
        }

        /// <summary>
        /// Plain concatenation with no separator added, so Destination needs its own trailing
        /// backslash.
        /// </summary>
        public string FullPath
        {
            get
            {
                return this.Destination + this.FileToDrop;
            }
        }

        [XmlIgnore]
        public bool SaveOrig { get; set; }

        #endregion Properties
    }
}
