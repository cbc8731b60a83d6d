/*
 * Event data carrying the ID of the form whose dialog display was handed to subscribers instead of
 * being shown.
 */
using System;

namespace Rallato.Updater.Core.Proxy
{
    public class UpdateManagerFormsEventArgs : EventArgs
    {
        public UpdateManagerFormsEventArgs(EFormIDs formID)
        {
            FormID = formID;
        }

        public EFormIDs FormID { get; private set; }
    }
}
