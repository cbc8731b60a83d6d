/*
 * Maps rows of the ProvInsId table to ProvInsIdRecord objects that track unsaved edits. It also
 * offers one query: rows that match a given provId, type and defId and whose insId is 0. Each
 * setter sets Dirty only when the new value differs from the stored one, and InsId also sets
 * KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Rx
{
	[TableMapping("ProvInsId")]
	[DefineFilter(NOT_LINKED_TO_INS, "provId = ? AND insId = 0 AND type = ? AND defId = ?", "@provId", "@type", "@defId")]
	public class ProvInsIdRecord : Persistent
	{
		#region Load Filters

		internal const String NOT_LINKED_TO_INS = "NotLinkedToIns";

		#endregion Load Filters

		#region Data Members
		private Int16 _type;
		private String _provId;
		private Int32 _insId;
		private Int16 _defId;
		private String _provIdNum;

		public ProvInsIdRecord() { }

		[ColumnMapping("type")]
		public Int16 Type
		{
			get { return _type; }
			set
			{
				if (_type != value)
				{
					this.Dirty = true;
					_type = value;
				}
			}
		}

		[ColumnMapping("ProvId")]
		public String ProvId
		{
			get { return _provId; }
			set
			{
				if (_provId != value)
				{
					this.Dirty = true;
					_provId = value;
				}
			}
		}

		[ColumnMapping("InsId")]
		public Int32 InsId
		{
			get { return _insId; }
			set
			{
				if (_insId != value)
				{
					// InsId is the only property here that also sets KeyValueChanged. Changing it
					// from 0 to a nonzero value moves the row outside what NOT_LINKED_TO_INS
					// selects.
					this.KeyValueChanged = true;
					this.Dirty = true;
					_insId = value;
				}
			}
		}

		[ColumnMapping("defId")]
		public Int16 DefId
		{
			get { return _defId; }
			set
			{
				if (_defId != value)
				{
					this.Dirty = true;
					_defId = value;
				}
			}
		}

		[ColumnMapping("ProvIdNum")]
		public String ProviderIdNum
		{
			get { return _provIdNum; }
			set
			{
				if (_provIdNum != value)
				{
					this.Dirty = true;
					_provIdNum = value;
				}
			}
		}

		#endregion Data Members

		#region Load Methods
		public static EntityCollection<ProvInsIdRecord> GetUnlinkedProviderNum(String provId, Int16 type, Int16 defId)
		{
			// The method opens its own connection, so callers pass none. The finally block
			// disposes it whether LoadByFilter returns or throws.
			IConnection con = new Manager().CreateConnection();
			try
			{
				// Arguments are given in the same order as the filter's placeholders: provId, then
				// type, then defId.
				return EntityCollection<ProvInsIdRecord>.LoadByFilter(con, NOT_LINKED_TO_INS, provId, type, defId);
			}
			finally
			{
				con.Dispose();
			}
		}
		#endregion Load Methods
	}
}
