/*
 * Declares looking up task templates by GUID, adding them to a temporary queue, and running the
 * queued tasks.
 */
using Rallato.PORep.RecurringTask;
namespace Rallato.RTask.Engine.Managers
{
	public interface IMonthEndBroker
	{
		bool RunTempQueueTasksNow();
		TaskTemplateRecord GetTaskTemplateByGUID(string guid);
		void AddTaskTemplateToTemporaryQueue(string desc, byte[] settingsData, string guid);
	}
}
