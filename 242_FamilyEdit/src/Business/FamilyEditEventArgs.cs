using System;

namespace FamilyEdit.Business
{
    //
    // Objects:    FamilyEditEventArgs
    //
    // Purpose:
    // This class contains the arguments that can be passed when handling events for
    // Family Edit processing.
    //
    public class FamilyEditEventArgs : EventArgs
    {
        /// <summary>
        /// The true or false value carried by a Family Edit event.
        /// </summary>
        public bool Value { get; set; }

        public FamilyEditEventArgs(bool value)
        {
            this.Value = value;
        }
    }
}
