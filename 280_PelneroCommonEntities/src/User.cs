/*
 * Tracks a user's permissions and external directory identity with an edit-and-revert model:
 * SetInitialState records a baseline permission list and the current external id and name, and
 * Restore rebuilds the current state from that baseline. AddPermission and RemovePermission edit
 * CurrentPermissions, matching entries by their Permission value, and set IsDirty only when
 * something changes. Every public property except ExternalName carries ScriptIgnore, so
 * JavaScriptSerializer output holds only ExternalName.
 */
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace Pelnero.Common.Entities
{
    public class User : IProviderControlData
    {
        [ScriptIgnore]
        public List<IUserRightEntry> InitialPermissions { get; set; } = new List<IUserRightEntry>();
        [ScriptIgnore]
        public List<IUserRightEntry> CurrentPermissions { get; set; } = new List<IUserRightEntry>();

        [ScriptIgnore]
        public string ExternalId
        {
            get
            {
                return _externalId;
            }
            set
            {
                // Null is stored as empty, so ExternalId never returns null.
                _externalId = value ?? string.Empty;
            }
        }

        [ScriptIgnore]
        public string Name_LFM { get; set; }

        [ScriptIgnore]
        public string Title { get; set; }

        [ScriptIgnore]
        public string ProviderId { get; set; }

        [ScriptIgnore]
        public string StatusString { get; set; }

        [ScriptIgnore]
        public int UId { get; set; }

        [ScriptIgnore]
        public bool MustChange { get; set; }

        [ScriptIgnore]
        public bool IsAdmin
        {
            get
            {
                // Requires both Administrator and Administrator3 entries; holding only one of them
                // reports false.
                return CurrentPermissions.Any(p => p.Permission == EPermission.Administrator) && CurrentPermissions.Any(p => p.Permission == EPermission.Administrator3);
            }
        }

        [ScriptIgnore]
        public string IsAdminString
        {
            get
            {
                if (IsAdmin == false)
                    return string.Empty;

                return "Yes";
            }
        }

        private string _backup_externalId = string.Empty;
        private string _externalId = string.Empty;

        public string ExternalName
        {
            get
            {
                return _externalName ?? string.Empty;
            }
            set
            {
                _externalName = value ?? string.Empty;
            }
        }

        [ScriptIgnore]
        public EActiveDirectoryErrorState ErrorState { get; set; }

        [ScriptIgnore]
        public bool Inactive { get; set; }

        [ScriptIgnore]
        public bool IsDirty { get; set; }

        [ScriptIgnore]
        public EProviderType Type { get; set; }

        private string _backup_externalName = string.Empty;
        private string _externalName = string.Empty;

        /// <summary>
        /// Fills a new list with each entry's Clone() result, so adding to or removing from the
        /// returned list never alters the source list; a null source throws on enumeration.
        /// </summary>
        private List<IUserRightEntry> MakeClones(List<IUserRightEntry> permissions)
        {
            List<IUserRightEntry> output = new List<IUserRightEntry>();
            // It's a collection of interfaces; you HAVE to clone (not shallow copy) it
            foreach (IUserRightEntry permission in permissions)
            {
                output.Add(permission.Clone());
            }

            return output;
        }

        public void Restore()
        {
            CurrentPermissions = MakeClones(InitialPermissions);
            ExternalId = _backup_externalId;
            ExternalName = _backup_externalName;
            // Derived from the restored id: "" or "  " gives Undefined, any other text gives
            // Valid, so Restore never leaves NotValid in place.
            ErrorState = string.IsNullOrWhiteSpace(ExternalId) ? EActiveDirectoryErrorState.Undefined : EActiveDirectoryErrorState.Valid;
            IsDirty = false;
        }

        /// <summary>
        /// Keeps the caller's list itself as the baseline and snapshots the current ExternalId and
        /// ExternalName before Restore clones the list into CurrentPermissions and resets
        /// ErrorState and IsDirty; the external id and name must be assigned before this call to
        /// become part of the baseline.
        /// </summary>
        public void SetInitialState(List<IUserRightEntry> permissions)
        {
            InitialPermissions = permissions;
            _backup_externalId = ExternalId;
            _backup_externalName = ExternalName;
            Restore();
        }

        /// <summary>
        /// Duplicates are matched by Permission value only, so a second entry with the same
        /// Permission is ignored and IsDirty stays as it was; the passed entry is stored without
        /// cloning.
        /// </summary>
        public void AddPermission(IUserRightEntry userRight)
        {
            //do not add it if it has been added already
            if (CurrentPermissions.Any(x => x.Permission == userRight.Permission) == false)
            {
                CurrentPermissions.Add(userRight);
                IsDirty = true;
            }
        }

        public void RemovePermission(IUserRightEntry userRight)
        {
            // Removes the first entry whose Permission matches, which need not be the passed
            // object; with no match nothing changes and IsDirty is untouched.
            var right = CurrentPermissions.FirstOrDefault(x => x.Permission == userRight.Permission);
            if (right != null)
            {
                CurrentPermissions.Remove(right);
                IsDirty = true;
            }
        }
    }

    public enum EActiveDirectoryErrorState
    {
        Undefined,
        Valid,
        NotValid
    }
}
