/*
 * Backs the recurring task screens. It builds the task list shown to the user, runs single tasks
 * and whole queues, edits, suspends and reorders queues, and talks to the scheduler service
 * through a CommunicationServicePipe. Changes that touch several rows share one transaction and
 * commit only when every step reports success. After the commit, a SubscriptionKey is published
 * through Execute. Several operations prompt the user through NewQueueForm or MessageBox.
 * DropTaskPlaceHolder adds a list entry for each queue that has no tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Rallato.AdminCore.Interface;
using Rallato.Common.Broker;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;
using Rallato.POAssist.RecurringTasks;
using Rallato.Persist;
using Rallato.Common.Misc;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.RTask.Engine.Data;
using Rallato.RTask.Engine.Forms;
using System.Windows.Forms;
using System.Threading;
using System.Runtime;
using System.Runtime.Remoting.Contexts;

namespace Rallato.RTask.Engine.Managers
{
	public partial class RecurringTaskBroker : RTaskBroker, IMonthEndBroker
	{
		/// <summary>
		/// Holds no connection of its own, because each scheduler call opens and closes its own
		/// proxy.
		/// </summary>
		private readonly CommunicationServicePipe _comServices;

		private bool IsTaskRunning;

		public RecurringTaskBroker()
		{
			this._comServices = new CommunicationServicePipe();
		}

		internal bool ComServiceIsRunning()
		{
			return this._comServices.IsServiceRunning();
		}

		internal TimeSpan? GetRunStartTime()
		{
			return this._comServices.GetRecurringTaskRunTime();
		}

		internal bool SetRunStartTime(TimeSpan? startTime)
		{
			return this._comServices.ScheduleTaskEngineRunTime(startTime);
		}

		/// <summary>
		/// Order matters for display: the real tasks from _allTasks come first, then one drop
		/// placeholder for each queue with no tasks, then a single create-new entry at the end. The
		/// list is a new copy on each call, so adding to it leaves _allTasks unchanged.
		/// </summary>
		private List<IScheduledTaskData> GetTaskListWithPlaceHolders()
		{
			var result = new List<IScheduledTaskData>(_allTasks);
			foreach (var item in GetListOfTasklessQueues())
			{
				result.Add(new DropTaskPlaceHolder(item));
			}

			result.Add(new CreateNewPlaceholderTaskData());
			return result;
		}

		/// <summary>
		/// Uses the first CloseoutMonth row the connection returns and formats it as the full month
		/// name and a four-digit year. An empty string means there is no closeout row.
		/// </summary>
		public string GetLastMonthClosed()
		{
			using (Connection con = Manager.GetNewConnection())
			{
				var lastCloseout = con.GetEntities<CloseoutMonth>().FirstOrDefault();
				if (lastCloseout != null)
				{
					var date = new DateTime((int)lastCloseout.Yr, (int)lastCloseout.Mon, 1);
					return date.ToString("MMMM yyyy");
				}

				return string.Empty;
			}
		}

		public List<IScheduledTaskData> GetScheduledTasks()
		{
			return GetTaskListWithPlaceHolders();
		}

		/// <summary>
		/// Rebuilds the whole list on every read. Drop placeholders report NotStarted, so they
		/// never count here or in ScheduledTaskHasSuccess.
		/// </summary>
		public bool ScheduledTaskHasErrors
		{
			get { return GetScheduledTasks().Any(t => (t.LogStatus == ELogStatus.Error || t.LogStatus == ELogStatus.CriticalError)); }
		}

		/// <summary>
		/// Warning counts as success, so a task that finished with warnings makes this true.
		/// </summary>
		public bool ScheduledTaskHasSuccess
		{
			get { return GetScheduledTasks().Any(t => t.LogStatus == ELogStatus.Completed || t.LogStatus == ELogStatus.Warning); }
		}

		/// <summary>
		/// Checks user rights before the component is asked for settings. A null component, denied
		/// rights or an exception all give false, with null settings and an empty description.
		/// currentSettingString lets an edit start from the saved settings, while new tasks pass
		/// null.
		/// </summary>
		private bool GetTemplateSettingsData(IRecurringTaskManager runMe, byte[] currentSettingString, out byte[] settingsString, out string description)
		{
			bool success = false;
			settingsString = null;
			description = string.Empty;

			if (runMe != null)
			{
				try
				{
					if (runMe.CheckUserRights())
					{
						success = runMe.GetRunSettingsString(currentSettingString, out settingsString, out description);
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("There was an error getting the setting string form the registered component : " + e.Message);
				}
			}
			return success;
		}

		/// <summary>
		/// Returns one of three states: null when no settings came from the template's component,
		/// false when saving or running failed or threw, and true when the newly inserted task ran.
		/// The inserted task is run through the four-argument RunTaskNow overload.
		/// </summary>
		public bool? RunTaskTemplateNow(object template)
		{
			TaskTemplateRecord taskTemplate = template as TaskTemplateRecord;
			bool success = false;

			try
			{
				var taskInstance = taskTemplate.GetTaskTemplateInstance();
				byte[] settingString = null;
				string description = null;

				if (GetTemplateSettingsData(taskInstance, null, out settingString, out description))
				{
					var taskToBeSaved = this.InsertTask(description, -1, true, settingString, taskTemplate.GUID, false);
					if (taskToBeSaved != null)
					{
						success = RunTaskNow(taskToBeSaved, false, false, true);
					}

				}
				else
				{
					return null;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Task Run Now failed : " + e.Message);
			}
			return success;
		}

		public bool CreateTaskForExistingQueue(int queueId, object taskTemplate)
		{
			return CreateNewQueForTaskTemplate((TaskTemplateRecord)taskTemplate, queueId);
		}

		public bool ChangeTaskQueue(int queueId, IScheduledTaskData taskData)
		{
			return ((ScheduledTaskData)taskData).ChangeQueueId(queueId, null);
		}

		/// <summary>
		/// Creates the new queue on the same transaction without publishing, and the task move
		/// commits only when it succeeds. An exception rolls back the queue creation as well. If
		/// the prompt is cancelled, newQueue is null and the method returns false.
		/// </summary>
		public bool ChangeTaskToNewQueue(IScheduledTaskData taskData)
		{
			bool success = false;
			if ((ScheduledTaskData)taskData != null)
			{
				using (Connection con = Manager.GetNewConnection())
				{
					con.Open(true);

					try
					{
						var newQueue = (RTaskQueue)this.CreateNewQueue(false, con);
						if (newQueue != null)
						{
							success = ((ScheduledTaskData)taskData).ChangeQueueId(newQueue.QueueId, con);
							if (success)
							{
								con.Commit();
							}
						}
					}
					catch (Exception e)
					{
						con.Rollback();
						Console.WriteLine("There was an error CreateNewQueForTaskTemplate : " + e.Message);
					}
					finally
					{
						con.Close();
					}
				}

			}
			return success;
		}

		public bool CreateNewQueueForTaskTemplate(object taskTemplate)
		{
			return CreateNewQueForTaskTemplate((TaskTemplateRecord)taskTemplate, 0);
		}

		public List<string> GetQueueNames()
		{
			List<string> result = new List<string>();
			foreach (var item in _existingQueues)
			{
				result.Add(item.Description);
			}
			return result;
		}

		public List<KeyValuePair<int, string>> GetQueueIdsAndNames()
		{
			List<KeyValuePair<int, string>> result = new List<KeyValuePair<int, string>>();
			foreach (var item in _existingQueues)
			{
				result.Add(new KeyValuePair<int, string>(item.QueueId, item.Description));
			}
			return result;
		}

		/// <summary>
		/// Swaps DisplayIndex values with the neighbouring queue in the chosen direction and saves
		/// both in one transaction, publishing a change only after the commit. For example, moving
		/// down from 3 when the next queue is at 5 leaves this queue at 5 and the other at 3.
		/// Returns false for an unknown id or a lone queue, and true without saving when there is
		/// no neighbour.
		/// </summary>
		public bool MoveUpDown(bool moveUp, int queueId)
		{
			IRTaskQueue me = FindQueueById(queueId);
			if (me == null)
				return false;

			// If there is only one queue, just return
			if (_existingQueues.Count == 1)
				return false;

			IRTaskQueue swapMe = moveUp ? GetPrevDisplayQueue(me) : GetNextDisplayQueue(me);
			if (swapMe == me)
				return true;

			bool success = false;

			// With equal indices a plain swap would change nothing, so a half step separates them.
			// Moving up with both at 4 leaves this queue at 4 and the neighbour at 4.5, which puts
			// this queue first.
			double origDispIndex = me.DisplayIndex;

			// If the index is the same add that fractional difference to my display index
			if (origDispIndex == swapMe.DisplayIndex)
				origDispIndex += moveUp ? .5 : -.5;


			me.DisplayIndex = swapMe.DisplayIndex;
			swapMe.DisplayIndex = origDispIndex;


			using (Connection con = Manager.GetNewConnection())
			{
				con.Open(true);

				try
				{
					success = (this.UpdateQueue(me, false, con) && this.UpdateQueue(swapMe, false, con));
					if (success)
					{
						con.Commit();
						this.Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), me, swapMe);
					}
					else
					{
						con.Rollback();
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("There was an error moving the queues position.  [" + e.Message + "]");
					con.Rollback();
				}
				finally
				{
					con.Close();
				}
			}
			return success;
		}

		/// <summary>
		/// Picks the nearest other queue at or above this one's DisplayIndex. First throws on an
		/// empty set and the catch returns me, which MoveUpDown treats as nothing to move.
		/// </summary>
		IRTaskQueue GetNextDisplayQueue(IRTaskQueue me)
		{
			try
			{
				return
					_existingQueues
					.FindAll(n => n.DisplayIndex >= me.DisplayIndex && me.QueueId != n.QueueId)
					.OrderBy(q => q.DisplayIndex)
					.ToList().First();
			}
			catch
			{
				return me;
			}
		}

		/// <summary>
		/// Mirrors GetNextDisplayQueue but takes the highest index at or below this one, returning
		/// me when there is none.
		/// </summary>
		IRTaskQueue GetPrevDisplayQueue(IRTaskQueue me)
		{
			try
			{
				return _existingQueues
					.FindAll(n => n.DisplayIndex <= me.DisplayIndex && me.QueueId != n.QueueId)
					.OrderByDescending(q => q.DisplayIndex)
					.ToList().First();
			}
			catch
			{
				return me;
			}
		}

		/// <summary>
		/// Returns null unless the dialog closes with OK. GetQueueNames supplies the existing queue
		/// names to the form.
		/// </summary>
		RTaskQueue PromptForNewQueue()
		{
			RTaskQueue item = (RTaskQueue)GetUnintializedQueue();
			if (NewQueueForm.Launch(item, GetQueueNames()) != DialogResult.OK)
			{
				item = null;
			}
			return item;
		}

		public IRTaskQueue CreateNewQueue(bool executeSubscription)
		{
			return CreateNewQueue(executeSubscription, null);
		}

		/// <summary>
		/// When insertion fails, a lookup by description on the same connection decides which
		/// message the user sees: a duplicate name or a general database error. In both cases the
		/// result is null, as it is when the prompt is cancelled.
		/// </summary>
		public IRTaskQueue CreateNewQueue(bool executeSubscription, IConnection con)
		{
			RTaskQueue item = PromptForNewQueue();

			if (item != null)
			{
				if (!InsertQueue(item, executeSubscription, con))
				{
					var existingQueue = RecurringTaskQueueRecord.LoadByDescription(item.Description, con);
					if (existingQueue.Count > 0)
					{
						MessageBox.Show("There is already a Queue with that name.  It could not be added.");
					}
					else
					{
						MessageBox.Show("There was an error adding the new queue to the database");
					}
					item = null;
				}
			}
			return item;
		}

		/// <summary>
		/// Settings are fetched from the template's component before any connection opens, so a
		/// cancelled or refused settings step writes nothing. When no queue matches queueId, the
		/// user is prompted for a new one. The queue and the task commit together, and the Added
		/// notification carries both.
		/// </summary>
		private bool CreateNewQueForTaskTemplate(TaskTemplateRecord template, int queueId)
		{
			bool success = false;
			var tmplate = (TaskTemplateRecord)template;
			var taskInstance = tmplate.GetTaskTemplateInstance();

			byte[] settingString = null;
			string description = null;

			if (taskInstance != null && GetTemplateSettingsData(taskInstance, null, out settingString, out description))
			{
				using (Connection con = Manager.GetNewConnection())
				{
					con.Open(true);

					try
					{
						IRTaskQueue queue = FindQueueById(queueId) ?? CreateNewQueue(false, con);
						IRTaskQueue newQueue = queue;

						if (newQueue != null)
						{
							var taskToBeSaved = this.InsertTask(description, newQueue.QueueId, false, settingString, tmplate.GUID, false, con);
							if (taskToBeSaved != null)
							{
								con.Commit();
								success = true;
								this.Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Added, EEntityType.Unknown), newQueue, taskToBeSaved);

							}
						}
					}
					catch (Exception e)
					{
						con.Rollback();
						Console.WriteLine("There was an error CreateNewQueForTaskTemplate : " + e.Message);
					}
					finally
					{
						con.Close();
					}
				}
			}
			return success;
		}

		/// <summary>
		/// The queue found by id goes to NewQueueForm and is saved with publishing only when the
		/// dialog returns OK. An unknown id returns false.
		/// </summary>
		public bool EditQueue(int queueId)
		{
			bool success = false;
			var source = FindQueueById(queueId);
			if(source != null)
			{ 
				if (NewQueueForm.Launch(source, GetQueueNames()) == DialogResult.OK)
				{
					success = UpdateQueue(source, true, null);
				}
			}
			return success;
		}

		/// <summary>
		/// Returns 0 both for an empty queue and when the id matches no RTaskQueue, because the
		/// failed lookup or cast is caught.
		/// </summary>
		public int QueueItemCount(int queueId)
		{
			try
			{
				return (FindQueueById(queueId) as RTaskQueue).Tasks.Count;
			}
			catch
			{
				return 0;
			}
		}

		public bool ResumeQueue(int queueId)
		{
			return SuspendResumeQueue(queueId, false);
		}

		public bool SuspendQueue(int queueId)
		{
			return SuspendResumeQueue(queueId, true);
		}

		/// <summary>
		/// Only tasks whose suspended flag differs from the target are changed and saved, all on
		/// one transaction, and resuming also resets ConsecutiveFails to 0. The loop stops at the
		/// first failed update and the transaction rolls back. On success, subscribers receive only
		/// the changed tasks. A queue whose tasks are all already in the target state commits
		/// nothing and returns true.
		/// </summary>
		private bool SuspendResumeQueue(int queueId, bool suspend)
		{
			bool result = true;
			IRTaskQueue theQueue = FindQueueById(queueId);

			using (Connection con = Manager.GetNewConnection())
			{
				con.Open(true);
				var tasks = new List<IScheduledTaskData>();
				foreach (var task in (theQueue as RTaskQueue).Tasks)
				{
					if (suspend != task.IsSuspended)
					{
						tasks.Add(task);
						(task as ScheduledTaskData).IsSuspended = suspend;
						if (!suspend)
						{
							(task as ScheduledTaskData).ConsecutiveFails = 0;
						}
						result = this.UpdateTask(task, con, false);
						if (!result)
						{
							break;
						}
					}
				}
				if (result)
				{
					con.Commit();
					this.Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), tasks.ToArray());
				}
				else
				{
					con.Rollback();
				}
			}
			return result;
		}


		/// <summary>
		/// Deletes the ScheduledTaskData passed in. Any other argument returns false without
		/// touching the database.
		/// </summary>
		public bool DeleteQueue(object taskData)
		{
			bool result = false;
			if (taskData is ScheduledTaskData)
			{
				result = this.DeleteTask((ScheduledTaskData)taskData, null);
			}

			return result;
		}


		/// <summary>
		/// The component receives the task's saved settings and returns replacement settings and a
		/// description, which overwrite the task before it is saved. Any failure, including a
		/// template that cannot be found, returns false.
		/// </summary>
		public bool EditScheduledTask(object task)
		{
			bool result = false;
			try
			{
				var setting = (ScheduledTaskData)task;

				var templateRec = FindTemplateByGUID(setting.TemplateGUID);
				var taskAssembly = templateRec.GetTaskTemplateInstance();

				string description;
				byte[] data;

				if (GetTemplateSettingsData(taskAssembly, setting.TaskSettings, out data, out description))
				{
					setting.Description = description;
					setting.TaskSettings = data;
					if (this.UpdateTask(setting, null))
					{
						result = true;
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Task Run Now failed : " + e.Message);
			}

			return result;
		}

		/// <summary>
		/// Flips IsSuspended on the object and saves it through UpdateTask, returning that result.
		/// ToggleRunOnce follows the same pattern for RunOnce.
		/// </summary>
		public bool ToggleSuspendTask(object task)
		{
			var task_d = (ScheduledTaskData)task;
			task_d.IsSuspended = !task_d.IsSuspended;
			return this.UpdateTask(task_d, null);
		}

		public bool ToggleRunOnce(object task)
		{
			var task_d = (ScheduledTaskData)task;
			task_d.RunOnce = !task_d.RunOnce;
			return this.UpdateTask(task_d, null);
		}

		/// <summary>
		/// Runs the queue's unsuspended tasks in ascending Priority with a one second pause between
		/// them, and stops at the first task that fails. Run-once tasks that ran successfully are
		/// gathered and published as Deleted in a single notification at the end. Returns true for
		/// an unknown id or a queue with nothing to run.
		/// </summary>
		public bool RunQueueTasks(int queueId)
		{
			bool success = true;
			var task = (RTaskQueue)FindQueueById(queueId);
			if (task != null)
			{
				var notRun = new List<IScheduledTaskData>();
				foreach (var item in task.Tasks.Where(t => !t.IsSuspended).OrderBy(n => n.Priority))
				{
					success = this.RunTaskNow(item);
					if (item.RunOnce)
					{
						if (success)
						{
							notRun.Add(item);
						}
					}
					if (!success)
						break;
					Thread.Sleep(1000);
				}

				if (notRun.Count > 0)
				{
					// Wraps the array in an object array so that it reaches Execute as one
					// argument rather than being spread out as separate arguments.
					this.Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Unknown), new object[] { notRun.ToArray() });
				}
			}

			return success;
		}

		/// <summary>
		/// Resolves the template by GUID and asks its component for the rights check, so a template
		/// that cannot be found also ends in the catch.
		/// </summary>
		private bool CheckForUserRights(IScheduledTaskData task)
		{
			try
			{
				var taskTemp = FindTemplateByGUID(task.TemplateGUID);
				return taskTemp.GetTaskTemplateInstance().CheckUserRights();
			}
			catch (Exception e)
			{
				Console.WriteLine("Couldn't verify the user rights defaulting to false : " + e.Message);
				// When rights cannot be checked the task is not allowed to proceed.
				return false;
			}
		}

		/// <summary>
		/// Runs one task through the four-argument overload with the first two flags set and the
		/// third cleared, the reverse of the pattern RunTaskTemplateNow uses.
		/// </summary>
		public bool RunTaskNow(object task)
		{
			return RunTaskNow(task, true, true, false);
		}

		/// <summary>
		/// Orders the task list: create-new entries go last, tasks with queue id 0 go after the
		/// others, and the rest follow their queues' DisplayIndex. For example, tasks in queues at
		/// indices 2 and 5 compare as negative. When a queue cannot be found or an item is not a
		/// task, the pair compares as equal.
		/// </summary>
		public int CompareScheduledTasks(object itemx, object itemy)
		{
			int result = 0;
			if (itemx is CreateNewPlaceholderTaskData)
			{
				return 1;
			}
			if (itemy is CreateNewPlaceholderTaskData)
			{
				return -1;
			}
			if ((itemx is IScheduledTaskData) && (itemy is IScheduledTaskData))
			{
				int queueId = (itemx as IScheduledTaskData).QueueId;
				if (queueId == 0)
				{
					return 1;
				}

				IRTaskQueue firstQueue = this.FindQueueById(queueId);
				if (firstQueue != null)
				{
					queueId = (itemy as IScheduledTaskData).QueueId;

					if (queueId == 0)
					{
						return -1;
					}

					IRTaskQueue secondQueue = this.FindQueueById(queueId);
					if (secondQueue != null)
					{
						return firstQueue.DisplayIndex.CompareTo(secondQueue.DisplayIndex);
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Uses the same run loop as RunQueueTasks over the temporary task list, but without the
		/// run-once notification. Returns true when nothing is pending.
		/// </summary>
		public bool RunTempQueueTasksNow()
		{
			bool success = true;
			if (_tempTasks.Count > 0)
			{
				foreach (var task in _tempTasks.Where(t => !t.IsSuspended).OrderBy(n => n.Priority))
				{
					success = RunTaskNow(task);
					if (!success)
						break;
					Thread.Sleep(1000);
				}
			}
			return success;
		}

		/// <summary>
		/// Returns a template only when exactly one has the GUID. No match, or more than one, gives
		/// null.
		/// </summary>
		public TaskTemplateRecord GetTaskTemplateByGUID(string guid)
		{
			var tasktemplate = from t in TaskTemplates as List<TaskTemplateRecord>
							   where t.GUID == guid
							   select t;

			if (tasktemplate.Count() == 1)
			{
				return tasktemplate.First();
			}

			return null;

		}

		/// <summary>
		/// Explicit interface member that forwards to the base class's temporary queue method.
		/// </summary>
		void IMonthEndBroker.AddTaskTemplateToTemporaryQueue(string desc, byte[] settingsData, string guid)
		{
			base.AddTaskTemplateToTemporaryQueue(desc, settingsData, guid);
		}
	}

	/// <summary>
	/// List entry that stands for a queue with no tasks, giving the user a target to drag a report
	/// or task onto. Its queue name and id come from the wrapped queue. Every other member is
	/// fixed, including Priority 999 and NotStarted status.
	/// </summary>
	public class DropTaskPlaceHolder : IScheduledTaskData
	{
		private IRTaskQueue _queue;
		internal DropTaskPlaceHolder(IRTaskQueue queue)
		{
			_queue = queue;
		}

		public System.Drawing.Bitmap Glyph
		{
			get { return RTask.Engine.Properties.Resources.Add_Task_64; }
		}

		public string TemplateGUID => string.Empty;

		public string Title
		{
			get { return "Add Task"; }
		}

		public string Description
		{
			get { return "Drag a Report or task here to create a new queue"; }
		}

		public bool IsSuspended
		{
			get { return false; }
		}

		public bool RunOnce
		{
			get { return false; }
		}

		public int TaskId => 0;

		public virtual string QueueName => _queue.Description;

		public virtual int QueueId => _queue.QueueId;

		public int Priority => 999;

		public ELogStatus LogStatus => ELogStatus.NotStarted;

		public byte[] TaskSettings => null;

		public DateTime? LastRun => null;
	}
}
