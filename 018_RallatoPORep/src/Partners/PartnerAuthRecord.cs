/*
 * Maps one row of the partnerauth table, keyed by the Authedmachine column. The row holds the user
 * id, the generated user, and the authed and revoked flags for that machine. Each setter marks the
 * record Dirty only when the new value differs, so assigning a value it already holds leaves the
 * record clean.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Partners
{
    [TableMapping("partnerauth")]
    public class PartnerAuthRecord : Persistent
    {
        private string _userId;
        private string _machineName;
        private string _generatedUser;
        private bool _userAuthed;
        private bool _revoked;

        public PartnerAuthRecord() { }

        public PartnerAuthRecord(string key) : this(key, null) { }

        /// <summary>
        /// The one-argument constructor lands here with a null connection.
        /// </summary>
        public PartnerAuthRecord(string key, IConnection con)
        {
            Load<PartnerAuthRecord>(key, con);
        }

        [ColumnMapping("Userid")]
        public string UserId
        {
            get { return this._userId; }
            // For strings, != compares contents, so assigning an equal string built elsewhere does
            // not set Dirty.
            set { if (this._userId != value) { this.Dirty = true; this._userId = value; } }
        }

        [ColumnMapping("Authedmachine")]
        [KeyColumn]
        public string Key
        {
            get { return this._machineName; }
            set { if (this._machineName != value) { this.Dirty = true; this._machineName = value; } }
        }

        [ColumnMapping("Generateduser")]
        public string GeneratedUser
        {
            get { return this._generatedUser; }
            set { if (this._generatedUser != value) { this.Dirty = true; this._generatedUser = value; } }
        }

        [ColumnMapping("Userauthed")]
        public bool UserAuthed
        {
            get { return this._userAuthed; }
            set { if (this._userAuthed != value) { this.Dirty = true; this._userAuthed = value; } }
        }

        [ColumnMapping("Revoked")]
        public bool Revoked
        {
            get { return this._revoked; }
            set { if (this._revoked != value) { this.Dirty = true; this._revoked = value; } }
        }
    }
}
