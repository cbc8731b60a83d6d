/*
 * Modal dialog that lets the user either run a task template immediately or add it to a queue,
 * which can be a new one or an existing one listed by the broker. Launch builds and shows the
 * form, and after an OK result it reads RunTaskNow and SelectedQueue and calls the matching broker
 * method. Loading the form fills the combo box and checks the run-now option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.RTask.Engine.Managers;
using Rallato.Common.RecurringTasks;

namespace Rallato.RTask.Engine.Forms
{
    public partial class RunOrAddTaskForm : Form
    {
        private RecurringTaskBroker _broker;
        
        private RunOrAddTaskForm(RecurringTaskBroker broker)
        {
            InitializeComponent();
            _broker = broker;
        }

        private void PopulateComboBox()
        {
            comboBoxQueues.Items.Clear();
            // Each combo item is displayed through its Description property, which is why the
            // placeholder class exposes one.
            comboBoxQueues.DisplayMember = "Description";

           // The placeholder sits at index 0 and is selected by default; it stands for creating a
           // new queue for the template.
           comboBoxQueues.Items.Add(new QueuePlaceHolder());
            comboBoxQueues.Items.AddRange(_broker.Queues.ToArray());
            comboBoxQueues.SelectedIndex = 0;
        }

        public static void Launch(RecurringTaskBroker broker, object template)
        {
            RunOrAddTaskForm form = new RunOrAddTaskForm(broker);

            // A null template skips the dialog entirely, and Cancel or any other non-OK result
            // leads to no broker call.
            if (template != null && form.ShowDialog() == DialogResult.OK)
            {
                if (form.RunTaskNow)
                {
                    if(broker.RunTaskTemplateNow(template) == false)
                        MessageBox.Show("Unable to run task");
                }
                else
                {
                    // A selection that is neither the placeholder nor an IRTaskQueue falls through
                    // without any broker call.
                    if (form.SelectedQueue is QueuePlaceHolder)
                    {
                        broker.CreateNewQueueForTaskTemplate(template);
                    }
                    else if (form.SelectedQueue is IRTaskQueue)
                    {
                        broker.CreateTaskForExistingQueue((form.SelectedQueue as IRTaskQueue).QueueId, template);
                    }
                }
            }
        }

        private void RunOrAddTaskForm_Load(object sender, EventArgs e)
        {
            PopulateComboBox();
            radioRunTaskNow.Checked = true;
        }

        private void OK_Clicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void Cancel_Clicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enabled is set unconditionally, whether this button became checked or unchecked.
        /// </summary>
        private void RadioRunTaskNow_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxQueues.Enabled = false;
        }

        private void RadioAddToQueue_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxQueues.Enabled = true;
        }

        public bool RunTaskNow
        {
            get { return radioRunTaskNow.Checked; }
        }

        public object SelectedQueue
        {
            get { return comboBoxQueues.SelectedItem; }
        }

        private class QueuePlaceHolder
        {
            public string Description
            {
                get { return CreateNewPlaceholderTaskData.ADD_QUE_NAME; }
            }
        }

    }
}
