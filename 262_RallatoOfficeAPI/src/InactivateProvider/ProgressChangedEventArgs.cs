/*
 * Progress event data: how many commands have run so far, counted from one, and the total number
 * of commands in the run.
 */
using System;

namespace Rallato.Office.API.InactivateProvider
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(uint currentActionIndex, uint actionsTotal)
        {
            CurrentActionIndex = currentActionIndex;
            ActionsTotal = actionsTotal;
        }

        public uint CurrentActionIndex { get; }
        public uint ActionsTotal { get; }
    }
}
