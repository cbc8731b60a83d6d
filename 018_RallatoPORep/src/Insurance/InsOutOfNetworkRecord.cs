/*
 * Maps ins_outofnetwork rows, one set of out-of-network terms per plan. Each row holds a procedure
 * range given as begin and end code strings, a category description, a copay amount and a coverage
 * percent. Planid is the only KeyColumn, so the loading constructors fetch by plan id alone, on
 * the given connection or with null.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Insurance {
	[TableMapping("ins_outofnetwork")]
	public class InsOutOfNetworkRecord : Persistent {
		private int _planid;
		private string _beginproc;
		private string _endproc;
		private string _categorydescription;
		private decimal _copayamount;
		private int _coveragepercent;

		public InsOutOfNetworkRecord() {
		}

		public InsOutOfNetworkRecord(int planid)
			: this(planid, null) {
		}

		public InsOutOfNetworkRecord(int planid, IConnection con) {
			// Loads by Planid, the sole declared key column.
			Load<InsOutOfNetworkRecord>(planid, con);
		}

		#region Public Properties

		[ColumnMapping("Planid")]
		[KeyColumn]
		public int Planid {
			get { return _planid; }
			set {
				if (_planid != value) {
					// Planid is the key, so a change also raises KeyValueChanged, not just Dirty.
					KeyValueChanged = true;
					Dirty = true;
					_planid = value;
				}
			}
		}

		[ColumnMapping("Beginproc")]
		public string Beginproc {
			get { return _beginproc; }
			set {
				if (_beginproc != value) {
					Dirty = true;
					_beginproc = value;
				}
			}
		}

		[ColumnMapping("Endproc")]
		public string Endproc {
			get { return _endproc; }
			set {
				if (_endproc != value) {
					Dirty = true;
					_endproc = value;
				}
			}
		}

		[ColumnMapping("Categorydescription")]
		public string Categorydescription {
			get { return _categorydescription; }
			set {
				if (_categorydescription != value) {
					Dirty = true;
					_categorydescription = value;
				}
			}
		}

		[ColumnMapping("Copayamount")]
		public decimal Copayamount {
			get { return _copayamount; }
			set {
				if (_copayamount != value) {
					Dirty = true;
					_copayamount = value;
				}
			}
		}

		[ColumnMapping("Coveragepercent")]
		public int Coveragepercent {
			get { return _coveragepercent; }
			set {
				if (_coveragepercent != value) {
					Dirty = true;
					_coveragepercent = value;
				}
			}
		}

		#endregion Public Properties
	}
}
