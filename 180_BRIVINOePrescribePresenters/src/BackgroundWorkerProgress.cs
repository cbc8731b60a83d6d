/*
 * Pairs a progress type with a message, both set by the constructor; the fields are public, so
 * they can be changed after construction.
 */
using System.Xml.Serialization;
using BRIVINO.ePrescribe.UI.Common;
using BRIVINO.ePrescribe.Data;
using BRIVINO.ePrescribe.Data.Common;

using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class BackgroundWorkerProgress
    {
        public BackgroundWorkerProgressType ProgressType;
        public string ProgressMessage;

        public BackgroundWorkerProgress(BackgroundWorkerProgressType progType, string msg)
        {
            ProgressType = progType;
            ProgressMessage = msg;        
        }
    }
}
