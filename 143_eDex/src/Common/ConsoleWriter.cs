/*
 * Provides a TextWriter whose string Write and WriteLine overrides first raise WriteEvent or
 * WriteLineEvent, passing the text in a ConsoleWriterEventArgs, and then hand the same text to the
 * base TextWriter. Subscribers receive each string before the base call runs.
 */
using System;
using System.Text;
using System.IO;

namespace eDex.Common
{
    public class ConsoleWriterEventArgs : EventArgs
    {
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _value = string.Empty;

        public
            ConsoleWriterEventArgs(string value)
        {
            Value = value;
        }
    }

    public class ConsoleWriter : TextWriter
    {
        public override Encoding Encoding
        {
            // Reports UTF-8 as the encoding, whatever subscribers do with the text.
            get { return Encoding.UTF8; }
        }
        public override void Write(string value)
        {
            if (WriteEvent != null)
                WriteEvent(this, new ConsoleWriterEventArgs(value));

            base.Write(value);
        }

        public override void WriteLine(string value)
        {
            if (WriteLineEvent != null)
                WriteLineEvent(this, new ConsoleWriterEventArgs(value));

            base.WriteLine(value);
        }

        public event EventHandler<ConsoleWriterEventArgs> WriteEvent;
        public event EventHandler<ConsoleWriterEventArgs> WriteLineEvent; 
    }
}
