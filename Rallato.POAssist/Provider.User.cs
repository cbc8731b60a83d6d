using System;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.TimeClock;

namespace Rallato.POAssist
{
    /// <summary>
    /// A user of the practice as the users cache holds it (a row of admin.rsc): the pick lists'
    /// provider data and the user's time clock setup.
    /// </summary>
    public partial class Provider : IProviderControlData
    {
        internal Provider(string providerId, EProviderType type, bool inactive, string title, string firstName, string middleInitial, string lastName)
        {
            ProviderId = providerId;
            Type = type;
            Inactive = inactive;
            Title = title;
            _firstName = firstName;
            _middleInitial = middleInitial;
            _lastName = lastName;
            IsValid = true;
        }

        public string ProviderId { get; set; }

        public EProviderType Type { get; private set; }

        public bool Inactive { get; private set; }

        public string Title { get; private set; }

        /// <summary>Last name, first name and middle initial ("Lee, Ann M").</summary>
        public string Name_LFM
        {
            get { return (_lastName + ", " + _firstName + " " + _middleInitial).Trim().TrimEnd(','); }
        }

        public string StatusString
        {
            get { return Inactive ? "Inactive" : "Active"; }
        }

        private TimeClockSetupRecord _timeClockSetup;

        /// <summary>The user's time clock setup (tcsetup), read on first use unless LoadOrDefaultTimeClockSetup did.</summary>
        public TimeClockSetupRecord TimeClockSetup
        {
            get
            {
                if (_timeClockSetup == null)
                    using (var connection = Manager.GetNewConnection())
                        LoadOrDefaultTimeClockSetup(connection);
                return _timeClockSetup;
            }
            private set { _timeClockSetup = value; }
        }

        /// <summary>
        /// Loads the user's time clock setup; a user with none gets a new, unsaved setup for its id.
        /// </summary>
        public void LoadOrDefaultTimeClockSetup(IConnection connection)
        {
            var setup = new TimeClockSetupRecord();
            if (!setup.Load<TimeClockSetupRecord>(ProviderId, connection))
                setup = new TimeClockSetupRecord { ProviderId = ProviderId };
            TimeClockSetup = setup;
        }
    }
}
