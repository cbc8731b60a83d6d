/*
 * Loads the supported PIN pad definitions from a JSON file. The file's path comes from
 * WorldpaySettingsLocator, and the text is deserialized with Newtonsoft.Json. A read or parse
 * failure is logged as a warning and replaced by a built-in list of four device entries, so that
 * failure never reaches the caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Newtonsoft.Json;


namespace Pelnero.DorroRix.DataAccess
{
    public class SupportedPinPadsDao : ISupportedPinPadsDao
    {
        readonly WorldpaySettingsLocator settings;

        public SupportedPinPadsDao(WorldpaySettingsLocator settings)
        {
            this.settings = settings;
        }

        public List<PinPad> Load()
        {
            try
            {
                // Reading and parsing happen in one expression, so the fallback covers a missing
                // file, an unreadable file and malformed JSON alike. A file holding only the JSON
                // literal null deserializes to null, and that null is returned instead of the
                // defaults.
                return JsonConvert.DeserializeObject<List<PinPad>>(File.ReadAllText(settings.GetSupportedDevicesLocation()));
            }
            catch (System.Exception e)
            {
                Log.Warn("Unable to load Supported Pin Pads settings", e);
                return DefaultPinPads();
            }
        }

        /// <summary>
        /// All four fallback entries share the same serial settings: 8 data bits, no parity, one
        /// stop bit, no handshake and 115200 baud. They differ in driver, contactless flags, driver
        /// services and IsDefault.
        /// </summary>
        private static List<PinPad> DefaultPinPads()
        {
            return new List<PinPad>
            {
                new PinPad
                {
                    // The first two entries are marked IsDefault and the last two are not. The
                    // contactless flags vary by entry: the second allows contactless EMV but not
                    // MSD, and the third allows the reverse.
                    Driver = "IngenicoUpp",
                    Description = "Ingenico Lane Devices",
                    DataBits = "8",
                    Parity = "None",
                    StopBits = "One",
                    Handshake = "None",
                    BaudRate = "115200",
                    IsContactlessEmvEntryAllowed = true,
                    IsContactlessMsdEntryAllowed = true,
                    DriverFriendlyName = "Ingenico Lane",
                    DriverServices = new List<string> { "USBVCOM", "IngenicoVCOM" },
                    IsDefault = true
                },
                new PinPad
                {
                    Driver = "IngenicoRba",
                    Description = "Ingenico Devices",
                    DataBits = "8",
                    Parity = "None",
                    StopBits = "One",
                    Handshake = "None",
                    BaudRate = "115200",
                    IsContactlessEmvEntryAllowed = true,
                    IsContactlessMsdEntryAllowed = false,
                    DriverFriendlyName = "Ingenico",
                    DriverServices = new List<string> { "Ingenico_cdc_acm", "IngenicoVCOM" },
                    IsDefault = true
                },
                                new PinPad
                {
                    Driver = "VeriFoneCXpi",
                    Description = "Verifone Vx Devices",
                    DataBits = "8",
                    Parity = "None",
                    StopBits = "One",
                    Handshake = "None",
                    BaudRate = "115200",
                    IsContactlessEmvEntryAllowed = false,
                    IsContactlessMsdEntryAllowed = true,
                    DriverFriendlyName = "Vx",
                    DriverServices = new List<string> { "VFIUNIUSB"},
                    IsDefault = false
                },
                new PinPad
                {
                    Driver = "VeriFoneFormAgentXpi",
                    Description = "Verifone Mx Devices",
                    DataBits = "8",
                    Parity = "None",
                    StopBits = "One",
                    Handshake = "None",
                    BaudRate = "115200",
                    IsContactlessEmvEntryAllowed = true,
                    IsContactlessMsdEntryAllowed = false,
                    DriverFriendlyName = "Mx",
                    DriverServices =  new List<string> { "VFIUNIUSB" },
                    IsDefault = false
                }
            };
        }

        /// <summary>
        /// This static logger is declared below Load but is initialized before any instance method
        /// runs, so Load's catch can use it.
        /// </summary>
        private static readonly ILog Log = Logging.MakeLogger(typeof(SupportedPinPadsDao));
    }
}
