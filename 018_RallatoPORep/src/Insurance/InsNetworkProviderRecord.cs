/*
 * Maps ins_networkproviders rows that pair a plan id with a provider id. Both setters mark the
 * record Dirty only when the value changes, and neither property is declared as a key here.
 */
using Rallato.Persist;

namespace Rallato.PORep.Insurance {
	[TableMapping("ins_networkproviders")]
	public class InsNetworkProviderRecord : Persistent {
		private int _planid;
		private int _uniqueProvId;

		public InsNetworkProviderRecord() {
		}

		#region Public Properties

		[ColumnMapping("Planid")]
		public int Planid {
			get { return _planid; }
			set {
				if (_planid != value) {
					Dirty = true;
					_planid = value;
				}
			}
		}

		[ColumnMapping("UniqueProvId")]
		public int UniqueProvId {
			get { return _uniqueProvId; }
			set {
				if (_uniqueProvId != value) {
					Dirty = true;
					_uniqueProvId = value;
				}
			}
		}

		#endregion Public Properties
	}
}
