/*
 * Maps one row of the RecallType table onto a name, a description and a PatId, which the
 * Persistent base reaches through the column attributes. Each setter stores the new value and
 * raises Dirty only when it differs from the one already held.
 */
using System;
using System.Data.Odbc;

using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.BridaTo.BraroTix
{
	/* *****************************************************************************
	 * 	RecTypeRecord :  Record to house a RecallType
	 * ***************************************************************************** */ 

	[TableMapping("RecallType")]
	public class RecTypeRecord : Persistent
	{
		private string m_name;
		private string m_description;
		private int m_patId;
   
		/// <summary>
		/// No key column or loading constructor is declared, so callers fill a record by setting
		/// its properties.
		/// </summary>
		public RecTypeRecord() {}

		[ColumnMapping("Name")]
		public String Name
		{
			get { return m_name; }
			set
			{
				if (m_name != value) {
					Dirty = true;
					m_name = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public String Description
		{
			get { return m_description; }
			set
			{
				if (m_description != value) {
					Dirty = true;
					m_description = value;
				}
			}
		}

		[ColumnMapping("PatId")]
		public int PatId
		{
			get { return m_patId; }
			set
			{
				if (m_patId != value) {
					Dirty = true;
					m_patId = value;
				}
			}
		}



	}	/* RecTypeRecord */
}
