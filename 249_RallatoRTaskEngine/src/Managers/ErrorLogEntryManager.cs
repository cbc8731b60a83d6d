/*
 * Loads every recurring task error log entry, or deletes all of them, through the persistence
 * layer.
 */
using System.Collections;
using System.Collections.Generic;
using Rallato.PORep.RecurringTask;
using Rallato.Persist;

namespace Rallato.RTask.Engine.Managers
{
	internal class ErrorLogEntryManager
	{
		public IList GetLogEntries()
		{
			return EntityCollection<RTaskErrorLog>.LoadAll();
		}

		public void ClearEntries()
		{
			RTaskErrorLog.DeleteAllEntries();
		}
	}
}
