/*
 * Event data naming a requirement operation and the object it acted on; both values are fixed by
 * the constructor.
 */
using System;

namespace Rallato.AttachmentAPI.Business.Events
{
    public class RequirementEventArgs : EventArgs
    {
        public object ActedOn { get; private set; }

        public ERequirementOperation Operation { get; private set; }

        public RequirementEventArgs(ERequirementOperation operation, object actedOn)
        {
            ActedOn = actedOn;
            Operation = operation;
        }
    }
}
