/*
 * Root object deserialized from the JSON log, holding its statement entries.
 */
using System.Collections.Generic;

namespace TrackDBAccess.Models
{
    public class FaircomLogData
    {
        public List<FaircomLogElement> Items { get; set; }
    }
}
