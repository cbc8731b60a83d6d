using System;

namespace Automator.Sydatra
{
    /// <summary>
    /// One caries finding of an AI analysis: its bounding box in image pixels. The Guid is a
    /// local id made per instance, as for the other findings.
    /// </summary>
    public class CariesFinding
    {
        public Guid Guid = Guid.NewGuid();
        public float xMin { get; set; }
        public float yMin { get; set; }
        public float xMax { get; set; }
        public float yMax { get; set; }
    }
}
