/*
 * Event data that carries one User to the event's handlers.
 */
using System;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Presenters
{
    internal class UserEventArgs : EventArgs
    {
        public User User;

        public UserEventArgs(User tempUser)
        {
            User = tempUser;
        }
    }
}
