/*
 * Carries one status entry with a date, message and numeric status, whose ColumnMapping attributes
 * name the statusdate, message and status columns.
 */
using System;
using Rallato.Persist;

namespace Pelnero.BillingStatements.Entities.History {
	public class StatusRec {
		[ColumnMapping("statusdate")]
		public DateTime StatusDate { get; set; }

		[ColumnMapping("message")]
		public string Message { get; set; }

		[ColumnMapping("status")]
		public int Status { get; set; }
	}
}
