/*
 * Holds one object entry read from the DBSWIN exchange file: id, thumbnail path, type, teeth and
 * UTC date.
 */
using System;
using Automator.Connector;

namespace Automator.DBSWINConnector.VDDSLink
{
    public class DBSWINImage
    {
        public string Guid { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public int TypeNR { get; set; }
        public string ToothNumbers { get; set; }
        public DateTime Date { get; set; }
    }
}
