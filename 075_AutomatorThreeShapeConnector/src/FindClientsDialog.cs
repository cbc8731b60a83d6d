/*
 * Lets the user pick a 3Shape client from the list that ThreeShapeClient.GetAvailableClientList
 * returns. A search starts on load and can be rerun or cancelled. Its continuation runs on the UI
 * thread and fills the list box with display strings, while _hostnameDictionary keeps the hostname
 * behind each list index. Choosing an entry stores its hostname and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Automator.ThreeShapeConnector._3Shape;

namespace Automator.ThreeShapeConnector
{
    public partial class FindClientsDialog : Form
    {
        /// <summary>
        /// Non-null only while a search runs; buttonCancel_Click uses this to choose between
        /// cancelling the search and closing the dialog.
        /// </summary>
        private CancellationTokenSource _cts;
        public string SelectedClientHostname { get; private set; }
        /// <summary>
        /// Maps a list box index to a hostname. Only real client rows are added, never the status
        /// messages.
        /// </summary>
        private readonly Dictionary<int, string> _hostnameDictionary = new Dictionary<int, string>();

        public FindClientsDialog()
        {
            InitializeComponent();
        }

        private void FindClientsDialog_Load(object sender, EventArgs e)
        {
            // Starts the first search as soon as the form loads, through the same handler the
            // Search button uses.
            buttonSearch.PerformClick();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            Connector.Logger.LogInfo("Beginning client search.");
            // The map and the list are reset together so their indices stay aligned.
            _hostnameDictionary.Clear();
            listBoxClients.Enabled = false;
            listBoxClients.Items.Clear();
            listBoxClients.Items.Add("Searching...");
            buttonSearch.Enabled = false;
            buttonUseSelected.Enabled = false;
            buttonCancel.Enabled = true;
            _cts = new CancellationTokenSource();
            // The continuation runs on the UI context so it can touch the controls. It disposes
            // and clears _cts first, so Cancel goes back to closing the dialog.
            Task<ArrayOfClientInfo>.Run(async () => await ThreeShapeClient.GetAvailableClientList(_cts.Token), _cts.Token).ContinueWith(task =>
            {
                _cts.Dispose();
                _cts = null;
                listBoxClients.Items.Clear();
                if (task.IsFaulted)
                {
                    Connector.Logger.LogInfo("Error during client search.");
                    Connector.Logger.LogError(task.Exception);
                    listBoxClients.Items.Add("An error occurred.");
                }
                else if (task.IsCanceled)
                {
                    Connector.Logger.LogInfo("Client search was cancelled.");
                    listBoxClients.Items.Add("Search was cancelled.");
                }
                else
                {
                    Connector.Logger.LogInfo("Search completed.");
                    var result = task.Result;
                    if (result.Clients == null || result.Clients.Length == 0)
                    {
                        Connector.Logger.LogInfo("No clients were returned.");
                        listBoxClients.Items.Add("No clients were found.");
                    }
                    else
                    {
                        Connector.Logger.LogInfo($"{result.Clients.Length} clients found.");
                        foreach (var client in result.Clients)
                        {
                            listBoxClients.Items.Add("Hostname: " + client.Hostname + " Operator: " + client.OperatorName);
                            // Count - 1 is the index of the item just added. The first client
                            // lands at 0 because the placeholder was cleared above.
                            _hostnameDictionary.Add(listBoxClients.Items.Count - 1, client.Hostname);
                        }

                        // The list is enabled only when real clients are shown, so a status
                        // message can never enable Use Selected.
                        listBoxClients.Enabled = true;
                    }
                }

                buttonSearch.Enabled = true;
                // Re-enables Cancel, which a cancel click during the search may have disabled.
                buttonCancel.Enabled = true;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void buttonUseSelected_Click(object sender, EventArgs e)
        {
            // The button is enabled only when an enabled list has a selection, so the selected
            // index is always a key in the map.
            SelectedClientHostname = _hostnameDictionary[listBoxClients.SelectedIndex];
            Connector.Logger.LogInfo("Using selected client hostname: " + SelectedClientHostname);
            // Setting DialogResult closes a dialog shown modally.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (_cts == null)
            {
                Connector.Logger.LogInfo("Closing search dialog.");
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                Connector.Logger.LogInfo("Cancelling search.");
                // Stays disabled until the continuation finishes, so repeated clicks cannot cancel
                // twice.
                buttonCancel.Enabled = false;
                _cts.Cancel();
            }
        }

        private void listBoxClients_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonUseSelected.Enabled = listBoxClients.Enabled && !(listBoxClients.SelectedIndex == -1);
        }
    }
}
