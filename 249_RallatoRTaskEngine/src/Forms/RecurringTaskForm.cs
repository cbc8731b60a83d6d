/*
 * Lets the user schedule recurring tasks: the left list shows task templates and the right list
 * shows scheduled tasks grouped by queue, both filled from a RecurringTaskBroker. The constructor
 * subscribes four broker notifications (caches loaded, added, deleted, changed), and each one
 * reloads or patches the lists. User actions from drag and drop, context menus and toolbar buttons
 * call broker methods rather than editing the lists directly. Context menus pass state through
 * their Tag properties: right-click and Opening handlers store a row model, template or queue id
 * there, and the Click handlers read it back. Group collapsed flags and form layout go through the
 * settings engine, and the Close button writes back the processing start time before saving
 * settings.
 */
using Rallato.Common.Broker;
using Rallato.Common.Helpers;
using Rallato.Shared.Nondb;
using Rallato.SettingsEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.Misc;
using Rallato.RTask.Engine.Controls;
using Rallato.RTask.Engine.Controllers;
using Rallato.RTask.Engine.Managers;
using Rallato.PORep.RecurringTask;
using Rallato.POAssist.RecurringTasks;
using Rallato.RTask.Engine.Properties;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;

namespace Rallato.RTask.Engine.Forms
{
    /// <summary>
    /// Implements ISettingEngineAware so the settings engine can read state through GetSaveSettings
    /// and push it back through ApplySavedSettings. Load and the Close button trigger these calls
    /// under SettingsKey.
    /// </summary>
    public class RecurringTaskForm : Form, ISettingEngineAware
    {
        #region Fields

        /// <summary>
        /// Set in RecurringTaskForm_Load from the "RTask.MEImprove" feature flag. When it is false
        /// the extra toolbar controls are hidden and the selection handlers leave buttonAdd and
        /// buttonUnschedule alone.
        /// </summary>
        private bool useImproved;
        /// <summary>
        /// Created in the constructor. Every data read and every change made by this form goes
        /// through this broker.
        /// </summary>
        RecurringTaskBroker _broker = null;
        /// <summary>
        /// True while a dialog opened from a double-click is showing.
        /// AvailTaskWelvavel_CellEditStarting uses it to refuse a second launch, and both edit
        /// handlers reset it in finally.
        /// </summary>
        private bool cellEditing = false;
        /// <summary>
        /// Start time read from the broker when the caches load. CloseButton_Click compares against
        /// it to decide whether to write a new time. Null means no time was stored, so close always
        /// writes.
        /// </summary>
        private TimeSpan? _orginalTaskRunTime;
        /// <summary>
        /// Settings array kept from ApplySavedSettings. ApplyGroupCollapsedFlags can then reapply
        /// the group flags after each Populate, not just once at load.
        /// </summary>
        private SettingsArray savedSettings;

        /// <summary>
        /// Key of the user settings file. The same key is used for ApplySettingFile in Load and
        /// GenerateSettingFile in CloseButton_Click, so the two must stay equal.
        /// </summary>
        private const string SettingsKey = "RecurringTask";

        /// <summary>
        /// These strings are assigned as Tag values to menu items in InitializeComponent, and
        /// FindMenuItemByTagString looks those items up by them ignoring case. Renaming one side
        /// breaks the lookup, and the menu then does not get filled.
        /// </summary>
        private const string RunSelectedTaskMenuItemTagString = "RunSelectedTask";
        private const string RunQueueSubMenuItemTagString = "RunQueueSubmenu";
        private const string DeleteSelectedTaskMenuItemTagString = "DeleteSelectedTask";
        private const string DeleteQueueSubMenuItemTagString = "DeleteQueueSubmenu";
        private const string EditTaskQueueSubMenuItemTagString = "EditTaskQueue";
        private const string EditSelectedTaskMenuItemTagString = "EditSelectedTask";
        private const string ToggleSelectedPauseResumeTaskMenuItemTagString = "ToggleSelectedTaskPauseResume";
        private const string PauseQueueSubMenuItemTagString = "PauseQueueSubMenu";
        private const string ResumeQueueSubMenuItemTagString = "ResumeQueueSubMenu";

        #endregion

        #region Construction and close

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public RecurringTaskForm()
        {
            // Must come first, because every following line uses controls that this call creates.
            InitializeComponent();

	        // Swaps the designer's tile renderer and size for TaskTemplateRenderer at 500x60. Load
	        // later casts ItemRenderer back to TaskTemplateRenderer.
	        SetWelvavelControlToCustomRender(_availableTasksWelvavel);
	        SetWelvavelControlToCustomRender(_scheduledTaskWelvavel);


	        // The queue search bar filters the scheduled task list.
	        this._queueSearchBar.BoundControl = _scheduledTaskWelvavel;

	        // Templates sort by title and are always grouped by category.
	        _availableTasksWelvavel.PrimarySortColumn = this._templateTitleColumn;

	        this._availableTasksWelvavel.AlwaysGroupByColumn = this._templateCatColumn;

	        _scheduledTaskWelvavel.PrimarySortOrder = SortOrder.Ascending; // order of properties is important unfortunetly
	        _scheduledTaskWelvavel.PrimarySortColumn = _queueTaskTitleColumn;

	        // Scheduled tasks are grouped by queue name. BeforeCreatingGroups supplies the
	        // comparers that order those groups and their rows.
	        this._scheduledTaskWelvavel.AlwaysGroupByColumn = this._queueTemplateColumn;
	        _scheduledTaskWelvavel.BeforeCreatingGroups += ScheduledTaskWelvavel_BeforeCreatingGroups;

	        // A double-click raises CellEditStarting. Both handlers cancel the in-place edit and
	        // open a dialog instead.
	        _availableTasksWelvavel.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
	        _scheduledTaskWelvavel.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;


	        _broker = new RecurringTaskBroker();
            // Each entity operation goes to its own handler. The handlers receive the affected
            // models in the object[] argument, which may be null or empty.
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.CacheLoadComplete, EEntityType.Unknown), Manager_OnCachesLoaded);
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Unknown), Manager_OnDelete);
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Added, EEntityType.Unknown), Manager_OnAdded);            
            _broker.Subscribe(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), Manager_OnUpdate);

            // Runs the full refresh once right away, with null arguments, so the lists, start time
            // and last closed month appear without waiting for a broker notification.
            Manager_OnCachesLoaded(null, null);

            _availableTasksWelvavel.SettingsEngineSuspended = true;
            _scheduledTaskWelvavel.SettingsEngineSuspended = true;
        }

        /// <summary>
        /// Full refresh. It reloads both lists, warns when the service is down, reads the start
        /// time into the picker, selects the first row of each list and shows the last closed
        /// month. The key and data arguments are not read, which lets the constructor pass nulls.
        /// </summary>
        private void Manager_OnCachesLoaded(SubscriptionKey key, object[] data)
        {
            Populate();
            // When the communication service is not running, the picker gets a yellow warning icon
            // with a message and is disabled, so no new start time can be picked.
            if (!_broker.ComServiceIsRunning())
            {
                RallatoErrorProvider rallatoError = new RallatoErrorProvider();              
                rallatoError.Icon = Resources.exclaimation_mark_YELLOW;
                rallatoError.SetError(_startdateTimePicker, "The Pelnero Communication service isn't running.");
                _startdateTimePicker.Enabled = false;
            }
     
            // Kept so CloseButton_Click can tell whether the user changed the time.
            _orginalTaskRunTime = _broker.GetRunStartTime();
            
            // With no stored time the picker defaults to 2:30 AM. The picker shows only hh:mm tt,
            // so the date part, today, is never used beyond TimeOfDay.
            if (!_orginalTaskRunTime.HasValue)
            {
                _startdateTimePicker.Value = DateTime.Today.Add(new TimeSpan(2, 30, 0));
            }
            else
            {
                _startdateTimePicker.Value = DateTime.Today.Add(_orginalTaskRunTime.Value);
            }

            // Tutor mode also disables the picker, even when the service is running.
            if (RegFuncs.InTutorMode())
            {
                this._startdateTimePicker.Enabled = false;
            }


            // Selects the first row in display order. The null-conditional leaves the selection
            // null when a list is empty.
            _availableTasksWelvavel.SelectedObject = _availableTasksWelvavel.GetNthItemInDisplayOrder(0)?.RowObject;
            _scheduledTaskWelvavel.SelectedObject = _scheduledTaskWelvavel.GetNthItemInDisplayOrder(0)?.RowObject;

            // Shows the broker's text for the last closed month. ButtonCloseMonth_Click refreshes
            // the same label.
            labelLastMonthClosed.Text = _broker.GetLastMonthClosed();

        }

        /// <summary>
        /// Reloads everything. Then, if exactly one scheduled task was reported, it reselects that
        /// task and scrolls to it. With two items, or a non-task item, the selection stays as
        /// Populate left it.
        /// </summary>
        private void Manager_OnUpdate(SubscriptionKey key, object[] data)
        {
	        Populate();

	        if (data != null && data.Length == 1 && data[0] is IScheduledTaskData)
	        {
		        this._scheduledTaskWelvavel.SelectedObject = data[0];
		        this._scheduledTaskWelvavel.EnsureVisible(_scheduledTaskWelvavel.SelectedIndex);
	        }
        }

        /// <summary>
        /// Handles additions without a full reload where it can, then restores or moves the
        /// scheduled list's selection. The original index is captured before any reload so it can
        /// serve as a fallback.
        /// </summary>
        private void Manager_OnAdded(SubscriptionKey key, object[] data)
        {
            int originalIndex = _scheduledTaskWelvavel.SelectedIndex;
            int newIndex = -1;

            // Null or empty data gives no hint of what changed, so both lists reload and the
            // selection is left alone.
            if (data == null || data.Length == 0)
            {
                Populate();
                return;
            }
            else
            {
                // A template is added to the available list and the loop goes on. A queue or
                // scheduled task reloads only the scheduled list, once, then stops, because the
                // reload already contains every added item. Any other model triggers a full
                // reload.
                foreach (object model in data)
                {
                    if (model is ITaskTemplate)
                    {
                        _availableTasksWelvavel.AddObject(model);
	                    newIndex = _scheduledTaskWelvavel.IndexOfObject(model);
                    }
                    else if (model is IRTaskQueue || model is IScheduledTaskData)
                    {
                        PopulateScheduledWelvavelControl();                        
                        newIndex = GetIndexOfSelectedItem(model, data);
                        break;
                    }
                    else
                    {
                        Populate();
                        break;
                    }
                }
            }

            // Falls back to the row selected before the change. If both indexes are -1, the
            // selection is not touched. Example: adding a template to an empty list leaves
            // newIndex -1 and originalIndex -1, so nothing is selected.
            if (newIndex == -1)
            {
                newIndex = originalIndex;
            }
            if (newIndex != -1)
            {
                this._scheduledTaskWelvavel.SelectedIndex = newIndex;
                this._scheduledTaskWelvavel.EnsureVisible(newIndex);
            }

        }


        /// <summary>
        /// Picks the row to select after an addition. For a lone queue it selects the first row
        /// carrying that queue's id. Otherwise it selects the added item itself, or the first item
        /// in the batch that appears in the list, or returns -1.
        /// </summary>
        private int GetIndexOfSelectedItem(object addedItem, object[] allItems)
        {
            if (addedItem is IRTaskQueue && allItems.Length == 1) //there are no tasks
            {
                List<IScheduledTaskData> taskQueues = new List<IScheduledTaskData>();
                // Cast requires every row object in the scheduled list to implement
                // IScheduledTaskData, otherwise it throws InvalidCastException.
                taskQueues.AddRange(_scheduledTaskWelvavel.Objects.Cast<IScheduledTaskData>());

                // Find returns null when no row has this QueueId, and IndexOfObject then decides
                // the result.
                IScheduledTaskData queueTask = taskQueues.Find(n => n.QueueId == (addedItem as IRTaskQueue).QueueId);
                return _scheduledTaskWelvavel.IndexOfObject(queueTask);
            }
            else //figure it out based on task
            {
                // Example: data = [queue, task]. The queue is not a row, so this gives -1. The
                // loop then tries the queue (-1) and the task (say 4), and returns 4.
                int result = _scheduledTaskWelvavel.IndexOfObject(addedItem);
                if (result == -1)
                {
                    foreach (var obj in allItems) //just tyring to run down an empty queue.
                    {
                        result = _scheduledTaskWelvavel.IndexOfObject(obj);
                        if (result != -1)
                            return result;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Removes deleted models from the lists without reloading. Templates leave the available
        /// list, scheduled tasks leave the scheduled list, and a queue removes every row with its
        /// QueueId before the loop stops. Null or empty data, or an unknown model type, reloads
        /// both lists.
        /// </summary>
        private void Manager_OnDelete(SubscriptionKey key, object[] data)
        {
            if (data == null || data.Length == 0)
            {
                Populate();
                return;
            }

            foreach (object model in data)
            {
                if (model is ITaskTemplate)
                {
                    _availableTasksWelvavel.RemoveObject(model);                    
                }
                else if (model is IRTaskQueue)
                {
                    foreach (IScheduledTaskData task in _scheduledTaskWelvavel.Objects)
                    {
                        if (task.QueueId == (model as IRTaskQueue).QueueId)
                            _scheduledTaskWelvavel.RemoveObject(task);
                    }
                    break;
                }
                else if (model is IScheduledTaskData)
                {
                    _scheduledTaskWelvavel.RemoveObject(model);                    
                }
                else
                {
                    Populate();
                    break;
                }
            }
        }


        /// <summary>
        /// Installs the comparers used when the scheduled list builds its groups. Groups are
        /// ordered by a GroupComparer built from the broker, and rows within a group by
        /// ScheduledItemComparer.
        /// </summary>
        private void ScheduledTaskWelvavel_BeforeCreatingGroups(object sender, CreateGroupsEventArgs e)
        {
	        e.Parameters.GroupComparer = new GroupComparer(_broker);
            e.Parameters.ItemComparer = new ScheduledItemComparer();
        }


        #endregion

        #region utility methods

        /// <summary>
        /// Both lists share this renderer setup. RecurringTaskForm_Load sets UseImprovedMonthEnd on
        /// it through an as-cast, so another renderer type here would leave that cast null.
        /// </summary>
        private void SetWelvavelControlToCustomRender(WelvavelControl welvavelControl)
        {
            welvavelControl.ItemRenderer = new TaskTemplateRenderer();
            welvavelControl.TileSize = new Size(500, 60);
        }

        #endregion


        /// <summary>
        /// Launches the recurring tasks form
        /// </summary>
        public static void Launch()
        {
            // The form opens only when the current user holds LaunchScheduledTasks. Otherwise the
            // method returns without any message.
            if (Password.CheckRights(EPermission.LaunchScheduledTasks))
            {
                Application.EnableVisualStyles();
                RecurringTaskForm frm = new RecurringTaskForm();
                // Shown modally, so Launch returns only after the form closes.
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Full reload of both lists from the broker, each sorted after SetObjects. The saved
        /// collapsed flags are then reapplied to whatever groups exist after the reload.
        /// </summary>
        private void Populate()
        {
            PopulateScheduledWelvavelControl();
            _availableTasksWelvavel.SetObjects(_broker.TaskTemplates);
            _availableTasksWelvavel.Sort();
	        ApplyGroupCollapsedFlags();
        }

        /// <summary>
        /// Reloads only the scheduled list. Manager_OnAdded uses it when a queue or task is added,
        /// so the template list is not rebuilt.
        /// </summary>
        private void PopulateScheduledWelvavelControl()
        {
            _scheduledTaskWelvavel.SetObjects(_broker.GetScheduledTasks());
            _scheduledTaskWelvavel.Sort();
        }

        #region close

        /// <summary>
        /// Writes the start time only when none was stored or when the picker differs from the
        /// stored value. Example: stored 02:30 and picker 02:30 means no broker call; picker 03:00
        /// sends 03:00. A failed write shows a warning, but settings are still saved and the form
        /// still closes.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            bool start_set = true;
            if (!_orginalTaskRunTime.HasValue)
            {
                start_set = _broker.SetRunStartTime(_startdateTimePicker.Value.TimeOfDay);
            }
            else if (_orginalTaskRunTime.HasValue)
            {
                // Compares a TimeSpan? with a TimeSpan through C#'s lifted != operator.
                if (_orginalTaskRunTime != _startdateTimePicker.Value.TimeOfDay)
                {
                    start_set = _broker.SetRunStartTime(_startdateTimePicker.Value.TimeOfDay);
                }
            }

            if (!start_set)
            {
                MessageBox.Show("Unable to update the task schedule.\nRestarting the Pelnero Communication Service may fix the issue.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Saves layout and group flags through GetSaveSettings under the same key Load reads.
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, SettingsKey, ESettingFileType.User);

            this.Close();
        }

        /// <summary>
        /// Opens the error log. It then has the broker reload its log state and redraws the status
        /// icon beside the View Log button.
        /// </summary>
        private void ViewLogButton_Click(object sender, EventArgs e)
        {
            ErrorLogForm.Launch();
            _broker.RefreshLogs();
            UpdateLogErrorProvider();
        }

        /// <summary>
        /// Clears the old icon first so a stale state never remains. Errors take priority and show
        /// a red mark. Success with no errors shows a checkmark. With neither, no icon is shown.
        /// </summary>
        private void UpdateLogErrorProvider()
        {
            errorProvider1.Clear();

            bool hasErrors = _broker.ScheduledTaskHasErrors;
            bool hasSuccess = _broker.ScheduledTaskHasSuccess;

            if (!hasErrors && hasSuccess)
            {
                errorProvider1.Icon = Resources.checkmark_icon;
                errorProvider1.SetError(_viewLogButton, "All task have completed successfully");
            }
            else if (hasErrors)
            {
                errorProvider1.Icon = Resources.exclaimation_mark_RED;
                errorProvider1.SetError(_viewLogButton, "One or more scheduled tasks has encountered an error");
            }

        }

        #endregion

        #region drag and drop events

        /// <summary>
        /// Returns the first model of an OLVDataObject drag, or null for other drag data or an
        /// empty model list. When several rows are dragged, only the first is used.
        /// </summary>
        private object GetDraggedObject(ModelDropEventArgs e)
        {

	        if (e.DataObject is OLVDataObject &&
	            ((OLVDataObject) e.DataObject).ModelObjects != null &&
	            ((OLVDataObject) e.DataObject).ModelObjects.Count > 0)
	        {

		        return ((OLVDataObject) e.DataObject).ModelObjects[0];
	        }

	        return null;

        }

        /// <summary>
        /// A template shows a copy cursor, since the template stays in its list, and a scheduled
        /// task shows a move cursor. Anything else leaves Effect as it was.
        /// </summary>
        private void QueuesWelvavel_ModelCanDrop(object sender, ModelDropEventArgs e)
        {
            object sourceModel = GetDraggedObject(e);
            if (sourceModel is TaskTemplateRecord)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (sourceModel is IScheduledTaskData)
            {
                e.Effect = DragDropEffects.Move;
            }

        }

        /// <summary>
        /// Maps source and target to a broker call. The lists are not changed here. A template
        /// dropped on the create-new placeholder or on empty space starts a new queue, and on a
        /// task it joins that task's queue. A task can move to a new queue, a DropTaskPlaceHolder's
        /// queue, or another task's queue.
        /// </summary>
        private void QueuesWelvavel_ModelDropped(object sender, ModelDropEventArgs e)
        {
            object sourceModel = GetDraggedObject(e);
            if (sourceModel is TaskTemplateRecord)
            {
                // The placeholder and null checks come first, so those targets never reach the
                // IScheduledTaskData branch.
                if (e.TargetModel is CreateNewPlaceholderTaskData || e.TargetModel == null)
                {
                    _broker.CreateNewQueueForTaskTemplate(sourceModel);
                }
                else if (e.TargetModel is IScheduledTaskData)
                {
                    _broker.CreateTaskForExistingQueue((e.TargetModel as IScheduledTaskData).QueueId, sourceModel);
                }
            }
            else if (sourceModel is IScheduledTaskData)
            {
                if (e.TargetModel is CreateNewPlaceholderTaskData || e.TargetModel == null)
                {
                    _broker.ChangeTaskToNewQueue((sourceModel as IScheduledTaskData));
                }
                else if (e.TargetModel is DropTaskPlaceHolder)
                {
                    _broker.ChangeTaskQueue((e.TargetModel as DropTaskPlaceHolder).QueueId, sourceModel as IScheduledTaskData);
                }
                else if (e.TargetModel is IScheduledTaskData)
                {
                    _broker.ChangeTaskQueue((e.TargetModel as IScheduledTaskData).QueueId, sourceModel as IScheduledTaskData);
                }
            }
        }

        #endregion

        #region queue events

        /// <summary>
        /// The first pass tags each group with the QueueId of its first row. The second pass sets
        /// the group's task link: "Create New Queue" for a group with no tag or queue id 0, and
        /// "Edit" for the rest. ShowEditQueueContextMenu and ScheduledTaskWelvavel_CellRightClick
        /// later read these tags.
        /// </summary>
        private void ScheduledTaskWelvavel_AboutToCreateGroups(object sender, CreateGroupsEventArgs e)
        {
            foreach (var group in e.Groups)
            {
                if (group.Items[0].RowObject is IScheduledTaskData)
                {
                    group.Tag = ((IScheduledTaskData)group.Items[0].RowObject).QueueId;
                }
            }

            foreach (var group in e.Groups)
            {
                // Tags are only ever set to int queue ids, so the cast is safe once the null check
                // passes.
                if (group.Tag == null || (int)group.Tag == 0)
                {
                    group.Task = "Create New Queue";
                }
                else
                {
                    group.Task = "Edit";
                }
            }
        }

        /// <summary>
        /// Asks the broker to create a queue, passing true. Both the group task link and the group
        /// menu's New Queue item use this.
        /// </summary>
        private void CreateNewQue()
        {
            _broker.CreateNewQueue(true);
        }

        private void EditQueue(int queueId)
        {
            _broker.EditQueue(queueId);            
        }

        /// <summary>
        /// The group's header text, not its tag, decides the action. A header equal to
        /// CreateNewPlaceholderTaskData.ADD_QUE_NAME creates a queue, and every other group gets
        /// the edit menu at the cursor.
        /// </summary>
        private void ScheduledTaskWelvavel_GroupTaskClicked(object sender, GroupTaskClickedEventArgs e)
        {
            if (e.Group.Header == CreateNewPlaceholderTaskData.ADD_QUE_NAME)
            {
                this.CreateNewQue();
            }
            else
            {
                this.ShowEditQueueContextMenu(e.Group);
            }
        }

        /// <summary>
        /// Builds a new menu on each click: Edit Queue, then suspend and resume entries for the
        /// whole queue, then a toggle for the selected task when it belongs to this queue.
        /// </summary>
        private void ShowEditQueueContextMenu(OLVGroup group)
        {
            // Tag is the QueueId set in ScheduledTaskWelvavel_AboutToCreateGroups.
            int queueId = (int)group.Tag;
            // Rows whose model is not ScheduledTaskData map to null and are filtered out. The
            // query is lazy, and AddSuspendResumeQueueItems evaluates it once for Count and once
            // for each Any.
            IEnumerable<ScheduledTaskData> taskDatas = group.Items.Select(item =>
            {
                if (item.RowObject is ScheduledTaskData)
                {
                    return (ScheduledTaskData) item?.RowObject;
                }

                return null;
            }).Where(item => item != null);

            ContextMenuStrip menu = new ContextMenuStrip();
            // The lambda captures queueId, so the item acts on this queue however the tags change
            // later.
            menu.Items.Add("Edit Queue", null, (_, a) => EditQueue(queueId));
            this.AddSuspendResumeQueueItems(menu, taskDatas, queueId);
            this.AddSuspendResumeTaskItem(menu, queueId);
            menu.Show(Cursor.Position);
        }

        /// <summary>
        /// Adds a separator only when the queue has tasks. Suspend Queue appears if any task is
        /// active, and Resume Queue if any is suspended. Example: three tasks with one suspended
        /// show both items; an empty queue shows neither.
        /// </summary>
        private void AddSuspendResumeQueueItems(ContextMenuStrip menu, IEnumerable<ScheduledTaskData> tasks, int queueId)
        {
            if (tasks.Count() > 0)
            {
                menu.Items.Add(new ToolStripSeparator());
            }

            //If any are active, enable suspend.  If all are suspended, enable resume
            if (tasks.Any(task => !task.IsSuspended))
            {
                menu.Items.Add(this.GetScheduledTaskWelvavelQueueTsi("Suspend Queue", _broker.SuspendQueue, queueId));
            }

            if (tasks.Any(task => task.IsSuspended))
            {
                menu.Items.Add(this.GetScheduledTaskWelvavelQueueTsi("Resume Queue", _broker.ResumeQueue, queueId));
            }
        }

        /// <summary>
        /// Adds the toggle only when the selected row is a ScheduledTaskData in this queue. The
        /// label reflects the task's current state, for example "Resume Selected Task" when it is
        /// suspended.
        /// </summary>
        private void AddSuspendResumeTaskItem(ContextMenuStrip menu, int queueId)
        {
            ScheduledTaskData task  = _scheduledTaskWelvavel.SelectedObject as ScheduledTaskData;
            if (task != null && task.QueueId == queueId)
            {
                menu.Items.Add(new ToolStripSeparator());
                string action = (task.IsSuspended ? "Resume" : "Suspend") + " Selected Task";
                menu.Items.Add(this.GetScheduledTaskWelvavelQueueTsi(action, _broker.ToggleSuspendTask, task));
            }
        }

        /// <summary>
        /// Creates a menu item that calls func(param) on click and then redraws the scheduled list.
        /// The bool the broker returns is ignored. T is int for queue actions and the task type for
        /// the task toggle.
        /// </summary>
        private ToolStripItem GetScheduledTaskWelvavelQueueTsi<T>(string text, Func<T, bool> func, T param)
        {
            ToolStripMenuItem tsi = new ToolStripMenuItem(text);
            tsi.Click += (sender, e) =>
            {
                func(param);
                _scheduledTaskWelvavel.Refresh();
            };

            return tsi;
        }

        #endregion

        #region queue item event

        /// <summary>
        /// On a task row it stores the model in the item menu's Tag and shows that menu.
        /// Placeholder rows get no menu. On a click with no row, it stores the group's queue id and
        /// shows the group menu when the id is not 0.
        /// </summary>
        private void ScheduledTaskWelvavel_CellRightClick(object sender, CellRightClickEventArgs e)
        {
	        if (e.Model is IScheduledTaskData)
	        {
		        //Don't show context menu for drop target placeholders
		        if (!(e.Model is DropTaskPlaceHolder))
		        {
			        _queueItemContextMenu.Tag = e.Model;
			        e.MenuStrip = _queueItemContextMenu;
		        }
	        }
	        else if (e.Model == null)
	        {
		        // A click outside any group gives a null HitTest.Group, and a group without a tag
		        // fails the unboxing cast. Both throw, and the catch then shows no menu.
		        try
		        {
			        _queueGroupContextMenu.Tag = e.HitTest.Group.Tag;
			        if ((int) _queueGroupContextMenu.Tag != 0)
				        e.MenuStrip = _queueGroupContextMenu;
		        }
		        catch (Exception ex)
		        {
			        Console.WriteLine(@"There was an error hooking up the context menu. :" + ex.Message);
			        e.MenuStrip = null;
		        }
	        }
        }

        /// <summary>
        /// Updates the suspend item's label and the Run Once check mark from the model stored by
        /// the right-click handler, just before the menu appears.
        /// </summary>
        private void ScheduledTaskItemContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Tag is the row model stored by ScheduledTaskWelvavel_CellRightClick before the menu
            // opens.
            IScheduledTaskData selectedQueue = _queueItemContextMenu.Tag as IScheduledTaskData;

            if (selectedQueue != null)
            {
                if (selectedQueue.IsSuspended)
                {
                    _supsendTaskToolStripMenuItem.Text = "Re&sume Task";
                }
                else
                {
                    _supsendTaskToolStripMenuItem.Text = "&Suspend Task";
                }
            }

            this._runOnceToolStripMenuItem.Checked = selectedQueue.RunOnce;
        }

        private void RunNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the row that was right-clicked, which need not be the selected row.
            RunNowQueueItem(_queueItemContextMenu.Tag);
        }

        /// <summary>
        /// Runs one scheduled task through the broker, passing three true flags. A failure shows an
        /// error. The list is redrawn and the log icon updated either way, since the run may have
        /// written log entries.
        /// </summary>
        private void RunNowQueueItem(object task)
        {
            bool runSuccessful = _broker.RunTaskNow(task, true, true, true);
            if (!runSuccessful)
            {
                MessageBox.Show("Task could not run successfully.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            _scheduledTaskWelvavel.Refresh();
            UpdateLogErrorProvider();
        }

        /// <summary>
        /// Turning Run Once on asks for confirmation first, with Yes as the default. Turning it off
        /// flips the flag without asking. Rows that are not IScheduledTaskData are ignored.
        /// </summary>
        private void RunOnceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IScheduledTaskData itemData = _queueItemContextMenu.Tag as IScheduledTaskData;
            if (itemData != null)
            {
                if (!itemData.RunOnce)
                {
                    if (MessageBox.Show("If the task is sent to run once it will be unscheduled after the next run.\r" +
                                        "\rAre you sure you want to set the run once flag?",
                        "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        _broker.ToggleRunOnce(_queueItemContextMenu.Tag);
                    }
                }
                else
                {
                    _broker.ToggleRunOnce(_queueItemContextMenu.Tag);
                }

            }

        }
        /// <summary>
        /// Flips suspension of the right-clicked task and redraws so the renderer shows the new
        /// state.
        /// </summary>
        private void SupsendTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.ToggleSuspendTask(_queueItemContextMenu.Tag);
            _scheduledTaskWelvavel.Refresh();
        }

        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.EditScheduledTask(_queueItemContextMenu.Tag);
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteScheduledTask(_queueItemContextMenu.Tag);
        }

        private void NewQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateNewQue();
        }

        private void EditQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag is the queue id stored by ScheduledTaskWelvavel_CellRightClick. The group
            // menu is only shown when that id is not 0.
            this.EditQueue((int)_queueGroupContextMenu.Tag);
        }

        private void DeleteQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteQueueById((int)_queueGroupContextMenu.Tag);
            
        }

        /// <summary>
        /// Ignores queue id 0. The broker's task count picks the prompt: more than 1 gives the
        /// plural text with the count, 1 gives the singular text, and 0 deletes without asking.
        /// Example: 4 tasks shows "There are 4 tasks in this queue...". No is the default button,
        /// and a failed purge shows a message.
        /// </summary>
        private void DeleteQueueById(int queueId)
        {
            if (queueId != 0)
            {
                int queueCount = _broker.QueueItemCount(queueId);
                string pluralize = queueCount > 1
                    ? string.Format("There are {0} tasks in this queue. If the queue is deleted, the tasks will be unscheduled as well.\n\n Continue and delete the queue and unschedule tasks inside the queue?", queueCount)
                    : "There is a task in this queue. If the queue is deleted, the task will be unscheduled as well.\n\n Continue and delete the queue and unschedule the task inside the queue?";

                if (queueCount == 0 || MessageBox.Show(pluralize, "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    bool deleteSuccessful = _broker.PurgeQueue(queueId);
                    if (!deleteSuccessful)
                    {
                        MessageBox.Show("Unable to delete the queue.");
                    }
                }
            }
        }

        private void RunQueueTasksNow(object sender, EventArgs e)
        {
            this.RunQueueTasksNowById((int)_queueGroupContextMenu.Tag);
        }

        /// <summary>
        /// Runs every task in the queue. False means not all of them ran. The list and log icon
        /// refresh either way.
        /// </summary>
        private void RunQueueTasksNowById(int queueId)
        {
            bool runSuccess = _broker.RunQueueTasks((int)queueId);
            
            if (!runSuccess)
            {
                MessageBox.Show("An error was encountered.   Not all of the items in the queue were run.", "Pelnero Dental Systems");
            }

            _scheduledTaskWelvavel.Refresh();
            UpdateLogErrorProvider();
        }

        /// <summary>
        /// Suspends all tasks of the right-clicked queue and reports a failure in a message box.
        /// </summary>
        private void SuspendQueueTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool suspendSuccessful = _broker.SuspendQueue((int)_queueGroupContextMenu.Tag);
            if (!suspendSuccessful)
            {
                MessageBox.Show("There was an error suspending these tasks.", "Pelnero Dental Systems");
            }

            _scheduledTaskWelvavel.Refresh();
        }

        /// <summary>
        /// Resumes all tasks of the right-clicked queue and reports a failure in a message box.
        /// </summary>
        private void ResumeSupsendedTasks_Click(object sender, EventArgs e)
        {
            bool resumeSuccessful = _broker.ResumeQueue((int)_queueGroupContextMenu.Tag);
            if (!resumeSuccessful)
            {
                MessageBox.Show("There was an error resuming these tasks.", "Pelnero Dental Systems");
            }

            _scheduledTaskWelvavel.Refresh();
        }

        private void MoveQueueUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MoveQueue(true);
        }

        private void MoveQueueDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MoveQueue(false);
        }

        /// <summary>
        /// After a successful move it reads a fresh task list from the broker and selects the
        /// queue's task with the lowest Priority, then scrolls to it. Example: tasks with
        /// priorities 7, 3 and 9 in the queue select the one with 3. A failed move changes nothing.
        /// </summary>
        private void MoveQueue(bool moveUp)
        {
            int queueId = (int)_queueGroupContextMenu.Tag;
            if (_broker.MoveUpDown(moveUp, queueId))
            {
                IScheduledTaskData task = _broker.GetScheduledTasks().OrderBy(n => n.Priority).ToList().FirstOrDefault(n => n.QueueId == queueId);
                if (task != null)
                {
                    _scheduledTaskWelvavel.SelectedObject = task;
                    _scheduledTaskWelvavel.EnsureVisible(_scheduledTaskWelvavel.SelectedIndex);
                }
            }
        }

        #endregion


        #region Template events

        /// <summary>
        /// Rebuilds the "Add to Queue" submenu each time it opens. It also runs from
        /// ButtonAdd_Click with a null CancelEventArgs, so it must not read e.
        /// </summary>
        private void TemplateContextMenu_Opening(object sender, CancelEventArgs e)
        {
	        // The fixed "Add to new queue" item is taken out first so Clear cannot drop it for
	        // good. It is added back last, below the per-queue items.
	        _addToQueueToolStripMenuItem.DropDownItems.Remove(_addToNewQueueToolStripMenuItem);
	        foreach (ToolStripMenuItem item in _addToQueueToolStripMenuItem.DropDownItems)
	        {
		        try
		        {
			        // Detaches the handler from the previous per-queue items before they are
			        // cleared.
			        item.Click -= AddToExistingQueueToolStripMenuItem_Click;

		        }
		        catch (Exception ex)
		        {
			        Console.WriteLine("That's strange, we couldn't unhook the click event : ", ex.Message);
		        }
	        }

            _addToQueueToolStripMenuItem.DropDownItems.Clear();

            // From the Add button the target template is the current selection; from a right-click
            // it is the row under the mouse. The submenu's Tag holds it for both click handlers.
            _addToQueueToolStripMenuItem.Tag = sender == this.buttonAdd
                ? this._availableTasksWelvavel.SelectedObject
                : this._availableTasksWelvavel.MouseMoveHitTest?.RowObject;

	        // One item per broker queue, each tagged with its IRTaskQueue so the click handler can
	        // read the queue id.
	        foreach (IRTaskQueue item in _broker.Queues)
	        {
		        ToolStripMenuItem tsi = new ToolStripMenuItem(item.Description, null, AddToExistingQueueToolStripMenuItem_Click);
		        tsi.Tag = item;
		        _addToQueueToolStripMenuItem.DropDownItems.Add(tsi);
	        }

	        _addToQueueToolStripMenuItem.DropDownItems.Add(_addToNewQueueToolStripMenuItem);

        }

        /// <summary>
        /// Adds the template stored on the submenu's Tag to the queue stored on the clicked item's
        /// Tag.
        /// </summary>
        private void AddToExistingQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                int queueId = ((sender as ToolStripMenuItem).Tag as IRTaskQueue).QueueId;
                _broker.CreateTaskForExistingQueue(queueId, _addToQueueToolStripMenuItem.Tag);
            }
        }

        private void Schedule_Click(Object sender, EventArgs e)
        {
            UpcommingTasksForm.Launch();
        }

        private void AddToNewQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _broker.CreateNewQueueForTaskTemplate(_addToQueueToolStripMenuItem.Tag);
        }

        /// <summary>
        /// The menu's Tag was set by AvailTaskWelvavel_CellRightClick to the right-clicked
        /// template.
        /// </summary>
        private void RunTemplateNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RunSelectedTemplateTaskNow(this._templateContextMenu.Tag);
        }

	    /// <summary>
	    /// Runs only when a template is selected, but it runs the template passed in. Only an
	    /// explicit false shows the error; a null result from the broker shows nothing.
	    /// </summary>
	    private void RunSelectedTemplateTaskNow(object template)
	    {
		    if (_availableTasksWelvavel.SelectedObject != null)
		    {
                bool? runSuccessful = _broker.RunTaskTemplateNow(template);
                if (runSuccessful == false)
                {
                    MessageBox.Show("Unable to run task", "Pelnero Dental Systems");
                }
            }
	    }

        /// <summary>
        /// Asks for confirmation, then hands the task to the broker's DeleteQueue. The cast throws
        /// if the argument is not an IScheduledTaskData.
        /// </summary>
        private void DeleteScheduledTask(object theTask)
        {
            if (MessageBox.Show("Are you sure that you want to unschedule this task?", "Pelnero Dental Systems", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _broker.DeleteQueue((IScheduledTaskData)theTask);
            }
        }

        /// <summary>
        /// A right-click on empty space leaves e.MenuStrip unset, so no template menu appears.
        /// </summary>
        private void AvailTaskWelvavel_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (e.Model != null)
            {
                _templateContextMenu.Tag = e.Model;
                e.MenuStrip = _templateContextMenu;
            }
        }

        /// <summary>
        /// Always cancels the in-place edit. A double-click on a selected template opens
        /// RunOrAddTaskForm instead. The cellEditing flag stops a second launch while one is open,
        /// and finally clears it even when the launch throws.
        /// </summary>
        private void AvailTaskWelvavel_CellEditStarting(object sender, CellEditEventArgs e)
        {
            e.Cancel = true;
            if (_availableTasksWelvavel.SelectedObject != null && cellEditing == false)
            {
                cellEditing = true;
                try
                {
                    RunOrAddTaskForm.Launch(_broker, _availableTasksWelvavel.SelectedObject);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    cellEditing = false;
                }
            }

        }


        #endregion

        #region schedule events

        /// <summary>
        /// Cancels the in-place edit and, for real task rows only, asks the user what to do with
        /// the double-clicked row. The choices are checked in the order run, edit, delete, and only
        /// the first one set is carried out.
        /// </summary>
        private void QueuesWelvavel_CellEditStarting(object sender, CellEditEventArgs e)
        {
            e.Cancel = true;
            if (_scheduledTaskWelvavel.SelectedObject != null && !(_scheduledTaskWelvavel.SelectedObject is DropTaskPlaceHolder))
            {
                cellEditing = true;
                try
                {
                    QueueRunEditForm frm = new QueueRunEditForm();
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        if (frm.RunTaskNow)
                        {
                            _broker.RunTaskNow(e.RowObject);
                        }
                        else if (frm.EditTask)
                        {
                            _broker.EditScheduledTask(e.RowObject);
                        }
                        else if (frm.DeleteTask)
                        {
                            this.DeleteScheduledTask(e.RowObject);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    cellEditing = false;
                }
            }
        }

        #endregion
        
        private void HelpButton_Click(object sender, EventArgs e)
        {            
            ContextSensitiveHelpController.OpenHelp(HelpTopic.Recurring_Task);
        }

        /// <summary>
        /// Reads the "don't show again" choice as 1 or 0, default 0, before showing the help. It
        /// writes the choice back after the dialog closes.
        /// </summary>
        private void ShowInlineHelpButton_Click(object sender, EventArgs e)
        {
            TaskSchedulerInlineHelp frm = new TaskSchedulerInlineHelp();

            frm.DontShowAgain = RegFuncs.GetAppSettingsInt("RTaskScheduler", "DontShowTaskHelp", 0) == 1;

            frm.ShowDialog();

            RegFuncs.WriteAppSettings("RTaskScheduler", "DontShowTaskHelp", frm.DontShowAgain ? 1 : 0);
        }

        /// <summary>
        /// Reuses the template menu builder with buttonAdd as sender, so the selected template
        /// becomes the target. It then moves the built queue items into _addContextMenu and shows
        /// that menu 15 pixels into the button.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {

            this.TemplateContextMenu_Opening(buttonAdd, null);
            

            try
            {
                this._addContextMenu.Items.Clear();

                List<ToolStripItem> itemsToAdd = new List<ToolStripItem>();
                // Items are copied to a list first. A ToolStripItem belongs to one collection, so
                // adding it to the new menu takes it out of the submenu, and moving while
                // iterating the live collection would skip items. The next Opening call rebuilds
                // the submenu.
                for (int i = 0; i < _addToQueueToolStripMenuItem.DropDownItems.Count; i++)
                {
                    itemsToAdd.Add(_addToQueueToolStripMenuItem.DropDownItems[i]);
                
                }
                this._addContextMenu.Items.AddRange(itemsToAdd.ToArray());

                this._addContextMenu.Show(buttonAdd, 15, 15);

            }
            catch(Exception ex)
            {
                Console.WriteLine("Failed to populate context menu: "+ex.Message);
            }
        }

        /// <summary>
        /// Reads the feature flag before anything depends on it. When the flag is off, the newer
        /// toolbar controls are hidden and the form width is fixed at 1120. It then applies saved
        /// settings, which calls ApplySavedSettings, and shows the log status icon.
        /// </summary>
        private void RecurringTaskForm_Load(object sender, EventArgs e)
        {
            useImproved = FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("RTask.MEImprove");

            if(useImproved == false)
            {
                SetControlState(panelAvailTools, false);
                SetControlState(availableExpandBtn, false);
                SetControlState(scheduledExpandBtn, false);
                SetControlState(availableRunButton, false);
                SetControlState(scheduledRunButton, false);
                SetControlState(panelTopPanel, false);
                SetControlState(deleteTaskButton, false);
                SetControlState(pauseResumeSchdButton, false);
                SetControlState(availCollapseBtn, false);
                SetControlState(schedCollapseBtn, false);
                SetControlState(editScheduledTaskButton, false);

                // The same width for minimum and maximum fixes the width at 1120 while the height
                // may range from 200 to 2000.
                MinimumSize = new Size(1120, 200);
                MaximumSize = new Size(1120, 2000);
            }

            (_availableTasksWelvavel.ItemRenderer as TaskTemplateRenderer).UseImprovedMonthEnd = useImproved;
            (_scheduledTaskWelvavel.ItemRenderer as TaskTemplateRenderer).UseImprovedMonthEnd = useImproved;

            // Restores form layout and group flags saved under SettingsKey by CloseButton_Click.
            SettingsEngine.SettingsEngine.ApplySettingFile(this, SettingsKey, ESettingFileType.User);

            this.UpdateLogErrorProvider();

        }

        /// <summary>
        /// Enabled and Visible both follow the flag, so a hidden control also cannot be used.
        /// </summary>
        private void SetControlState(Control control, bool enabled)
        {
            control.Enabled = enabled;
            control.Visible = enabled;
        }

        /// <summary>
        /// Sets every group of the given list collapsed or expanded. A null control is ignored.
        /// </summary>
        private void SetGroupCollapseState(WelvavelControl welvavelControl, bool collapsed)
        {
            if (welvavelControl != null)
            {
                foreach (OLVGroup group in welvavelControl.OLVGroups)
                {
                    group.Collapsed = collapsed;
                }
            }
        }

        private void ExpandAllAvailableButton_Click(object sender, EventArgs e)
        {
            SetGroupCollapseState(this._availableTasksWelvavel, false);
        }

        private void scheduledExpand_Click(object sender, EventArgs e)
        {
            SetGroupCollapseState(this._scheduledTaskWelvavel, false);
        }

        private void availCollapseBtn_Click(object sender, EventArgs e)
        {
            SetGroupCollapseState(this._availableTasksWelvavel, true);
        }

        private void schedCollapseBtn_Click(object sender, EventArgs e)
        {
            SetGroupCollapseState(this._scheduledTaskWelvavel, true);
        }

        private void availableRunButton_Click(object sender, EventArgs e)
        {
	        // Does nothing when no template is selected.
	        if (_availableTasksWelvavel.SelectedObject != null)
	        {
		        this.RunSelectedTemplateTaskNow(this._availableTasksWelvavel.SelectedObject);
	        }
        }

        /// <summary>
        /// Only in the improved layout: buttonAdd is enabled exactly when a template is selected.
        /// </summary>
        private void AvailableTasksWelvavel_SelectionChanged(object sender, EventArgs e)
        {
            WelvavelControl welvavel = sender as WelvavelControl;
            if(welvavel != null && useImproved)
            {
                buttonAdd.Enabled = welvavel.SelectedObject != null;
            }
        }

        /// <summary>
        /// Only in the improved layout: buttonUnschedule is enabled exactly when a scheduled row is
        /// selected.
        /// </summary>
        private void ScheduledTaskWelvavel_SelectionChanged(object sender, EventArgs e)
        {
            WelvavelControl welvavel = sender as WelvavelControl;
            if (welvavel != null && useImproved)
            {
                buttonUnschedule.Enabled = welvavel.SelectedObject != null;
            }
        }

        #region ISettingEngineAware Implementation

        /// <summary>
        /// Saves form info plus one bool per group, keyed by list prefix and group header. Example:
        /// a collapsed queue group headed "Nightly" is stored as "Scheduled_Nightly" = true.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray sa = new SettingsArray();
            sa.AddFormInfo(this, false, false);

            foreach (var item in this._availableTasksWelvavel.OLVGroups)
            {
                sa.AddItem("Available_" + item.Header, item.Collapsed);
            }

            foreach (var item in this._scheduledTaskWelvavel.OLVGroups)
            {
                sa.AddItem("Scheduled_" + item.Header, item.Collapsed);
            }

            return sa;
        }


        /// <summary>
        /// Applies the form layout now, and keeps the array so the group flags can be applied again
        /// once Populate has rebuilt the groups.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
	        settings.ApplyFormInfo(this);

            // so they can be applied once existing data has been cached and processed
            savedSettings = settings;
            ApplyGroupCollapsedFlags();
        }

        /// <summary>
        /// Does nothing until settings have been applied. Populate calls this after every reload,
        /// so the flags survive list rebuilds.
        /// </summary>
        private void ApplyGroupCollapsedFlags()
        {
	        if (savedSettings != null)
	        {
                this.ApplyGroupStateFromSettings(this._availableTasksWelvavel, "Available");
                this.ApplyGroupStateFromSettings(this._scheduledTaskWelvavel, "Scheduled");
	        }
        }

        /// <summary>
        /// Looks up "prefix_header" for each current group. When the key is missing, TryGetItem
        /// returns false and the group keeps its current state. Example: "Available_Reports" = true
        /// collapses the Reports group.
        /// </summary>
        private void ApplyGroupStateFromSettings(WelvavelControl control, string key)
        {
            foreach (var item in control.OLVGroups)
            {
                bool collapsed = false;
                if (savedSettings.TryGetItem<bool>(key + "_" + item.Header, ref collapsed))
                {
                    item.Collapsed = collapsed;
                }
            }
        }
        #endregion

        

        /// <summary>
        /// Runs the close-month controller, then rereads the last closed month from the broker for
        /// the label.
        /// </summary>
        private void ButtonCloseMonth_Click(object sender, EventArgs e)
        {
	        CloseMonthController controller = CloseMonthController.Factory.Make();
            controller.Execute();
            labelLastMonthClosed.Text = _broker.GetLastMonthClosed();
        }

        /// <summary>
        /// Returns the first top-level item whose Tag is a string equal to tagString, ignoring
        /// case, or null if none matches. Items with non-string tags, such as queue-id ints, are
        /// skipped, and submenus are not searched.
        /// </summary>
        private ToolStripItem FindMenuItemByTagString(ToolStripItemCollection items, string tagString)
        {
            ToolStripItem returnItem = null;
            foreach(ToolStripItem item in items)
            {
                string tag = item.Tag as string;
                if (tag != null && string.Compare(tag, tagString, true) == 0)
                {
                    returnItem = item;
                    break;
                }
            }
            return returnItem;
        }

        /// <summary>
        /// Fills the "Run Queue" submenu with the current queues, then shows the menu right-aligned
        /// below the button. X is the button width minus the menu width, for example 24 - 168 =
        /// -144.
        /// </summary>
        private void ScheduledRunButton_Click(object sender, EventArgs e)
        {
            scheduledRunButton.ContextMenuStrip.SuspendLayout();
            ToolStripItem menuItem = FindMenuItemByTagString(scheduledRunButton.ContextMenuStrip.Items, RunQueueSubMenuItemTagString);
            AddQueueNamesToToolStrip(menuItem);
            scheduledRunButton.ContextMenuStrip.ResumeLayout();
            scheduledRunButton.ContextMenuStrip.Show(scheduledRunButton, new Point(scheduledRunButton.Width - scheduledRunButton.ContextMenuStrip.Width,scheduledRunButton.Height));
        }

        /// <summary>
        /// Same pattern as ScheduledRunButton_Click, filling the "Delete Queue" submenu.
        /// </summary>
        private void ButtonDeleteTask_Click(object sender, EventArgs e)
        {
            deleteTaskButton.ContextMenuStrip.SuspendLayout();
            ToolStripItem menuItem = FindMenuItemByTagString(deleteTaskButton.ContextMenuStrip.Items, DeleteQueueSubMenuItemTagString);
            AddQueueNamesToToolStrip(menuItem);
            deleteTaskButton.ContextMenuStrip.ResumeLayout();
            deleteTaskButton.ContextMenuStrip.Show(deleteTaskButton, new Point(deleteTaskButton.Width - deleteTaskButton.ContextMenuStrip.Width, deleteTaskButton.Height));
        }

        /// <summary>
        /// Same pattern, filling the "Edit Queue" submenu.
        /// </summary>
        private void EditScheduledTaskButton_Click(object sender, EventArgs e)
        {
            editScheduledTaskButton.ContextMenuStrip.SuspendLayout();
            ToolStripItem menuItem = FindMenuItemByTagString(editScheduledTaskButton.ContextMenuStrip.Items, EditTaskQueueSubMenuItemTagString);
            AddQueueNamesToToolStrip(menuItem);
            editScheduledTaskButton.ContextMenuStrip.ResumeLayout();
            editScheduledTaskButton.ContextMenuStrip.Show(editScheduledTaskButton, new Point(editScheduledTaskButton.Width - editScheduledTaskButton.ContextMenuStrip.Width, editScheduledTaskButton.Height));
        }

        /// <summary>
        /// Fills both the suspend and the resume queue submenus before showing the menu.
        /// </summary>
        private void PauseResumeSchdButton_Click(object sender, EventArgs e)
        {
            pauseResumeSchdButton.ContextMenuStrip.SuspendLayout();
            ToolStripItem menuItem = FindMenuItemByTagString(pauseResumeSchdButton.ContextMenuStrip.Items, PauseQueueSubMenuItemTagString);
            AddQueueNamesToToolStrip(menuItem);
            menuItem = FindMenuItemByTagString(pauseResumeSchdButton.ContextMenuStrip.Items, ResumeQueueSubMenuItemTagString);
            AddQueueNamesToToolStrip(menuItem);
            pauseResumeSchdButton.ContextMenuStrip.ResumeLayout();
            pauseResumeSchdButton.ContextMenuStrip.Show(pauseResumeSchdButton, new Point(pauseResumeSchdButton.Width - pauseResumeSchdButton.ContextMenuStrip.Width, pauseResumeSchdButton.Height));
        }

        /// <summary>
        /// Replaces the submenu's items with one per queue from the broker. Each item's Text and
        /// Name are the queue name and its Tag is the int queue id, which the DropDownItemClicked
        /// handlers test with "is int". A null item is ignored.
        /// </summary>
        private void AddQueueNamesToToolStrip(ToolStripItem subMenuItem)
        {
            if (subMenuItem != null)
            {
                (subMenuItem as ToolStripMenuItem).DropDownItems.Clear();
                foreach (KeyValuePair<int, string> thing in _broker.GetQueueIdsAndNames())
                {
                    ToolStripMenuItem tsmi = new ToolStripMenuItem();
                    tsmi.Name = thing.Value;
                    tsmi.Tag = thing.Key;
                    tsmi.Text = thing.Value;
                    (subMenuItem as ToolStripMenuItem).DropDownItems.Add(tsmi);
                }
            }
        }

        /// <summary>
        /// Enables "Run Selected Task" only for a single selection each time the menu opens.
        /// </summary>
        private void RunSchedItemContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            ToolStripItem menuItem = FindMenuItemByTagString(_runSchedItemContextMenuStrip.Items, RunSelectedTaskMenuItemTagString);
            EnableToolStripItemByScheduledTaskSelection(menuItem);
        }

        /// <summary>
        /// The scheduled list allows multi-select, so zero or two or more selected rows disable the
        /// item and exactly one enables it.
        /// </summary>
        private void EnableToolStripItemByScheduledTaskSelection(ToolStripItem tsi)
        {
            if (tsi != null)
            {
                if (_scheduledTaskWelvavel.SelectedObjects.Count == 1)
                {
                    tsi.Enabled = true;
                }
                else
                {
                    tsi.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs the clicked queue. Items without an int tag are ignored.
        /// </summary>
        private void RunQueueToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            object tag = e.ClickedItem?.Tag;
            if (tag is int)
            {
                this.RunQueueTasksNowById((int)e.ClickedItem.Tag);
            }
        }

        private void RunSelTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing when no scheduled row is selected.
            if (this._scheduledTaskWelvavel.SelectedObject != null)
            {
                this.RunNowQueueItem(this._scheduledTaskWelvavel.SelectedObject);
            }
        }

        private void DeleteQueueToolStripMenuItem1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Deletes the clicked queue through the same confirmation path as the group menu.
            object tag = e.ClickedItem?.Tag;
            if (tag is int)
            {
                this.DeleteQueueById((int)e.ClickedItem.Tag);
            }
        }

        private void DeleteSelectedTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
	        // Unschedules the selected row after confirmation. Nothing happens without a
	        // selection.
	        if (this._scheduledTaskWelvavel.SelectedObject != null)
	        {
		        this.DeleteScheduledTask(this._scheduledTaskWelvavel.SelectedObject);
	        }
        }

        /// <summary>
        /// Enables "Unschedule Selected Task" only for a single selection.
        /// </summary>
        private void DeleteSchedContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ToolStripItem menuItem = FindMenuItemByTagString(_deleteSchedContextMenu.Items, DeleteSelectedTaskMenuItemTagString);
            EnableToolStripItemByScheduledTaskSelection(menuItem);
        }

        private void ButtonUnschedule_Click(object sender, EventArgs e)
        {
	        // Same confirmation path as the delete menu. Nothing happens without a selection.
	        if (this._scheduledTaskWelvavel.SelectedObject != null)
	        {
		        this.DeleteScheduledTask(this._scheduledTaskWelvavel.SelectedObject);
	        }
	        
        }

        private void EditScheduledTaskContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Enables "Edit Selected Task" only for a single selection.
            ToolStripItem menuItem = this.FindMenuItemByTagString(this._editScheduledTaskContextMenu.Items, EditSelectedTaskMenuItemTagString);
            EnableToolStripItemByScheduledTaskSelection(menuItem);
        }

        private void EditSelectedTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rows that are not IScheduledTaskData are ignored.
            IScheduledTaskData itemData = _scheduledTaskWelvavel.SelectedObject as IScheduledTaskData;
            if (itemData != null)
            {
                _broker.EditScheduledTask(itemData);
            }
        }

        private void EditQuickQueueToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Opens the queue editor for the clicked queue's id.
            object tag = e.ClickedItem?.Tag;
            if (tag is int)
            {
                _broker.EditQueue((int)e.ClickedItem.Tag);
            }
        }

        /// <summary>
        /// Enables the toggle for a single selection. Its label then reflects the selected task's
        /// state, for example "Resume Selected Task" for a suspended task.
        /// </summary>
        private void PauseResumecontextMenu_Opening(object sender, CancelEventArgs e)
        {
            ToolStripItem menuItem = FindMenuItemByTagString(_pauseResumecontextMenu.Items, ToggleSelectedPauseResumeTaskMenuItemTagString);
            EnableToolStripItemByScheduledTaskSelection(menuItem);

            ScheduledTaskData theData = _scheduledTaskWelvavel.SelectedObject as ScheduledTaskData;
            if (theData != null)
            {
                menuItem.Text = (theData.IsSuspended ? "Resume" : "Suspend") + " &Selected Task";
            }
        }

        private void PauseSelectedTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips suspension of the selected task. This path does not redraw the list.
            ScheduledTaskData itemData = this._scheduledTaskWelvavel.SelectedObject as ScheduledTaskData;
            if (itemData != null)
            {
                _broker.ToggleSuspendTask(itemData);
            }
        }

        private void PauseQueueToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Suspends the clicked queue. The broker's result is not checked and the list is not
            // redrawn here.
            object tag = e.ClickedItem?.Tag;
            if (tag is int)
            {
                _broker.SuspendQueue((int)e.ClickedItem.Tag);
            }
        }

        private void ResumeQueueToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Resumes the clicked queue. The broker's result is not checked and the list is not
            // redrawn here.
            object tag = e.ClickedItem?.Tag;
            if (tag is int)
            {
                _broker.ResumeQueue((int)e.ClickedItem.Tag);
            }
        }

        private void OpenModulesButton_Click(object sender, EventArgs e)
        {
            // Passes this form's window handle to the legacy open-modules display.
            LegacyFuncs.DisplayOpenModules(this.Handle, true);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the components created with it, such as the context menus, tooltip and error
        /// provider; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WelvavelControl _scheduledTaskWelvavel;
        private Label label1;
        private Label label2;
        private Button _helpButton;
        private Button _viewLogButton;
        private DateTimePicker _startdateTimePicker;
        private Button closeButton;
        private OLVColumn _queueTemplateColumn;
        private OLVColumn _queueTaskTitleColumn;
        private OLVColumn _queueTaskDescriptColumn;
        /// <summary>
        /// Its Tag holds the template chosen by right-click, which the Run Now handler reads.
        /// </summary>
        private ContextMenuStrip _templateContextMenu;
        private WelvavelControl _availableTasksWelvavel;
        private OLVColumn _templateCatColumn;
        private OLVColumn _templateTitleColumn;
        private OLVColumn templateDescrptColumn;
        private SearchBar _queueSearchBar;
        private SearchBar _templateSearchBar;
        /// <summary>
        /// Its Tag holds the queue id of the right-clicked group.
        /// </summary>
        private ContextMenuStrip _queueGroupContextMenu;
        /// <summary>
        /// Its Tag holds the right-clicked scheduled task, which every item's Click handler reads.
        /// </summary>
        private ContextMenuStrip _queueItemContextMenu;
        private ToolStripMenuItem runNowToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem runNowToolStripMenuItem1;
        private Button _scheduleButton;
        /// <summary>
        /// Its Tag holds the template that the add-to-queue handlers add. Its dropdown is rebuilt
        /// on every open.
        /// </summary>
        private ToolStripMenuItem _addToQueueToolStripMenuItem;
        private ToolStripMenuItem _addToNewQueueToolStripMenuItem;
        private ToolStripMenuItem newQueueToolStripMenuItem;
        private ToolStripMenuItem editQueueToolStripMenuItem;
        private ToolStripMenuItem deleteQueueToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem runNowToolStripMenuItem2;
        private ToolStripMenuItem suspendQueueTasksToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem moveQueueUpToolStripMenuItem;
        private ToolStripMenuItem moveQueueDownToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem _runOnceToolStripMenuItem;
        private ToolStripMenuItem _supsendTaskToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private Button ShowInlineHelpButton;
        private Panel panelLeft;
        private Panel panelAvailTitle;
        private Panel panelBottom;
        private Label beginLabel;
        private Panel panelScheduledTitle;
        private Panel panelRight;
        private Panel panelAvailTools;
        private Button buttonUnschedule;
        private Button buttonAdd;
        /// <summary>
        /// Empty at design time; ButtonAdd_Click fills it before each show.
        /// </summary>
        private ContextMenuStrip _addContextMenu;
        private ExpandAllButton availableExpandBtn;
        private ExpandAllButton scheduledExpandBtn;
        private CollapseAllButton availCollapseBtn;
        private CollapseAllButton schedCollapseBtn;
        private PlayButton availableRunButton;
        private PlayButton scheduledRunButton;
        private ToolTip toolTip;
        private Panel panelTopPanel;
        private Button buttonCloseMonth;
        private Label labelLastMonthClosed;
        private Label labelLastMonthHeader;
        private ContextMenuStrip _runSchedItemContextMenuStrip;
        private ToolStripMenuItem runSelTaskToolStripMenuItem;
        private ToolStripMenuItem runQueueToolStripMenuItem;
        private DeleteButton deleteTaskButton;
        private ContextMenuStrip _deleteSchedContextMenu;
        private ToolStripMenuItem deleteSelectedTaskToolStripMenuItem;
        private ToolStripMenuItem deleteQueueToolStripMenuItem1;
        private EditButton editScheduledTaskButton;
        private ContextMenuStrip _editScheduledTaskContextMenu;
        private ToolStripMenuItem editSelectedTaskToolStripMenuItem;
        private ToolStripMenuItem editQueueToolStripMenuItem1;
        private PauseButton pauseResumeSchdButton;
        private ContextMenuStrip _pauseResumecontextMenu;
        private ToolStripMenuItem pauseSelectedTaskToolStripMenuItem;
        private ToolStripMenuItem pauseQueueToolStripMenuItem;
        private ToolStripMenuItem resumeQueueToolStripMenuItem;
        /// <summary>
        /// Shows the log status icon beside the View Log button, and is cleared on each update.
        /// </summary>
        private ErrorProvider errorProvider1;
        private Button OpenModulesButton;

        /// <summary>
        /// Releases the component container when disposing, then lets the base form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets layout and text, and wires the event handlers. The run,
        /// delete, edit and pause menu items get their Tag from the TagString constants here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurringTaskForm));
            this.label1 = new Label();
            this.label2 = new Label();
            this._viewLogButton = new Button();
            this._startdateTimePicker = new DateTimePicker();
            this.closeButton = new Button();
            this._templateContextMenu = new ContextMenuStrip(this.components);
            this.runNowToolStripMenuItem1 = new ToolStripMenuItem();
            this._addToQueueToolStripMenuItem = new ToolStripMenuItem();
            this._addToNewQueueToolStripMenuItem = new ToolStripMenuItem();
            this._queueGroupContextMenu = new ContextMenuStrip(this.components);
            this.newQueueToolStripMenuItem = new ToolStripMenuItem();
            this.editQueueToolStripMenuItem = new ToolStripMenuItem();
            this.deleteQueueToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.runNowToolStripMenuItem2 = new ToolStripMenuItem();
            this.suspendQueueTasksToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.moveQueueUpToolStripMenuItem = new ToolStripMenuItem();
            this.moveQueueDownToolStripMenuItem = new ToolStripMenuItem();
            this._queueItemContextMenu = new ContextMenuStrip(this.components);
            this.runNowToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this._runOnceToolStripMenuItem = new ToolStripMenuItem();
            this._supsendTaskToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this._scheduleButton = new Button();
            this._helpButton = new Button();
            this.ShowInlineHelpButton = new Button();
            this.panelLeft = new Panel();
            this._availableTasksWelvavel = new WelvavelControl();
            this._templateCatColumn = new OLVColumn();
            this._templateTitleColumn = new OLVColumn();
            this.templateDescrptColumn = new OLVColumn();
            this.panelAvailTitle = new Panel();
            this._templateSearchBar = new SearchBar();
            this.availableRunButton = new PlayButton();
            this.availableExpandBtn = new ExpandAllButton();
            this.availCollapseBtn = new CollapseAllButton();
            this.panelAvailTools = new Panel();
            this.buttonUnschedule = new Button();
            this.buttonAdd = new Button();
            this.panelBottom = new Panel();
            this.beginLabel = new Label();
            this.panelScheduledTitle = new Panel();
            this._queueSearchBar = new SearchBar();
            this._scheduledTaskWelvavel = new WelvavelControl();
            this._queueTemplateColumn = new OLVColumn();
            this._queueTaskTitleColumn = new OLVColumn();
            this._queueTaskDescriptColumn = new OLVColumn();
            this.scheduledRunButton = new PlayButton();
            this._runSchedItemContextMenuStrip = new ContextMenuStrip(this.components);
            this.runSelTaskToolStripMenuItem = new ToolStripMenuItem();
            this.runQueueToolStripMenuItem = new ToolStripMenuItem();
            this.pauseResumeSchdButton = new PauseButton();
            this._pauseResumecontextMenu = new ContextMenuStrip(this.components);
            this.pauseSelectedTaskToolStripMenuItem = new ToolStripMenuItem();
            this.pauseQueueToolStripMenuItem = new ToolStripMenuItem();
            this.resumeQueueToolStripMenuItem = new ToolStripMenuItem();
            this.editScheduledTaskButton = new EditButton();
            this._editScheduledTaskContextMenu = new ContextMenuStrip(this.components);
            this.editSelectedTaskToolStripMenuItem = new ToolStripMenuItem();
            this.editQueueToolStripMenuItem1 = new ToolStripMenuItem();
            this.deleteTaskButton = new DeleteButton();
            this._deleteSchedContextMenu = new ContextMenuStrip(this.components);
            this.deleteSelectedTaskToolStripMenuItem = new ToolStripMenuItem();
            this.deleteQueueToolStripMenuItem1 = new ToolStripMenuItem();
            this.scheduledExpandBtn = new ExpandAllButton();
            this.schedCollapseBtn = new CollapseAllButton();
            this.panelRight = new Panel();
            this._addContextMenu = new ContextMenuStrip(this.components);
            this.panelTopPanel = new Panel();
            this.buttonCloseMonth = new Button();
            this.labelLastMonthClosed = new Label();
            this.labelLastMonthHeader = new Label();
            this.toolTip = new ToolTip(this.components);
            this.errorProvider1 = new ErrorProvider(this.components);
            this.OpenModulesButton = new Button();
            this._templateContextMenu.SuspendLayout();
            this._queueGroupContextMenu.SuspendLayout();
            this._queueItemContextMenu.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._availableTasksWelvavel)).BeginInit();
            this.panelAvailTitle.SuspendLayout();
            this.panelAvailTools.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelScheduledTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._scheduledTaskWelvavel)).BeginInit();
            this._runSchedItemContextMenuStrip.SuspendLayout();
            this._pauseResumecontextMenu.SuspendLayout();
            this._editScheduledTaskContextMenu.SuspendLayout();
            this._deleteSchedContextMenu.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Left;
            this.label1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(3, 5, 0, 0);
            this.label1.Size = new Size(114, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available Tasks:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Left;
            this.label2.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new Padding(3, 5, 0, 0);
            this.label2.Size = new Size(124, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Scheduled Tasks:";
            // 
            // _viewLogButton
            // 
            this._viewLogButton.Dock = DockStyle.Left;
            this._viewLogButton.Location = new Point(218, 0);
            this._viewLogButton.Name = "_viewLogButton";
            this._viewLogButton.Size = new Size(81, 23);
            this._viewLogButton.TabIndex = 7;
            this._viewLogButton.Text = "&View Log...";
            this._viewLogButton.UseVisualStyleBackColor = true;
            this._viewLogButton.Click += new EventHandler(this.ViewLogButton_Click);
            // 
            // _startdateTimePicker
            // 
            this._startdateTimePicker.CustomFormat = "hh:mm tt";
            this._startdateTimePicker.Dock = DockStyle.Left;
            this._startdateTimePicker.Format = DateTimePickerFormat.Custom;
            this._startdateTimePicker.Location = new Point(466, 0);
            this._startdateTimePicker.MinimumSize = new Size(89, 22);
            this._startdateTimePicker.Name = "_startdateTimePicker";
            this._startdateTimePicker.ShowUpDown = true;
            this._startdateTimePicker.Size = new Size(89, 22);
            this._startdateTimePicker.TabIndex = 10;
            this._startdateTimePicker.Value = new DateTime(2016, 3, 29, 23, 0, 0, 0);
            // 
            // closeButton
            // 
            this.closeButton.Dock = DockStyle.Right;
            this.closeButton.Location = new Point(1107, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(65, 23);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // _templateContextMenu
            // 
            this._templateContextMenu.ImageScalingSize = new Size(20, 20);
            this._templateContextMenu.Items.AddRange(new ToolStripItem[] {
            this.runNowToolStripMenuItem1,
            this._addToQueueToolStripMenuItem});
            this._templateContextMenu.Name = "contextMenuStrip1";
            this._templateContextMenu.Size = new Size(149, 48);
            this._templateContextMenu.Opening += new CancelEventHandler(this.TemplateContextMenu_Opening);
            // 
            // runNowToolStripMenuItem1
            // 
            this.runNowToolStripMenuItem1.Name = "runNowToolStripMenuItem1";
            this.runNowToolStripMenuItem1.Size = new Size(148, 22);
            this.runNowToolStripMenuItem1.Text = "&Run Now";
            this.runNowToolStripMenuItem1.Click += new EventHandler(this.RunTemplateNowToolStripMenuItem_Click);
            // 
            // _addToQueueToolStripMenuItem
            // 
            this._addToQueueToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this._addToNewQueueToolStripMenuItem});
            this._addToQueueToolStripMenuItem.Name = "_addToQueueToolStripMenuItem";
            this._addToQueueToolStripMenuItem.Size = new Size(148, 22);
            this._addToQueueToolStripMenuItem.Text = "&Add to Queue";
            // 
            // _addToNewQueueToolStripMenuItem
            // 
            this._addToNewQueueToolStripMenuItem.Name = "_addToNewQueueToolStripMenuItem";
            this._addToNewQueueToolStripMenuItem.Size = new Size(171, 22);
            this._addToNewQueueToolStripMenuItem.Text = "Add to new queue";
            this._addToNewQueueToolStripMenuItem.Click += new EventHandler(this.AddToNewQueueToolStripMenuItem_Click);
            // 
            // _queueGroupContextMenu
            // 
            this._queueGroupContextMenu.ImageScalingSize = new Size(20, 20);
            this._queueGroupContextMenu.Items.AddRange(new ToolStripItem[] {
            this.newQueueToolStripMenuItem,
            this.editQueueToolStripMenuItem,
            this.deleteQueueToolStripMenuItem,
            this.toolStripSeparator1,
            this.runNowToolStripMenuItem2,
            this.suspendQueueTasksToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripSeparator2,
            this.moveQueueUpToolStripMenuItem,
            this.moveQueueDownToolStripMenuItem});
            this._queueGroupContextMenu.Name = "_queueGroupContextMenu";
            this._queueGroupContextMenu.Size = new Size(216, 192);
            // 
            // newQueueToolStripMenuItem
            // 
            this.newQueueToolStripMenuItem.Name = "newQueueToolStripMenuItem";
            this.newQueueToolStripMenuItem.Size = new Size(215, 22);
            this.newQueueToolStripMenuItem.Text = "&New Queue";
            this.newQueueToolStripMenuItem.Click += new EventHandler(this.NewQueueToolStripMenuItem_Click);
            // 
            // editQueueToolStripMenuItem
            // 
            this.editQueueToolStripMenuItem.Name = "editQueueToolStripMenuItem";
            this.editQueueToolStripMenuItem.Size = new Size(215, 22);
            this.editQueueToolStripMenuItem.Text = "&Edit Queue";
            this.editQueueToolStripMenuItem.Click += new EventHandler(this.EditQueueToolStripMenuItem_Click);
            // 
            // deleteQueueToolStripMenuItem
            // 
            this.deleteQueueToolStripMenuItem.Name = "deleteQueueToolStripMenuItem";
            this.deleteQueueToolStripMenuItem.Size = new Size(215, 22);
            this.deleteQueueToolStripMenuItem.Text = "&Delete Queue";
            this.deleteQueueToolStripMenuItem.Click += new EventHandler(this.DeleteQueueToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(212, 6);
            // 
            // runNowToolStripMenuItem2
            // 
            this.runNowToolStripMenuItem2.Name = "runNowToolStripMenuItem2";
            this.runNowToolStripMenuItem2.Size = new Size(215, 22);
            this.runNowToolStripMenuItem2.Text = "&Run Now";
            this.runNowToolStripMenuItem2.Click += new EventHandler(this.RunQueueTasksNow);
            // 
            // suspendQueueTasksToolStripMenuItem
            // 
            this.suspendQueueTasksToolStripMenuItem.Name = "suspendQueueTasksToolStripMenuItem";
            this.suspendQueueTasksToolStripMenuItem.Size = new Size(215, 22);
            this.suspendQueueTasksToolStripMenuItem.Text = "&Suspend Queue Task[s]";
            this.suspendQueueTasksToolStripMenuItem.Click += new EventHandler(this.SuspendQueueTasksToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(215, 22);
            this.toolStripMenuItem1.Text = "Resu&me Suspended Task[s]";
            this.toolStripMenuItem1.Click += new EventHandler(this.ResumeSupsendedTasks_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(212, 6);
            // 
            // moveQueueUpToolStripMenuItem
            // 
            this.moveQueueUpToolStripMenuItem.Name = "moveQueueUpToolStripMenuItem";
            this.moveQueueUpToolStripMenuItem.Size = new Size(215, 22);
            this.moveQueueUpToolStripMenuItem.Text = "Move Queue &Up";
            this.moveQueueUpToolStripMenuItem.Click += new EventHandler(this.MoveQueueUpToolStripMenuItem_Click);
            // 
            // moveQueueDownToolStripMenuItem
            // 
            this.moveQueueDownToolStripMenuItem.Name = "moveQueueDownToolStripMenuItem";
            this.moveQueueDownToolStripMenuItem.Size = new Size(215, 22);
            this.moveQueueDownToolStripMenuItem.Text = "Move Queue &Down";
            this.moveQueueDownToolStripMenuItem.Click += new EventHandler(this.MoveQueueDownToolStripMenuItem_Click);
            // 
            // _queueItemContextMenu
            // 
            this._queueItemContextMenu.ImageScalingSize = new Size(20, 20);
            this._queueItemContextMenu.Items.AddRange(new ToolStripItem[] {
            this.runNowToolStripMenuItem,
            this.toolStripSeparator3,
            this._runOnceToolStripMenuItem,
            this._supsendTaskToolStripMenuItem,
            this.toolStripSeparator4,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this._queueItemContextMenu.Name = "_queueGroupContextMenu";
            this._queueItemContextMenu.Size = new Size(192, 126);
            this._queueItemContextMenu.Opening += new CancelEventHandler(this.ScheduledTaskItemContextMenu_Opening);
            // 
            // runNowToolStripMenuItem
            // 
            this.runNowToolStripMenuItem.Name = "runNowToolStripMenuItem";
            this.runNowToolStripMenuItem.Size = new Size(191, 22);
            this.runNowToolStripMenuItem.Text = "&Run Now";
            this.runNowToolStripMenuItem.Click += new EventHandler(this.RunNowToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(188, 6);
            // 
            // _runOnceToolStripMenuItem
            // 
            this._runOnceToolStripMenuItem.Name = "_runOnceToolStripMenuItem";
            this._runOnceToolStripMenuItem.Size = new Size(191, 22);
            this._runOnceToolStripMenuItem.Text = "Run &Once";
            this._runOnceToolStripMenuItem.Click += new EventHandler(this.RunOnceToolStripMenuItem_Click);
            // 
            // _supsendTaskToolStripMenuItem
            // 
            this._supsendTaskToolStripMenuItem.Name = "_supsendTaskToolStripMenuItem";
            this._supsendTaskToolStripMenuItem.Size = new Size(191, 22);
            this._supsendTaskToolStripMenuItem.Text = "&Supsend/Resume Task";
            this._supsendTaskToolStripMenuItem.Click += new EventHandler(this.SupsendTaskToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(188, 6);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(191, 22);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.Click += new EventHandler(this.EditToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(191, 22);
            this.deleteToolStripMenuItem.Text = "&Unschedule";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // _scheduleButton
            // 
            this._scheduleButton.Dock = DockStyle.Left;
            this._scheduleButton.Location = new Point(47, 0);
            this._scheduleButton.Name = "_scheduleButton";
            this._scheduleButton.Size = new Size(77, 23);
            this._scheduleButton.TabIndex = 8;
            this._scheduleButton.Text = "&Schedule...";
            this._scheduleButton.UseVisualStyleBackColor = true;
            this._scheduleButton.Click += new EventHandler(this.Schedule_Click);
            // 
            // _helpButton
            // 
            this._helpButton.BackgroundImage = Resources.icon_help_with_circle;
            this._helpButton.BackgroundImageLayout = ImageLayout.Zoom;
            this._helpButton.Cursor = Cursors.Default;
            this._helpButton.Dock = DockStyle.Left;
            this._helpButton.FlatAppearance.BorderSize = 0;
            this._helpButton.FlatAppearance.MouseOverBackColor = SystemColors.GradientActiveCaption;
            this._helpButton.FlatStyle = FlatStyle.Flat;
            this._helpButton.Location = new Point(0, 0);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new Size(22, 23);
            this._helpButton.TabIndex = 6;
            this._helpButton.UseVisualStyleBackColor = true;
            this._helpButton.Click += new EventHandler(this.HelpButton_Click);
            // 
            // ShowInlineHelpButton
            // 
            this.ShowInlineHelpButton.Dock = DockStyle.Left;
            this.ShowInlineHelpButton.Image = Resources.inlinehelp;
            this.ShowInlineHelpButton.Location = new Point(22, 0);
            this.ShowInlineHelpButton.Name = "ShowInlineHelpButton";
            this.ShowInlineHelpButton.Size = new Size(25, 23);
            this.ShowInlineHelpButton.TabIndex = 13;
            this.ShowInlineHelpButton.UseVisualStyleBackColor = true;
            this.ShowInlineHelpButton.Click += new EventHandler(this.ShowInlineHelpButton_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this._availableTasksWelvavel);
            this.panelLeft.Controls.Add(this.panelAvailTitle);
            this.panelLeft.Dock = DockStyle.Left;
            this.panelLeft.Location = new Point(6, 38);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Padding = new Padding(3);
            this.panelLeft.Size = new Size(538, 425);
            this.panelLeft.TabIndex = 14;
            // 
            // _availableTasksWelvavel
            // 
            this._availableTasksWelvavel.AllColumns.Add(this._templateCatColumn);
            this._availableTasksWelvavel.AllColumns.Add(this._templateTitleColumn);
            this._availableTasksWelvavel.AllColumns.Add(this.templateDescrptColumn);
            this._availableTasksWelvavel.CellEditEnterChangesRows = true;
            this._availableTasksWelvavel.CheckBoxes = false;
            this._availableTasksWelvavel.Columns.AddRange(new ColumnHeader[] {
            this._templateCatColumn,
            this._templateTitleColumn,
            this.templateDescrptColumn});
            this._availableTasksWelvavel.Dock = DockStyle.Fill;
            this._availableTasksWelvavel.FullRowSelect = true;
            this._availableTasksWelvavel.GrandTotalTextDefault = null;
            this._availableTasksWelvavel.HeaderStyle = ColumnHeaderStyle.None;
            this._availableTasksWelvavel.IsSimpleDragSource = true;
            this._availableTasksWelvavel.Location = new Point(3, 35);
            this._availableTasksWelvavel.LowLevelScroll = new Point(0, 0);
            this._availableTasksWelvavel.Margin = new Padding(4);
            this._availableTasksWelvavel.MultiRowSelect = false;
            this._availableTasksWelvavel.Name = "_availableTasksWelvavel";
            this._availableTasksWelvavel.Padding = new Padding(0, 3, 0, 3);
            this._availableTasksWelvavel.ShowCommandMenuOnRightClick = true;
            this._availableTasksWelvavel.ShowGroups = true;
            this._availableTasksWelvavel.Size = new Size(532, 387);
            this._availableTasksWelvavel.SubTotalTextDefault = null;
            this._availableTasksWelvavel.TabIndex = 2;
            this._availableTasksWelvavel.TileSize = new Size(200, 48);
            this._availableTasksWelvavel.View = View.Tile;
            this._availableTasksWelvavel.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.AvailTaskWelvavel_CellRightClick);
            this._availableTasksWelvavel.SelectionChanged += new EventHandler(this.AvailableTasksWelvavel_SelectionChanged);
            // 
            // _templateCatColumn
            // 
            this._templateCatColumn.AspectName = "Category";
            this._templateCatColumn.MinimumWidth = 3;
            this._templateCatColumn.Text = "Category";
            this._templateCatColumn.Width = 3;
            this._templateCatColumn.IsEditable = false;
            // 
            // _templateTitleColumn
            // 
            this._templateTitleColumn.AspectName = "Title";
            this._templateTitleColumn.IsTileViewColumn = true;
            this._templateTitleColumn.MinimumWidth = 3;
            this._templateTitleColumn.Text = "Title";
            this._templateTitleColumn.Width = 100;
            this._templateTitleColumn.IsEditable = false;
            // 
            // templateDescrptColumn
            // 
            this.templateDescrptColumn.AspectName = "Description";
            this.templateDescrptColumn.IsTileViewColumn = true;
            this.templateDescrptColumn.MinimumWidth = 3;
            this.templateDescrptColumn.Text = "Description";
            this.templateDescrptColumn.Width = 120;
            this.templateDescrptColumn.IsEditable = false;
            // 
            // panelAvailTitle
            // 
            this.panelAvailTitle.Controls.Add(this._templateSearchBar);
            this.panelAvailTitle.Controls.Add(this.availableRunButton);
            this.panelAvailTitle.Controls.Add(this.availableExpandBtn);
            this.panelAvailTitle.Controls.Add(this.availCollapseBtn);
            this.panelAvailTitle.Controls.Add(this.label1);
            this.panelAvailTitle.Dock = DockStyle.Top;
            this.panelAvailTitle.Location = new Point(3, 3);
            this.panelAvailTitle.Name = "panelAvailTitle";
            this.panelAvailTitle.Size = new Size(532, 32);
            this.panelAvailTitle.TabIndex = 3;
            // 
            // _templateSearchBar
            // 
            this._templateSearchBar.BoundControl = this._availableTasksWelvavel;
            this._templateSearchBar.ClearSelectionOnSearch = true;
            this._templateSearchBar.CueText = "Search";
            this._templateSearchBar.Dock = DockStyle.Left;
            this._templateSearchBar.Location = new Point(114, 0);
            this._templateSearchBar.Margin = new Padding(4);
            this._templateSearchBar.Name = "_templateSearchBar";
            this._templateSearchBar.Padding = new Padding(0, 5, 3, 0);
            this._templateSearchBar.Size = new Size(158, 32);
            this._templateSearchBar.TabIndex = 1;
            // 
            // availableRunButton
            // 
            this.availableRunButton.Dock = DockStyle.Right;
            this.availableRunButton.Location = new Point(460, 0);
            this.availableRunButton.Margin = new Padding(0);
            this.availableRunButton.Name = "availableRunButton";
            this.availableRunButton.Size = new Size(24, 32);
            this.availableRunButton.TabIndex = 2;
            this.availableRunButton.Text = "&T";
            this.toolTip.SetToolTip(this.availableRunButton, "Run selected task now");
            this.availableRunButton.UseVisualStyleBackColor = true;
            this.availableRunButton.Click += new EventHandler(this.availableRunButton_Click);
            // 
            // availableExpandBtn
            // 
            this.availableExpandBtn.Dock = DockStyle.Right;
            this.availableExpandBtn.Location = new Point(484, 0);
            this.availableExpandBtn.Margin = new Padding(0);
            this.availableExpandBtn.Name = "availableExpandBtn";
            this.availableExpandBtn.Size = new Size(24, 32);
            this.availableExpandBtn.TabIndex = 2;
            this.availableExpandBtn.Text = "expandA&llButton";
            this.toolTip.SetToolTip(this.availableExpandBtn, "Expand All");
            this.availableExpandBtn.UseVisualStyleBackColor = true;
            this.availableExpandBtn.Click += new EventHandler(this.ExpandAllAvailableButton_Click);
            // 
            // availCollapseBtn
            // 
            this.availCollapseBtn.Dock = DockStyle.Right;
            this.availCollapseBtn.Location = new Point(508, 0);
            this.availCollapseBtn.Margin = new Padding(0);
            this.availCollapseBtn.Name = "availCollapseBtn";
            this.availCollapseBtn.Size = new Size(24, 32);
            this.availCollapseBtn.TabIndex = 3;
            this.availCollapseBtn.Text = "&collapseAll";
            this.toolTip.SetToolTip(this.availCollapseBtn, "Collapse All");
            this.availCollapseBtn.UseVisualStyleBackColor = true;
            this.availCollapseBtn.Click += new EventHandler(this.availCollapseBtn_Click);
            // 
            // panelAvailTools
            // 
            this.panelAvailTools.Controls.Add(this.buttonUnschedule);
            this.panelAvailTools.Controls.Add(this.buttonAdd);
            this.panelAvailTools.Dock = DockStyle.Left;
            this.panelAvailTools.Location = new Point(544, 38);
            this.panelAvailTools.Name = "panelAvailTools";
            this.panelAvailTools.Padding = new Padding(6, 192, 6, 0);
            this.panelAvailTools.Size = new Size(96, 425);
            this.panelAvailTools.TabIndex = 16;
            // 
            // buttonUnschedule
            // 
            this.buttonUnschedule.Dock = DockStyle.Top;
            this.buttonUnschedule.Location = new Point(6, 215);
            this.buttonUnschedule.Name = "buttonUnschedule";
            this.buttonUnschedule.Size = new Size(84, 23);
            this.buttonUnschedule.TabIndex = 1;
            this.buttonUnschedule.Text = "< &Unschedule";
            this.buttonUnschedule.UseVisualStyleBackColor = true;
            this.buttonUnschedule.Click += new EventHandler(this.ButtonUnschedule_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Dock = DockStyle.Top;
            this.buttonAdd.Location = new Point(6, 192);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(84, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "&Add >";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.ButtonAdd_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.closeButton);
            this.panelBottom.Controls.Add(this._startdateTimePicker);
            this.panelBottom.Controls.Add(this.beginLabel);
            this.panelBottom.Controls.Add(this._viewLogButton);
            this.panelBottom.Controls.Add(this.OpenModulesButton);
            this.panelBottom.Controls.Add(this._scheduleButton);
            this.panelBottom.Controls.Add(this.ShowInlineHelpButton);
            this.panelBottom.Controls.Add(this._helpButton);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(6, 463);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(1172, 23);
            this.panelBottom.TabIndex = 15;
            // 
            // beginLabel
            // 
            this.beginLabel.AutoSize = true;
            this.beginLabel.Dock = DockStyle.Left;
            this.beginLabel.Location = new Point(299, 0);
            this.beginLabel.Name = "beginLabel";
            this.beginLabel.Padding = new Padding(64, 6, 0, 0);
            this.beginLabel.Size = new Size(167, 19);
            this.beginLabel.TabIndex = 14;
            this.beginLabel.Text = "Begin &processing at ";
            // 
            // panelScheduledTitle
            // 
            this.panelScheduledTitle.Controls.Add(this._queueSearchBar);
            this.panelScheduledTitle.Controls.Add(this.scheduledRunButton);
            this.panelScheduledTitle.Controls.Add(this.pauseResumeSchdButton);
            this.panelScheduledTitle.Controls.Add(this.editScheduledTaskButton);
            this.panelScheduledTitle.Controls.Add(this.deleteTaskButton);
            this.panelScheduledTitle.Controls.Add(this.scheduledExpandBtn);
            this.panelScheduledTitle.Controls.Add(this.schedCollapseBtn);
            this.panelScheduledTitle.Controls.Add(this.label2);
            this.panelScheduledTitle.Dock = DockStyle.Top;
            this.panelScheduledTitle.Location = new Point(3, 3);
            this.panelScheduledTitle.Name = "panelScheduledTitle";
            this.panelScheduledTitle.Size = new Size(532, 32);
            this.panelScheduledTitle.TabIndex = 16;
            // 
            // _queueSearchBar
            // 
            this._queueSearchBar.BoundControl = this._scheduledTaskWelvavel;
            this._queueSearchBar.ClearSelectionOnSearch = true;
            this._queueSearchBar.CueText = "Search";
            this._queueSearchBar.Dock = DockStyle.Left;
            this._queueSearchBar.Location = new Point(124, 0);
            this._queueSearchBar.Margin = new Padding(4);
            this._queueSearchBar.Name = "_queueSearchBar";
            this._queueSearchBar.Padding = new Padding(0, 5, 3, 0);
            this._queueSearchBar.Size = new Size(162, 32);
            this._queueSearchBar.TabIndex = 4;
            // 
            // _scheduledTaskWelvavel
            // 
            this._scheduledTaskWelvavel.AllColumns.Add(this._queueTemplateColumn);
            this._scheduledTaskWelvavel.AllColumns.Add(this._queueTaskTitleColumn);
            this._scheduledTaskWelvavel.AllColumns.Add(this._queueTaskDescriptColumn);
            this._scheduledTaskWelvavel.CellEditEnterChangesRows = true;
            this._scheduledTaskWelvavel.CheckBoxes = false;
            this._scheduledTaskWelvavel.Columns.AddRange(new ColumnHeader[] {
            this._queueTemplateColumn,
            this._queueTaskTitleColumn,
            this._queueTaskDescriptColumn});
            this._scheduledTaskWelvavel.Dock = DockStyle.Fill;
            this._scheduledTaskWelvavel.FullRowSelect = true;
            this._scheduledTaskWelvavel.GrandTotalTextDefault = null;
            this._scheduledTaskWelvavel.HeaderStyle = ColumnHeaderStyle.None;
            this._scheduledTaskWelvavel.IsSimpleDragSource = true;
            this._scheduledTaskWelvavel.IsSimpleDropSink = true;
            this._scheduledTaskWelvavel.Location = new Point(3, 35);
            this._scheduledTaskWelvavel.LowLevelScroll = new Point(0, 0);
            this._scheduledTaskWelvavel.Margin = new Padding(4);
            this._scheduledTaskWelvavel.MultiRowSelect = true;
            this._scheduledTaskWelvavel.Name = "_scheduledTaskWelvavel";
            this._scheduledTaskWelvavel.Padding = new Padding(0, 3, 0, 3);
            this._scheduledTaskWelvavel.ShowCommandMenuOnRightClick = true;
            this._scheduledTaskWelvavel.ShowGroups = true;
            this._scheduledTaskWelvavel.Size = new Size(532, 387);
            this._scheduledTaskWelvavel.SubTotalTextDefault = null;
            this._scheduledTaskWelvavel.TabIndex = 5;
            this._scheduledTaskWelvavel.TileSize = new Size(200, 48);
            this._scheduledTaskWelvavel.View = View.Tile;
            this._scheduledTaskWelvavel.ModelCanDrop += new EventHandler<ModelDropEventArgs>(this.QueuesWelvavel_ModelCanDrop);
            this._scheduledTaskWelvavel.ModelDropped += new EventHandler<ModelDropEventArgs>(this.QueuesWelvavel_ModelDropped);
            this._scheduledTaskWelvavel.CellRightClick += new EventHandler<CellRightClickEventArgs>(this.ScheduledTaskWelvavel_CellRightClick);
            this._scheduledTaskWelvavel.SelectionChanged += new EventHandler(this.ScheduledTaskWelvavel_SelectionChanged);
            this._scheduledTaskWelvavel.GroupTaskClicked += new EventHandler<GroupTaskClickedEventArgs>(this.ScheduledTaskWelvavel_GroupTaskClicked);
            this._scheduledTaskWelvavel.AboutToCreateGroups += new EventHandler<CreateGroupsEventArgs>(this.ScheduledTaskWelvavel_AboutToCreateGroups);
            // 
            // _queueTemplateColumn
            // 
            this._queueTemplateColumn.AspectName = "QueueName";
            this._queueTemplateColumn.MinimumWidth = 3;
            this._queueTemplateColumn.Text = "Queue";
            this._queueTemplateColumn.Width = 3;
            this._queueTemplateColumn.IsEditable = false;
            // 
            // _queueTaskTitleColumn
            // 
            this._queueTaskTitleColumn.AspectName = "Title";
            this._queueTaskTitleColumn.IsTileViewColumn = true;
            this._queueTaskTitleColumn.MinimumWidth = 3;
            this._queueTaskTitleColumn.Text = "Task Name";
            this._queueTaskTitleColumn.Width = 120;
            this._queueTaskTitleColumn.IsEditable = false;
            // 
            // _queueTaskDescriptColumn
            // 
            this._queueTaskDescriptColumn.AspectName = "Description";
            this._queueTaskDescriptColumn.IsTileViewColumn = true;
            this._queueTaskDescriptColumn.MinimumWidth = 3;
            this._queueTaskDescriptColumn.Text = "Task Description";
            this._queueTaskDescriptColumn.Width = 120;
            this._queueTaskDescriptColumn.IsEditable = false;
            // 
            // scheduledRunButton
            // 
            this.scheduledRunButton.ContextMenuStrip = this._runSchedItemContextMenuStrip;
            this.scheduledRunButton.Dock = DockStyle.Right;
            this.scheduledRunButton.Location = new Point(388, 0);
            this.scheduledRunButton.Margin = new Padding(0);
            this.scheduledRunButton.Name = "scheduledRunButton";
            this.scheduledRunButton.Size = new Size(24, 32);
            this.scheduledRunButton.TabIndex = 5;
            this.scheduledRunButton.Text = "&Run";
            this.toolTip.SetToolTip(this.scheduledRunButton, "Run the selected task or queue");
            this.scheduledRunButton.UseVisualStyleBackColor = true;
            this.scheduledRunButton.Click += new EventHandler(this.ScheduledRunButton_Click);
            // 
            // _runSchedItemContextMenuStrip
            // 
            this._runSchedItemContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.runSelTaskToolStripMenuItem,
            this.runQueueToolStripMenuItem});
            this._runSchedItemContextMenuStrip.Name = "_runSchedItemContextMenuStrip";
            this._runSchedItemContextMenuStrip.Size = new Size(168, 48);
            this._runSchedItemContextMenuStrip.Opening += new CancelEventHandler(this.RunSchedItemContextMenuStrip_Opening);
            // 
            // runSelTaskToolStripMenuItem
            // 
            this.runSelTaskToolStripMenuItem.Enabled = false;
            this.runSelTaskToolStripMenuItem.Name = "runSelTaskToolStripMenuItem";
            this.runSelTaskToolStripMenuItem.Size = new Size(167, 22);
            this.runSelTaskToolStripMenuItem.Tag = RunSelectedTaskMenuItemTagString;
            this.runSelTaskToolStripMenuItem.Text = "Run Selected Task";
            this.runSelTaskToolStripMenuItem.Click += new EventHandler(this.RunSelTaskToolStripMenuItem_Click);
            // 
            // runQueueToolStripMenuItem
            // 
            this.runQueueToolStripMenuItem.Name = "runQueueToolStripMenuItem";
            this.runQueueToolStripMenuItem.Size = new Size(167, 22);
            this.runQueueToolStripMenuItem.Tag = RunQueueSubMenuItemTagString;
            this.runQueueToolStripMenuItem.Text = "Run Queue";
            this.runQueueToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.RunQueueToolStripMenuItem_DropDownItemClicked);
            // 
            // pauseResumeSchdButton
            // 
            this.pauseResumeSchdButton.ContextMenuStrip = this._pauseResumecontextMenu;
            this.pauseResumeSchdButton.Dock = DockStyle.Right;
            this.pauseResumeSchdButton.Location = new Point(412, 0);
            this.pauseResumeSchdButton.Margin = new Padding(0);
            this.pauseResumeSchdButton.Name = "pauseResumeSchdButton";
            this.pauseResumeSchdButton.Size = new Size(24, 32);
            this.pauseResumeSchdButton.TabIndex = 9;
            this.pauseResumeSchdButton.Text = "Sus&pend/Resume";
            this.toolTip.SetToolTip(this.pauseResumeSchdButton, "Suspend/Resume the selected task or queue");
            this.pauseResumeSchdButton.UseVisualStyleBackColor = true;
            this.pauseResumeSchdButton.Click += new EventHandler(this.PauseResumeSchdButton_Click);
            // 
            // _pauseResumecontextMenu
            // 
            this._pauseResumecontextMenu.Items.AddRange(new ToolStripItem[] {
            this.pauseSelectedTaskToolStripMenuItem,
            this.pauseQueueToolStripMenuItem,
            this.resumeQueueToolStripMenuItem});
            this._pauseResumecontextMenu.Name = "_pauseResumecontextMenu";
            this._pauseResumecontextMenu.Size = new Size(158, 70);
            this._pauseResumecontextMenu.Opening += new CancelEventHandler(this.PauseResumecontextMenu_Opening);
            // 
            // pauseSelectedTaskToolStripMenuItem
            // 
            this.pauseSelectedTaskToolStripMenuItem.Name = "pauseSelectedTaskToolStripMenuItem";
            this.pauseSelectedTaskToolStripMenuItem.Size = new Size(157, 22);
            this.pauseSelectedTaskToolStripMenuItem.Tag = ToggleSelectedPauseResumeTaskMenuItemTagString;
            this.pauseSelectedTaskToolStripMenuItem.Text = "SelectedTask";
            this.pauseSelectedTaskToolStripMenuItem.Click += new EventHandler(this.PauseSelectedTaskToolStripMenuItem_Click);
            // 
            // pauseQueueToolStripMenuItem
            // 
            this.pauseQueueToolStripMenuItem.Name = "pauseQueueToolStripMenuItem";
            this.pauseQueueToolStripMenuItem.Size = new Size(157, 22);
            this.pauseQueueToolStripMenuItem.Tag = PauseQueueSubMenuItemTagString;
            this.pauseQueueToolStripMenuItem.Text = "Suspend Queue";
            this.pauseQueueToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.PauseQueueToolStripMenuItem_DropDownItemClicked);
            // 
            // resumeQueueToolStripMenuItem
            // 
            this.resumeQueueToolStripMenuItem.Name = "resumeQueueToolStripMenuItem";
            this.resumeQueueToolStripMenuItem.Size = new Size(157, 22);
            this.resumeQueueToolStripMenuItem.Tag = ResumeQueueSubMenuItemTagString;
            this.resumeQueueToolStripMenuItem.Text = "Resume Queue";
            this.resumeQueueToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.ResumeQueueToolStripMenuItem_DropDownItemClicked);
            // 
            // editScheduledTaskButton
            // 
            this.editScheduledTaskButton.ContextMenuStrip = this._editScheduledTaskContextMenu;
            this.editScheduledTaskButton.Dock = DockStyle.Right;
            this.editScheduledTaskButton.Location = new Point(436, 0);
            this.editScheduledTaskButton.Margin = new Padding(0);
            this.editScheduledTaskButton.Name = "editScheduledTaskButton";
            this.editScheduledTaskButton.Size = new Size(24, 32);
            this.editScheduledTaskButton.TabIndex = 8;
            this.editScheduledTaskButton.Text = "&Edit";
            this.toolTip.SetToolTip(this.editScheduledTaskButton, "Edit the selected task or queue");
            this.editScheduledTaskButton.UseVisualStyleBackColor = true;
            this.editScheduledTaskButton.Click += new EventHandler(this.EditScheduledTaskButton_Click);
            // 
            // _editScheduledTaskContextMenu
            // 
            this._editScheduledTaskContextMenu.Items.AddRange(new ToolStripItem[] {
            this.editSelectedTaskToolStripMenuItem,
            this.editQueueToolStripMenuItem1});
            this._editScheduledTaskContextMenu.Name = "editScheduledTaskContextMenu";
            this._editScheduledTaskContextMenu.Size = new Size(167, 48);
            this._editScheduledTaskContextMenu.Opening += new CancelEventHandler(this.EditScheduledTaskContextMenu_Opening);
            // 
            // editSelectedTaskToolStripMenuItem
            // 
            this.editSelectedTaskToolStripMenuItem.Name = "editSelectedTaskToolStripMenuItem";
            this.editSelectedTaskToolStripMenuItem.Size = new Size(166, 22);
            this.editSelectedTaskToolStripMenuItem.Tag = EditSelectedTaskMenuItemTagString;
            this.editSelectedTaskToolStripMenuItem.Text = "Edit Selected Task";
            this.editSelectedTaskToolStripMenuItem.Click += new EventHandler(this.EditSelectedTaskToolStripMenuItem_Click);
            // 
            // editQueueToolStripMenuItem1
            // 
            this.editQueueToolStripMenuItem1.Name = "editQueueToolStripMenuItem1";
            this.editQueueToolStripMenuItem1.Size = new Size(166, 22);
            this.editQueueToolStripMenuItem1.Tag = EditTaskQueueSubMenuItemTagString;
            this.editQueueToolStripMenuItem1.Text = "Edit Queue";
            this.editQueueToolStripMenuItem1.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.EditQuickQueueToolStripMenuItem_DropDownItemClicked);
            // 
            // deleteTaskButton
            // 
            this.deleteTaskButton.ContextMenuStrip = this._deleteSchedContextMenu;
            this.deleteTaskButton.Dock = DockStyle.Right;
            this.deleteTaskButton.Location = new Point(460, 0);
            this.deleteTaskButton.Margin = new Padding(0);
            this.deleteTaskButton.Name = "deleteTaskButton";
            this.deleteTaskButton.Size = new Size(24, 32);
            this.deleteTaskButton.TabIndex = 7;
            this.deleteTaskButton.Text = "&Unschedule/Delete";
            this.toolTip.SetToolTip(this.deleteTaskButton, "Unschedule/Delete the selected task/queue");
            this.deleteTaskButton.UseVisualStyleBackColor = true;
            this.deleteTaskButton.Click += new EventHandler(this.ButtonDeleteTask_Click);
            // 
            // _deleteSchedContextMenu
            // 
            this._deleteSchedContextMenu.Items.AddRange(new ToolStripItem[] {
            this.deleteSelectedTaskToolStripMenuItem,
            this.deleteQueueToolStripMenuItem1});
            this._deleteSchedContextMenu.Name = "_deleteSchedContextMenu";
            this._deleteSchedContextMenu.Size = new Size(209, 48);
            this._deleteSchedContextMenu.Opening += new CancelEventHandler(this.DeleteSchedContextMenu_Opening);
            // 
            // deleteSelectedTaskToolStripMenuItem
            // 
            this.deleteSelectedTaskToolStripMenuItem.Name = "deleteSelectedTaskToolStripMenuItem";
            this.deleteSelectedTaskToolStripMenuItem.Size = new Size(208, 22);
            this.deleteSelectedTaskToolStripMenuItem.Tag = DeleteSelectedTaskMenuItemTagString;
            this.deleteSelectedTaskToolStripMenuItem.Text = "Unschedule Selected Task";
            this.deleteSelectedTaskToolStripMenuItem.Click += new EventHandler(this.DeleteSelectedTaskToolStripMenuItem_Click);
            // 
            // deleteQueueToolStripMenuItem1
            // 
            this.deleteQueueToolStripMenuItem1.Name = "deleteQueueToolStripMenuItem1";
            this.deleteQueueToolStripMenuItem1.Size = new Size(208, 22);
            this.deleteQueueToolStripMenuItem1.Tag = DeleteQueueSubMenuItemTagString;
            this.deleteQueueToolStripMenuItem1.Text = "Delete Queue";
            this.deleteQueueToolStripMenuItem1.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.DeleteQueueToolStripMenuItem1_DropDownItemClicked);
            // 
            // scheduledExpandBtn
            // 
            this.scheduledExpandBtn.Dock = DockStyle.Right;
            this.scheduledExpandBtn.Location = new Point(484, 0);
            this.scheduledExpandBtn.Margin = new Padding(0);
            this.scheduledExpandBtn.Name = "scheduledExpandBtn";
            this.scheduledExpandBtn.Size = new Size(24, 32);
            this.scheduledExpandBtn.TabIndex = 5;
            this.scheduledExpandBtn.Text = "e&xpandAllButton";
            this.toolTip.SetToolTip(this.scheduledExpandBtn, "Expand All");
            this.scheduledExpandBtn.UseVisualStyleBackColor = true;
            this.scheduledExpandBtn.Click += new EventHandler(this.scheduledExpand_Click);
            // 
            // schedCollapseBtn
            // 
            this.schedCollapseBtn.Dock = DockStyle.Right;
            this.schedCollapseBtn.Location = new Point(508, 0);
            this.schedCollapseBtn.Margin = new Padding(0);
            this.schedCollapseBtn.Name = "schedCollapseBtn";
            this.schedCollapseBtn.Size = new Size(24, 32);
            this.schedCollapseBtn.TabIndex = 6;
            this.schedCollapseBtn.Text = "colla&pse";
            this.toolTip.SetToolTip(this.schedCollapseBtn, "Collapse All");
            this.schedCollapseBtn.UseVisualStyleBackColor = true;
            this.schedCollapseBtn.Click += new EventHandler(this.schedCollapseBtn_Click);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this._scheduledTaskWelvavel);
            this.panelRight.Controls.Add(this.panelScheduledTitle);
            this.panelRight.Dock = DockStyle.Fill;
            this.panelRight.Location = new Point(640, 38);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new Padding(3);
            this.panelRight.Size = new Size(538, 425);
            this.panelRight.TabIndex = 15;
            // 
            // _addContextMenu
            // 
            this._addContextMenu.ImageScalingSize = new Size(20, 20);
            this._addContextMenu.Name = "_addContextMenu";
            this._addContextMenu.Size = new Size(61, 4);
            // 
            // panelTopPanel
            // 
            this.panelTopPanel.Controls.Add(this.buttonCloseMonth);
            this.panelTopPanel.Controls.Add(this.labelLastMonthClosed);
            this.panelTopPanel.Controls.Add(this.labelLastMonthHeader);
            this.panelTopPanel.Dock = DockStyle.Top;
            this.panelTopPanel.Location = new Point(6, 6);
            this.panelTopPanel.Name = "panelTopPanel";
            this.panelTopPanel.Padding = new Padding(3);
            this.panelTopPanel.Size = new Size(1172, 32);
            this.panelTopPanel.TabIndex = 17;
            // 
            // buttonCloseMonth
            // 
            this.buttonCloseMonth.Dock = DockStyle.Left;
            this.buttonCloseMonth.Location = new Point(239, 3);
            this.buttonCloseMonth.Name = "buttonCloseMonth";
            this.buttonCloseMonth.Size = new Size(104, 26);
            this.buttonCloseMonth.TabIndex = 1;
            this.buttonCloseMonth.Text = "Close Month Now";
            this.buttonCloseMonth.UseVisualStyleBackColor = true;
            this.buttonCloseMonth.Click += new EventHandler(this.ButtonCloseMonth_Click);
            // 
            // labelLastMonthClosed
            // 
            this.labelLastMonthClosed.AutoSize = true;
            this.labelLastMonthClosed.Dock = DockStyle.Left;
            this.labelLastMonthClosed.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelLastMonthClosed.Location = new Point(127, 3);
            this.labelLastMonthClosed.Margin = new Padding(0);
            this.labelLastMonthClosed.Name = "labelLastMonthClosed";
            this.labelLastMonthClosed.Padding = new Padding(0, 6, 6, 0);
            this.labelLastMonthClosed.Size = new Size(112, 22);
            this.labelLastMonthClosed.TabIndex = 0;
            this.labelLastMonthClosed.Text = "September 8888";
            // 
            // labelLastMonthHeader
            // 
            this.labelLastMonthHeader.AutoSize = true;
            this.labelLastMonthHeader.Dock = DockStyle.Left;
            this.labelLastMonthHeader.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelLastMonthHeader.Location = new Point(3, 3);
            this.labelLastMonthHeader.Name = "labelLastMonthHeader";
            this.labelLastMonthHeader.Padding = new Padding(3, 6, 0, 0);
            this.labelLastMonthHeader.Size = new Size(124, 22);
            this.labelLastMonthHeader.TabIndex = 2;
            this.labelLastMonthHeader.Text = "Last Month Closed:";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // OpenModulesButton
            // 
            this.OpenModulesButton.Dock = DockStyle.Left;
            this.OpenModulesButton.Location = new Point(127, 0);
            this.OpenModulesButton.Name = "OpenModulesButton";
            this.OpenModulesButton.Size = new Size(94, 23);
            this.OpenModulesButton.TabIndex = 15;
            this.OpenModulesButton.Text = "Open Modules";
            this.OpenModulesButton.UseVisualStyleBackColor = true;
            this.OpenModulesButton.Click += new EventHandler(this.OpenModulesButton_Click);
            // 
            // RecurringTaskForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1184, 492);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelAvailTools);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTopPanel);
            this.Controls.Add(this.panelBottom);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(1200, 1110);
            this.MinimumSize = new Size(872, 249);
            this.Name = "RecurringTaskForm";
            this.Padding = new Padding(6);
            this.Text = "Reports and Tasks Scheduler";
            this.Load += new EventHandler(this.RecurringTaskForm_Load);
            this._templateContextMenu.ResumeLayout(false);
            this._queueGroupContextMenu.ResumeLayout(false);
            this._queueItemContextMenu.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._availableTasksWelvavel)).EndInit();
            this.panelAvailTitle.ResumeLayout(false);
            this.panelAvailTitle.PerformLayout();
            this.panelAvailTools.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelScheduledTitle.ResumeLayout(false);
            this.panelScheduledTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._scheduledTaskWelvavel)).EndInit();
            this._runSchedItemContextMenuStrip.ResumeLayout(false);
            this._pauseResumecontextMenu.ResumeLayout(false);
            this._editScheduledTaskContextMenu.ResumeLayout(false);
            this._deleteSchedContextMenu.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelTopPanel.ResumeLayout(false);
            this.panelTopPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
