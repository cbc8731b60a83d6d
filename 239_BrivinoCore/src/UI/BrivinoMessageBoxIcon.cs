/*
 * Flags enum of dialog icon values in which several names share one number.
 */
using System;

namespace Brivino.Core.UI
{
    [Flags]
    public enum BrivinoMessageBoxIcon
    {
        None = 0x00,            //-     nothing
        Asterisk = 0x40,        //64    information
        /// <summary>
        /// Error and Stop equal Hand (16), Exclamation equals Warning (48) and Asterisk equals
        /// Information (64); because Warning is 0x30, it sets both the 0x10 and 0x20 bits, so
        /// Warning.HasFlag(Hand) is true.
        /// </summary>
        Error = Hand,           //16    critical message
        Exclamation = Warning,  //48    warning message
        Hand = 0x10,            //16    stop
        Information = 0x40,     //64    information
        Question = 0x20,        //32    query
        Stop = Error,           //16    -
        Warning = 0x30          //48    -
    }
}
