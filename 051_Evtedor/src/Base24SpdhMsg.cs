using System;
using System.Collections.Generic;
using System.Text;

namespace Evtedor {
	/// <summary>
	/// A Base24 POS device message (SPDH): a fixed 48-character header, then fields, each a field
	/// separator, a one-character field id and its data. The gateway puts a 75-character message
	/// layer (ML) header in front (its MESSAGE TYPE first), so its message's first separator sits at
	/// 123 where the device's sits at 48.
	/// </summary>
	internal class Base24SpdhMsg {
		private const char FS = (char) 0x1C;
		internal const int HeaderLength = 48;
		internal const int MlLength     = 75;

		private static readonly Dictionary<string, int[]> spdhFields = new Dictionary<string, int[]> {
			{ "DEVICE TYPE",         new[] {  0,  2 } },
			{ "TRANSMISSION NUMBER", new[] {  2,  2 } },
			{ "TERMINAL ID",         new[] {  4, 16 } },
			{ "EMPLOYEE ID",         new[] { 20,  6 } },
			{ "CURRENT DATE",        new[] { 26,  6 } },
			{ "CURRENT TIME",        new[] { 32,  6 } },
			{ "MESSAGE TYPE",        new[] { 38,  1 } },
			{ "MESSAGE SUBTYPE",     new[] { 39,  1 } },
			{ "TRANSACTION CODE",    new[] { 40,  2 } },
			{ "PROCESSING FLAG 1",   new[] { 42,  1 } },
			{ "PROCESSING FLAG 2",   new[] { 43,  1 } },
			{ "PROCESSING FLAG 3",   new[] { 44,  1 } },
			{ "RESPONSE CODE",       new[] { 45,  3 } }
		};

		private static readonly Dictionary<string, int[]> mlFields = new Dictionary<string, int[]> {
			{ "MESSAGE TYPE", new[] { 0,  4 } },
			{ "ROUTING",      new[] { 4, 71 } }
		};

		private string ml;
		private string header;
		private readonly List<KeyValuePair<string, string>> fids = new List<KeyValuePair<string, string>>();

		public Base24SpdhMsg(string msg) {
			if (msg == null) { throw new BadSpdhException("No message"); }
			int firstFs = msg.IndexOf(FS);
			int headerEnd = firstFs < 0 ? msg.Length : firstFs;
			if (headerEnd == MlLength + HeaderLength) {
				ml = msg.Substring(0, MlLength);
			} else if (headerEnd != HeaderLength) {
				throw new BadSpdhException("Not an SPDH message");
			}
			header = msg.Substring(headerEnd - HeaderLength, HeaderLength);
			if (firstFs >= 0) {
				foreach (string field in msg.Substring(firstFs + 1).Split(FS)) {
					if (field.Length == 0) { throw new BadSpdhException("Empty field"); }
					fids.Add(new KeyValuePair<string, string>(field.Substring(0, 1), field.Substring(1)));
				}
			}
		}

		public string GetSpdhField(string name) {
			int[] pos = Lookup(spdhFields, name);
			return header.Substring(pos[0], pos[1]);
		}

		public void SetSpdhField(string name, string value) {
			header = Put(header, Lookup(spdhFields, name), value);
		}

		public void SetMlField(string name, string value) {
			ml = Put(ml ?? new string(' ', MlLength), Lookup(mlFields, name), value);
		}

		public string GetMlField(string name) {
			return ml == null ? null : ml.Substring(Lookup(mlFields, name)[0], Lookup(mlFields, name)[1]);
		}

		public string GetFid(string id) {
			int i = fids.FindIndex(f => f.Key == id);
			return i < 0 ? null : fids[i].Value;
		}

		public void SetFid(string id, string value) {
			int i = fids.FindIndex(f => f.Key == id);
			if (value == null) { value = ""; }
			if (i < 0) {
				fids.Add(new KeyValuePair<string, string>(id, value));
			} else {
				fids[i] = new KeyValuePair<string, string>(id, value);
			}
		}

		public void RemoveFid(string id) {
			fids.RemoveAll(f => f.Key == id);
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			if (ml != null) { sb.Append(ml); }
			sb.Append(header);
			foreach (KeyValuePair<string, string> fid in fids) {
				sb.Append(FS).Append(fid.Key).Append(fid.Value);
			}
			return sb.ToString();
		}

		private static int[] Lookup(Dictionary<string, int[]> fields, string name) {
			int[] pos;
			if (!fields.TryGetValue(name, out pos)) { throw new BadSpdhException("Unknown field " + name); }
			return pos;
		}

		private static string Put(string s, int[] pos, string value) {
			value = (value ?? "").PadRight(pos[1]).Substring(0, pos[1]);
			return s.Substring(0, pos[0]) + value + s.Substring(pos[0] + pos[1]);
		}
	}
}
