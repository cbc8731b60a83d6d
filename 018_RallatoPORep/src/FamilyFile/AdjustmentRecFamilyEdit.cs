/*
 * Maps rows of the FullProcLog table onto an editable adjustment record that tracks its own
 * changes. Each setter marks the record Dirty only when the value really changes, and the ProcId
 * key setter also raises KeyValueChanged. New instances start with chart status 90 and class 2,
 * the same values the guarantor filter selects on. GetByGuarId loads rows through that named
 * filter. GetByAdjustmentIdInList builds a raw SELECT with an IN list from CreateInJoinString.
 * Both copy the loaded collection into a plain List.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.Persist;

namespace Rallato.PORep.FamilyFile {

	[TableMapping("FullProcLog")]
	[DefineFilter(LOAD_BY_GUAR, "Guarid = ? AND ProclogClass = 2 AND ChartStatus = 90", "@Guarid")]
	public class AdjustmentRecFamilyEdit : Persistent {

		/// <summary>
		/// Filter name passed to LoadByFilter; the guarantor id fills the single "?" of the filter
		/// declared on the class.
		/// </summary>
		internal const string LOAD_BY_GUAR = "LoadByGuarId";

		private int _patid;
		private int _adjustmentid;
		private int _guarid;
		private byte _chartStatus;
		private DateTime _adjustmentdate;
		private byte _adjustmentclass;
		private byte _adjustmentorder;
		private string _provid;
		private bool _history;
		private decimal _amt;
		private DateTime _createdate;
		private byte _surfm;

		public AdjustmentRecFamilyEdit() {
			// These defaults match ChartStatus = 90 and ProclogClass = 2 in the LOAD_BY_GUAR
			// filter, so a new record saved as-is is one that GetByGuarId can return.
			_chartStatus = 90;
			_adjustmentclass = 2;
		}

		#region Public Properties

		[ColumnMapping("Patid")]
		public int PatId {
			get { return _patid; }
			set { if(_patid != value) { Dirty = true; _patid = value; } }
		}

		[ColumnMapping("ProcId")]
		[AutoNumber]
		public int AdjustmentId {
			get { return _adjustmentid; }
			// ProcId is the AutoNumber key, so changing it also raises KeyValueChanged as well as
			// Dirty.
			set { if(_adjustmentid != value) { KeyValueChanged = true; Dirty = true; _adjustmentid = value; } }
		}

		[ColumnMapping("Guarid")]
		public int GuarId {
			get { return _guarid; }
			set { if(_guarid != value) { Dirty = true; _guarid = value; } }
		}

		[ColumnMapping("ChartStatus")]
		public byte ChartStatus {
			get { return _chartStatus; }
			set { if(_chartStatus != value) { Dirty = true; _chartStatus = value; } }
		}

		[ColumnMapping("ProcDate")]
		public DateTime AdjustmentDate {
			get { return _adjustmentdate; }
			set { if(_adjustmentdate != value) {  Dirty = true; _adjustmentdate = value; } }
		}

		[ColumnMapping("ProclogClass")]
		public byte AdjustmentClass {
			get { return _adjustmentclass; }
			set { if(_adjustmentclass != value) { Dirty = true; _adjustmentclass = value; } }
		}

		[ColumnMapping("proclogOrder")]
		public byte AdjustmentOrder {
			get { return _adjustmentorder; }
			set { if(_adjustmentorder != value) { Dirty = true; _adjustmentorder = value; } }
		}

		[ColumnMapping("ProvId")]
		public string ProvId {
			get { return _provid; }
			set { if(_provid != value) { Dirty = true; _provid = value; } }
		}

		[ColumnMapping("History")]
		public bool History {
			get { return _history; }
			set { if(_history != value) { Dirty = true; _history = value; } }
		}

		[ColumnMapping("Amt")]
		public decimal Amt {
			get { return _amt; }
			set { if(_amt != value) { Dirty = true; _amt = value; } }
		}

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate {
			get { return _createdate; }
			set { if(_createdate != value) { Dirty = true; _createdate = value; } }
		}

		[ColumnMapping("Surfm")]
		public byte Surfm {
			get { return _surfm; }
			set { if(_surfm != value) { Dirty = true; _surfm = value; } }
		}

		//Alias for this field to represent what it's actually functionally used for.
		public byte OffsettingAdjustment {
			// Reads and writes go through Surfm, so the alias and the column share one field and
			// one dirty check.
			get { return Surfm; }
			set { Surfm = value; }
		}

		#endregion


		//Method to retrieve all the adjustments that affected the specified guarantor.  
		public static List<AdjustmentRecFamilyEdit> GetByGuarId(int GuarId, IConnection con) {
			var retval = new List<AdjustmentRecFamilyEdit>();
			// Only rows for this guarantor with class 2 and status 90 come back.
			var coll = EntityCollection<AdjustmentRecFamilyEdit>.LoadByFilter(con, LOAD_BY_GUAR, GuarId);
			foreach(var adj in coll) {
				retval.Add(adj);
			}
			return retval;
		}



		//Method to retrieve list of adjustment items from the given list of adjustment ids
		public static List<AdjustmentRecFamilyEdit> GetByAdjustmentIdInList(List<int> adjIdList) {
			// Passes a null connection to the overload below.
			return GetByAdjustmentIdInList(adjIdList, null);
		}


		//Method to retrieve list of adjustment items from the given list of adjustment ids
		public static List<AdjustmentRecFamilyEdit> GetByAdjustmentIdInList(List<int> adjIdList, IConnection con) {
			var retval = new List<AdjustmentRecFamilyEdit>();
			// An empty list returns at once, so no "IN ()" statement with nothing in the brackets
			// is ever built.
			if(adjIdList.Count == 0) {
				return retval;
			}
			var sql = "SELECT * FROM admin.FullProcLog WHERE ProcId IN (";
			// For ids [5, 12, 40] the tokens are "5, 12, 40", giving "... WHERE ProcId IN (5, 12,
			// 40)".
			var tokens = CreateInJoinString(adjIdList);
			sql += tokens + ")";
			var coll = EntityCollection<AdjustmentRecFamilyEdit>.LoadBySqlStatement(con, sql);
			foreach(var adj in coll) {
				retval.Add(adj);
			}
			return retval;
		}
		
		//Method that returns a comman seperated ID string.  
		public static string CreateInJoinString(List<int> recordIds) {
			// An empty list yields an empty string.
			return String.Join(", ", recordIds);
		}
	}
}
