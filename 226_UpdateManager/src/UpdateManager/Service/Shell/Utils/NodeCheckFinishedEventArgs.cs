/*
 * Immutable result of a node check: the status reached and, where known, the computer it concerns,
 * which NetworkNode passes as null.
 */
using System;
using UpdateManager.Core.Utils;


namespace UpdateManager.Service.Shell.Utils
{
    public class NodeCheckFinishedEventArgs : EventArgs
    {

        public ComputerInfo Node { get; }
        public EUpdateProgressStatus Status { get; }

        public NodeCheckFinishedEventArgs(EUpdateProgressStatus status, ComputerInfo node)
        {
            Status = status;
            Node = node;
        }
       
    }
}
