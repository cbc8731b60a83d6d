using System.Collections.Generic;

namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Pin Pad.
    /// </summary>
    public class PinPad
    {
        /// <summary>
        /// Gets or sets the pin pad driver name.
        /// </summary>
        public string Driver
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the pin pad description.
        /// </summary>
        public string Description
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        public string DataBits
        {
            // Serial line parameters are held as strings, so converting them to numbers or enum
            // values is left to the caller.
            get; set;
        }



        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        public string Parity
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        public string StopBits
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the handshake.
        /// </summary>
        public string Handshake
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        public string BaudRate
        {
            // BaudRate is null unless set, so callers must handle a missing baud rate.
            get; set;
        } = null;



        /// <summary>
        /// Gets or sets a value indicating whether the pin pad supports contactless EMV.
        /// </summary>
        public bool IsContactlessEmvEntryAllowed
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating whether the pin pad supports contactless MSD.
        /// </summary>
        public bool IsContactlessMsdEntryAllowed
        {
            get; set;
        }

        public string DriverFriendlyName
        {
            get;
            set;
        }

        /// <summary>
        /// Not created here, so it is null until assigned.
        /// </summary>
        public List<string> DriverServices
        {
            get;
            set;
        }

        public bool IsDefault { get; set; }
    }
}
