/*
 * Maps v_operatory rows keyed by a string Op_id. Unlike the sibling classes it lacks
 * IgnoreAutoTimestampAttribute, and it exposes the base AutoModifiedTime as a read-only mapped
 * column.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.ViewBasedClasses
{
	[TableMappingAttribute("v_operatory")]
	public class v_DEF_Operatory : Persistent
	{
		#region Constructors and Methods


		public v_DEF_Operatory()
		{
		}

		public v_DEF_Operatory(string op_id)
			 
		{
			// The key is a string here, so Load<T> gets op_id exactly as given, null included.
			Load<v_DEF_Operatory>(op_id);
		}

		#endregion

	    #region Define the properties

		/// <summary>
		/// Op_id : .
		/// </summary>
		private string _op_id;

        [ColumnMapping("Op_id")]
        [KeyColumn]
		public string Op_id
		{
			get { return _op_id; }
			set
			{
				if (_op_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_op_id = value;
				}
			}
		}

		/// <summary>
		/// Op_title : .
		/// </summary>
		private string _op_title;

        [ColumnMapping("Op_title")]
		public string Op_title
		{
			get { return _op_title; }
			set
			{
				if (_op_title != value)
				{
					Dirty = true;
					_op_title = value;
				}
			}
		}

		/// <summary>
		/// AutoModifiedTime : .
		/// </summary>
	    
        [ColumnMapping("Op_automodifiedtimestamp")]
        public System.DateTime Op_automodifiedtimestamp
        {
			// Get-only: the value comes from the base class, and nothing in this class writes it
			// or sets Dirty.
			get { return base.AutoModifiedTime; }
		}

		#endregion

	    #region ReferenceDefs definitions
	    #endregion

	}
}
