using System.Collections.Generic;
using Rallato.Common.Progress;

namespace Rallato.POAssist
{
    /// <summary>
    /// What the time clock (020) uses of a user: an empty (invalid) user to start from, and taking
    /// over another user's data when a user is picked.
    /// </summary>
    public partial class Provider
    {
        public Provider()
        {
        }

        /// <summary>Makes this user a copy of the given one (null: no provider).</summary>
        public void Select(Provider other)
        {
            // No such user (the chart selects by an id that no user holds): no provider.
            if (other == null)
            {
                Clear(true);
                return;
            }
            ProviderId = other.ProviderId;
            Type = other.Type;
            Inactive = other.Inactive;
            Title = other.Title;
            _firstName = other._firstName;
            _middleInitial = other._middleInitial;
            _lastName = other._lastName;
            IsValid = other.IsValid;
            _timeClockSetup = other._timeClockSetup;
            OnInfoChanged();
        }
    }

    public partial class RallatoSysUsers
    {
        /// <summary>Every user, active or not (providers and staff).</summary>
        public List<Provider> All
        {
            get { return LoadByFilter(EUserFilter.All); }
        }
    }
}
