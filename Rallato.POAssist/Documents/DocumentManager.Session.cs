using System;
using System.Collections.Generic;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// The documents that a piece of work loads through one manager; Clear (and Dispose) lets them go.
    /// </summary>
    public partial class DocumentManager : IDisposable
    {
        private readonly List<DCDocument> _loaded = new List<DCDocument>();

        internal void Track(DCDocument document)
        {
            _loaded.Add(document);
        }

        /// <summary>Forgets the documents loaded so far; with closeFiles also their open page images.</summary>
        public void Clear(bool closeFiles)
        {
            if (closeFiles)
            {
                foreach (DCDocument document in _loaded)
                {
                    document.ReleasePages();
                }
            }
            _loaded.Clear();
        }

        public void Dispose()
        {
            Clear(true);
        }
    }
}
