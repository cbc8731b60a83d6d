using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Evtedor {
	/// <summary>
	/// The PIN pad (secure PIN entry device) on a serial port. Each request goes out as one frame,
	/// STX, the request, ETX and an LRC (the XOR of every byte after STX, ETX included); the pad
	/// answers ACK (NAK asks for the frame again, up to three times), then sends its own frame, which
	/// is acknowledged in turn. Frames the pad sends with "DS" and a field separator in front are
	/// display lines, raised as display events while the answer is awaited. A request that begins
	/// with ACK sends that ACK first. A COM port name is opened as a serial port; a device path (a
	/// Unix character device such as /dev/ttyUSB0) is opened as a stream, since Mono's serial port
	/// also sets modem lines that not every device has.
	/// </summary>
	internal class Sped {
		private const int AckTimeout = 3000;
		private readonly Terminal terminal;
		private readonly TerminalReadyEventHandler readyEvent;
		private readonly SpedDisplayEventHandler displayEvent;
		private readonly int promptTimeout;
		private readonly PinpadLogHandler log;
		private SerialPort port;
		private Stream io;
		private BlockingCollection<int> received = new BlockingCollection<int>();

		/// <summary>
		/// A device path stays open for the process, read by one thread: a read blocked on a closed
		/// stream would otherwise take the next byte from the one that replaces it. Reading and writing
		/// go through streams of their own, as one file stream can't be read and written at once.
		/// </summary>
		private class DeviceLine {
			public Stream In;
			public Stream Io;
			public BlockingCollection<int> Received = new BlockingCollection<int>();
			public volatile bool Dead;
		}
		private static readonly System.Collections.Generic.Dictionary<string, DeviceLine> lines = new System.Collections.Generic.Dictionary<string, DeviceLine>();

		private static DeviceLine OpenLine(string path) {
			lock (lines) {
				DeviceLine line;
				if (lines.TryGetValue(path, out line) && !line.Dead) { return line; }
				line = new DeviceLine {
					In = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1),
					Io = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1)
				};
				lines[path] = line;
				DeviceLine reading = line;
				new Thread(() => {
					try {
						int b;
						while ((b = reading.In.ReadByte()) >= 0) { reading.Received.Add(b); }
					} catch (Exception) {}
					reading.Dead = true;
				}) { IsBackground = true, Name = "Sped reader " + path }.Start();
				return line;
			}
		}

		public Sped(Terminal terminal, string comport, TerminalReadyEventHandler readyEvent,
			SpedDisplayEventHandler displayEvent, int promptTimeout, PinpadLogHandler log) {
			this.terminal      = terminal;
			this.readyEvent    = readyEvent;
			this.displayEvent  = displayEvent;
			this.promptTimeout = promptTimeout;
			this.log           = log;
			try {
				if (comport.StartsWith("/")) {
					DeviceLine line = OpenLine(comport);
					io = line.Io;
					received = line.Received;
					return;
				}
				port = new SerialPort(comport, 19200, Parity.None, 8, StopBits.One);
				port.ReadTimeout = 500;
				port.Open();
				io = port.BaseStream;
			} catch (Exception e) {
				port = null;
				io = null;
				throw new SpedNotConnectedException("PIN pad port " + comport + " can't be opened: " + e.Message);
			}
			SerialPort reading = port;
			BlockingCollection<int> into = received;
			new Thread(() => {
				while (reading.IsOpen) {
					try {
						int b = reading.BaseStream.ReadByte();
						if (b < 0) { break; }
						into.Add(b);
					} catch (TimeoutException) {
					} catch (Exception) {
						break;
					}
				}
			}) { IsBackground = true, Name = "Sped reader" }.Start();
		}

		private int timeout;

		private int ReadByte() {
			int b;
			if (!received.TryTake(out b, timeout)) { throw new TimeoutException(); }
			return b;
		}

		private void Write(string s) {
			byte[] bytes = Encoding.GetEncoding(28591).GetBytes(s);
			io.Write(bytes, 0, bytes.Length);
			io.Flush();
		}

		public string Request(string cmd) {
			lock (this) {
				if (io == null) { throw new SpedNotConnectedException("PIN pad not attached"); }
				try {
					if (cmd.Length > 0 && cmd[0] == Ascii.ACK) {
						Write(new string(Ascii.ACK, 1));
						cmd = cmd.Substring(1);
					}
					log("> " + cmd);
					SendFrame(cmd);
					while (true) {
						string answer = ReadFrame(terminal.CommandTimeout * 1000 + promptTimeout);
						Write(new string(Ascii.ACK, 1));
						if (answer.StartsWith("DS" + Ascii.FS)) {
							if (displayEvent != null) { displayEvent(terminal, new SpedDisplayEventArgs(answer.Substring(3))); }
							continue;
						}
						log("< " + answer);
						return answer;
					}
				} catch (TimeoutException) {
					throw new SpedNotConnectedException("PIN pad did not answer");
				}
			}
		}

		private void SendFrame(string data) {
			string frame = Ascii.STX + data + Ascii.ETX + Lrc(data + Ascii.ETX);
			for (int attempt = 0; attempt < 3; attempt++) {
				while (received.Count > 0) { int stale; received.TryTake(out stale); }
				Write(frame);
				timeout = AckTimeout;
				int b;
				do { b = ReadByte(); } while (b != Ascii.ACK && b != Ascii.NAK);
				if (b == Ascii.ACK) { return; }
			}
			throw new TerminalException(TerminalException.ErrorCodes.PospadError, "frame refused");
		}

		private string ReadFrame(int timeout) {
			this.timeout = timeout;
			while (true) {
				while (ReadByte() != Ascii.STX) {}
				StringBuilder sb = new StringBuilder();
				int b;
				while ((b = ReadByte()) != Ascii.ETX) { sb.Append((char) b); }
				char lrc = (char) ReadByte();
				if (lrc == Lrc(sb.ToString() + Ascii.ETX)) {
					return sb.ToString();
				}
				Write(new string(Ascii.NAK, 1));
			}
		}

		internal static char Lrc(string s) {
			int lrc = 0;
			foreach (char c in s) { lrc ^= c; }
			return (char) lrc;
		}

		private string[] Fields(string response) {
			return response.Split(Ascii.FS);
		}

		public string RetrieveSerialNumber() {
			string[] fields = Fields(Request("08"));
			return fields[0] == "099" && fields.Length > 1 ? fields[1].Trim() : "";
		}

		/// <summary>Alias, modulus and exponent of the pad's public key, or null when it has none.</summary>
		public IDictionary GetPublicKeyData() {
			string[] fields = Fields(Request("61"));
			if (fields[0] != "099" || fields.Length < 4 || fields[2] == "") { return null; }
			IDictionary map = new ListDictionary();
			map["alias"]    = fields[1];
			map["modulus"]  = fields[2];
			map["exponent"] = fields[3];
			return map;
		}

		public string[] GetMCEmvData() {
			string[] fields = Fields(Request("79"));
			return fields[0] == "099" && fields.Length > 3 ? fields : null;
		}

		public void Display(string msgKey, Language lang) {
			Request("42" + Ascii.FS + (lang == Language.French ? "1" : "0") + Ascii.FS + msgKey);
		}

		public void Cancel() {
			if (io != null) { Write(new string(Ascii.CAN, 1)); }
		}

		public void Close() {
			if (port != null) { port.Close(); }
			port = null;
			io = null;
		}
	}
}
