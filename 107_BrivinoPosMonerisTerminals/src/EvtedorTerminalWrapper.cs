/*
 * Wraps one Evtedor Terminal and forwards each event subscription, property write and device or
 * payment call straight to it, writing a debug log line before and after. The constructor creates
 * the single Terminal that every member then uses, and no settings are copied here, so a property
 * always reads back whatever the Terminal currently holds. Payment methods log their arguments
 * with the card number, patient name, address and zip code masked by MaskString. They then pass
 * the real values on to the Terminal, together with fixed nulls and literals. Exceptions from the
 * Terminal are not caught, so the matching "has completed" line is written only when the call
 * returns normally.
 */
using Brivino.Logging;
using Newtonsoft.Json;
using Evtedor;

namespace Brivino.Pos.Moneris.Terminals
{
    public class EvtedorTerminalWrapper : IEvtedorTerminalWrapper
    {
        /// <summary>
        /// The one Terminal created in the constructor and shared by every member; being readonly,
        /// a wrapper never switches to another device instance.
        /// </summary>
        private readonly Terminal terminal;
        /// <summary>
        /// Static, so all wrapper instances write through the same logger.
        /// </summary>
        private static readonly ILog Log = Logging.Logging.MakeLogger(typeof(EvtedorTerminalWrapper));

        public EvtedorTerminalWrapper()
        {
            Log.Debug($"Calling EvtedorTerminal constructor");

            this.terminal = new Terminal();

            // Json.NET serializes the newly built Terminal, so this line records its public state
            // right after construction, before any setter below runs.
            Log.Debug($"EvtedorTerminal was created as: [{JsonConvert.SerializeObject(terminal)}]");
        }

        public void SubscribeTerminalReadyHandler(TerminalReadyHandler readyHandler)
        {
            // The handler's Method is read for the log before subscribing, so a null handler
            // throws NullReferenceException here and nothing is subscribed.
            Log.Debug($"Calling SubscribeTerminalReadyHandler with [{JsonConvert.SerializeObject(readyHandler.Method)}]");

            // Plain C# event addition: subscribing the same delegate twice makes it run twice per
            // event.
            this.terminal.TerminalReady += readyHandler;

            Log.Debug($"SubscribeTerminalReadyHandler has completed");
        }

        public void UnsubscribeTerminalReadyHandler(TerminalReadyHandler readyHandler)
        {
            Log.Debug($"Calling UnsubscribeTerminalReadyHandler with [{JsonConvert.SerializeObject(readyHandler.Method)}]");

            // Removing a delegate that was never added leaves the event unchanged and raises no
            // error.
            this.terminal.TerminalReady -= readyHandler;

            Log.Debug($"UnsubscribeTerminalReadyHandler has completed");
        }

        public void SubscribeReceiptReadyHandler(ReceiptReadyHandler receiptReadyHandler)
        {
            Log.Debug($"Calling SubscribeReceiptReadyHandler with [{JsonConvert.SerializeObject(receiptReadyHandler.Method)}]");

            // Same pattern as the ready handler; a null handler fails in the log line before
            // reaching the Terminal.
            this.terminal.ReceiptReady += receiptReadyHandler;

            Log.Debug($"SubscribeReceiptReadyHandler has completed");
        }

        public void UnsubscribeReceiptReadyHandler(ReceiptReadyHandler receiptReadyHandler)
        {
            Log.Debug($"Calling UnsubscribeReceiptReadyHandler with [{JsonConvert.SerializeObject(receiptReadyHandler.Method)}]");

            this.terminal.ReceiptReady -= receiptReadyHandler;

            Log.Debug($"UnsubscribeReceiptReadyHandler has completed");
        }

        /// <summary>
        /// Each property below follows this shape: the getter reads the Terminal directly and is
        /// not logged, and the setter logs and then writes through.
        /// </summary>
        public string Host
        {
            get
            {
                return this.terminal.Host;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal Host to [{value}]");

                this.terminal.Host = value;
            }
        }

        public string StoreId
        {
            get
            {
                return this.terminal.StoreId;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal StoreId to [{value}]");

                this.terminal.StoreId = value;
            }
        }

        public string ApiToken
        {
            get
            {
                return this.terminal.ApiToken;
            }
            set
            {
                // Unlike the other setters, this log line leaves out the value, so the token does
                // not reach the log from here.
                Log.Debug($"Setting EvtedorTerminal ApiToken");

                this.terminal.ApiToken = value;
            }
        }

        public string SpedCommPort
        {
            get
            {
                return this.terminal.SpedCommPort;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal SpedCommPort to [{value}]");

                this.terminal.SpedCommPort = value;
            }
        }

        public string EcrId
        {
            get
            {
                return this.terminal.EcrId;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal EcrId to [{value}]");

                this.terminal.EcrId = value;
            }
        }

        public bool Tip
        {
            get
            {
                return this.terminal.Tip;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal Tip to [{value}]");

                this.terminal.Tip = value;
            }
        }

        /// <summary>
        /// No range check is made here, so zero or negative timeouts reach the Terminal exactly as
        /// given; the same holds for PromptTimeout.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return this.terminal.CommandTimeout;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal CommandTimeout to [{value}]");

                this.terminal.CommandTimeout = value;
            }
        }

        public int PromptTimeout
        {
            get
            {
                return this.terminal.PromptTimeout;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal PromptTimeout to [{value}]");

                this.terminal.PromptTimeout = value;
            }
        }

        public Language TerminalLanguage
        {
            get
            {
                return this.terminal.TerminalLanguage;
            }
            set
            {
                Log.Debug($"Setting EvtedorTerminal TerminalLanguage to [{value}]");

                this.terminal.TerminalLanguage = value;
            }
        }

        public void SpedAttachNewInstance(string comPort)
        {
            Log.Debug($"Calling SpedAttachNewInstance with [{comPort}]");

            // Any exception from the attach call propagates to the caller, and the completion line
            // below is then skipped.
            this.terminal.SpedAttachNewInstance(comPort);

            Log.Debug($"SpedAttachNewInstance has completed");
        }

        public string SpedRetrieveSerialNumber()
        {
            Log.Debug($"Calling SpedRetrieveSerialNumber");

            string serialNumber = this.terminal.SpedRetrieveSerialNumber();

            // The serial number is logged unmasked, unlike the payment fields.
            Log.Debug($"SpedRetrieveSerialNumber has completed with [{serialNumber}]");

            return serialNumber;
        }

        public void KeyExchange()
        {
            Log.Debug($"Calling KeyExchange");

            this.terminal.KeyExchange();

            Log.Debug($"KeyExchange has completed");
        }

        public void Initialize()
        {
            Log.Debug($"Calling Initialize");

            this.terminal.Initialize();

            Log.Debug($"Initialize has completed");
        }

        public void Close()
        {
            Log.Debug($"Calling Close");

            this.terminal.Close();

            Log.Debug($"Close has completed");
        }

        public void IndRefund(string orderId, string amount, string creditCardNumber, string patientName)
        {
            // Called json but built as a plain bracketed string. Order id and amount are logged as
            // given, while masked fields keep only their length and separators: "4111 1111" logs
            // as "**** ****".
            string json =
                $"orderId [{orderId}], amount [{amount}], cc_num [{MaskString(creditCardNumber)}], patientName [{MaskString(patientName)}]";

            Log.Debug($"Calling IndRefund with: {json}");

            // The card number and patient name go to the Terminal unmasked, since masking applies
            // only to the log text. The nulls and the literal "00" fill the Terminal's other
            // parameters and are passed unchanged.
            this.terminal.IndRefund(orderId, amount,
                creditCardNumber, null, null, patientName, "00", null);

            Log.Debug($"IndRefund has completed");
        }

        public void Purchase(string orderId, string amount, string creditCardNumber, string patientName, string address, string zipCode)
        {
            string json =
                $"orderId [{orderId}], amount [{amount}], cc_num [{MaskString(creditCardNumber)}], patientName [{MaskString(patientName)}], address [{MaskString(address)}], zipcode [{MaskString(zipCode)}]";

            Log.Debug($"Calling Purchase with: {json}");

            // Same argument layout as IndRefund, with address and zip code added as the last two
            // arguments.
            this.terminal.Purchase(orderId, amount, creditCardNumber, null, null,
                patientName, "00", null, address, zipCode);

            Log.Debug($"Purchase has completed");
        }

        public void PurchaseCorrection(string orderId, string transactionNumber, string amount, string creditCardNumber)
        {
            var json =
                $"orderId [{orderId}], transactionNumber [{transactionNumber}], amount [{amount}], cc_num [{MaskString(creditCardNumber)}]";

            Log.Debug($"Calling PurchaseCorrection with: {json}");

            // Only order id, transaction number, amount and card number are supplied; the four
            // trailing parameters are always null.
            this.terminal.PurchaseCorrection(orderId, transactionNumber, amount, creditCardNumber, null, null, null, null);

            Log.Debug($"PurchaseCorrection has completed");
        }

        public void CreditPreauth(string orderId, string amount, string creditCardNumber, string patientName,
            string address,
            string zipCode)
        {
            string json =
                $"orderId [{orderId}], amount [{amount}], cc_num [{MaskString(creditCardNumber)}], patientName [{MaskString(patientName)}], address [{MaskString(address)}], zipcode [{MaskString(zipCode)}]";

            Log.Debug($"Calling CreditPreauth with: {json}");

            // Same layout as Purchase, except that the slot Purchase fills with "00" gets null
            // here.
            this.terminal.CreditPreauth(orderId, amount, creditCardNumber, null, null,
                patientName, null, null, address, zipCode);

            Log.Debug($"CreditPreauth has completed");
        }

        /// <summary>
        /// Replaces every character except spaces and commas with '*', keeping the length and word
        /// breaks: "ab cd,e" becomes "** **,*". A null input returns an empty string, so the log
        /// shows empty brackets for both null and empty values.
        /// </summary>
        private static string MaskString(string unmaskedString)
        {
            if (unmaskedString != null)
            {
                var result = new System.Text.StringBuilder();
                foreach (var ch in unmaskedString)
                    if (ch == ' ')
                        result.Append(' ');
                    else if (ch == ',')
                        result.Append(',');
                    else
                        result.Append('*');

                return result.ToString();
            }

            return "";
        }
    }
}
