using System;

namespace Automator.Sydatra
{
    /// <summary>
    /// One caries finding of an AI analysis. Nothing reads its fields yet; it is kept as received.
    /// </summary>
    public class CariesFinding
    {
        public Guid Guid = Guid.NewGuid();
    }
}
