using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// ORM class for the goal rows of the Totals table.
	/// </summary>
    [TableMapping("Totals")]
    [DefineFilter("ByDate", "Totalstype = 10 AND Yr = ? AND Mon = ?", new string[] { "@Yr", "@Mon" })]
    public class GoalsRecord : Persistent
	{
		/// <summary>
		/// private member variable to hold the Totalstype properties value
		///</summary>
		private short _totalstype;
		/// <summary>
		/// private member variable to hold the Mon properties value
		/// </summary>
		private short _mon;
		/// <summary>
		/// private member variable to hold the Yr properties value
		/// </summary>
		private short _yr;
		/// <summary>
		/// private member variable to hold the Provid properties value
		/// </summary>
		private string _provid;
		/// <summary>
		/// private member variable to hold the Begbalance properties value
		/// </summary>
		private decimal _begbalance;

		/// <summary>
		/// Default constructor
		/// </summary>
		public GoalsRecord()
		{
		}

		/// <summary>
		/// Totalstype
		/// </summary>
		[ColumnMapping("Totalstype")]
		public short Totalstype
		{
			// The ByDate filter reads only rows with Totalstype 10.
			get { return _totalstype; }
			set
			{
				if (_totalstype != value)
				{
					Dirty = true;
					_totalstype = value;
				}
			}
		}

		/// <summary>
		/// Mon
		/// </summary>
		[ColumnMapping("Mon")]
		public short Mon
		{
			get { return _mon; }
			set 
			{
				if (_mon != value) 
				{
					Dirty = true;
					_mon = value;
				}
			}
		}

		/// <summary>
		/// Year
		/// </summary>
		[ColumnMapping("Yr")]
		public short Yr
		{
			get { return _yr; }
			set 
			{
				if (_yr != value) 
				{
					Dirty = true;
					_yr = value;
				}
			}
		}

		/// <summary>
		/// Provid
		/// </summary>
		[ColumnMapping("Provid")]
		public string Provid
		{
			get { return _provid; }
			set 
			{
				if (_provid != value) 
				{
					Dirty = true;
					_provid = value;
				}
			}
		}

		/// <summary>
		/// Begbalance
		/// </summary>
		[ColumnMapping("Begbalance")]
		public decimal Begbalance
		{
			get { return _begbalance; }
			set 
			{
				if (_begbalance != value) 
				{
					Dirty = true;
					_begbalance = value;
				}
			}
		}

		#region Integration of By Date

		/// <summary>
		/// Selects the goals for the year and month of the given date
		/// </summary>
		/// <returns></returns>
		public static EntityCollection<GoalsRecord> ByDate(DateTime date)
		{
            // Only the year and month of the date are used, so any day in a month selects the same
            // goals. For example, 2020-03-17 becomes Yr 2020 and Mon 3.
            return EntityCollection<GoalsRecord>.LoadByFilter("ByDate", date.Year, date.Month);
		}

		#endregion
	}
}
